using System.Linq;
using System.Reflection;
using Xunit;

// The Texas Hold'em table (game 4), the Domino QiuQiu table (game 5) and the Big Two table (game 14),
// from the lobby through the server stand-in's round.
public class CardTablesTests
{
    const string ConfirmPage = "DyUIRoot/Game5ConfirmPage";
    const string TakeCoinPage = "DyUIRoot/TakeCoinPageForVertical";

    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    /// <summary>Logs in (unless back in the lobby already), opens the game's room list from its lobby tile and enters room 1 by its row.</summary>
    static void EnterRoom(GameServer.Server server, string account, string gameId, bool login = true)
    {
        if (login)
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby(account, "secret"));
        }
        string row = OpenRoomList(gameId);
        Assert.True(Harness.Tap(row));
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game" + gameId) != null, 10f));
    }

    /// <summary>From the lobby, the game's tile tapped until its room list shows; room 1's row.</summary>
    static string OpenRoomList(string gameId)
    {
        string row = gameId == "4" ? "DyUIRoot/RoomPageVertical/mRoomItemParent/1/mRoomPageItemButton"
            : gameId == "5" ? "DyUIRoot/DuominoRoomPageVertical/mRoomItemParent/1/mRoomPageItemButton" : "DyUIRoot/Big2RoomPage/mRoomItemParent/1";
        // a tile off the centre of the carousel comes to it (once it is still); the centred tile opens the list
        for (int tap = 0; tap < 4 && Harness.Find(row) == null; tap++)
        {
            UnityEngine.EngineLoop.Run(0.6f);
            Harness.Tap(Harness.LobbyPage + "/GameList/" + gameId);
            Harness.RunUntil(() => Harness.Find(row) != null, 1.5f);
        }
        Assert.NotNull(Harness.Find(row));
        return row;
    }

    /// <summary>Enters room 1 of the game and sits down on the seat tapped, taking all the coins to the table (less the steps taken down).</summary>
    static void SitAtTable(GameServer.Server server, string account, string gameId, int seat = 2, int stepsDown = 0, bool login = true)
    {
        EnterRoom(server, account, gameId, login);
        string sit = gameId == "4" ? "DyUIRoot/Game4/mPlayers/" + seat : "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (" + seat + ")";
        Assert.True(Harness.RunUntil(() => Harness.Find(sit + "/mSitdownRootObj/mSitdownButton") != null, 5f));
        // a Texas room just opened shows no board before any deal
        Assert.True(gameId != "4" || Harness.Find("DyUIRoot/Game4/mPublicCards/0") == null);
        Assert.True(Harness.Tap(sit + "/mSitdownRootObj/mSitdownButton"));
        Assert.True(Harness.RunUntil(() => Harness.Find(TakeCoinPage + "/mBuyBtn") != null, 5f));
        for (int step = 0; step < stepsDown; step++) Assert.True(Harness.Tap(TakeCoinPage + "/mSubBtn"));
        Assert.True(Harness.Tap(TakeCoinPage + "/mBuyBtn"));
        Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() == seat, 10f));
    }

    /// <summary>The chat page opened again: its first emoji goes to the table and shows in the talk bubble, on the view's frame of it.</summary>
    static void EmojiShowsInTheBubble(string chatButton, string emojiRows, object talk)
    {
        Assert.True(Harness.Tap(chatButton));
        Assert.True(Harness.RunUntil(() => Harness.Find(emojiRows + "/mEmotionPrefabObj(Clone)/mItemButton") != null, 5f));
        Assert.True(Harness.Tap(emojiRows + "/mEmotionPrefabObj(Clone)/mItemButton"));
        var face = Field<UnityEngine.UI.Image>(talk, "mContentEmotion");
        Assert.True(Harness.RunUntil(() => face.gameObject.activeInHierarchy && face.sprite != null && face.sprite.name == "ChatEmoj_1_01", 5f));
    }

    [Fact]
    public void TexasRoundRunsFromSittingDownToShowdown()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "tex", "4");
            var root = UIGame4Root.GetInstance();
            // sitting down seats the player and the round opens: blinds, hand, own turn
            Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() >= 0
                && root.GetTurnChair() == MonoSingleton<LobbyManager>.GetInstance().GetSelfChair(), 10f));
            Assert.True(root.GetBigBlind() > 0);
            Assert.True(root.GetPot() >= root.GetBigBlind());
            // the house plays from its chair as a member of the room: its name, no invite
            Assert.Equal("house", Harness.Find("DyUIRoot/Game4/mPlayers/0/mPokerRootObj/mUIGame4PlayerPokerGame/mNickName").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Null(Harness.Find("DyUIRoot/Game4/mPlayers/0/mInviteRootObj"));
            // calling through every street brings the five public cards and the showdown
            for (int street = 0; street < 4 && root.GetTurnChair() >= 0; street++)
            {
                int before = root.GetPublicCards().Count;
                // the table's own buttons: call when there is something to call, else check; the least raise on the river
                Assert.True(street == 3 ? Harness.Tap("DyUIRoot/Game4/mRaiseButton") : Harness.Tap("DyUIRoot/Game4/mCallButton") || Harness.Tap("DyUIRoot/Game4/mCheckButton"));
                Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0 || root.GetPublicCards().Count > before, 10f));
            }
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0, 10f));
            Assert.Equal(5, root.GetPublicCards().Count);
            // the board shows the server's five cards, the seed's ♦8 ♦A ♥9 ♠Q ♥Q
            Assert.Equal("8_square 1_square 9_red 12_black 12_red", string.Join(" ", Enumerable.Range(0, 5).Select(i => Harness.Find("DyUIRoot/Game4/mPublicCards/" + i)?.GetComponent<UnityEngine.UI.Image>().sprite?.name)));
            Assert.Equal(0, root.GetPot());
            // the river's bet shows its own amount, the earlier streets' bets having gone to the pot
            Assert.Equal(MoneyFormat.Format(root.GetBigBlind()), Harness.Find("DyUIRoot/Game4/mPlayers/2/mPokerRootObj/mUIGame4PlayerPokerGame/mPlayerChip/mValueText").GetComponent<UnityEngine.UI.Text>().text);
            // only the pot's winner is labelled (the seed's house: two pairs, queens and eights, over the player's queens), and the house's hole cards are shown face up
            Assert.Null(Harness.Find("DyUIRoot/Game4/mPlayers/2/mPokerRootObj/mUIGame4PlayerPokerGame/mPlayerResult/mWinTextGameObject"));
            Assert.NotNull(Harness.Find("DyUIRoot/Game4/mPlayers/0/mPokerRootObj/mUIGame4PlayerPokerGame/mPlayerResult/mWinTextGameObject"));
            Assert.NotNull(Harness.Find("DyUIRoot/Game4/mPlayers/0/mPokerRootObj/mUIGame4PlayerPokerGame/mOpenPokerArray/1"));
            // the coins, the chips on the table with them, follow the server's after each own bet: the blind, the call and the river's raise lost
            Assert.Equal(MoneyFormat.Format(100000 - 200), Harness.Find("DyUIRoot/Game4/mPlayers/2/mPokerRootObj/mUIGame4PlayerPokerGame/mChipsText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(100000 - 200, MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasPreActionAnswersTheOwnTurnWithoutButtons()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "pre", "4");
            var root = UIGame4Root.GetInstance();
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() >= 0, 10f));
            // fold chosen in advance on the bar, then a call: the next own turn (the flop) is
            // answered with a fold and the round ends
            Assert.True(Harness.Tap("DyUIRoot/Game4/mUserBar/mUserBarItemArray/FoldButton"));
            Assert.Equal(1, root.GetSelcetChoice());
            Assert.True(Harness.Tap("DyUIRoot/Game4/mCallButton"));
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0, 10f));
            Assert.Equal(0, root.GetSelcetChoice());
            Assert.Equal(3, root.GetPublicCards().Count);
            Assert.NotNull(Harness.Find("DyUIRoot/Game4/mPlayers/0/mPokerRootObj/mUIGame4PlayerPokerGame/mPlayerResult/mWinTextGameObject"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasFoldBeforeTheFlopEndsTheRound()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "tfold", "4");
            var root = UIGame4Root.GetInstance();
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() >= 0, 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game4/mFoldButton"));
            // the house takes the blinds without a showdown: its cards stay hidden
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0, 10f));
            Assert.NotNull(Harness.Find("DyUIRoot/Game4/mPlayers/0/mPokerRootObj/mUIGame4PlayerPokerGame/mPlayerResult/mWinTextGameObject"));
            Assert.Null(Harness.Find("DyUIRoot/Game4/mPlayers/0/mPokerRootObj/mUIGame4PlayerPokerGame/mOpenPokerArray/0"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasStandUpFreesTheChair()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "stand", "4");
            var root = UIGame4Root.GetInstance();
            Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            int chair = MonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
            Assert.True(root.IsSitdownBusy(chair));
            // the stand-up (as the client reads it) names the chair the player left
            int left = -1;
            string selfId = server.Accounts["stand"].Id.ToString();
            GlobalEventHandler standUp = (id, arg) => left = (arg as StandUpNotify)?.Parse<ClientProto.SC_CMD_ROOM_SITDOWN>().body?.member?.id == selfId ? ((StandUpNotify)arg).chairId : left;
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(13, standUp);
            Assert.True(Harness.Tap("DyUIRoot/Game4/mStandUpButton"));
            Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() < 0, 10f));
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(13, standUp);
            Assert.Equal(chair, left);
            Assert.False(root.IsSitdownBusy(chair));
            // the empty seat shows no name, chips or head to tap, only its sit-down
            Assert.Null(Harness.Find("DyUIRoot/Game4/mPlayers/" + chair + "/mPokerRootObj"));
            Assert.NotNull(Harness.Find("DyUIRoot/Game4/mPlayers/" + chair + "/mSitdownRootObj/mSitdownButton"));
            // the hand running ended with the stand-up: sitting down again (with the 99,950 the stand-up gave back) deals a new one, whose small blind leaves 99,900
            Assert.True(Harness.Tap("DyUIRoot/Game4/mPlayers/" + chair + "/mSitdownRootObj/mSitdownButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(TakeCoinPage + "/mBuyBtn") != null, 5f));
            Assert.True(Harness.Tap(TakeCoinPage + "/mBuyBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game4/mPlayers/" + chair + "/mPokerRootObj/mUIGame4PlayerPokerGame/mChipsText")?.GetComponent<UnityEngine.UI.Text>().text == MoneyFormat.Format(99900), 10f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasBackButtonLeavesTheTableForTheLobby()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "tback", "4");
            Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game4/mChatButton"));
            Assert.True(Harness.Tap("DyUIRoot/Game4/mBackButton"));
            Assert.True(Harness.RunUntilState("CStateHome"));
            Assert.True(Harness.LobbyShowsChips("99,950"));
            // the chat page open at the leave goes with the table
            Assert.Null(Harness.Find("DyUIRoot/Game4ChatPageForVertical"));
            Assert.Null(UIGame4Root.GetInstance());
        }
        finally { server.Stop(); }
    }

    /// <summary>The leave box is open: OK leaves the table for the lobby, which shows the coins the table gave back.</summary>
    static void OkLeavesForTheLobby(string chips)
    {
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/MessageBoxPageVertical/mOkButton") != null, 5f));
        Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
        Assert.True(Harness.RunUntilState("CStateHome"));
        Assert.True(Harness.LobbyShowsChips(chips));
    }

    [Fact]
    public void DominoEscapeAsksAndLeavesTheTableForTheLobby()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dback", "5");
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game5/mChatButton"));
            UnityEngine.Input.PressKey(UnityEngine.KeyCode.Escape);
            OkLeavesForTheLobby("99,900");
            // the turn's confirm page and the chat page go with the table
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) == null, 5f));
            Assert.Null(Harness.Find("DyUIRoot/Game5ChatPageForVertical"));
            // the hand running at the leave ended with it: back at the table, a sit-down deals a new one, whose turn opens the confirm page
            SitAtTable(server, "dback", "5", login: false);
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 10f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BigTwoBackButtonAsksAndLeavesTheTableForTheLobby()
    {
        var server = Harness.StartServer();
        try
        {
            EnterRoom(server, "b2back", "14");
            Assert.True(Harness.Tap("DyUIRoot/Game14/mChatButton"));
            Assert.True(Harness.Tap("DyUIRoot/Game14/mBackButton"));
            OkLeavesForTheLobby("100,000");
            // the chat page open at the leave goes with the table
            Assert.Null(Harness.Find("DyUIRoot/Game14ChatPage"));
            // the room left: its row on the room list shows no player
            Assert.Equal("1  0/9  1,000/1,000,000", Harness.Find(OpenRoomList("14") + "/Text").GetComponent<UnityEngine.UI.Text>().text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasHeadOpensTheProfileCardOfTheSeatedPlayer()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "prof", "4");
            var root = UIGame4Root.GetInstance();
            Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() >= 0, 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game4/mPlayers/2/mPokerRootObj/mUIGame4PlayerPokerGame/mHeadButton"));
            UIGame4ProfilePage page = null;
            Assert.True(Harness.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<UIGame4ProfilePage>()) != null, 5f));
            Assert.Equal("prof", Field<UnityEngine.UI.Text>(page, "mNameText").text);
            // the chips are the seat's (after the small blind), the money the account's coins off the table
            Assert.Equal(MoneyFormat.Format(100000 - 50), Field<UnityEngine.UI.Text>(page, "mChips").text);
            Assert.Equal("KEY_GAME4_PROFILE_ALLMONEY_PRE" + MoneyFormat.Format(0), Field<UnityEngine.UI.Text>(page, "mChipsAll").text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasChatLineShowsInTheSendersTalkBubble()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "chat", "4");
            var root = UIGame4Root.GetInstance();
            Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            // a quick phrase picked on the chat page goes to the table and back to the seat's bubble
            Assert.True(Harness.Tap("DyUIRoot/Game4/mChatButton"));
            string row = "DyUIRoot/Game4ChatPageForVertical/Game4ChatPageV/mChatTransFather/mShorMsgRootObj/mShorMsgPrefabObj(Clone)";
            Assert.True(Harness.RunUntil(() => Harness.Find(row) != null, 5f));
            string phrase = Harness.Find(row + "/mItemText").GetComponent<UnityEngine.UI.Text>().text;
            Assert.True(Harness.Tap(row + "/mItemButton"));
            var talk = Field<UIGame4Talk>(root.GetPlayerByChair(MonoSingleton<LobbyManager>.GetInstance().GetSelfChair()), "mTalk");
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.UI.Text>(talk, "mContentWord").text == phrase, 5f));
            EmojiShowsInTheBubble("DyUIRoot/Game4/mChatButton", "DyUIRoot/Game4ChatPageForVertical/Game4ChatPageV/mChatTransFather/mEmotionRootObj", talk);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasChatButtonOpensTheGameMoveLogOfTheRound()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "tlog", "4");
            Assert.True(Harness.RunUntil(() => UIGame4Root.GetInstance().GetTurnChair() >= 0, 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game4/mChatButton"));
            UIGame4ChatPage page = null;
            Assert.True(Harness.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<UIGame4ChatPage>()) != null, 5f));
            // the page opens on the chat tab; the move tab tapped shows the moves in its place
            string tabs = "DyUIRoot/Game4ChatPageForVertical/Game4ChatPageV/";
            Assert.Null(Harness.Find(tabs + "mGameMoveTransFather"));
            Assert.True(Harness.Tap(tabs + "mTapBar/mTapBarGameMove"));
            Assert.NotNull(Harness.Find(tabs + "mGameMoveTransFather/mGameMoveScroll/mGameMoveText"));
            Assert.Null(Harness.Find(tabs + "mChatTransFather"));
            // the move tab lists the round so far: the player's small blind first
            Assert.StartsWith("tlog SMALLBLIND 50\n", Field<UnityEngine.UI.Text>(page, "mGameMoveText").text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoRoundRunsFromSittingDownToTheResultAndTheDealSendsTheHouseSeatItsTilesFaceDownTheFourthWithTheFourth()
    {
        var server = Harness.StartServer();
        try
        {
            // the own seat is the third chair, so the house takes the first (the seat object "PlayerInfo_0 (0)")
            SitAtTable(server, "dom", "5");
            var root = UIGame5Root.GetInstance();
            Game5.UIGame5Player house = null;
            Assert.True(Harness.RunUntil(() => (house = Field<System.Collections.Generic.List<Game5.UIGame5Player>>(root, "mGamePlayerList").Find(p => p.GetPlayerId() == "house")) != null, 5f));
            var tiles = Field<UnityEngine.UI.Image[]>(house.GetSendCards(), "mPokerImage");
            // the first deal: three tiles face down on the house's seat, the fourth not yet
            Assert.True(Harness.RunUntil(() => tiles[2].gameObject.activeInHierarchy, 5f));
            Assert.True(tiles[0].gameObject.activeInHierarchy && tiles[1].gameObject.activeInHierarchy);
            Assert.False(tiles[3].gameObject.activeInHierarchy);
            // no seat shows a special-hand image from the deal on, nor at this plain result (its win text)
            string[] results = { "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (0)/PokerGame/mPlayerResult/", "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (2)/PokerGame/mPlayerResult/" };
            int Images() => results.Sum(r => Enumerable.Range(0, 5).Count(i => Harness.Find(r + "mWinTextImg/" + i) != null));
            Assert.Equal(0, Images());
            // the own first three tiles show their faces from the deal on (seed 1 deals 11, 13 and 36; the sprites of the tile, its upper and its lower half)
            string ownPoker = "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (2)/PokerGame/";
            string[] faces = { "1 2 2", "1 2 4", "1 4 7" };
            string Face(int i) => string.Join(" ", new[] { "", "/PokerUp", "/PokerDown" }.Select(p => Harness.Find(ownPoker + "mUnOpenPokerArray/" + i + p)?.GetComponent<UnityEngine.UI.Image>().sprite?.name));
            Assert.True(Harness.RunUntil(() => new[] { 0, 1, 2 }.Select(Face).OrderBy(f => f).SequenceEqual(faces), 5f));
            Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() >= 0
                && Field<int>(root, "mTurnChair") == MonoSingleton<LobbyManager>.GetInstance().GetSelfChair(), 10f));
            // a check (and a call where the house bets over it) brings the fourth deal, and the house its fourth tile
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage + "/mCheckButton") != null, 10f));
            Assert.True(Harness.Tap(ConfirmPage + "/mCheckButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage + "/mCallButton") != null || tiles[3].gameObject.activeInHierarchy, 10f));
            if (Harness.Find(ConfirmPage + "/mCallButton") != null) Assert.True(Harness.Tap(ConfirmPage + "/mCallButton"));
            Assert.True(Harness.RunUntil(() => tiles[3].gameObject.activeInHierarchy, 5f));
            // landed, the house's fourth stays on its seat; the own fourth is hidden there (its big card is the one squeezed)
            var own = Field<UnityEngine.UI.Image[]>(DominoSeat(root).GetSendCards(), "mPokerImage");
            UnityEngine.EngineLoop.Run(1f);
            Assert.True(tiles[3].gameObject.activeInHierarchy);
            Assert.False(own[3].gameObject.activeInHierarchy);
            // while the squeeze is up the first three tiles stay face up
            Assert.Equal(faces, new[] { 0, 1, 2 }.Select(Face).OrderBy(f => f));
            // the confirm page opens on the own turn (a call when the house bet, else a check) until
            // the result comes; it closes after each action
            PlayDominoRound();
            Assert.True(Harness.RunUntil(() => Harness.Find(results[1] + "mWinTextGameObject") != null, 5f));
            Assert.Equal(0, Images());
            // the losing house's seat shows none of the winner's win text, light and particle
            Assert.All(new[] { "mWinTextGameObject", "mLightBgGo", "mWinParticale" }, o => Assert.Null(Harness.Find(results[0] + o)));
            // the house, a member of the room on its chair, shows its tiles at the result: each seat its four face up at once, no big card on any, nor the tiles dealt it face down
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (0)/PokerGame/mUnOpenPokerArray/0") != null, 5f));
            foreach (string seat in new[] { "(0)", "(2)" })
            {
                string poker = "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 " + seat + "/PokerGame/";
                Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Equal("1", Harness.Find(poker + "mUnOpenPokerArray/" + i)?.GetComponent<UnityEngine.UI.Image>().sprite.name));
                Assert.Null(Harness.Find(poker + "mBigCardGo"));
                Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Null(Harness.Find(poker + "mSendCardAnimation/mPokerImage/" + i)));
            }
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) == null, 5f));
            // the table's history button opens the history page, which asks for and lists the hand
            Assert.True(Harness.Tap("DyUIRoot/Game5/mHistoryButton"));
            Game5.UIGame5HistoryPage page = null;
            Assert.True(Harness.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<Game5.UIGame5HistoryPage>()) != null
                && Field<UnityEngine.GameObject>(page, "mLeftRoot").activeSelf, 10f));
            Assert.Single(Field<System.Collections.Generic.List<string>>(page, "mHistoryList"));
            // the hand's row replays the player's four tiles (on the page's first seat, the own chair turned to it), counted 9 and 1
            string mine = "DyUIRoot/Game5HistoryPage/mGame5PlayerArray/0/mUIGame4PlayerPokerGame/";
            Assert.Equal("dom", Harness.Find(mine + "mNickName").GetComponent<UnityEngine.UI.Text>().text);
            Assert.NotNull(Harness.Find(mine + "mUnOpenPokerArray/3"));
            Assert.Equal(new[] { "9", "1" }, new[] { 0, 1 }.Select(i => Harness.Find(mine + "mCardPointText/" + i).GetComponent<UnityEngine.UI.Text>().text));
            // its close button closes it
            Assert.True(Harness.Tap("DyUIRoot/Game5HistoryPage/mCloseButton"));
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<Game5.UIGame5HistoryPage>() == null, 5f));
        }
        finally { server.Stop(); }
    }

    /// <summary>Answers each own turn of the Domino round on the confirm page (call, else check) until the result comes.</summary>
    static void PlayDominoRound()
    {
        bool result = false;
        GlobalEventHandler compared = (id, arg) => result |= (arg as Game5MessageArg)?.msgType == DominoProto.SubCmd.COMP_CARDS;
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, compared);
        Assert.True(Harness.RunUntil(() =>
        {
            if (Harness.Find(ConfirmPage + "/mCallButton") != null) Harness.Tap(ConfirmPage + "/mCallButton");
            else if (Harness.Find(ConfirmPage + "/mCheckButton") != null) Harness.Tap(ConfirmPage + "/mCheckButton");
            return result;
        }, 20f));
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, compared);
    }

    [Fact]
    public void DominoSeatTurnedByOneHopOrNoneTakesTheRoomsChipLayout()
    {
        var server = Harness.StartServer();
        try
        {
            EnterRoom(server, "dturn", "5");
            var root = UIGame5Root.GetInstance();
            var seats = Field<System.Collections.Generic.List<Game5.UIGame5Player>>(root, "mGamePlayerList");
            Assert.True(Harness.RunUntil(() => seats.Count > 3, 5f));
            var seat = seats[3];
            var chip = Field<Game5.UIGame5PlayerChip>(seat, "mPlayerStartUpChip");
            // the seat's own place is the table's seat 2: turned from seat 1 it walks one hop, from seat 2 none
            var place = new UnityEngine.Vector3(300, 0, 0);
            root.GetOtherPlayer(2).transform.position = place;
            foreach (int start in new[] { 1, 2 })
            {
                chip.gameObject.SetActive(false);
                seat.ResetToMove(start, 5);
                Field<UnityEngine.Transform>(seat, "playerFivePosition").position = place;
                seat.PlayerMove2Position();
                Assert.True(Harness.RunUntil(() => chip.gameObject.activeSelf && seat.transform.position == place, 2f));
            }
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoFoldOnTheFirstTurnEndsTheRound()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dfold", "5", stepsDown: 10);
            string own = "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (2)/PokerGame/", house = "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (0)/PokerGame/";
            // the first turn: the seat shows the three tiles dealt, no fourth
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage + "/mFoldButton") != null && Harness.Find(own + "mUnOpenPokerArray/2") != null, 10f));
            Assert.Null(Harness.Find(own + "mUnOpenPokerArray/3"));
            Assert.True(Harness.Tap(ConfirmPage + "/mFoldButton"));
            // the fold ends the round on them: the result shows on the house's seat, the own tiles gone with the fold
            Assert.True(Harness.RunUntil(() => Harness.Find(house + "mPlayerResult/mWinTextGameObject") != null, 10f));
            Assert.Null(Harness.Find(own + "mUnOpenPokerArray/0"));
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) == null, 5f));
            // once the result is shown, the add-chips button the fold shows opens the take-coin page on the
            // coins off the table; what it takes becomes the seat's chips
            Assert.True(Harness.RunUntil(() => !Field<bool>(UIGame5Root.GetInstance(), "mIsStartPlayResult"), 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game5/mAddChipsButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(TakeCoinPage + "/mAllMoneyText") != null, 5f));
            // the sit-down took 50,000 (ten steps of 5,000 down), the blind 100 of it
            Assert.Equal(MoneyFormat.Format(50000), Harness.Find(TakeCoinPage + "/mAllMoneyText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Harness.Tap(TakeCoinPage + "/mBuyBtn"));
            string chips = "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (2)/PokerGame/mChipsText";
            Assert.True(Harness.RunUntil(() => Harness.Find(chips).GetComponent<UnityEngine.UI.Text>().text == MoneyFormat.Format(49900 + 50000), 5f));
        }
        finally { server.Stop(); }
    }

    /// <summary>The own seat of the Domino table, once the player sits.</summary>
    static Game5.UIGame5Player DominoSeat(UIGame5Root root)
    {
        Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
        return Field<System.Collections.Generic.List<Game5.UIGame5Player>>(root, "mGamePlayerList")[MonoSingleton<LobbyManager>.GetInstance().GetSelfChair()];
    }

    [Fact]
    public void DominoHeadOpensTheProfileCardOfTheSeatedPlayer()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dprof", "5");
            DominoSeat(UIGame5Root.GetInstance());
            // once the blind is in, the profile's chips are the seat's
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (2)/PokerGame/mHeadButton"));
            Game5.UIGame5ProfilePage page = null;
            Assert.True(Harness.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<Game5.UIGame5ProfilePage>()) != null, 5f));
            Assert.Equal("dprof", Field<UnityEngine.UI.Text>(page, "mNameText").text);
            // the chips are the seat's (after the blind), the money the account's coins off the table
            Assert.Equal(MoneyFormat.Format(100000 - 100), Field<UnityEngine.UI.Text>(page, "mChips").text);
            Assert.Equal(MoneyFormat.Format(0), Field<UnityEngine.UI.Text>(page, "mChipsAll").text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoChatLineShowsInTheSendersTalkBubble()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dchat", "5");
            var seat = DominoSeat(UIGame5Root.GetInstance());
            // the table's chat button opens the page of quick phrases; one tapped goes to the seat's bubble
            Assert.True(Harness.Tap("DyUIRoot/Game5/mChatButton"));
            string row = "DyUIRoot/Game5ChatPageForVertical/mShorMsgRootObj/mShorMsgPrefabObj(Clone)";
            Assert.True(Harness.RunUntil(() => Harness.Find(row) != null, 5f));
            string phrase = Harness.Find(row + "/mItemText").GetComponent<UnityEngine.UI.Text>().text;
            Assert.True(Harness.Tap(row + "/mItemButton"));
            var talk = Field<Game5.UIGame5Talk>(seat, "mTalk");
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.UI.Text>(talk, "mContentWord").text == phrase, 5f));
            EmojiShowsInTheBubble("DyUIRoot/Game5/mChatButton", "DyUIRoot/Game5ChatPageForVertical/mEmotionRootObj", talk);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BigTwoChatLineShowsInTheSendersTalkBubble()
    {
        var server = Harness.StartServer();
        try
        {
            EnterRoom(server, "b2chat", "14");
            string id = server.Accounts["b2chat"].Id.ToString();
            ClientProto.RoomMember me = null;
            Assert.True(Harness.RunUntil(() => (me = MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList().Find(m => m.id == id && m.chair >= 0)) != null, 10f));
            // the table's chat button opens the page of quick phrases; one tapped goes to the seat's bubble
            Assert.True(Harness.Tap("DyUIRoot/Game14/mChatButton"));
            string row = "DyUIRoot/Game14ChatPage/mShorMsgRootObj/mShorMsgPrefabObj(Clone)";
            Assert.True(Harness.RunUntil(() => Harness.Find(row) != null, 5f));
            string phrase = Harness.Find(row + "/mItemText").GetComponent<UnityEngine.UI.Text>().text;
            Assert.True(Harness.Tap(row + "/mItemButton"));
            var talk = Field<UIGame14Talk[]>(UIGame14Root.GetInstance(), "mTalks")[me.chair];
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.UI.Text>(talk, "mContentWord").text == phrase, 5f));
            EmojiShowsInTheBubble("DyUIRoot/Game14/mChatButton", "DyUIRoot/Game14ChatPage/mEmotionRootObj", talk);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasBuyJackpotTakesTheChosenStakeOfTheRoom()
    {
        var server = Harness.StartServer();
        try
        {
            EnterRoom(server, "tjp", "4");
            var panel = Field<UIGame4BuyJackpot>(UIGame4Root.GetInstance(), "mBuyJackpot");
            // the room (type 1) offers 500, 1000 and 2000; the middle stake is bought from the coins
            Assert.True(Harness.RunUntil(() => Field<int>(panel, "mBuyJackpotMoney2") == 1000, 5f));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(panel, "m1000Button").gameObject));
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.UI.Image>(panel, "m1000CheckImg").gameObject.activeSelf, 5f));
            // the asset change the server sends brings the client's coins along
            Assert.True(Harness.RunUntil(() => MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin == 100000 - 1000, 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasTableLeftToOnePlayerOffersANewTable()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "tnew", "4");
            Assert.True(Harness.RunUntil(() => MonoSingleton<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            UIGame4TopTipsPage banner = null;
            Assert.True(Harness.AnotherPlayerSitsAndLeaves(server, "4", "1", () => (banner = UnityEngine.Object.FindObjectOfType<UIGame4TopTipsPage>()) != null));
            Assert.Contains("new table", Field<UnityEngine.UI.Text>(banner, "mContentText").text);
            // the other's sit-down left the own hand; its leave stood it up on this table too
            Assert.NotNull(Harness.Find("DyUIRoot/Game4/mPlayers/2/mPokerRootObj/mUIGame4PlayerPokerGame/mOpenPokerArray/0"));
            Assert.DoesNotContain(MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList(), m => m.id == server.Accounts["other"].Id.ToString() && m.chair >= 0);
            // "new table" asks the server for a table of the same room type and closes the banner
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(banner, "mNewTableButton").gameObject));
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIGame4TopTipsPage>() == null, 5f));
            // the quick start stood the player up before taking it to the table: its chair offers a sit-down
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game4/mPlayers/2/mSitdownRootObj/mSitdownButton") != null, 5f));
            // a table of the same room type (1): its jackpot stakes are 500, 1,000 and 2,000
            Assert.Equal(new[] { "500", "1,000", "2,000" }, new[] { "m500Text", "m1000Text", "m2000Text" }.Select(t => Harness.Find("DyUIRoot/Game4/mBuyJackpot/" + t).GetComponent<UnityEngine.UI.Text>().text));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoTableLeftToOnePlayerOffersANewTableThatCloses()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dnew", "5");
            DominoSeat(UIGame5Root.GetInstance());
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (2)/PokerGame/mUnOpenPokerArray/0") != null, 5f));
            Game5.UIGame5TopTipsPage banner = null;
            Assert.True(Harness.AnotherPlayerSitsAndLeaves(server, "5", "1", () => (banner = UnityEngine.Object.FindObjectOfType<Game5.UIGame5TopTipsPage>()) != null));
            // the other's sit-down and leave left the own tiles
            Assert.NotNull(Harness.Find("DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (2)/PokerGame/mUnOpenPokerArray/0"));
            Assert.Contains("new table", Field<UnityEngine.UI.Text>(banner, "mContentText").text);
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(banner, "mCloseButton").gameObject));
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<Game5.UIGame5TopTipsPage>() == null, 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoFourthCardComesToBeSqueezedAndADoubleTapTurnsIt()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dpeek", "5");
            var poker = Field<Game5.UIGame5PlayerPoker>(DominoSeat(UIGame5Root.GetInstance()), "mUIGame4PlayerPokerGame");
            // the own turns are answered until the fourth card comes, face down under the big card
            var root = UIGame5Root.GetInstance();
            UnityEngine.GameObject answered = null;
            Assert.True(Harness.RunUntil(() =>
            {
                if (Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard")?.cardList.Length == 4) return true;
                // each turn's page once (a second answer would be taken as the next street's): a call where one is offered and taken, else a check
                var page = Harness.Find(ConfirmPage);
                if (page == null || page == answered) return false;
                answered = page;
                if (!(Harness.Find(ConfirmPage + "/mCallButton") != null && Harness.Tap(ConfirmPage + "/mCallButton")) && Harness.Find(ConfirmPage + "/mCheckButton") != null)
                    Harness.Tap(ConfirmPage + "/mCheckButton");
                return false;
            }, 20f));
            Assert.True(Harness.RunUntil(() => Field<bool>(poker, "mIsShowFourthCard"), 5f));
            string bigCard = "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (2)/PokerGame/mBigCardGo";
            Assert.NotNull(Harness.Find(bigCard));
            Assert.False(Field<UnityEngine.UI.Image[]>(poker, "mOpenPokerArray")[3].gameObject.activeInHierarchy);
            // a drag on it opens the squeeze page of the hidden pair, whose drag up turns the cards
            var finger = UnityEngine.EventSystems.EventSystem.Press(Harness.Find(bigCard));
            UnityEngine.EventSystems.EventSystem.Move(finger, new UnityEngine.Vector2(0, 40));
            UnityEngine.EventSystems.EventSystem.Release(finger);
            Game5.UIGame5CheckCardPage squeeze = null;
            Assert.True(Harness.RunUntil(() => (squeeze = UnityEngine.Object.FindObjectOfType<Game5.UIGame5CheckCardPage>()) != null, 5f));
            UnityEngine.EngineLoop.Tick();
            finger = UnityEngine.EventSystems.EventSystem.Press(Harness.Find("DyUIRoot/Game5CheckCardPage/mRoot"));
            UnityEngine.EventSystems.EventSystem.Move(finger, new UnityEngine.Vector2(0, 150));
            // by what the finger moved in the canvas's units: half of the 300 that turn them fully
            Assert.Equal(0.5f, Field<float>(squeeze, "mMoveNormalizedTime"), 3);
            UnityEngine.EventSystems.EventSystem.Release(finger);
            // two taps within two seconds ask the table to show the card: it turns face up and the squeeze ends
            Assert.True(Harness.Tap(bigCard));
            UnityEngine.EngineLoop.Tick();
            Assert.True(Harness.Tap(bigCard));
            Assert.True(Harness.RunUntil(() => Harness.Find(bigCard) == null && Field<UnityEngine.UI.Image[]>(poker, "mUnOpenPokerArray")[3].gameObject.activeInHierarchy, 10f));
            Assert.Null(UnityEngine.Object.FindObjectOfType<Game5.UIGame5CheckCardPage>());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoSqueezePageOpenAtTheResultClosesWithIt()
    {
        // the seed's house bets over the check after the fourth tile: the turn's page opens again over the squeeze page
        var server = Harness.StartServer(6);
        try
        {
            SitAtTable(server, "dsqz", "5");
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage + "/mCheckButton") != null, 10f));
            Assert.True(Harness.Tap(ConfirmPage + "/mCheckButton"));
            // the fourth tile comes while the first deal's first tile still flies: that one lands full size all the same
            var house = Field<System.Collections.Generic.List<Game5.UIGame5Player>>(UIGame5Root.GetInstance(), "mGamePlayerList").Find(p => p.GetPlayerId() == "house");
            var first = Field<UnityEngine.UI.Image[]>(house.GetSendCards(), "mPokerImage")[0];
            Assert.True(Harness.RunUntil(() => first.transform.localScale == UnityEngine.Vector3.one, 2f));
            // a drag on the fourth tile's big card opens the squeeze page
            string bigCard = "DyUIRoot/Game5/mGame4PlayerArray/PlayerInfo_0 (2)/PokerGame/mBigCardGo";
            Assert.True(Harness.RunUntil(() => Harness.Find(bigCard) != null, 10f));
            var finger = UnityEngine.EventSystems.EventSystem.Press(Harness.Find(bigCard));
            UnityEngine.EventSystems.EventSystem.Move(finger, new UnityEngine.Vector2(0, 40));
            UnityEngine.EventSystems.EventSystem.Release(finger);
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<Game5.UIGame5CheckCardPage>() != null, 5f));
            // the result hides the big card and closes the squeeze page with it
            PlayDominoRound();
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<Game5.UIGame5CheckCardPage>() == null, 1f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BigTwoDealtCardPressRaisesItAndASecondPressDropsIt()
    {
        var server = Harness.StartServer();
        try
        {
            // entering a Big Two table seats the player and deals 13 cards into the hand
            EnterRoom(server, "b2deal", "14");
            CardDataManager manager = null;
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game14/cardManager") != null, 5f));
            manager = UIGame14Root.GetInstance().cardManager;
            Assert.Equal(13, manager.HandCardCount);
            // the hand's second card (name "2", index 1) goes up with its back shown
            string card = "DyUIRoot/Game14/cardManager/CardNormal/2";
            Harness.Tap(card);
            Assert.Contains(1, manager.cardIndex);
            Assert.Equal(34f, Harness.Find(card).transform.localPosition.y);
            Assert.NotNull(Harness.Find(card + "/back"));
            // pressed again it goes back down
            Harness.Tap(card);
            Assert.DoesNotContain(1, manager.cardIndex);
            Assert.Equal(0f, Harness.Find(card).transform.localPosition.y);
            // two cards of a rank raised alone (the first lead's card dropped) are a shape: GROUP puts them in a group, which a tap chooses and UNGROUP gives back
            foreach (int raised in manager.cardIndex.ToArray()) Harness.Tap("DyUIRoot/Game14/cardManager/CardNormal/" + (raised + 1));
            var hand = Field<System.Collections.Generic.List<int>>(manager, "originalCard");
            int first = hand.FindIndex(c => hand.FindAll(d => d % 100 == c % 100).Count >= 2);
            int second = hand.FindIndex(first + 1, c => c % 100 == hand[first] % 100);
            Harness.Tap("DyUIRoot/Game14/cardManager/CardNormal/" + (first + 1));
            Harness.Tap("DyUIRoot/Game14/cardManager/CardNormal/" + (second + 1));
            Assert.Equal("GROUP", Harness.Find("DyUIRoot/Game14/cardManager/groupBtn/Text").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Harness.Tap("DyUIRoot/Game14/cardManager/groupBtn"));
            Assert.Equal(11, manager.HandCardCount);
            Assert.True(Harness.Tap("DyUIRoot/Game14/cardManager/groupCard/1"));
            Assert.Equal("UNGROUP", Harness.Find("DyUIRoot/Game14/cardManager/groupBtn/Text").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Harness.Tap("DyUIRoot/Game14/cardManager/groupBtn"));
            Assert.Equal(13, manager.HandCardCount);
            Assert.Null(Harness.Find("DyUIRoot/Game14/cardManager/groupCard/1"));
        }
        finally { server.Stop(); }
    }

    /// <summary>Plays the Big Two hand dealt to its result (each own turn: a pass where there is a play to beat, else a lead of the lowest card, raised already on the first lead); the own result row.</summary>
    static string PlayBigTwoHand()
    {
        var moves = Harness.Find("DyUIRoot/Game14/mMoveRoot").transform;
        string bar = "DyUIRoot/Game14/mPlayBar";
        // the result closes the move list with a row for each seat, the own first
        string Row(int back) => Harness.Find("DyUIRoot/Game14/mMoveRoot/" + (moves.childCount - back) + "/gameStart")?.GetComponent<UnityEngine.UI.Text>().text;
        bool Over() => Row(0) != null && Row(1) != null;
        for (int turn = 0; turn < 30 && !Over(); turn++)
        {
            Assert.True(Harness.RunUntil(() => Harness.Find(bar) != null || Over(), 5f));
            if (Over()) break;
            int rows = moves.childCount;
            if (Harness.Find(bar + "/mPassButton") == null && UIGame14Root.GetInstance().cardManager.cardIndex.Count == 0)
                Harness.Tap("DyUIRoot/Game14/cardManager/CardNormal/1");
            Assert.True(Harness.Tap(bar + (Harness.Find(bar + "/mPassButton") != null ? "/mPassButton" : "/mPlayButton")));
            Assert.True(Harness.RunUntil(() => moves.childCount > rows + 1, 5f));
        }
        Assert.True(Harness.RunUntil(Over, 5f));
        return Row(1);
    }

    [Fact]
    public void BigTwoHandIsPlayedToItsResultAndPaysTheWinnerTheSeatSearchSeatsThePlayerAtATableOfTheChosenStakeAndTheHistoryPageReplaysTheChosenHand()
    {
        var server = Harness.StartServer();
        try
        {
            // entering room 1 seats the player and deals the seed's hand: the house beats each lead and is out of cards first, and wins the blind for each card left, as the result rows say
            EnterRoom(server, "b2play", "14");
            // opened before any hand has ended, the page shows no row to tap
            Assert.True(Harness.Tap("DyUIRoot/Game14/mHistoryButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game14HistoryPage") != null && Harness.Find("DyUIRoot/waitTipsPage") == null, 5f));
            Assert.False(Harness.Tap("DyUIRoot/Game14HistoryPage/mHistoryPageItemArray/0"));
            Assert.True(Harness.Tap("DyUIRoot/Game14HistoryPage/btnClose"));
            Assert.Equal("b2play -" + MoneyFormat.Format(1200) + "  " + MoneyFormat.Format(98800), PlayBigTwoHand());
            // the seat search asks for a table of the chosen stake (the third tab: room 3) and joins one, which deals the next hand; the page closes
            Assert.True(Harness.Tap("DyUIRoot/Game14/mSeatButton"));
            UIGame14SeatPage seats = null;
            Assert.True(Harness.RunUntil(() => (seats = UnityEngine.Object.FindObjectOfType<UIGame14SeatPage>()) != null && LobbyManager.GetInstance().GetCacheOpenThingsInfo() != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/Big2Seat/mTableLimitTapBar/2"));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(seats, "mSearchBtn").gameObject));
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => UIGame14Root.GetInstance() != null && UnityEngine.Object.FindObjectOfType<UIGame14SeatPage>() == null, 5f));
            // the next hand goes the same way, at room 3's blind of 900
            Assert.Equal("b2play -" + MoneyFormat.Format(10800) + "  " + MoneyFormat.Format(88000), PlayBigTwoHand());
            // the table's history button opens the page, which asks for the hands: the newest (room 3) is shown first, with the own cards left
            Assert.True(Harness.Tap("DyUIRoot/Game14/mHistoryButton"));
            UIGame14HistoryPage page = null;
            Assert.True(Harness.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<UIGame14HistoryPage>()) != null, 5f));
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.GameObject>(page, "mLeftRoot").activeSelf, 5f));
            Assert.Null(Harness.Find("DyUIRoot/waitTipsPage"));
            Assert.Equal("3", Field<UnityEngine.UI.Text>(page, "roomNum").text);
            foreach (string own in new[] { "cardManager", "cardManagerS" })
                Assert.Equal("41 50 9 36 5 12 49 23 10 56 33 57", string.Join(" ", Enumerable.Range(1, 12).Select(k => Harness.Find("DyUIRoot/Game14HistoryPage/" + own + "/mCardRoot/" + k)?.GetComponent<UnityEngine.UI.Image>().sprite.name)));
            // the older row replays its hand
            var rows = Field<UIGame14HistoryPageItem[]>(page, "mHistoryPageItemArray");
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(rows[1].gameObject));
            Assert.Equal("1", Field<UnityEngine.UI.Text>(page, "roomNum").text);
            Assert.Equal(new[] { 207, 110, 211, 308, 108, 101, 309, 412, 312, 409, 111, 401 }, Field<Game14.HistoryMy>(page, "cardManager").GetHandLeftCard());
            // one page was opened, and its close leaves none
            Assert.True(Harness.Tap("DyUIRoot/Game14HistoryPage/btnClose"));
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIGame14HistoryPage>() == null, 3f));
        }
        finally
        {
            // the stake chosen outlives the page (the quick seat pages share it): the next test starts from the first
            UIQuickSeatPage.sTableLimitIndex = 0;
            server.Stop();
        }
    }

    [Fact]
    public void TexasAllInShowsTheWholeBoardAndEqualHandsSplitThePot()
    {
        // the deal where both hands play the board (Q 4 A 4 10 over a two and a nine, a seven and a five): equal hands
        var server = Harness.StartServer(8);
        try
        {
            SitAtTable(server, "ttie", "4");
            var root = UIGame4Root.GetInstance();
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() == MonoSingleton<LobbyManager>.GetInstance().GetSelfChair(), 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game4/mAllInButton"));
            // the rest of the board is dealt and shown; what the house cannot match comes back and the pot is split: both seats win, the
            // player's chips are its small blind and all-in back (100,000), the house's half the pot (5,000)
            string win = "DyUIRoot/Game4/mPlayers/{0}/mPokerRootObj/mUIGame4PlayerPokerGame/mPlayerResult/mWinTextGameObject";
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0 && Harness.Find(string.Format(win, 2)) != null, 10f));
            Assert.Equal(new[] { 12, 36, 1, 52, 10 }, root.GetPublicCards().ToArray());
            Assert.NotNull(Harness.Find(string.Format(win, 0)));
            var members = MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList();
            Assert.Equal(new long[] { 5000, 100000 }, new[] { 0, 2 }.Select(chair => members.Find(m => m.chair == chair).jetton));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoRaiseOverAHouseBetPutsItsAmountAndTheFourthTileShowsTheBestPoints()
    {
        // the deal where the house bets over the first check, and the player's four tiles (1|6 2|2 0|4 3|4) count 8 and 4
        var server = Harness.StartServer(3);
        try
        {
            SitAtTable(server, "draise", "5");
            var seat = DominoSeat(UIGame5Root.GetInstance());
            // a check (each turn's page once) is met by the house's bet; the confirm page's least raise over it goes in, no more
            UnityEngine.GameObject answered = null;
            Assert.True(Harness.RunUntil(() =>
            {
                var page = Harness.Find(ConfirmPage);
                if (page == null || page == answered) return false;
                if (Harness.Find(ConfirmPage + "/mCallButton") != null) return true;
                answered = page;
                Harness.Tap(ConfirmPage + "/mCheckButton");
                return false;
            }, 10f));
            // (the seat's room member holds its chips, as the profile reads them)
            var me = MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList().Find(m => m.chair == 2);
            Assert.Equal(100000 - 100, me.jetton);
            Assert.True(Harness.RunUntil(() => Harness.Tap(ConfirmPage + "/mConfirmButton"), 5f));
            Assert.True(Harness.RunUntil(() => me.jetton != 100000 - 100, 5f));
            Assert.Equal(100000 - 100 - 400, me.jetton);
            var poker = Field<Game5.UIGame5PlayerPoker>(seat, "mUIGame4PlayerPokerGame");
            Assert.True(Harness.RunUntil(() => Field<System.Collections.Generic.List<int>>(poker, "mHandCardFromServer").Count == 4, 5f));
            // the fourth tile: the seat's points are the hand's best two pairs
            Assert.Equal(new[] { 8, 4 }, Field<int[]>(poker, "mNewPoint"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoBetOverTheHousesLastChipsPutsNoMoreThanTheAllInMost()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dcap", "5");
            var me = MonoSingleton<LobbyManager>.GetInstance().GetCurrentMemberList().Find(m => m.chair == 2);
            // the slider dragged near its top bets 9,800 of the house's 9,900, which the house calls
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage + "/mSlideButton") != null, 10f));
            var finger = UnityEngine.EventSystems.EventSystem.Press(Harness.Find(ConfirmPage + "/mSlideButton"));
            UnityEngine.EventSystems.EventSystem.Move(finger, new UnityEngine.Vector2(0, 200));
            UnityEngine.EventSystems.EventSystem.Release(finger);
            Assert.Equal("9,800", Harness.Find(ConfirmPage + "/mTotalText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Harness.Tap(ConfirmPage + "/mConfirmButton"));
            // the fourth tile's turn: the house's last 100 are the most to bet, below the least bet (200); the panel and its Confirm put 100
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage + "/mNumPercent9")?.GetComponent<UnityEngine.UI.Text>().text == "90", 10f));
            Assert.Equal("100", Harness.Find(ConfirmPage + "/mTotalText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Harness.Tap(ConfirmPage + "/mConfirmButton"));
            Assert.True(Harness.RunUntil(() => me.jetton != 100000 - 100 - 9800, 5f));
            Assert.Equal(100000 - 100 - 9800 - 100, me.jetton);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BigTwoFullHouseOfAcesAndKingsIsAShapeTheGroupButtonTakes()
    {
        UnityEngine.EngineLoop.ClearScene(true);
        new UnityEngine.GameObject("DyUIRoot").AddComponent<UnityEngine.Canvas>();
        new UnityEngine.GameObject("Camera").AddComponent<UnityEngine.Camera>();
        // the table's root, as the game state makes it on entering a Big Two room
        var table = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>(CStateGame.GameRootPath + "14"));
        table.name = "Game14";
        table.transform.SetParent(UnityEngine.GameObject.Find("DyUIRoot").transform, false);
        // the deal: three aces, two kings and eight small cards (server codes: rank plus 0, 16, 32 or 48 by suit)
        int[] dealt = { 1, 17, 33, 13, 29, 3, 20, 37, 54, 7, 24, 41, 59 };
        MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(9, new GameEvent { gameid = "14", subcmd = Big2Proto.SubCmd.SEND_HAND_CARD, json = UnityEngine.JsonUtility.ToJson(new Big2Proto.SC_SUBS_SEND_HAND_CARD { cardList = dealt }) });
        var manager = UIGame14Root.GetInstance().cardManager;
        var hand = (System.Collections.Generic.List<int>)typeof(CardDataManager).GetField("originalCard", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(manager);
        // the aces and kings raised: a full house, which the group button takes into a group
        for (int i = 0; i < hand.Count; i++)
            if (hand[i] % 100 == 1 || hand[i] % 100 == 13) Harness.Tap("DyUIRoot/Game14/cardManager/CardNormal/" + (i + 1));
        Assert.Equal(Big2HandType.fullHouse, manager.handCType);
        Assert.True(Harness.Tap("DyUIRoot/Game14/cardManager/groupBtn"));
        Assert.Equal(8, manager.HandCardCount);
    }
}
