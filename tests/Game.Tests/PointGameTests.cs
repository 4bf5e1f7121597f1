using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The point game (skin 11's Domino QiuQiu on the 3D table, game 5) from the lobby
// through the server stand-in's round.
public class PointGameTests
{
    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    const string Table = "DyUIRoot/PointGame/";
    const string BuyIn = "DyUIRoot/TakeCoinPageForVertical/";
    const string MyChips = Table + "mGame4PlayerArray/PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/mChipsText";

    /// <summary>The name plate of 3D place k.</summary>
    static string Plate(int k) => Harness.Find(Table + "m_3DController/m_PlayerInfoItems/" + k + "/m_NameText").GetComponent<TextMesh>().text;
    /// <summary>The tiles of 3D place k: each one's mesh (named after the tile), '^' face up or 'v' face down.</summary>
    static string Tiles(int k) => string.Join(" ", Enumerable.Range(0, 4).Select(i => Harness.Find(Table + "m_3DController/m_CardItems/" + k + "/m_Cards/" + i)).Where(t => t != null)
        .Select(t => t.GetComponent<MeshFilter>().mesh?.name + (t.transform.localEulerAngles.y == 0 ? "^" : "v")));

    /// <summary>What the result at path (a 2D seat's mPlayerResult, a 3D place's m_SpecialForHisResult) shows.</summary>
    static string Result(string path) => string.Join(" ", new[] { "mWinParticale", "mWinTextGameObject", "mSpecialWinTextGo", "mLightBgGo", "mWinTextImg/0", "mWinTextImg/1", "mWinTextImg/2", "mWinTextImg/3", "mWinTextImg/4" }
        .Where(n => Harness.Find(path + "/" + n) != null));

    /// <summary>From the lobby to the point table, sat on a 3D chair, until the three tiles and the own turn.</summary>
    static RootForPointGame SitAndDeal(GameServer.Server server, long buyIn = 100000, int chair = 0)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby("point", "secret"));
        LoginManager.IsSkin11 = true;
        // the lobby's point tile (tap to centre, tap again) opens the room list; a row enters its table
        string row = "DyUIRoot/PointGameRoomPage/mRoomItemParent/1/mRoomPageItemButton";
        BandarTests.OpenRoomList("5", row);
        Assert.True(Harness.Tap(row));
        Assert.True(Harness.RunUntilState("CStateGame"));
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/PointGame") != null, 5f));
        var root = RootForPointGame.GetInstance();
        var lobby = MonoSingleton<LobbyManager>.GetInstance();
        // an empty 2D seat (named as the seat code parses it) offers the seat; the buy-in page
        // sits the player down with the amount typed on its keypad
        Assert.True(Harness.Tap(Table + "mGame4PlayerArray/PlayerInfo_" + chair + " (" + chair + ")/mSitdownButton"));
        Assert.True(Harness.RunUntil(() => Harness.Find(BuyIn + "mBuyBtn") != null, 5f));
        Assert.True(Harness.Tap(BuyIn + "mShowInputBtn"));
        foreach (char digit in buyIn.ToString()) Assert.True(Harness.Tap(BuyIn + "mInputNumPage/mNumberButton/" + digit));
        Assert.True(Harness.Tap(BuyIn + "mInputNumPage/mOkBtn"));
        Assert.True(Harness.Tap(BuyIn + "mBuyBtn"));
        Assert.True(Harness.RunUntil(() => lobby.GetSelfChair() == chair, 5f));
        var seat = Field<System.Collections.Generic.List<PointGame.UIPointPlayer>>(root, "mGamePlayerList")[lobby.GetSelfChair()];
        Assert.Equal("point", seat.GetPlayerName());
        // the deal: three tiles, then the own turn opens the turn bar
        var turnBar = Harness.Find(Table + "mTurnBar").GetComponent<PointGame.UIPointConfirmPage>();
        Assert.True(Harness.RunUntil(() => Field<DominoProto.SC_SUBS_NOTICE_BET>(turnBar, "mNoticeBet") != null, 5f));
        Assert.Equal(3, Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard").cardList.Length);
        return root;
    }

    [Fact]
    public void PointGameSeatsPlaysARoundBuysTheJackpotAndGoesBackToTheLobby()
    {
        // (the seed deals the player a six god: each tile's pips add up to 6)
        var server = Harness.StartServer(137992410);
        try
        {
            // (sat at chair 3, the house at chair 0): the 3D table turns the own chair to place 0, the own
            // name and tiles face up there, and the house's chair to place 4, its tiles face down
            var root = SitAndDeal(server, 50000, 3);
            Assert.Equal("point", Plate(0));
            Assert.Equal("house", Plate(4));
            Assert.True(Harness.RunUntil(() => Tiles(0).Count(c => c == '^') == 3 && Tiles(4).Count(c => c == 'v') == 3, 3f));
            string dealt = Tiles(0);
            // no seat or place (empty ones too) shows a result from the deal on
            string own = Table + "mGame4PlayerArray/PlayerInfo_3 (3)/mUIGame4PlayerPokerGame/mPlayerResult", house = Table + "mGame4PlayerArray/PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/mPlayerResult";
            string[] places = Enumerable.Range(0, 7).Select(k => Table + "m_3DController/m_PlayerInfoItems/" + k + "/m_SpecialForHisResult").ToArray();
            Assert.Equal("", Result(own) + Result(house) + string.Concat(places.Select(Result)));
            // a check pre-selected on the user bar answers the next turn by itself; the bar's check
            // answers this one: the fourth tile, then the house's bet, called
            Assert.True(Harness.Tap(Table + "mUserBar/mUserBarItemArray/CheckButton"));
            Assert.Equal(3, root.cUserBarIndex);
            Assert.True(Harness.Tap(Table + "mTurnBar/mCheckButton"));
            Assert.True(Harness.RunUntil(() => Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard").cardList.Length == 4, 5f));
            Assert.True(Harness.RunUntil(() => Harness.Find(Table + "mTurnBar/mCallButton") != null, 5f));
            Assert.True(Harness.Tap(Table + "mTurnBar/mCallButton"));
            var moves = Field<System.Collections.Generic.List<string>>(root, "mGameMoveList");
            // the result (the six god wins the pot of the blinds and the bets) is in the move history and the seat's chips,
            // and the table keeps the round's logic sequence
            Assert.True(Harness.RunUntil(() => moves.Any(l => l.StartsWith("KEY_GAME5_MOVEHISTORY_WIN point 600 ")), 5f));
            // the own seat's win shows the six god's image alone; the house's seat and the places show nothing
            Assert.True(Harness.RunUntil(() => Result(own) == "mWinParticale mWinTextGameObject mSpecialWinTextGo mLightBgGo mWinTextImg/4", 5f));
            Assert.Equal("", Result(house) + string.Concat(places.Select(Result)));
            // the result turns the house's four tiles face up on its place; the own stay on place 0
            Assert.True(Harness.RunUntil(() => Tiles(4).Count(c => c == '^') == 4, 5f));
            Assert.Subset(Tiles(0).Split(' ').ToHashSet(), dealt.Split(' ').ToHashSet());
            Assert.Equal(0, root.cUserBarIndex);
            Assert.True(Harness.RunUntil(() => Harness.Find(MyChips.Replace("0 (0)", "3 (3)")).GetComponent<UnityEngine.UI.Text>().text == "50,300", 5f));
            Assert.True(root.GetLogicSeq() > 0);
            // between rounds the jackpot panel is back with the room's tiers; its first (500 at a room of type 1) is bought,
            // and the reply checks it alone
            Assert.True(Harness.RunUntil(() => Harness.Find(Table + "mGame4BuyJackpot/m500Button") != null, 5f));
            Assert.True(Harness.Tap(Table + "mGame4BuyJackpot/m500Button"));
            Assert.True(Harness.RunUntil(() => new[] { "500", "1000", "2000" }.Select(t => Harness.Find(Table + "mGame4BuyJackpot/m" + t + "CheckImg") != null).SequenceEqual(new[] { true, false, false }), 5f));
            // Escape asks to leave the table; OK goes back to the lobby, the chat page open at the leave with the table
            Assert.True(Harness.Tap(Table + "mChatButton"));
            Input.PressKey(KeyCode.Escape);
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/MessageBoxPageVertical/mOkButton") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntilState("CStateHome", 5f));
            Assert.Null(Harness.Find("DyUIRoot/m_PointGameChatPagePrefab"));
            // the lobby opens the point game's room list again, the room left showing no player in it
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/PointGameRoomPage/mRoomItemParent/1/mRoomPageItemButton") != null, 5f));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/PointGameRoomPage/mRoomItemParent/1/mTableMemberCountText").GetComponent<UnityEngine.UI.Text>().text == "0/9", 5f));
        }
        finally { LoginManager.IsSkin11 = false; server.Stop(); }
    }

    [Fact]
    public void PointGameMoveHistoryNamesTheHousesBetAndAFoldEndsTheRoundThenChatsAndAddsChips()
    {
        // (the deal of seed 3 has the house bet after the player's check)
        var server = Harness.StartServer(3);
        try
        {
            // (sat with fewer chips than the house's)
            var root = SitAndDeal(server, 8000);
            var moves = Field<System.Collections.Generic.List<string>>(root, "mGameMoveList");
            // call any, pre-selected on the user bar, answers the house's bet by itself
            Assert.True(Harness.Tap(Table + "mUserBar/mUserBarItemArray/CallAnyButton"));
            Assert.True(Harness.Tap(Table + "mTurnBar/mCheckButton"));
            // the move history's line of the house's bet names its move
            Assert.True(Harness.RunUntil(() => moves.Any(l => l.EndsWith(" BET 200")), 3f));
            Assert.True(Harness.RunUntil(() => moves.Contains("point CALL 200"), 3f));
            // the fourth tile and the next turn: a fold ends the round at once, the house takes the pot
            Assert.True(Harness.RunUntil(() => Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard").cardList.Length == 4 && Harness.Find(Table + "mTurnBar/mFoldButton") != null, 5f));
            Assert.True(Harness.Tap(Table + "mTurnBar/mFoldButton"));
            // the move history's result line: the pot the folder lost; the seat keeps 8,000 less the blind and the call
            Assert.True(Harness.RunUntil(() => moves.Any(line => line.StartsWith("KEY_GAME5_MOVEHISTORY_LOSE house 600 ")), 5f));
            Assert.True(Harness.RunUntil(() => Harness.Find(MyChips).GetComponent<UnityEngine.UI.Text>().text == "7,700", 5f));
            // the chat page's quick message goes to the table and back to the sender's talk bubble
            Assert.True(Harness.Tap(Table + "mChatButton"));
            // (at the table the page holds the chat alone, no tabs: its chat view is the one shown)
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/m_PointGameChatPagePrefab/mOnlyChatText") != null, 5f));
            Assert.NotNull(Harness.Find("DyUIRoot/m_PointGameChatPagePrefab/mChatTransFather"));
            string item = "DyUIRoot/m_PointGameChatPagePrefab/mShorMsgRootObj/mShorMsgPrefabObj(Clone)";
            Assert.True(Harness.RunUntil(() => Harness.Find(item + "/mItemButton") != null, 5f));
            Assert.True(Harness.Tap(item + "/mItemButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Table.TrimEnd('/')).GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.name == "mContentWord" && t.text == "KEY_CHAT_COMMON_1"), 5f));
            // add chips: the take-coin page adds the coins off the table to the chips on it
            Assert.True(Harness.Tap(Table + "mAddChipsButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(BuyIn + "mBuyBtn") != null, 5f));
            Assert.Equal("92,000", Harness.Find(BuyIn + "mAllMoneyText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Harness.Tap(BuyIn + "mBuyBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find(MyChips).GetComponent<UnityEngine.UI.Text>().text == "99,700", 5f));
        }
        finally { LoginManager.IsSkin11 = false; server.Stop(); }
    }

    [Fact]
    public void PointGameRaiseOverAStackUnderTheLeastRaiseOffersTheStack()
    {
        // (the deal of seed 3 has the house call a bet, then bet after the player's check)
        var server = Harness.StartServer(3);
        try
        {
            SitAndDeal(server, 1000);
            var turnBar = Harness.Find(Table + "mTurnBar").GetComponent<PointGame.UIPointConfirmPage>();
            var notice = Field<DominoProto.SC_SUBS_NOTICE_BET>(turnBar, "mNoticeBet");
            // three pots (600) of the 900 left after the blind: called, the next turn leaves the seat 300
            Assert.True(Harness.Tap(Table + "mTurnBar/mThreePotButton"));
            Assert.True(Harness.Tap(Table + "mTurnBar/mConfirmButton"));
            Assert.True(Harness.RunUntil(() => Field<DominoProto.SC_SUBS_NOTICE_BET>(turnBar, "mNoticeBet") != notice, 5f));
            Assert.True(Harness.RunUntil(() => Harness.Find(MyChips).GetComponent<UnityEngine.UI.Text>().text == "300", 5f));
            // checked, the house bets 200: a raise needs 400, more than the seat holds, so the panel and all-in offer the 300
            Assert.True(Harness.Tap(Table + "mTurnBar/mCheckButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Table + "mTurnBar/mCallButton") != null, 5f));
            Assert.Equal("300", Harness.Find(Table + "mTurnBar/mTotalText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Harness.Tap(Table + "mTurnBar/mAllInButton"));
            Assert.Equal("300", Harness.Find(Table + "mTurnBar/mTotalText").GetComponent<UnityEngine.UI.Text>().text);
        }
        finally { LoginManager.IsSkin11 = false; server.Stop(); }
    }

    [Fact]
    public void PointGameSqueezedLastTileIsShownToTheTable()
    {
        // (the deal of seed 2 has the house's hand, 9/4, beat the player's, 9/1)
        var server = Harness.StartServer(2);
        // the own 3D stack of the buy-in, 100,000 (one full heap), is laid out without a heap error
        var heapErrors = new System.Collections.Generic.List<string>();
        Application.LogCallback log = (message, stack, type) => { if (message.StartsWith("error at calc heap array")) heapErrors.Add(message); };
        Application.logMessageReceived += log;
        try
        {
            var root = SitAndDeal(server);
            Assert.Empty(heapErrors);
            Assert.True(Harness.Tap(Table + "mTurnBar/mCheckButton"));
            // the fourth tile flies up to the own chair's squeeze card; a double tap on it asks the
            // server to show it, and the reveal throws it on the table
            Component card = Harness.Find(Table + "m_3DController/m_CardItems/0").GetComponents<Component>().First(c => c.GetType().Name == "Point3DCard");
            var squeeze = Field<UIPointDragCard>(card, "m_CardDragScp");
            Assert.True(Harness.RunUntil(() => squeeze.gameObject.activeInHierarchy, 5f));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(squeeze.gameObject));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(squeeze.gameObject));
            var thrown = Field<ParticleSystem>(card, "m_CardFlyTableEffect");
            Assert.True(Harness.RunUntil(() => thrown.isPlaying, 5f));
            // a check ends the round, which the house wins: the move history's result line names the house, its win and its hand
            Assert.True(Harness.Tap(Table + "mTurnBar/mCheckButton"));
            var moves = Field<System.Collections.Generic.List<string>>(root, "mGameMoveList");
            Assert.True(Harness.RunUntil(() => moves.Contains("KEY_GAME5_MOVEHISTORY_LOSE house 200 9/4  0"), 5f));
        }
        finally { Application.logMessageReceived -= log; LoginManager.IsSkin11 = false; server.Stop(); }
    }

    [Fact]
    public void PointTableLeftToOnePlayerChangesTable()
    {
        var server = Harness.StartServer();
        try
        {
            SitAndDeal(server);
            // the house's chair (1) has its own 3D place, 1
            Assert.Equal("house", Plate(1));
            string room = server.RoomOf(server.Accounts["point"]).RoomId;
            // a second player sits at the table (chair 2, beside the house's) and leaves it: the top tips page offers a new table
            PointGame.UIPointTopTipsPage tips = null;
            Assert.True(Harness.AnotherPlayerSitsAndLeaves(server, "5", room, () => (tips = Object.FindObjectsOfType<PointGame.UIPointTopTipsPage>().FirstOrDefault(t => t.gameObject.activeInHierarchy)) != null));
            Assert.Contains("new table", Field<UnityEngine.UI.Text>(tips, "mContentText").text);
            // the leaver's chair alone is emptied: no name or chips on it (2D and the 3D chip number), it invites;
            // the own seat keeps its chips and add chips, and no 3D chair offers a seat
            Assert.Null(Harness.Find(Table + "mGame4PlayerArray/PlayerInfo_2 (2)/mUIGame4PlayerPokerGame"));
            Assert.NotNull(Harness.Find(Table + "mGame4PlayerArray/PlayerInfo_2 (2)/mInviteRootObj"));
            Assert.Empty(Harness.Find(Table + "m_3DController/m_PlayerChipsItems/2").GetComponentsInChildren<UnityEngine.UI.Text>());
            Assert.NotNull(Harness.Find(MyChips));
            Assert.True(Harness.Find(Table + "mAddChipsButton").GetComponent<UnityEngine.UI.Button>().interactable);
            Assert.DoesNotContain(Harness.Find(Table + "m_3DController").GetComponentsInChildren<Transform>(), t => t.name == "m_SitdownGo");
            // "new table" leaves the chair and asks the server for a table of the same room type
            var lobby = MonoSingleton<LobbyManager>.GetInstance();
            var entered = lobby.GetEnterRoomBody();
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(tips, "mNewTableButton").gameObject));
            Assert.True(Harness.RunUntil(() => tips == null, 5f));
            Assert.Equal(-1, lobby.GetSelfChair());
            // the server's answer enters the player at a table of that type, the stand-up before it emptying
            // the own seat: no chips there, add chips off; the old hand's turn bar drops (to Hide's 208), no 3D chair
            // shows a bet, and each of the seven chairs shows its sit arrow
            Assert.True(Harness.RunUntil(() => lobby.GetEnterRoomBody() != entered, 5f));
            Assert.Null(Harness.Find(MyChips));
            Assert.True(Harness.RunUntil(() => Harness.Find(Table + "mTurnBar/mBarObj").GetComponent<RectTransform>().anchoredPosition.y == 208, 5f));
            Assert.Empty(Harness.Find(Table + "m_3DController/m_SendChipsItems").GetComponentsInChildren<UnityEngine.UI.Text>());
            Assert.All(Enumerable.Range(0, 7), k => Assert.NotNull(Harness.Find(Table + "mGame4PlayerArray/PlayerInfo_" + k + " (" + k + ")/mSitdownRootObj")));
            Assert.False(Harness.Find(Table + "mAddChipsButton").GetComponent<UnityEngine.UI.Button>().interactable);
            // the house, left alone at the hand's table, leaves it too: its chair is empty
            Assert.Null(Harness.Find(Table + "mGame4PlayerArray/PlayerInfo_1 (1)/mUIGame4PlayerPokerGame"));
            // sat down there again, a new hand takes its blind from the new buy-in (all the coins, the old hand's chips back);
            // folded, between rounds the jackpot panel shows the tiers of a room of type 1
            Assert.True(Harness.Tap(Table + "mGame4PlayerArray/PlayerInfo_0 (0)/mSitdownButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(BuyIn + "mBuyBtn") != null, 5f));
            Assert.True(Harness.Tap(BuyIn + "mBuyBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find(MyChips)?.GetComponent<UnityEngine.UI.Text>().text == "99,800", 5f));
            Assert.True(Harness.Tap(Table + "mTurnBar/mFoldButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Table + "mGame4BuyJackpot/m500Text") != null, 5f));
            Assert.Equal(new[] { "500", "1K", "2K" }, new[] { "500", "1000", "2000" }.Select(t => Harness.Find(Table + "mGame4BuyJackpot/m" + t + "Text").GetComponent<UnityEngine.UI.Text>().text));
        }
        finally { LoginManager.IsSkin11 = false; server.Stop(); }
    }
}
