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
