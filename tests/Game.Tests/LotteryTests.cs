using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Part lottery: the lottery (game 40) and Joker Poker (game 30).
public class LotteryTests
{
    static LotteryProto.oneRoom Room() => new LotteryProto.oneRoom
    {
        roomType = 1, multiple = 2, minBet = 100, maxBet = 1000,
        disc = new LotteryProto.roomDisc { disc_normal = 1000, disc_4d = 3000, disc_3d = 2000, disc_2d = 1000 },
        odds = new[] { new LotteryProto.roomOdds { betType = 1, odds = 30000000, odds_1 = 5, odds_2 = 6 } },
        specailOdds = new[] { new LotteryProto.specalNumRoomOdds { betType = 1, detail = new[] { new LotteryProto.specalNumDetail { specalNum = "1234", odds = 50000000 } } } },
    };

    [Fact]
    public void BetLinePaysTheStakeLessTheDiscountOfItsBucketAtItsOdds()
    {
        var root = new GameObject("UIGame40Root").AddComponent<UIGame40Root>();
        root.curGameId = 1;
        root.speace4D = 1;
        root.curCountryId = 3;
        var line = root.GetBetData(Room(), "5678", "100", 1);
        Assert.Equal(200, line.betJetton);
        Assert.Equal(140, line.betActualJetton);
        Assert.Equal(30000000, line.odds);
        Assert.Equal(1, line.roomType);
        Assert.Equal(3, line.countryType);
        // a special number keeps odds_1/odds_2 of the table and takes its own odds
        var special = root.GetBetData(Room(), "1234", "100", 1);
        Assert.Equal(50000000, special.odds);
        Assert.Equal(5, special.odds_1);
        // room types from 3 on take the normal discount
        root.curGameId = 7;
        Assert.Equal(180, root.GetBetData(Room(), "5678", "100", 1).betActualJetton);
    }

    static object lastEvent;
    static void Keep(int id, object data) => lastEvent = data;

