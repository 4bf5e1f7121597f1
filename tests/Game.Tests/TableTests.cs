using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The roulette, sicbo and Seven Poker game messages between the program and the server
// stand-in, read through each game's reader from event 9, and the chip and dice rules the tables
// rest on. The table games' types are looked up by name, as the root classes are.
public class TableTests
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    static Type GameType(string name) => typeof(LobbyManager).Assembly.GetType(name);

    static object Get(object o, string field) => o.GetType().GetField(field, All).GetValue(o);

    /// <summary>
    /// Logs in, enters the game's room from the lobby as a user does (the number-game tile's rows:
    /// roulette's by room, then "13_1", "12_1"; Seven Poker's tile and a row's join) and collects
    /// what event 9 posts.
    /// </summary>
    static List<object> EnterTable(GameServer.Server server, string account, string gameId, long coins = 0, string roomId = "1")
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        if (coins > 0) server.Accounts[account].Coins = coins;
        var posted = new List<object>();
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, (id, data) => posted.Add(data));
        OpenRoom(gameId, roomId);
        // the game's table shows
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game" + gameId) != null));
        return posted;
    }

    /// <summary>From the lobby: the game's tile, tapped to centre it once the carousel is still and again to open its page, then the room's row.</summary>
    static void OpenRoom(string gameId, string roomId)
    {
        string tile = Harness.LobbyPage + "/GameList/" + (gameId == "6" ? "6" : "7"), page = gameId == "6" ? "DyUIRoot/SevenPokerRootVertical" : "DyUIRoot/NumberGameRoomPage";
        bool open = false;
        for (int tap = 0; tap < 3 && !open; tap++)
        {
            EngineLoop.Run(0.6f);
            Harness.Tap(tile);
            open = Harness.RunUntil(() => Harness.Find(page) != null, 1.5f);
        }
        Assert.True(open);
        if (gameId == "6")
        {
            // the six sort buttons show the keys of their columns
            Assert.Equal(new[] { "KEY_GAME6_SORT_ON", "KEY_GAME6_SORT_NAME", "KEY_GAME6_SORT_ROYAL", "KEY_GAME6_SORT_5K", "KEY_GAME6_SORT_STR", "KEY_GAME6_SORT_4K" },
                Enumerable.Range(0, 6).Select(i => TextAt(page + "/SevenPokerRoomPage_V/mSortButton/" + i + "/Text")));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(((Button)Get(SevenRow(int.Parse(roomId)), "mJoinButton")).gameObject));
            return;
        }
        string row = "DyUIRoot/NumberGameRoomPage/mRoomItemParent/" + (gameId == "7" ? roomId : gameId + "_" + roomId);
        Assert.True(Harness.RunUntil(() => Harness.Find(row) != null));
        Assert.True(Harness.Tap(row));
    }

    static string TextAt(string path) => Harness.Find(path)?.GetComponent<Text>().text;

    static object Await(List<object> posted, string type, string subField, int sub) =>
        Harness.RunUntil(() => posted.Any(p => p.GetType().FullName == type && (int)Get(p, subField) == sub))
            ? posted.Last(p => p.GetType().FullName == type && (int)Get(p, subField) == sub) : null;

    [Fact]
    public void RouletteRoomOneBetsRedAndTheTopNumberAndPaysTheRoundAsTheServerCounts()
    {
        // the seed's first ball on a 24 table is 24
        var server = Harness.StartServer(4);
        try
        {
            // room 1 is a 24 table
            var posted = EnterTable(server, "roulette", "7");
            Type rootType = GameType("Game7.UIGame7Root");
            PropertyInfo instance = rootType.GetProperty("Instance", All);
            Assert.True(Harness.RunUntil(() => instance.GetValue(null) != null && (string)rootType.GetProperty("CurGameId", All).GetValue(instance.GetValue(null)) == "7"));
            // the first outside area is red, the 24th number button the top number; the chip is the room's smallest, 100
            const string Cells = "DyUIRoot/Game7/mTableChipsScp/mTableChipsItem24/", Coins = "DyUIRoot/Game7/mTextInfoScp/mPlayerCoinText";
            Assert.True(Harness.Tap(Cells + "mTableExternalBtnHorizontal/0"));
            Assert.True(Harness.Tap(Cells + "mTableNumberChipsBtnHorizontal/23"));
            // the 24 table's outside areas end with the small-odd one (the 13th): no head of ten, no dozen
            Assert.Null(Harness.Find(Cells + "mTableExternalBtnHorizontal/13"));
            // both areas show the bet, and the coins shown are all the account's (the bets are taken on confirm)
            Assert.True(Harness.RunUntil(() => TextAt(Cells + "mTableExternalBtnHorizontal/0/Text1") == "100" && TextAt(Cells + "mTableNumberChipsBtnHorizontal/23/Text1") == "100"));
            Assert.Equal(MoneyFormat.Format(100000), TextAt(Coins));
            const string Confirm = "DyUIRoot/Game7/mTableButtonsScp/mConfirmButtonV";
            Assert.True(Harness.RunUntil(() => Harness.Find(Confirm).GetComponent<Button>().enabled));
            Assert.True(Harness.Tap(Confirm));
            object result = Get(Await(posted, "Game7.NetWorkData", "Command", 7), "SC_SUBS_GAME_RESULET");
            Assert.Equal(24, (int)Get(result, "ball"));
            // the result carries the coins before the payout, which the table adds (24, not red: 35 to 1
            // on the number, the red bet lost); the panel shows the ball
            Assert.Equal(99800, (long)Get(Get(result, "nowPlayer"), "totalJetton"));
            Assert.True(Harness.RunUntil(() => TextAt(Coins) == MoneyFormat.Format(103400)));
            Assert.Equal("24", TextAt("DyUIRoot/Game7/mResultScp/mBallText"));
            // the history page lists the bet of the round and the balance after its payout
            Assert.True(Harness.Tap("DyUIRoot/Game7/mTableButtonsScp/mHistoryButton"));
            Transform rows = null;
            Assert.True(Harness.RunUntil(() => (rows = Harness.Find("DyUIRoot/Game7/mDataBaseScp/History/ScrollH/Viewport/mContentH")?.transform) != null && rows.childCount > 0));
            Assert.Equal(MoneyFormat.Format(200), rows.GetChild(0).Find("text_amount").GetComponent<Text>().text);
            Assert.Equal(MoneyFormat.Format(103400), rows.GetChild(0).Find("text_balance").GetComponent<Text>().text);
            // the statistics page lists the drawn balls
            Assert.True(Harness.Tap("DyUIRoot/Game7/mTableButtonsScp/mStatisticButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game7/mDataBaseScp/Statistic/mHistoryText")?.GetComponent<Text>().text == "24"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void RouletteLeftWhileTheWinningCellsPulseKillsTheirPulses()
    {
        var server = Harness.StartServer(4);
        var warnings = new List<string>();
        Application.LogCallback log = (message, stack, type) => { if (type == LogType.Warning && message.Contains("DOTween")) warnings.Add(message); };
        try
        {
            EnterTable(server, "roulettepulse", "7");
            const string Cells = "DyUIRoot/Game7/mTableChipsScp/mTableChipsItem24/";
            Assert.True(Harness.RunUntil(() => Game7.UIGame7Root.Instance != null && Game7.UIGame7Root.Instance.CurTableType == Game7.enTableType.T24));
            Assert.True(Harness.Tap(Cells + "mTableNumberChipsBtnHorizontal/23"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game7/mTableButtonsScp/mConfirmButtonV").GetComponent<Button>().enabled));
            Assert.True(Harness.Tap("DyUIRoot/Game7/mTableButtonsScp/mConfirmButtonV"));
            // the ball, 24, lights its cell; the table is left while it pulses
            Assert.True(Harness.RunUntil(() => Harness.Find(Cells + "mTableNumberChipsBtnHorizontalForLighting/23/ShanShuo") != null));
            Application.logMessageReceived += log;
            UnityEngine.Input.PressKey(KeyCode.Escape);
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game7/mBoxInfoScp/mButtonOk") != null));
            Assert.True(Harness.Tap("DyUIRoot/Game7/mBoxInfoScp/mButtonOk"));
            Assert.True(Harness.RunUntilState("CStateHome"));
            EngineLoop.Run(1f);
            Assert.Empty(warnings);
        }
        finally { Application.logMessageReceived -= log; server.Stop(); }
    }

    [Fact]
    public void RouletteUndoDoubleClearAndSameEditTheUnconfirmedBets()
    {
        var server = Harness.StartServer(7);
        try
        {
            EnterTable(server, "rouletteedit", "7", 0, "2");
            Assert.True(Harness.RunUntil(() => Game7.UIGame7Root.Instance != null && Game7.UIGame7Root.Instance.CurTableType == Game7.enTableType.T24));
            const string Numbers = "DyUIRoot/Game7/mTableChipsScp/mTableChipsItem24/mTableNumberChipsBtnHorizontal/", Buttons = "DyUIRoot/Game7/mTableButtonsScp/";
            Func<string, bool> tap = name => Harness.RunUntil(() => Harness.Find(Buttons + name)?.GetComponent<Button>().enabled == true) && Harness.Tap(Buttons + name);
            // the chips the table shows on number 5 and number 7
            Func<string> chips = () => TextAt(Numbers + "4/Text1") + "|" + TextAt(Numbers + "6/Text1");
            // numbers 5 and 7, then undo takes the last back
            Assert.True(Harness.Tap(Numbers + "4"));
            Assert.True(Harness.RunUntil(() => chips() == "100|"));
            Assert.True(Harness.Tap(Numbers + "6"));
            Assert.True(Harness.RunUntil(() => chips() == "100|100"));
            Assert.True(tap("mUndoButtonV"));
            Assert.True(Harness.RunUntil(() => chips() == "100|"));
            // 2x doubles it, clear takes it all back
            Assert.True(tap("mBet2xButtonV"));
            Assert.True(Harness.RunUntil(() => chips() == "200|"));
            Assert.True(tap("mClearButtonV"));
            Assert.True(Harness.RunUntil(() => chips() == "|"));
            // the coins shown stay all the account's
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game7/mTextInfoScp/mPlayerCoinText") == MoneyFormat.Format(100000)));
            // after a played round (its ball shown, the next round's table cleared), same keys that round's bets again
            Assert.True(Harness.Tap(Numbers + "6"));
            Assert.True(Harness.RunUntil(() => chips() == "|100"));
            Assert.True(tap("mConfirmButtonV"));
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game7/mResultScp/mBallText") == "21"));
            Assert.True(Harness.RunUntil(() => chips() == "|"));
            Assert.True(tap("mSameButtonV"));
            Assert.True(Harness.RunUntil(() => chips() == "|100"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void RouletteLeaveBoxReturnsToTheNumberGameRoomList()
    {
        var server = Harness.StartServer(7);
        try
        {
            EnterTable(server, "rouletteleave", "7", 0, "2");
            Assert.True(Harness.RunUntil(() => Game7.UIGame7Root.Instance != null && Game7.UIGame7Root.Instance.CurTableType == Game7.enTableType.T24));
            // the first Escape asks in the leave box
            Assert.Null(Harness.Find("DyUIRoot/Game7/mBoxInfoScp"));
            UnityEngine.Input.PressKey(KeyCode.Escape);
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game7/mBoxInfoScp/mButtonOk") != null));
            Assert.True(Harness.Tap("DyUIRoot/Game7/mBoxInfoScp/mButtonOk"));
            Assert.True(Harness.RunUntilState("CStateHome"));
            // the lobby opens the page the table was entered from, whose row of the room shows no player
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIRoomCasinoRoulettePage>() != null));
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/NumberGameRoomPage/mRoomItemParent/2/mPlayerNumText") == "0"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void RouletteKeypadChipBetsTheKeyedAmount()
    {
        var server = Harness.StartServer(7);
        try
        {
            EnterTable(server, "roulettekeys", "7", 0, "2");
            Assert.True(Harness.RunUntil(() => Game7.UIGame7Root.Instance != null && Game7.UIGame7Root.Instance.CurTableType == Game7.enTableType.T24));
            const string Buttons = "DyUIRoot/Game7/mTableButtonsScp/", Keypad = Buttons + "mInputChips/";
            // the last chip opens the keypad; 250 keyed becomes the chip
            Assert.True(Harness.Tap(Buttons + "mBetChipsButtonsK/6"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Keypad + "mOkBtn") != null));
            foreach (string digit in new[] { "2", "5", "0" }) Harness.Tap(Keypad + "mNumberButton/" + digit);
            Assert.True(Harness.Tap(Keypad + "mOkBtn"));
            Assert.Null(Harness.Find(Keypad + "mOkBtn"));
            Assert.True(Harness.Tap("DyUIRoot/Game7/mTableChipsScp/mTableChipsItem24/mTableNumberChipsBtnHorizontal/4"));
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game7/mTableChipsScp/mTableChipsItem24/mTableNumberChipsBtnHorizontal/4/Text1") == "250"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void RouletteLimitAndPayoutPagesShowTheRoomsTable()
    {
        var server = Harness.StartServer(7);
        try
        {
            EnterTable(server, "roulettedata", "7", 0, "2");
            Assert.True(Harness.RunUntil(() => Game7.UIGame7Root.Instance != null && Game7.UIGame7Root.Instance.CurTableType == Game7.enTableType.T24));
            const string Data = "DyUIRoot/Game7/mDataBaseScp/", Buttons = "DyUIRoot/Game7/mTableButtonsScp/";
            // the first row is a straight number: its limits, then its payout 1 : 35
            Assert.True(Harness.Tap(Buttons + "mLimitButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Data + "Limit/mContentH") != null));
            Assert.Equal(Game7.UIGame7Config.GetKg(100) + " - " + Game7.UIGame7Config.GetKg(100000),
                Harness.Find(Data + "Limit/mContentH").transform.GetChild(0).Find("Value").GetComponent<Text>().text);
            Assert.True(Harness.Tap(Buttons + "mPayoutButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Data + "Payout/mContentH") != null));
            Assert.Null(Harness.Find(Data + "Limit/mContentH"));
            string payout = "KEY_GAME7_PAYOUT_TYPE_VALUE 1 35";
            Assert.Equal(payout, Harness.Find(Data + "Payout/mContentH").transform.GetChild(0).Find("Value").GetComponent<Text>().text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void RouletteFiftyTableBetsANumberAboveTheOtherTablesAndDrawsFiftyOnItsCellZero()
    {
        // the seed's first ball on the 50 table is 50
        var server = Harness.StartServer(4);
        try
        {
            // room 4 is the 50 table
            var posted = EnterTable(server, "roulette50", "7", 0, "4");
            Assert.True(Harness.RunUntil(() => Game7.UIGame7Root.Instance != null && Game7.UIGame7Root.Instance.CurTableType == Game7.enTableType.T50));
            Assert.True(Harness.Tap("DyUIRoot/Game7/mTableChipsScp/mTableChipsItem50/mTableNumberChipsBtnHorizontal/40"));
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game7/mTableChipsScp/mTableChipsItem50/mTableNumberChipsBtnHorizontal/40/Text1") == "100"));
            // the 50 table has no red/blue or column areas; the 14th is the head of 0-9, where 50 counts
            const string Outside = "DyUIRoot/Game7/mTableChipsScp/mTableChipsItem50/mTableExternalBtnHorizontal/";
            Assert.Null(Harness.Find(Outside + "1"));
            Assert.Null(Harness.Find(Outside + "6"));
            Assert.True(Harness.Tap(Outside + "13"));
            Assert.True(Harness.RunUntil(() => TextAt(Outside + "13/Text1") == "100"));
            Assert.True(Harness.Tap("DyUIRoot/Game7/mTableButtonsScp/mConfirmButtonV"));
            Assert.Equal(50, (int)Get(Get(Await(posted, "Game7.NetWorkData", "Command", 7), "SC_SUBS_GAME_RESULET"), "ball"));
            // the head pays 9 to 1: 100,000 less the 200 bet, with 1,000 back
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game7/mResultScp/mBallText") == "50" && TextAt("DyUIRoot/Game7/mTextInfoScp/mPlayerCoinText") == MoneyFormat.Format(100800)));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void RouletteLongPressOnAnAreaShowsItsLimitsAndOddsUntilReleased()
    {
        var server = Harness.StartServer(7);
        try
        {
            EnterTable(server, "roulettepress", "7", 0, "2");
            Assert.True(Harness.RunUntil(() => Game7.UIGame7Root.Instance != null && Game7.UIGame7Root.Instance.CurTableType == Game7.enTableType.T24));
            // the 10th outside area is big and even, held: its limits and odds (x 3) from the room
            var finger = UnityEngine.EventSystems.EventSystem.Press(Harness.Find("DyUIRoot/Game7/mTableChipsScp/mTableChipsItem24/mTableExternalBtnHorizontal/9"));
            EngineLoop.Run(0.5f);
            const string Box = "DyUIRoot/Game7/m_FloatingBox/";
            Assert.NotNull(Harness.Find(Box + "m_ODDSValue"));
            Assert.Equal("x 3", Harness.Find(Box + "m_ODDSValue").GetComponent<Text>().text);
            Assert.Equal(MoneyFormat.Format(100), Harness.Find(Box + "m_MinbetValue").GetComponent<Text>().text);
            Assert.Equal(MoneyFormat.Format(100000), Harness.Find(Box + "m_MaxbetValue").GetComponent<Text>().text);
            UnityEngine.EventSystems.EventSystem.Release(finger);
            Assert.Null(Harness.Find(Box + "m_ODDSValue"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SicboTableShowsItsOwnBetRefusesAChipAboveTheCoinsAndOpensItsDataPages()
    {
        var server = Harness.StartServer(13);
        try
        {
            var posted = EnterTable(server, "sicbo", "13", 1500);
            Type rootType = GameType("Game13.UIGame13Root");
            PropertyInfo instance = rootType.GetProperty("Instance", All);
            Assert.True(Harness.RunUntil(() => instance.GetValue(null) != null && (string)rootType.GetProperty("GameId", All).GetValue(instance.GetValue(null)) == "13"));
            const string Buttons = "DyUIRoot/Game13/mTableButtonsScp/", Big = "DyUIRoot/Game13/mTableChipsScp/mTableChipsItem/mAreaButtons/1";
            // nothing on the table: no confirm or undo to send, and the pay-detail panel closed
            Assert.Null(Harness.Find(Buttons + "mConfirmButtons/mConfirmButton"));
            Assert.Null(Harness.Find(Buttons + "mUndoButtons/mUndoButton"));
            Assert.Null(Harness.Find("DyUIRoot/Game13/mHistoryDetail"));
            // the chips are the room's 100, 500, 1000, 5000, 10000: 5000 is above the 1500 coins
            const string MyBig = "DyUIRoot/Game13/mTableChipsScp/mTableChipsItem/mMyBetTexts/1";
            Assert.True(Harness.Tap(Buttons + "mBetChipsButtons/3"));
            Assert.True(Harness.Tap(Big));
            Harness.RunUntil(() => false, 0.5f);
            Assert.Equal(string.Empty, TextAt(MyBig));
            Assert.True(Harness.Tap(Buttons + "mBetChipsButtons/2"));
            Assert.True(Harness.Tap(Big));
            // area 1 is big; the area shows the own bet
            Assert.True(Harness.RunUntil(() => TextAt(MyBig) == MoneyFormat.Format(1000)));
            Assert.True(Harness.Tap(Buttons + "mConfirmButtons/mConfirmButton"));
            // the seed's dice, 4 6 2 (which the table sorts), are big: the bet pays 1 to 1 on the 500 coins left
            object result = Get(Await(posted, "Game13.SicboGameMessage", "subCmd", 7), "gameResult");
            Assert.Equal(new[] { 2, 4, 6 }, (int[])Get(result, "ball"));
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game13/mTextInfoScp/mPlayerCoinText") == MoneyFormat.Format(2500)));
            // in the next round 1,000 on big is left unconfirmed; the table left and entered again with it, another 1,000
            // of the 1,500 coins still free is taken
            Assert.True(Harness.RunUntil(() => (string)rootType.GetProperty("GameUniqueId", All).GetValue(instance.GetValue(null)) == "2", 5));
            Assert.True(Harness.Tap(Buttons + "mBetChipsButtons/2"));
            Assert.True(Harness.Tap(Big));
            Assert.True(Harness.RunUntil(() => TextAt(MyBig) == MoneyFormat.Format(1000)));
            UnityEngine.Input.PressKey(KeyCode.Escape);
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game13/mBoxInfoScp/mButtonOk") != null));
            Assert.True(Harness.Tap("DyUIRoot/Game13/mBoxInfoScp/mButtonOk"));
            Assert.True(Harness.RunUntilState("CStateHome"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/NumberGameRoomPage/mRoomItemParent/13_1") != null) && Harness.Tap("DyUIRoot/NumberGameRoomPage/mRoomItemParent/13_1"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Big) != null && TextAt(MyBig) == MoneyFormat.Format(1000)));
            Assert.True(Harness.Tap(Buttons + "mBetChipsButtons/2"));
            Assert.True(Harness.Tap(Big));
            Assert.True(Harness.RunUntil(() => TextAt(MyBig) == MoneyFormat.Format(2000), 2));
            // clearing them leaves the coins at the 2,500 the account holds
            Assert.True(Harness.Tap(Buttons + "mUndoButtons/mClearButton"));
            Assert.True(Harness.RunUntil(() => TextAt(MyBig) == string.Empty));
            Assert.Equal(MoneyFormat.Format(2500), TextAt("DyUIRoot/Game13/mTextInfoScp/mPlayerCoinText"));
            // the data pages: dice history (the round's period and dice as drawn), records (the total), payment (the round's row), and the rule page over them until tapped again
            int[] drawn = { 4, 6, 2 };
            Assert.Null(Harness.Find("DyUIRoot/Game13/m_DataRecordScp"));
            Assert.True(Harness.Tap(Buttons + "mHistoryButton"));
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game13/m_DataHishtoryScp/mDiceText") == "1: " + string.Join(" ", drawn)));
            Assert.True(Harness.Tap(Buttons + "mRecordButton"));
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game13/m_DataRecordScp/mRecordText") == drawn.Sum().ToString()));
            Assert.Null(Harness.Find("DyUIRoot/Game13/m_DataHishtoryScp"));
            Assert.True(Harness.Tap(Buttons + "mPaymentButton"));
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game13/m_DataHishtorysScp/mRowContent/1/Text")?.StartsWith("1 bet " + MoneyFormat.Format(1000)) == true));
            // the row opens the round's pay detail, which lists the bet when it won; its close button closes it
            const string Detail = "DyUIRoot/Game13/mHistoryDetail/";
            Assert.True(Harness.Tap("DyUIRoot/Game13/m_DataHishtorysScp/mRowContent/1"));
            Assert.True(Harness.RunUntil(() => TextAt(Detail + "mValueContent/mOneTiaoPrefab(Clone)/text_bet") == "Big"));
            // its title shows the round's three dice as drawn, each by its face's art (face 1 the first: 4 6 2 are art 3 5 1)
            Assert.Equal("KEY_GAME12_HISTORY_DETAIL_WINTITLE", TextAt(Detail + "mTitleText"));
            Assert.Equal(new[] { "3", "5", "1" }, Enumerable.Range(0, 3).Select(i => Harness.Find(Detail + "mTitleText/" + i)?.GetComponent<Image>().sprite?.name));
            Assert.True(Harness.Tap(Detail + "mCloseButton"));
            Assert.Null(Harness.Find(Detail + "mCloseButton"));
            Assert.Null(Harness.Find("DyUIRoot/Game13/m_DataRuleScp"));
            Assert.True(Harness.Tap(Buttons + "mRuleButton"));
            Assert.NotNull(Harness.Find("DyUIRoot/Game13/m_DataRuleScp"));
            Assert.True(Harness.Tap(Buttons + "mRuleButton"));
            Assert.Null(Harness.Find("DyUIRoot/Game13/m_DataRuleScp"));
            // holding an area shows its own limits and odds until released: big (1), a triple (10, of ones), any triple (16), the sum 4 (17)
            foreach (var (area, odds) in new[] { (1, "x 1"), (10, "x 180"), (16, "x 30"), (17, "x 50") })
            {
                var finger = UnityEngine.EventSystems.EventSystem.Press(Harness.Find("DyUIRoot/Game13/mTableChipsScp/mTableChipsItem/mAreaButtons/" + area));
                EngineLoop.Run(0.3f);
                Assert.Equal(odds, TextAt("DyUIRoot/Game13/m_FloatingBox/m_ODDSValue"));
                Assert.Equal(MoneyFormat.Format(100000), TextAt("DyUIRoot/Game13/m_FloatingBox/m_MaxbetValue"));
                UnityEngine.EventSystems.EventSystem.Release(finger);
                Assert.Null(Harness.Find("DyUIRoot/Game13/m_FloatingBox/m_ODDSValue"));
            }
            // the first Escape asks in the leave box
            UnityEngine.Input.PressKey(KeyCode.Escape);
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game13/mBoxInfoScp/mButtonOk") != null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SevenPokerBuysChipsPlaysAHandToTheResultStopWinStartsTheNextAHandLeftAfterBetsGoesOnWhenEnteredAgainAndTheTableEnteredAgainDeals()
    {
        var server = Harness.StartServer(6);
        try
        {
            var posted = EnterTable(server, "poker7", "6");
            Assert.True(Harness.RunUntil(() => UIGame6Root.GetInstance() != null && UIGame6Root.GetInstance().CurServerCfgId == "1"));
            // the user bar binds its buttons in its Start, on the frame after the root starts
            EngineLoop.Tick();
            var root = UIGame6Root.GetInstance();
            // the convert button opens the chips page; one step is the room's call-in unit (1000)
            Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mCoinInButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIGame6ButChipsPage") != null));
            Assert.True(Harness.Tap("DyUIRoot/UIGame6ButChipsPage/mAddOneButton"));
            Assert.True(Harness.Tap("DyUIRoot/UIGame6ButChipsPage/mConfirmButton"));
            Assert.Equal(1000, (long)Get(Get(Await(posted, "NotifyCallBackParam", "wRoomEvent", 1), "callInData"), "nowCoin"));
            Assert.Equal(99000, root.CashMaxValue);
            // with chips on the table a hand starts; four bets deal 4, 5, 6 and 7 cards
            Assert.True(Harness.RunUntil(() => root.CurGameUniqueID == 1));
            foreach (int cards in new[] { 4, 5, 6, 7 }) SevenPokerBet(cards);
            // with the seventh card the bet button saves: the hand is shown and paid
            const string save = "KEY_GAME6_BUTTON_SAVE";
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game6/mUserBar/mBetButton/Text") == save));
            Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mBetButton"));
            object result = Get(Await(posted, "NotifyCallBackParam", "wRoomEvent", 8), "endWinData");
            Assert.Equal(7, ((int[])Get(result, "cardList")).Length);
            // the seed's seven cards hold two pairs, which pay the four bets of 100 three times: 600 + 1,200 chips
            Assert.Equal(1800, root.CurBetCount);
            // the seven cards shown hold those pairs: each card's art its rank and suit
            Assert.Equal(new[] { "10C", "9H", "10S", "9C", "5C", "5S", "6S" }, Enumerable.Range(0, 7).Select(CardArt));
            // stop-win, shown while the win is counted, starts the next hand
            Assert.True(Harness.Tap("DyUIRoot/Game6/mStopWinButoon"));
            Assert.True(Harness.RunUntil(() => root.CurGameUniqueID == 2));
            // two bets of 100 deal the hand's fifth card; left so and entered again, the table shows that hand at once:
            // its number, its two bets and its cards (the first, third and fifth face up)
            foreach (int cards in new[] { 4, 5 }) SevenPokerBet(cards);
            Harness.RunUntil(() => false, 1.2f);
            // the face-up cards shown: the first, third and fifth card images among those active
            Func<string[]> faces = () => new[] { 0, 2, 4 }.Select(CardArt).ToArray();
            string[] dealt = faces();
            Assert.All(dealt, Assert.NotNull);
            LeaveAndEnterAgain();
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game6/mUniqueIdText") == "00000002", 2));
            Assert.Equal(new[] { "100", "100", "" }, Enumerable.Range(0, 3).Select(i => TextAt("DyUIRoot/Game6/mGameChips/mChipsValueTexts/" + i)));
            Assert.Equal(dealt, faces());
            Assert.Equal(new[] { 1, 3 }, Enumerable.Range(0, 5).Where(i => Harness.Find("DyUIRoot/Game6/mCardPoker/mPokerMaskImg/" + i) != null));
            // it plays on: two more bets deal the seventh card, whose save shows the result (four bets, the win counted)
            foreach (int cards in new[] { 6, 7 }) SevenPokerBet(cards);
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game6/mUserBar/mBetButton/Text") == save));
            Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mBetButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game6/mStopWinButoon") != null));
            Assert.Equal(new[] { "100", "100", "100", "100" }, Enumerable.Range(0, 4).Select(i => TextAt("DyUIRoot/Game6/mGameChips/mChipsValueTexts/" + i)));
            // left with the 1,400 chips on it and no hand, and entered again, the table deals after the pause and takes a bet of 100
            LeaveAndEnterAgain();
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game6/mUniqueIdText") == "00000003", 6));
            Harness.RunUntil(() => false, 1.2f);
            Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mBetButton"));
            Assert.True(Harness.RunUntil(() => TextAt("DyUIRoot/Game6/mGameChips/mTFCrditText/Value") == "1,300"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SevenPokerFullHousePageSetsTheRankOfTheFulRow()
    {
        var server = Harness.StartServer(6);
        try
        {
            EnterTable(server, "poker7ful", "6", 5500);
            Assert.True(Harness.RunUntil(() => UIGame6Root.GetInstance() != null && UIGame6Root.GetInstance().CurServerCfgId == "1"));
            EngineLoop.Tick();
            Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mCoinInButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIGame6ButChipsPage") != null));
            // ten steps of 1,000 are more than the 5,500 coins: the page takes the five they buy and keeps the 500 left
            Assert.True(Harness.Tap("DyUIRoot/UIGame6ButChipsPage/mAddTenButton"));
            Assert.Equal("5000", TextAt("DyUIRoot/UIGame6ButChipsPage/mBuyCountText"));
            Assert.Equal("KEY_GAME6_BUYCHIPS_COIN500", TextAt("DyUIRoot/UIGame6ButChipsPage/mCashText"));
            Assert.True(Harness.Tap("DyUIRoot/UIGame6ButChipsPage/mAddOneButton"));
            Assert.True(Harness.Tap("DyUIRoot/UIGame6ButChipsPage/mConfirmButton"));
            Assert.True(Harness.RunUntil(() => UIGame6Root.GetInstance().CurGameUniqueID == 1));
            // in a hand the FUL button opens the rank page; rank 12 (Q) is picked and confirmed
            const string Page = "DyUIRoot/UIGame6EditFULPage/";
            Harness.RunUntil(() => false, 0.5f);
            Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mFullHouseBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Page + "mConfirmButton") != null));
            Assert.True(Harness.Tap(Page + "mSelectButton/12"));
            Assert.True(Harness.Tap(Page + "mConfirmButton"));
            // the server's answer sets the row's rank
            string ful = "KEY_GAME6_TEXT_FUL Q";
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game6/mGameChips/mTFFULText").GetComponent<Text>().text == ful));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SevenPokerRulesPageTurnsItsPagesAndCloses()
    {
        var server = Harness.StartServer(6);
        try
        {
            EnterTable(server, "poker7rules", "6");
            Assert.True(Harness.RunUntil(() => UIGame6Root.GetInstance() != null && UIGame6Root.GetInstance().CurServerCfgId == "1"));
            Assert.True(Harness.Tap("DyUIRoot/Game6/mRulerButton"));
            const string Page = "DyUIRoot/UIGame6RulesPage/";
            Assert.True(Harness.RunUntil(() => Harness.Find(Page + "mPage1RightBtn") != null));
            EngineLoop.Tick();
            Assert.True(Harness.Tap(Page + "mPage1RightBtn"));
            Assert.Null(Harness.Find(Page + "mPg1"));
            Assert.NotNull(Harness.Find(Page + "mPg2"));
            Assert.True(Harness.Tap(Page + "mCloseButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIGame6RulesPage") == null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SevenPokerCashierOfACashAccountOpensTheBank()
    {
        var server = Harness.StartServer(6);
        server.ChipsAccounts = false;
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.Login("poker7cash", "secret"));
            UIAnnouncementPage notice = null;
            Assert.True(Harness.RunUntil(() => (notice = UnityEngine.Object.FindObjectOfType<UIAnnouncementPage>()) != null));
            ((UnityEngine.UI.Button)Get(notice, "mCloseButton")).onClick.Invoke();
            Assert.True(Harness.RunUntilState("CStateHome"));
            OpenRoom("6", "1");
            Assert.True(Harness.RunUntil(() => UIGame6Root.GetInstance() != null && UIGame6Root.GetInstance().CurServerCfgId == "1"));
            Assert.True(Harness.Tap("DyUIRoot/Game6/mCashierButton"));
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIBankPageForVertical>() != null));
        }
        finally { server.Stop(); }
    }

    /// <summary>Bets on the Seven Poker table once its bet button takes taps (a second after the cards are shown), and waits for the hand's cards to count so many.</summary>
    static void SevenPokerBet(int cards)
    {
        Harness.RunUntil(() => false, 1.2f);
        Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mBetButton"));
        Assert.True(Harness.RunUntil(() => UIGame6Root.GetInstance().CurCard?.Length == cards));
    }

    /// <summary>The art shown on the Seven Poker table's hand card of a slot (0-6), among the active card images.</summary>
    static string CardArt(int slot) =>
        Harness.Find("DyUIRoot/Game6/mCardPoker/mPokerHandImg")?.GetComponentsInChildren<Image>().FirstOrDefault(i => i.name == slot.ToString())?.sprite?.name;

    /// <summary>Leaves the Seven Poker table by Escape and the leave box's OK, for the lobby.</summary>
    static void LeaveSevenPoker()
    {
        UnityEngine.Input.PressKey(KeyCode.Escape);
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIGame6TishiPage/mOkButton") != null));
        Assert.True(Harness.Tap("DyUIRoot/UIGame6TishiPage/mOkButton"));
        Assert.True(Harness.RunUntilState("CStateHome"));
    }

    /// <summary>Leaves the Seven Poker table and enters room 1 again from the room list.</summary>
    static void LeaveAndEnterAgain()
    {
        LeaveSevenPoker();
        Assert.True(UnityEngine.EventSystems.EventSystem.Tap(((Button)Get(SevenRow(1), "mJoinButton")).gameObject));
    }

    /// <summary>The active row of the Seven Poker room list for a room.</summary>
    static UIRoomSevenPageItem SevenRow(int roomId)
    {
        UIRoomSevenPageItem row = null;
        Harness.RunUntil(() => (row = UnityEngine.Object.FindObjectsOfType<UIRoomSevenPageItem>().FirstOrDefault(r => r.gameObject.activeInHierarchy && (int)Get(r, "mRoomId") == roomId)) != null);
        return row;
    }

    [Fact]
    public void SevenPokerLeaveBoxReturnsToTheRoomListWhoseHistoryShowsTheFoldedHand()
    {
        var server = Harness.StartServer(6);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("poker7h", "secret"));
            // the lobby's Seven Poker tile opens the room list; a row's join enters its room
            OpenRoom("6", "1");
            Assert.True(Harness.RunUntil(() => UIGame6Root.GetInstance() != null && UIGame6Root.GetInstance().CurServerCfgId == "1"));
            EngineLoop.Tick();
            var root = UIGame6Root.GetInstance();
            Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mCoinInButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIGame6ButChipsPage") != null));
            Assert.True(Harness.Tap("DyUIRoot/UIGame6ButChipsPage/mAddOneButton"));
            Assert.True(Harness.Tap("DyUIRoot/UIGame6ButChipsPage/mConfirmButton"));
            // one bet (a blind of 100 and four cards), then fold: the hand ends with the bet lost
            Assert.True(Harness.RunUntil(() => root.CurGameUniqueID == 1));
            SevenPokerBet(4);
            Harness.RunUntil(() => false, 1.2f);
            Assert.True(Harness.Tap("DyUIRoot/Game6/mUserBar/mFoldButton"));
            // the next hand deals after the pause and takes a bet
            Assert.True(Harness.RunUntil(() => root.CurGameUniqueID == 2, 5));
            SevenPokerBet(4);
            // Escape asks in the leave box; OK leaves to the lobby, which opens the room list again
            // (the back-to-lobby reply coming after the game's own leave reply has switched to the lobby)
            server.RoomLeft += (s, r) => System.Threading.Thread.Sleep(300);
            LeaveSevenPoker();
            // that reply closes the leave's wait page, long before its own 8-s close
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/waitTipsPage") == null, 1));
            // the seat given up: the room's row shows no player, to be played
            Assert.True(Harness.RunUntil(() => ((Text)Get(SevenRow(1), "mNameText")).text == string.Empty));
            Assert.Equal("KEY_GAME6_PLAY", ((Button)Get(SevenRow(1), "mJoinButton")).GetComponentInChildren<Text>().text);
            // the table's layout switcher left with the table
            Assert.True(Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<Game6.UIGame6PositionChange>() == null));
            // the row's history opens the room's hands: the folded one, its bet and its loss
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(((Text)Get(SevenRow(1), "mHistoryText")).transform.parent.gameObject));
            const string Page = "DyUIRoot/UIGame6HistoryPage/";
            Assert.True(Harness.RunUntil(() => Harness.Find(Page + "mBetText")?.GetComponent<Text>().text == "KEY_GAME6_HISTORYPAGE_BET100"));
            Assert.Equal("KEY_GAME6_HISTORYPAGE_SCORE-100", Harness.Find(Page + "mScoreText").GetComponent<Text>().text);
            Assert.Equal(4, Enumerable.Range(0, 7).Count(i => Harness.Find(Page + "mCardImage/" + i) != null));
            // the reply closes the wait page the history button opened, long before its own 8-s close
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/waitTipsPage") == null, 1));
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
    public void Game12TableFromTheNumberGamePageBetsTheTappedAreaWithThePickedOrKeyedChipAndLeavesToThePage()
    {
        var server = Harness.StartServer(12);
        try
        {
            // the number-game page lists roulette's tables, then sicbo's and game 12's
            EnterTable(server, "oglok", "12");
            Assert.True(Harness.RunUntil(() => Game12.UIGame12Root.GetInstance() != null));
            const string Area = "DyUIRoot/Game12/mTableChips/mTableChipsItem/m_TableButtonH/5";
            Func<string> shown = () => TextAt("DyUIRoot/Game12/mTableChips/mTableChipsItem/m_TableTextRootH/5/score");
            // the second chip button is the room's second chip, 500
            Assert.Equal("500", TextAt("DyUIRoot/Game12/mBetChipsButtons/1/Text"));
            Assert.True(Harness.Tap("DyUIRoot/Game12/mBetChipsButtons/1"));
            Assert.True(Harness.Tap(Area));
            Assert.True(Harness.RunUntil(() => shown() == MoneyFormat.Format(500)));
            // a keyed amount becomes the chip
            Assert.True(Harness.Tap("DyUIRoot/Game12/mInputButton"));
            foreach (string key in new[] { "2", "0", "0" }) Assert.True(Harness.Tap("DyUIRoot/Game12/mInputChips/mNumberButton/" + key));
            Assert.True(Harness.Tap("DyUIRoot/Game12/mInputChips/mOkBtn"));
            Assert.Null(Harness.Find("DyUIRoot/Game12/mInputChips"));
            Assert.True(Harness.Tap(Area));
            Assert.True(Harness.RunUntil(() => shown() == MoneyFormat.Format(700)));
            // one total: no earlier stake beside it
            Assert.Equal(string.Empty, TextAt("DyUIRoot/Game12/mTableChips/mTableChipsItem/m_TableTextRootH/5/count"));
            // a chip over the coins is refused with the server's reason as the tip
            server.Accounts["oglok"].Coins = 350;
            Assert.True(Harness.Tap(Area));
            Assert.True(Harness.RunUntil(() => Harness.Shows("Not enough coins")));
            Assert.Equal(MoneyFormat.Format(700), shown());
            server.Accounts["oglok"].Coins = 100000;
            // the leave button asks in the leave box; OK leaves to the number-game page
            Assert.Null(Harness.Find("DyUIRoot/Game12/mBoxInfoScp"));
            Assert.True(Harness.Tap("DyUIRoot/Game12/mLeaveButton"));
            Assert.True(Harness.Tap("DyUIRoot/Game12/mBoxInfoScp/mButtonOk"));
            Assert.True(Harness.RunUntilState("CStateHome"));
            // the page's row of the room shows no player; the table entered again from it shows the bets the room holds
            const string Row = "DyUIRoot/NumberGameRoomPage/mRoomItemParent/12_1";
            Assert.True(Harness.RunUntil(() => TextAt(Row + "/mPlayerNumText") == "0"));
            Assert.True(Harness.Tap(Row));
            Assert.True(Harness.RunUntil(() => Harness.Find(Area) != null && shown() == MoneyFormat.Format(700)));
            // holding an area shows the room's limits until released
            var finger = UnityEngine.EventSystems.EventSystem.Press(Harness.Find(Area));
            EngineLoop.Run(0.5f);
            Assert.Equal(MoneyFormat.Format(100000), TextAt("DyUIRoot/Game12/m_FloatingBox/m_MaxbetValue"));
            UnityEngine.EventSystems.EventSystem.Release(finger);
            Assert.Null(Harness.Find("DyUIRoot/Game12/m_FloatingBox/m_MaxbetValue"));
        }
        finally { server.Stop(); }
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
}
