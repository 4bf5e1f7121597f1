using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Part table: the roulette, sicbo and Seven Poker game messages between the program and the server
// stand-in, read through each game's reader from event 9, and the chip and dice rules the tables
// rest on. The table games' types are looked up by name, as the root classes are.
public class TableTests
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    static Type GameType(string name) => typeof(LobbyManager).Assembly.GetType(name);

    static object Get(object o, string field) => o.GetType().GetField(field, All).GetValue(o);

    /// <summary>Logs in, enters room 1 of the game and collects what event 9 posts.</summary>
    static List<object> EnterTable(GameServer.Server server, string account, string gameId, long coins = 0, string roomId = "1")
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        if (coins > 0) server.Accounts[account].Coins = coins;
        var posted = new List<object>();
        RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, (id, data) => posted.Add(data));
        RenteZo<LobbyManager>.GetInstance().EnterRoom(gameId, roomId);
        Assert.True(Harness.RunUntil(() => server.RoomOf(server.Accounts[account]) != null));
        return posted;
    }

    static object Await(List<object> posted, string type, string subField, int sub) =>
        Harness.RunUntil(() => posted.Any(p => p.GetType().FullName == type && (int)Get(p, subField) == sub))
            ? posted.Last(p => p.GetType().FullName == type && (int)Get(p, subField) == sub) : null;

    [Fact]
    public void RouletteTableBetsTheTappedNumberAndConfirmPaysTheRound()
    {
        var server = Harness.StartServer(7);
        try
        {
            // room 2 is the 24 table
            var posted = EnterTable(server, "roulette", "7", 0, "2");
            Type rootType = GameType("Game7.UIGame7Root");
            PropertyInfo instance = rootType.GetProperty("Instance", All);
            Assert.True(Harness.RunUntil(() => instance.GetValue(null) != null && (string)rootType.GetProperty("CurGameId", All).GetValue(instance.GetValue(null)) == "7"));
            var table = server.TableOf(server.Accounts["roulette"], "7");
            long before = server.Accounts["roulette"].Coins;
            // the fifth number button is number 5; the chip is the room's smallest, 100
            Assert.True(Harness.Tap("DyUIRoot/Game7/mTableChipsScp/mTableChipsItem24/mTableNumberChipsBtnHorizontal/4"));
            Assert.True(Harness.RunUntil(() => table.Unconfirmed.Count == 1));
            Assert.Equal(5, table.Unconfirmed[0].betStart);
            Assert.Equal(100, table.Unconfirmed[0].betCount);
            const string Confirm = "DyUIRoot/Game7/mTableButtonsScp/mConfirmButtonV";
            Assert.True(Harness.RunUntil(() => Harness.Find(Confirm).GetComponent<Button>().enabled));
            Assert.True(Harness.Tap(Confirm));
            object result = Get(Await(posted, "Game7.NetWorkData", "Command", 7), "SC_SUBS_GAME_RESULET");
            int ball = (int)Get(result, "ball");
            long expected = before - 100 + (ball == 5 ? 3600 : 0);
            Assert.Equal(expected, server.Accounts["roulette"].Coins);
            Assert.Equal(expected, (long)Get(Get(result, "nowPlayer"), "totalJetton"));
            // the history page lists the bet of the round and the balance after its payout
            Assert.True(Harness.Tap("DyUIRoot/Game7/mTableButtonsScp/mHistoryButton"));
            Transform rows = null;
            Assert.True(Harness.RunUntil(() => (rows = Harness.Find("DyUIRoot/Game7/mDataBaseScp/History/ScrollH/Viewport/mContentH")?.transform) != null && rows.childCount > 0));
            Assert.Equal(mp.bds(100), rows.GetChild(0).Find("text_amount").GetComponent<Text>().text);
            Assert.Equal(mp.bds(expected), rows.GetChild(0).Find("text_balance").GetComponent<Text>().text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void RouletteFiftyTableBetsANumberAboveTheOtherTables()
    {
        var server = Harness.StartServer(7);
        try
        {
            // room 4 is the 50 table
            EnterTable(server, "roulette50", "7", 0, "4");
            Assert.True(Harness.RunUntil(() => Game7.UIGame7Root.Instance != null && Game7.UIGame7Root.Instance.CurTableType == Game7.enTableType.T50));
            var table = server.TableOf(server.Accounts["roulette50"], "7");
            Assert.True(Harness.Tap("DyUIRoot/Game7/mTableChipsScp/mTableChipsItem50/mTableNumberChipsBtnHorizontal/40"));
            Assert.True(Harness.RunUntil(() => table.Unconfirmed.Count == 1));
            Assert.Equal(40, table.Unconfirmed[0].betStart);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SicboTableRefusesAChipAboveTheCoinsAndConfirmPlaysTheRound()
    {
        var server = Harness.StartServer(13);
        try
        {
            var posted = EnterTable(server, "sicbo", "13", 1500);
            Type rootType = GameType("Game13.UIGame13Root");
            PropertyInfo instance = rootType.GetProperty("Instance", All);
            Assert.True(Harness.RunUntil(() => instance.GetValue(null) != null && (string)rootType.GetProperty("GameId", All).GetValue(instance.GetValue(null)) == "13"));
            const string Buttons = "DyUIRoot/Game13/mTableButtonsScp/", Big = "DyUIRoot/Game13/mTableChipsScp/mTableChipsItem/mAreaButtons/1";
            var table = server.TableOf(server.Accounts["sicbo"], "13");
            // the chips are the room's 100, 500, 1000, 5000, 10000: 5000 is above the 1500 coins
            Assert.True(Harness.Tap(Buttons + "mBetChipsButtons/3"));
            Assert.True(Harness.Tap(Big));
            Harness.RunUntil(() => false, 0.5f);
            Assert.Empty(table.Unconfirmed);
            Assert.True(Harness.Tap(Buttons + "mBetChipsButtons/2"));
            Assert.True(Harness.Tap(Big));
            Assert.True(Harness.RunUntil(() => table.Unconfirmed.Count == 1));
            // area 1 is big: its start is 17, the highest big total
            Assert.Equal(17, table.Unconfirmed[0].betStart);
            Assert.True(Harness.Tap(Buttons + "mConfirmButton"));
            object result = Get(Await(posted, "Game13.SicboGameMessage", "subCmd", 7), "gameResult");
            int[] dice = (int[])Get(result, "ball");
            bool triple = dice.Distinct().Count() == 1;
            Assert.Equal(500 + (!triple && dice.Sum() >= 11 ? 2000 : 0), server.Accounts["sicbo"].Coins);
            // the dice history (a page of the horizontal layout) lists the round's period and dice as drawn
            int[] drawn = table.Draws.Last();
            Text history = UnityEngine.Object.FindObjectsOfType<Text>(true).Single(t => t.name == "mDiceText" && t.transform.parent.name == "m_DataHishtoryScp");
            Assert.True(Harness.RunUntil(() => history.text == "1: " + string.Join(" ", drawn)));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SevenPokerBuysChipsAndPlaysAHandToTheResult()
    {
        var server = Harness.StartServer(6);
        try
        {
            var posted = EnterTable(server, "poker7", "6");
            Assert.True(Harness.RunUntil(() => UIGame6Root.GetInstance() != null && UIGame6Root.GetInstance().CurServerCfgId == "1"));
            // the user bar binds its buttons in its Start, on the frame after the root starts
            EngineLoop.Tick();
            var account = server.Accounts["poker7"];
            long before = account.Coins;
            // the convert button opens the chips page; one step is the room's call-in unit (1000)
            Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mCoinInButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIGame6ButChipsPage") != null));
            Assert.True(Harness.Tap("DyUIRoot/UIGame6ButChipsPage/mAddOneButton"));
            Assert.True(Harness.Tap("DyUIRoot/UIGame6ButChipsPage/mConfirmButton"));
            Assert.Equal(1000, (long)Get(Get(Await(posted, "NotifyCallBackParam", "wRoomEvent", 1), "callInData"), "nowCoin"));
            Assert.Equal(before - 1000, account.Coins);
            // with chips on the table a hand starts; four bets deal 4, 5, 6 and 7 cards
            var hand = server.Poker7Of(account);
            Assert.True(Harness.RunUntil(() => hand.Status == Game6.GameStatus.enGameState_waitBet_1));
            foreach (int cards in new[] { 4, 5, 6, 7 })
            {
                // the bet button takes taps a second after the cards are shown
                Harness.RunUntil(() => false, 1.2f);
                Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mBetButton"));
                Assert.True(Harness.RunUntil(() => hand.Hand.Count == cards));
            }
            object result = Get(Await(posted, "NotifyCallBackParam", "wRoomEvent", 8), "endWinData");
            Assert.Equal(7, ((int[])Get(result, "cardList")).Length);
            long chips = (long)account.Data["poker7Chips"];
            Assert.Equal(600 + (long)Get(Get(result, "nowPlayer"), "winJetton"), chips);
            Assert.Equal(chips, UIGame6Root.GetInstance().CurBetCount);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SicboTripleIsOnlyThreeEqualDice()
    {
        var root = new GameObject("UIGame13Root").AddComponent(GameType("Game13.UIGame13Root"));
        MethodInfo leopard = root.GetType().GetMethod("IsLeopard", All);
        Assert.True((bool)leopard.Invoke(root, new object[] { new[] { 4, 4, 4 } }));
        Assert.False((bool)leopard.Invoke(root, new object[] { new[] { 4, 4, 5 } }));
        Assert.False((bool)leopard.Invoke(root, new object[] { new[] { 4, 4 } }));
        UnityEngine.Object.Destroy(root.gameObject);
    }

    [Fact]
    public void Game12ChipSpriteFollowsTheBetBandAndTheCurrentChip()
    {
        var go = new GameObject("UIGame12Root");
        var root = go.AddComponent(GameType("Game12.UIGame12Root"));
        var chips = go.AddComponent(GameType("Game12.UIGame12TableChips"));
        var sprites = Enumerable.Range(0, 4).Select(i => new Sprite { name = "chip" + i }).ToArray();
        chips.GetType().GetField("mChipsSprite", All).SetValue(chips, sprites);
        root.GetType().GetField("mBetChipValues", All).SetValue(root, new long[] { 100, 500, 1000, 5000 });
        MethodInfo pick = chips.GetType().GetMethod("GetBetChipsSprite", All);
        var image = new GameObject("chip").AddComponent<Image>();
        Func<long, long, Sprite> sprite = (cur, total) =>
        {
            root.GetType().GetField("mCurChipValue", All).SetValue(root, cur);
            return (Sprite)pick.Invoke(chips, new object[] { 0L, total, image, false });
        };
        Assert.Equal(sprites[0], sprite(100, 0));
        Assert.Equal(sprites[1], sprite(500, 600));
        Assert.Equal(sprites[3], sprite(500, 50));
        // with the top chip selected every band shows the last sprite
        Assert.Equal(sprites[3], sprite(5000, 600));
        UnityEngine.Object.Destroy(go);
    }
    [Fact]
    public void LotteryFiftyFiftyPanelRefusesAStakeUnderTheLimitAndSendsTheConfirmedOne()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("fifty", "secret"));
            RenteZo<LobbyManager>.GetInstance().EnterRoom("40", "1");
            Assert.True(Harness.RunUntil(() => UIGame40Root.GetInstance() != null));
            var root = UIGame40Root.GetInstance();
            // the room list's type 10 is the 50-50 panel; the dropdown shows it
            var record = (List<int>)Get(root, "record");
            Assert.True(Harness.RunUntil(() => record.Contains(10)));
            ((Dropdown)Get(root, "dropDown")).value = record.IndexOf(10);
            string panel = "DyUIRoot/Game40/gameMiddle/10(Clone)";
            Assert.True(Harness.RunUntil(() => Harness.Find(panel) != null));
            // the first row: big, then its stake keyed; 50 is under the room's 100 and refused
            Assert.True(Harness.Tap(panel + "/objItem/0/toogleType/0"));
            Assert.True(Harness.Tap(panel + "/objItem/0/payBet"));
            foreach (int key in new[] { 5, 0 }) root.ShowAllBet(key);
            var posted = new List<object>();
            RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, (id, data) => posted.Add(data));
            root.SubmitBet();
            Assert.True(Harness.RunUntil(() => Harness.Shows("The bet Number must be >= 100 and <= 100000 in row1"), 2f));
            // 500 passes, less the room's 10% discount
            root.ShowAllBet(0);
            Assert.Equal(mp.bds(450), Harness.Find(panel + "/objAllMoney/TextSubtotal").GetComponent<Text>().text);
            root.SubmitBet();
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntil(() => posted.OfType<LotteryEventData>().Any(e => e.sendBet != null)));
            var reply = posted.OfType<LotteryEventData>().Single(e => e.sendBet != null).sendBet;
            Assert.True(reply.isOk);
            Assert.Equal(500, reply.betLists.Single().betJetton);
            Assert.Equal(10, reply.betLists.Single().roomType);
        }
        finally { server.Stop(); }
    }
}