    [Fact]
    public void ASubmittedSlipIsPaidAndListedInTheBetHistory()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("lotto", "secret"));
            long coins = server.Accounts["lotto"].Coins;
            RenteZo<LobbyManager>.GetInstance().EnterRoom("40", "1");
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => UIGame40Root.GetInstance() != null, 5f));
            var root = UIGame40Root.GetInstance();
            RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(11, Keep);
            root.curGameId = 1;
            root.speace4D = 1;
            root.curCountryId = 1;
            var slip = new LotteryProto.CS_SUBS_SEND_BET { betLists = new[] { root.GetBetData(GameServer.Server.LotteryRooms[0], "1234", "1000", 1) } };
            lastEvent = null;
            mn.bbb(enMSGID.CMD_GAME_MESSAGE, "40", 1, JsonUtility.ToJson(slip));
            Assert.True(Harness.RunUntil(() => lastEvent is LotteryEventData));
            var reply = ((LotteryEventData)lastEvent).sendBet;
            Assert.True(reply.isOk);
            Assert.Equal(coins - 700, reply.totalJetton);
            Assert.Equal(coins - 700, server.Accounts["lotto"].Coins);
            // the room shows the new balance, then the slip's details
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/LotterySendBet") != null, 6f));
            Assert.Equal(mp.bds(coins - 700), Field<Text>(root, "myCoin").text);

            lastEvent = null;
            LMNetManager.SendRequest(JsonUtility.ToJson(new ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY { cmd = 106, isBetList = true }), false);
            Assert.True(Harness.RunUntil(() => lastEvent is ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY));
            var move = ((ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY)lastEvent).nb.Single();
            Assert.Equal(reply.strRef, move.strRef);
            Assert.Equal("1234", move.betDetail.Single().betNumber);
        }
        finally
        {
            RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(11, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void ASlipWithNoStakeIsRefusedBeforeItIsSent()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("lotto2", "secret"));
            long coins = server.Accounts["lotto2"].Coins;
            RenteZo<LobbyManager>.GetInstance().EnterRoom("40", "1");
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => UIGame40Root.GetInstance() != null, 5f));
            // the quick bet page checks the stake against the room's limits and sends nothing
            UIGame40Root.GetInstance().SubmitBet();
            Assert.True(Harness.RunUntil(() => Object.FindObjectsOfType<Text>().Any(t => t.gameObject.activeInHierarchy && t.text.StartsWith("The bet Number must be >=")), 5f));
            Harness.RunUntil(() => false, 0.5f);
            Assert.Equal(coins, server.Accounts["lotto2"].Coins);
        }
        finally { server.Stop(); }
    }

    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);

    [Fact]
    public void JokerPokerDealsFiveCardsAndTheDrawKeepsTheHeldOnes()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterJokerRoom(server, "joker");
            long coins = server.MemberOf(server.Accounts["joker"]).jetton;
            RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            int bet = Field<int>(root, "myOdds");
            Assert.Equal(10, bet);

            // deal: the table's button sends the bet; five cards come back and may be held
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => lastEvent is fh && !Field<bool>(root, "mCardR"), 5f));
            var deal = ((fh)lastEvent).ni;
            Assert.Equal(5, deal.cardList.Distinct().Count());
            Assert.Equal(coins - bet, deal.allPacketJetton);
            Assert.True(Field<bool>(root, "isDeal"));

            // hold the first and third cards, then draw: the held ones stay, the hand is paid
            Assert.True(Harness.Tap("DyUIRoot/Game30/fiveHold/0"));
            Assert.True(Harness.Tap("DyUIRoot/Game30/fiveHold/2"));
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => lastEvent is fh && !Field<bool>(root, "isDeal"), 5f));
            var draw = ((fh)lastEvent).oq;
            Assert.Equal(new[] { 0, 2 }, draw.clientHoldSeq);
            Assert.Equal(deal.cardList[0], draw.cardList[0]);
            Assert.Equal(deal.cardList[2], draw.cardList[2]);
            // the table holds the account's coins while it plays
            Assert.Equal(coins - bet + draw.iWinScore, server.MemberOf(server.Accounts["joker"]).jetton);
            Assert.Equal(draw.allPacketJetton, server.MemberOf(server.Accounts["joker"]).jetton);
        }
        finally
        {
            RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void TheJokerRoomPageListsTheRoomsOfItsTypeAndJoinsOne()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("roomer", "secret"));
            Assert.True(Object.FindObjectOfType<UILobbyForVerticalReal>().OnClickFiveJokerItem(0));
            // the page asks the rooms of type 1001 (multiplier 1, group 1): room 1 is listed
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/FiveJokerRoomPage/mItemCatch")?.GetComponentsInChildren<UIRoomFivePageItem>()
                .Select(r => r.GetNowGridPoker().roomId).SequenceEqual(new[] { 1 }) == true, 5f));
            Assert.Equal("1X", Harness.Find("DyUIRoot/FiveJokerRoomPage/multipParent").transform.GetChild(0).Find("Text").GetComponent<Text>().text);
            Assert.True(Harness.Tap("DyUIRoot/FiveJokerRoomPage/mItemCatch/1/mJoinButton"));
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => UIGame30Root.GetInstance() != null, 5f));
            Assert.Equal("1", server.RoomOf(server.Accounts["roomer"]).RoomId);
        }
        finally { server.Stop(); }
    }

    /// <summary>Enters Joker Poker room 1 from the lobby and waits for its table.</summary>
    static UIGame30Root EnterJokerRoom(GameServer.Server server, string account)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        RenteZo<LobbyManager>.GetInstance().EnterRoom("30", "1");
        Assert.True(Harness.RunUntilState("CStateGame"));
        Assert.True(Harness.RunUntil(() => UIGame30Root.GetInstance() != null, 5f));
        return UIGame30Root.GetInstance();
    }

    /// <summary>Deals and draws with no hold until a hand wins; the winning draw.</summary>
    static JokerPokerProto.SC_SUBS_HOLD_CARD PlayUntilAWin(UIGame30Root root)
    {
        JokerPokerProto.SC_SUBS_HOLD_CARD draw = null;
        for (int hand = 0; hand < 40 && (draw == null || draw.iWinScore == 0); hand++)
        {
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => lastEvent is fh && !Field<bool>(root, "mCardR"), 5f));
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => lastEvent is fh && !Field<bool>(root, "isDeal"), 5f));
            draw = ((fh)lastEvent).oq;
        }
        Assert.True(draw.iWinScore > 0);
        return draw;
    }

    [Fact]
    public void AWonHandIsSavedIntoTheTablesBalance()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterJokerRoom(server, "saver");
            RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            var draw = PlayUntilAWin(root);
            // the win is shown on its paytable row until saved; save counts it into the money
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game30/saveBtn") != null, 5f));
            Assert.Equal(draw.iWinScore, Field<long>(root, "myWinCoin"));
            Assert.True(Harness.Tap("DyUIRoot/Game30/saveBtn"));
            Assert.True(Harness.RunUntil(() => Field<long>(root, "myWinCoin") == 0, 5f));
            long table = server.MemberOf(server.Accounts["saver"]).jetton;
            Assert.Equal(draw.allPacketJetton, table);
            Assert.Equal(table, Field<long>(root, "myMoney"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game30/moneyPanel/textMoney").GetComponent<Text>().text == mp.bds(table), 10f));
        }
        finally
        {
            RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void AWonHandIsGambledAndCollectedBackToTheTable()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterJokerRoom(server, "gambler");
            RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            var draw = PlayUntilAWin(root);
            long table = server.MemberOf(server.Accounts["gambler"]).jetton;

            // gamble: the win is staked, a guess doubles or loses it, collect brings it back
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game30/btnGmable") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/Game30/btnGmable"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/FiveJokerGamble/bigBtn") != null, 5f));
            Assert.Equal(table - draw.iWinScore, server.MemberOf(server.Accounts["gambler"]).jetton);
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/FiveJokerGamble/bigBtn"));
            Assert.True(Harness.RunUntil(() => lastEvent is fh && ((fh)lastEvent).nc == 13, 5f));
            long amount = ((fh)lastEvent).or.GambleAmount;
            Assert.True(amount == 0 || amount == 2 * draw.iWinScore);
            Assert.True(Harness.Tap("DyUIRoot/FiveJokerGamble/collectBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/FiveJokerGamble") == null, 5f));
            Assert.Equal(table - draw.iWinScore + amount, server.MemberOf(server.Accounts["gambler"]).jetton);
            Assert.Equal(server.MemberOf(server.Accounts["gambler"]).jetton, Field<long>(root, "myMoney"));
        }
        finally
        {
            RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void TheJokerRulesOpenFromTheTableAndClose()
    {
        var server = Harness.StartServer();
        try
        {
            EnterJokerRoom(server, "reader");
            Assert.True(Harness.Tap("DyUIRoot/Game30/openRule"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIGame30Rule/close") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/UIGame30Rule/close"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIGame30Rule") == null, 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void LeavingTheJokerTableReturnsToTheLobbyWithTheTablesCoins()
    {
        var server = Harness.StartServer();
        try
        {
            EnterJokerRoom(server, "leaver");
            long table = server.MemberOf(server.Accounts["leaver"]).jetton;
            Assert.Equal(0, server.Accounts["leaver"].Coins);
            Assert.True(Harness.Tap("DyUIRoot/Game30/lobby"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/MessageBoxPageVertical/mOkButton") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntilState("CStateHome", 5f));
            Assert.Equal(table, server.Accounts["leaver"].Coins);
            Assert.Equal(table, RenteZo<LoginManager>.GetInstance().bxj().coin);
        }
        finally { server.Stop(); }
    }
}
