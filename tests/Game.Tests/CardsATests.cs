using System.Reflection;
using Xunit;

// Part cardsA: the Texas Hold'em table (game 4) and the Domino QiuQiu table (game 5), from the
// lobby through the server stand-in's round.
public class CardsATests
{
    const string ConfirmPage = "DyUIRoot/Game5/mUserBar";

    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    /// <summary>Logs in, enters room 1 of the game and sits down with a buy-in.</summary>
    static void SitAtTable(GameServer.Server server, string account, string gameId)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        RenteZo<LobbyManager>.GetInstance().EnterRoom(gameId, "1");
        Assert.True(Harness.RunUntilState("CStateGame"));
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game" + gameId) != null, 5f));
        RenteZo<LobbyManager>.GetInstance().SendRoomEnter(gameId, "1", 5000);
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
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0
                && root.GetTurnChair() == RenteZo<LobbyManager>.GetInstance().GetSelfChair(), 10f));
            Assert.True(root.GetBigBlind() > 0);
            Assert.True(root.GetPot() >= root.GetBigBlind());
            // calling through every street brings the five public cards and the showdown
            for (int street = 0; street < 4 && root.GetTurnChair() >= 0; street++)
            {
                int before = root.GetPublicCards().Count;
                // the table's own buttons: call when there is something to call, else check
                Assert.True(Harness.Tap("DyUIRoot/Game4/mCallButton") || Harness.Tap("DyUIRoot/Game4/mCheckButton"));
                Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0 || root.GetPublicCards().Count > before, 10f));
            }
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0, 10f));
            Assert.Equal(5, root.GetPublicCards().Count);
            Assert.Equal(0, root.GetPot());
            // the coins off the table follow the server's after each own bet
            Assert.Equal(server.Accounts["tex"].Coins, RenteZo<LoginManager>.GetInstance().bxj().coin);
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
            // fold chosen in advance: the next own turn is answered with a fold and the round ends
            root.SetSelcetChoice(1);
            root.SendBet(TPBetState.enTPBetState_CALL, 0);
            Assert.True(Harness.RunUntil(() => root.GetTurnChair() < 0, 10f));
            Assert.Equal(0, root.GetSelcetChoice());
            Assert.True(root.GetPublicCards().Count < 5);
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
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            int chair = RenteZo<LobbyManager>.GetInstance().GetSelfChair();
            Assert.True(root.IsSitdownBusy(chair));
            RenteZo<LobbyManager>.GetInstance().SendStandUp();
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() < 0, 10f));
            Assert.False(root.IsSitdownBusy(chair));
            Assert.Equal(-1, server.MemberOf(server.Accounts["stand"]).chair);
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
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game4/mBackButton"));
            Assert.True(Harness.RunUntilState("CStateHome"));
            Assert.Null(server.RoomOf(server.Accounts["tback"]));
            Assert.Null(UIGame4Root.GetInstance());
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
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            var seat = root.GetPlayerByChair(RenteZo<LobbyManager>.GetInstance().GetSelfChair());
            var head = Field<UnityEngine.UI.Button>(Field<UIGame4PlayerPoker>(seat, "mUIGame4PlayerPokerGame"), "mHeadButton");
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(head.gameObject));
            UIGame4ProfilePage page = null;
            Assert.True(Harness.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<UIGame4ProfilePage>()) != null, 5f));
            Assert.Equal(server.Accounts["prof"].Name, Field<UnityEngine.UI.Text>(page, "mNameText").text);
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
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            // a quick chat line picked on the chat page goes to the table and back to the seat
            var page = mn.bax(mn.zv()).GetComponent<UIGame4ChatPage>();
            page.OnClickShortMsgItem(null, "nice hand");
            var talk = Field<UIGame4Talk>(root.GetPlayerByChair(RenteZo<LobbyManager>.GetInstance().GetSelfChair()), "mTalk");
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.UI.Text>(talk, "mContentWord").text == "nice hand", 5f));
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
            // the move tab lists the round so far: the player's small blind first
            Assert.StartsWith(server.Accounts["tlog"].Name + " SMALLBLIND 50\n", Field<UnityEngine.UI.Text>(page, "mGameMoveText").text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoRoundRunsFromSittingDownToTheResult()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dom", "5");
            var root = UIGame5Root.GetInstance();
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0
                && Field<int>(root, "mTurnChair") == RenteZo<LobbyManager>.GetInstance().GetSelfChair(), 10f));
            // the confirm page opens on the own turn; its call brings the fourth card, a second
            // call the result
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 5f));
            Assert.True(Harness.Tap(ConfirmPage + "/mCallButton") || Harness.Tap(ConfirmPage + "/mCheckButton"));
            Assert.True(Harness.RunUntil(() => Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard") != null
                && Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard").cardList.Length == 4, 10f));
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 5f));
            Assert.True(Harness.Tap(ConfirmPage + "/mCallButton") || Harness.Tap(ConfirmPage + "/mCheckButton"));
            Assert.True(Harness.RunUntil(() => server.Accounts["dom"].Data.ContainsKey("round5") == false, 10f));
            // the table's history button opens the history page, which asks for and lists the hand
            Assert.True(Harness.Tap("DyUIRoot/Game5/mHistoryButton"));
            Game5.UIGame5HistoryPage page = null;
            Assert.True(Harness.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<Game5.UIGame5HistoryPage>()) != null
                && Field<UnityEngine.GameObject>(page, "mLeftRoot").activeSelf, 10f));
            Assert.Single(Field<System.Collections.Generic.List<string>>(page, "mHistoryList"));
        }
        finally { server.Stop(); }
    }

    /// <summary>The own seat of the Domino table, once the player sits.</summary>
    static Game5.UIGame5Player DominoSeat(UIGame5Root root)
    {
        Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
        return Field<System.Collections.Generic.List<Game5.UIGame5Player>>(root, "mGamePlayerList")[RenteZo<LobbyManager>.GetInstance().GetSelfChair()];
    }

    [Fact]
    public void DominoHeadOpensTheProfileCardOfTheSeatedPlayer()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "dprof", "5");
            var seat = DominoSeat(UIGame5Root.GetInstance());
            var head = Field<UnityEngine.UI.Button>(Field<Game5.UIGame5PlayerPoker>(seat, "mUIGame4PlayerPokerGame"), "mHeadButton");
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(head.gameObject));
            Game5.UIGame5ProfilePage page = null;
            Assert.True(Harness.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<Game5.UIGame5ProfilePage>()) != null, 5f));
            Assert.Equal(server.Accounts["dprof"].Name, Field<UnityEngine.UI.Text>(page, "mNameText").text);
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
            mn.bax(mn.bai()).GetComponent<Game5.UIGame5ChatPage>().SetShowChatText(null, "good luck");
            var talk = Field<Game5.UIGame5Talk>(seat, "mTalk");
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.UI.Text>(talk, "mContentWord").text == "good luck", 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BigTwoQuickSeatSearchSeatsThePlayerAtABigTwoTable()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("b2seat", "secret"));
            var page = mn.bax(mn.ur).GetComponent<UIGame14SeatPage>();
            page.OpenQuickSeatPage("14");
            Assert.True(Harness.RunUntil(() => LobbyManager.GetInstance().GetCacheOpenThingsInfo() != null, 5f));
            // the search asks for a table of the chosen stake and joins one
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(page, "mSearchBtn").gameObject));
            Assert.True(Harness.RunUntil(() => server.RoomOf(server.Accounts["b2seat"])?.GameId == "14", 5f));
            Assert.Equal(UIQuickSeatPage.sTableLimitIndex + 2, server.RoomOf(server.Accounts["b2seat"]).RoomType);
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => UIGame14Root.GetInstance() != null, 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BigTwoChatLineShowsInTheSendersTalkBubble()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "b2chat", "14");
            string id = server.Accounts["b2chat"].Id.ToString();
            ClientProto.RoomMember me = null;
            Assert.True(Harness.RunUntil(() => (me = RenteZo<LobbyManager>.GetInstance().GetCurrentMemberList().Find(m => m.id == id && m.chair >= 0)) != null, 10f));
            mn.bax(mn.uv).GetComponent<UIGame14ChatPage>().sendChatMsg(null, "your turn");
            var talk = Field<UIGame14Talk[]>(UIGame14Root.GetInstance(), "mTalks")[me.chair];
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.UI.Text>(talk, "mContentWord").text == "your turn", 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BigTwoHistoryPageListsTheHandsAndReplaysTheChosenOne()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("b2his", "secret"));
            // two hands played earlier, kept by the server oldest first
            foreach (int room in new[] { 1, 2 })
                GameServer.Server.History(server.Accounts["b2his"], "14").Add(UnityEngine.JsonUtility.ToJson(new Big2Proto.GameHistory
                {
                    roomId = room, uniqueId = 700 + room, blind = 100, chair = 1, handLeftCard = new[] { 103, 211 },
                    memList = new[] { new Big2Proto.hisMemberInfo { iChairId = 1, name = "b2his", winJetton = -300 }, new Big2Proto.hisMemberInfo { iChairId = 2, name = "other", cardCount = 0, winJetton = 300 } },
                }));
            var page = mn.bax(mn.uw).GetComponent<UIGame14HistoryPage>();
            page.openHistoryPage();
            // the newest hand is shown first, with the own cards left
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.GameObject>(page, "mLeftRoot").activeSelf, 5f));
            Assert.Equal("2", Field<UnityEngine.UI.Text>(page, "roomNum").text);
            Assert.Equal(new[] { 103, 211 }, Field<Game14.HistoryMy>(page, "cardManager").GetHandLeftCard());
            // the older row replays its hand
            var rows = Field<UIGame14HistoryPageItem[]>(page, "mHistoryPageItemArray");
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(rows[1].gameObject));
            Assert.Equal("1", Field<UnityEngine.UI.Text>(page, "roomNum").text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TexasBuyJackpotTakesTheChosenStakeOfTheRoom()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "tjp", "4");
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            var panel = Field<UIGame4BuyJackpot>(UIGame4Root.GetInstance(), "mBuyJackpot");
            // the room (type 1) offers 500, 1000 and 2000; the middle stake is bought from the coins
            Assert.Equal(1000, Field<int>(panel, "mBuyJackpotMoney2"));
            long before = server.Accounts["tjp"].Coins;
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(panel, "m1000Button").gameObject));
            Assert.True(Harness.RunUntil(() => Field<UnityEngine.UI.Image>(panel, "m1000CheckImg").gameObject.activeSelf, 5f));
            Assert.Equal(before - 1000, server.Accounts["tjp"].Coins);
            // the asset change the server sends brings the client's coins along
            Assert.True(Harness.RunUntil(() => RenteZo<LoginManager>.GetInstance().bxj().coin == before - 1000, 5f));
        }
        finally { server.Stop(); }
    }

    /// <summary>A second player on its own connection sits at room 1 of the game, then leaves for the lobby.</summary>
    static void AnotherPlayerSitsAndLeaves(GameServer.Server server, string gameId)
    {
        using var ws = new System.Net.WebSockets.ClientWebSocket();
        ws.ConnectAsync(new System.Uri("ws://127.0.0.1:" + server.Port), default).Wait();
        foreach (string json in new[] {
            "{\"cmd\":" + (int)enMSGID.CMD_LOGIN + ",\"body\":{\"account\":\"other\",\"password\":\"secret\"}}",
            "{\"cmd\":" + (int)enMSGID.CMD_ROOM_ENTER + ",\"body\":{\"gameid\":\"" + gameId + "\",\"roomid\":\"1\"}}",
            "{\"cmd\":" + (int)enMSGID.CMD_ROOM_SITDOWN + ",\"body\":{\"chair\":-1,\"roomid\":\"1\",\"takeInJetton\":5000}}",
            "{\"cmd\":" + (int)enMSGID.CMD_ROOM_BACKLOBBY + ",\"body\":{\"gameid\":\"" + gameId + "\",\"roomid\":\"1\"}}" })
            ws.SendAsync(System.Text.Encoding.UTF8.GetBytes(json), System.Net.WebSockets.WebSocketMessageType.Text, true, default).Wait();
        Assert.True(Harness.RunUntil(() => server.Accounts.TryGetValue("other", out var a) && a.Data.ContainsKey("round" + gameId) && server.RoomOf(a) == null, 5f));
    }

    [Fact]
    public void TexasTableLeftToOnePlayerOffersANewTable()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "tnew", "4");
            Assert.True(Harness.RunUntil(() => RenteZo<LobbyManager>.GetInstance().GetSelfChair() >= 0, 10f));
            AnotherPlayerSitsAndLeaves(server, "4");
            UIGame4TopTipsPage banner = null;
            Assert.True(Harness.RunUntil(() => (banner = UnityEngine.Object.FindObjectOfType<UIGame4TopTipsPage>()) != null, 5f));
            Assert.Contains("new table", Field<UnityEngine.UI.Text>(banner, "mContentText").text);
            // "new table" asks the server for a table of the same room type and closes the banner
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(banner, "mNewTableButton").gameObject));
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIGame4TopTipsPage>() == null, 5f));
            Assert.Equal(1, server.RoomOf(server.Accounts["tnew"]).RoomType);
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
            AnotherPlayerSitsAndLeaves(server, "5");
            Game5.UIGame5TopTipsPage banner = null;
            Assert.True(Harness.RunUntil(() => (banner = UnityEngine.Object.FindObjectOfType<Game5.UIGame5TopTipsPage>()) != null, 5f));
            Assert.Contains("new table", Field<UnityEngine.UI.Text>(banner, "mContentText").text);
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(Field<UnityEngine.UI.Button>(banner, "mCloseButton").gameObject));
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<Game5.UIGame5TopTipsPage>() == null, 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DominoSpecialHandWithABoughtJackpotShowsTheJackpotWin()
    {
        var server = Harness.StartServer();
        try
        {
            SitAtTable(server, "djp", "5");
            var root = UIGame5Root.GetInstance();
            DominoSeat(root);
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 10f));
            // a jackpot stake of 500 is bought, as the buy panel sends it
            long before = server.Accounts["djp"].Coins;
            mn.bbb(enMSGID.CMD_GAME_MESSAGE, "5", 6, UnityEngine.JsonUtility.ToJson(new DominoProto.CS_SUBS_BUY_JACKPOT { jackpotVal = 500 }));
            Assert.True(Harness.RunUntil(() => server.Accounts["djp"].Coins == before - 500, 5f));
            // the deal comes out as six god (a six on every tile): the room pays 100 times the stake
            object round = server.Accounts["djp"].Data["round5"];
            var mine = (System.Collections.Generic.List<int>)round.GetType().GetField("MyCards").GetValue(round);
            mine.Clear();
            mine.AddRange(new[] { 66, 16, 26 });
            ((System.Collections.Generic.List<int>)round.GetType().GetField("Deck").GetValue(round)).Insert(0, 36);
            Assert.True(Harness.Tap(ConfirmPage + "/mCallButton") || Harness.Tap(ConfirmPage + "/mCheckButton"));
            Assert.True(Harness.RunUntil(() => Field<DominoProto.SC_SUBS_SEND_HAND_CARD>(root, "mSendHandCard").cardList.Length == 4, 10f));
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 5f));
            Assert.True(Harness.Tap(ConfirmPage + "/mCallButton") || Harness.Tap(ConfirmPage + "/mCheckButton"));
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIGame5WinJackpotPage>() != null, 10f));
            Assert.Equal(before - 500 + 50000, server.Accounts["djp"].Coins);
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
            Assert.True(Harness.RunUntil(() => Harness.Find(ConfirmPage) != null, 10f));
            Assert.True(Harness.Tap(ConfirmPage + "/mCallButton") || Harness.Tap(ConfirmPage + "/mCheckButton"));
            // the fourth card stays face down under the big card, to be squeezed
            Assert.True(Harness.RunUntil(() => Field<bool>(poker, "mIsShowFourthCard"), 10f));
            var bigCard = Field<UnityEngine.GameObject>(poker, "mBigCardGo");
            Assert.True(bigCard.activeSelf);
            Assert.False(Field<UnityEngine.UI.Image[]>(poker, "mUnOpenPokerArray")[3].gameObject.activeSelf);
            // two taps within two seconds turn it over (and ask the table to show it)
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(bigCard));
            UnityEngine.EngineLoop.Tick();
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(bigCard));
            Assert.True(Field<bool>(bigCard.GetComponent<UIGame5DragCard>(), "mIsCardBack"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BigTwoCardPressRaisesItAndASecondPressDropsIt()
    {
        UnityEngine.EngineLoop.ClearScene(true);
        var table = new UnityEngine.GameObject("Game14");
        table.AddComponent<UIGame14Root>();
        var hand = new UnityEngine.GameObject("Hand");
        hand.transform.SetParent(table.transform, false);
        var manager = hand.AddComponent<CardDataManager>();
        table.GetComponent<UIGame14Root>().cardManager = manager;
        var card = new UnityEngine.GameObject("2", typeof(UnityEngine.RectTransform));
        card.transform.SetParent(hand.transform, false);
        new UnityEngine.GameObject("back", typeof(UnityEngine.RectTransform)).transform.SetParent(card.transform, false);
        card.AddComponent<CardMove>();
        UnityEngine.EngineLoop.Tick();
        // the hand's second card (name "2", index 1) goes up with its back shown
        UnityEngine.EventSystems.EventSystem.Tap(card);
        Assert.Equal(new[] { 1 }, manager.cardIndex);
        Assert.Equal(34f, card.transform.localPosition.y);
        // pressed again it goes back down
        UnityEngine.EventSystems.EventSystem.Tap(card);
        Assert.Empty(manager.cardIndex);
        Assert.Equal(0f, card.transform.localPosition.y);
    }
}
