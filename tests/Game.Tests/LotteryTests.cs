using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lottery (game 40) and Joker Poker (game 30).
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

    /// <summary>The balance the lottery's coins text shows.</summary>
    static long Coins(UIGame40Root root) => long.Parse(Field<Text>(root, "myCoin").text.Replace(",", ""));

    /// <summary>Taps a game's lobby tile (the first tap centres it, the next opens the game) until its page opens.</summary>
    static void TapTile(string game, string page)
    {
        var tile = Harness.Find(Harness.LobbyPage + "/GameList/" + game);
        for (int i = 0; i < 6 && Harness.Find(page) == null; i++)
        {
            UnityEngine.EventSystems.EventSystem.Tap(tile);
            Harness.RunUntil(() => Harness.Find(page) != null, 1.5f);
        }
        Assert.NotNull(Harness.Find(page));
    }

    static object lastEvent;
    static void Keep(int id, object data) => lastEvent = data;

    [Fact]
    public void ASubmittedSlipIsPaidListedInTheBetHistoryAndItsWinPaidAtTheNextDrawShownByTheRefreshKeyAndAQuitGivesTheSeatUp()
    {
        // (seed 1: the stand-in draws 9438 for the next period)
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "lotto");
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            Assert.Equal("100,000", Field<Text>(root, "myCoin").text);
            // the 4D page: 9438 at a stake of 1 (thousand), 700 paid after the 4D discount
            var page = Choose(root, 1);
            TapOn(page, "rowItem/0/numsBtn/0", "key:numItems/9", "key:numItems/4", "key:numItems/3", "key:numItems/8", "key:numItems/1");
            var sent = ConfirmAndSend(page);
            Assert.True(sent.isOk);
            Assert.Equal("99,300", Field<Text>(root, "myCoin").text);
            // the details page shown a second message keeps only that message's rows (header, bet, totals)
            var details = Object.FindObjectOfType<UILotteryDetailsPage>();
            details.setBetMsg(sent);
            Harness.RunUntil(() => false, 0.2f);
            Assert.Equal(3, Field<System.Collections.Generic.List<HistoryOneBetItem>>(details, "itemBetList").Count);
            Assert.Equal(3, new[] { "setParent", "setParentS" }.Sum(f => Field<GameObject>(details, f).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf)));
            Assert.True(Harness.Tap("DyUIRoot/LotterySendBet/close"));
            // the draw, 30 s after the bet, pays 1,000 at 3000x; the refresh key shows the balance with the win
            Assert.True(Harness.RunUntil(() => { Harness.Tap("DyUIRoot/Game40/refershCoin"); Harness.RunUntil(() => false, 1f); return Field<Text>(root, "myCoin").text == "3,099,300"; }, 40f));
            Assert.Equal("3,099,300", Field<Text>(root, "myCoinS").text);
            // the bet history: the slip for the period after the three drawn, its line with its win
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/BetList"));
            var lines = Field<System.Collections.Generic.List<HistoryOneBetItem>>(Object.FindObjectOfType<UIGame40HisBetList>(), "itemBetList");
            Assert.True(Harness.RunUntil(() => lines.Count == 3 && lines[1].itemObj != null, 5f));
            Assert.EndsWith("-4 " + lines[0].hisBetInfo.date, lines[0].itemObj.transform.Find("TextTitle").GetComponent<Text>().text);
            Assert.Equal(new[] { "9438", "700", "3,000,000" }, new[] { "txtNumber", "txtPay", "txtStatus" }.Select(t => lines[1].itemObj.transform.Find(t).GetComponent<Text>().text));
            Assert.True(Harness.Tap("DyUIRoot/LotteryBetList/close"));
            // the transactions: the slip's row, paid 700 and won 3,000,000
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/Transaction"));
            var row = Field<GameObject[]>(Object.FindObjectOfType<UIGame40HisTrans>(), "obj")[0].GetComponentsInChildren<Text>(true);
            Assert.True(Harness.RunUntil(() => row.First(t => t.name == "txtBet").text != "", 5f));
            Assert.Equal(new[] { "700", "3,000,000" }, new[] { "txtBet", "txtWin" }.Select(t => row.First(x => x.name == t).text));
            // quitting without leaving gives the seat up: logged in again, the player stays in the lobby (a seat kept
            // takes the login on to the lottery's table within a few frames)
            LMNetManager.CloseWebSocket();
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("lotto", "secret"));
            Assert.False(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game40") != null, 1f));
            Assert.NotNull(Harness.Find(Harness.LobbyPage));
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void ASlipWithNoStakeIsRefusedBeforeItIsSent()
    {
        var server = Harness.StartServer();
        try
        {
            EnterLottery(server, "lotto2");
            Harness.RunUntil(() => false, 0.2f); // its keypad starts
            // the quick bet page, shown first, checks the stake against its room's limits (no option picked yet) before it sends
            Assert.True(Harness.Tap(Part("keysObj") + "/confirm"));
            Assert.True(Harness.RunUntil(() => Harness.Shows("The bet Number must be >= 100 and <= 100000"), 5f));
        }
        finally { server.Stop(); }
    }

    /// <summary>Logs in and opens the lottery from its lobby tile; the room's root once it is built.</summary>
    static UIGame40Root EnterLottery(GameServer.Server server, string account)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        TapTile("40", "DyUIRoot/LotteryPage");
        Assert.True(Harness.RunUntil(() => UIGame40Root.GetInstance() != null && Field<System.Collections.Generic.List<int>>(UIGame40Root.GetInstance(), "record").Count > 0, 10f));
        return UIGame40Root.GetInstance();
    }

    /// <summary>A part of the lottery root of the orientation shown (its landscape name, or the portrait one ending in S).</summary>
    static string Part(string name) => "DyUIRoot/Game40/" + name + (PlayerPrefs.GetInt("Screen") == 1 ? "" : "S");

    /// <summary>Picks the drop-down entry of a sub-game, as the player does; its bet page once shown.</summary>
    static GameObject Choose(UIGame40Root root, int entry)
    {
        Assert.True(Harness.Tap(Part("dropDown")));
        Assert.True(Harness.Tap(Part("dropDown") + "/Dropdown List/Item " + entry));
        var pages = Field<System.Collections.Generic.List<GameObject>>(root, "allGame");
        Assert.True(Harness.RunUntil(() => pages[entry].activeInHierarchy, 5f));
        Harness.RunUntil(() => false, 0.2f); // its rows start
        return pages[entry];
    }

    /// <summary>Taps a page's object; keys (digits, delete, lucky, add-slip, confirm) on the keypad shown.</summary>
    static void TapOn(GameObject page, params string[] paths)
    {
        foreach (string path in paths)
        {
            UnityEngine.EventSystems.EventSystem.Tap(path.StartsWith("key:") ? Harness.Find(Part("keysObj") + "/" + path.Substring(4)) : page.transform.Find(path).gameObject);
            Harness.RunUntil(() => false, 0.05f);
        }
    }

    /// <summary>Confirms the page's bets in the box; the server's reply, once the details page shows it.</summary>
    static LotteryProto.SC_SUBS_SEND_BET ConfirmAndSend(GameObject page)
    {
        lastEvent = null;
        TapOn(page, "key:confirm");
        Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
        Assert.True(Harness.RunUntil(() => lastEvent is LotteryEventData e && e.sendBet != null, 5f));
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/LotterySendBet/close") != null, 6f));
        return ((LotteryEventData)lastEvent).sendBet;
    }

    static string[] Totals(GameObject page) => new[] { "TextNum", "TextDis", "TextSubtotal" }.Select(t => page.transform.Find("objAllMoney/" + t).GetComponent<Text>().text).ToArray();

    [Fact]
    public void The4D3D2DPageKeysNumbersLuckyDigitsAndStakesIntoItsSlipAndSendsIt()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "fourd");
            long coins = Coins(root);
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            var page = Choose(root, 1);
            // 1234 makes a 4D number, with its odds; 5 (thousand) less the 4D discount of 30%
            TapOn(page, "rowItem/0/numsBtn/0", "key:numItems/1", "key:numItems/2", "key:numItems/3", "key:numItems/4", "key:numItems/5");
            Assert.Equal(new[] { "4D", "3000x", "1,500", "3,500" }, new[] { "txtType", "txtOdds", "TextDis", "TextSubtotal" }.Select(t => page.transform.Find("rowItem/0/" + t).GetComponent<Text>().text));
            TapOn(page, "key:AddSlip");
            var slip = page.transform.Find("slipItem/0");
            Assert.True(slip.gameObject.activeSelf);
            Assert.Equal(new[] { "4D", "5", "1,500", "3,500" }, new[] { "typeText", "betText", "disCountText", "subText" }.Select(t => slip.Find(t).GetComponent<Text>().text));
            // the row is free again: 7 in its third place, the lucky dial (stopped by the mask) in the fourth, a 2D rear number
            TapOn(page, "rowItem/0/numsBtn/2", "key:numItems/7", "key:luckly");
            Assert.True(Harness.Tap(Part("imageMask")));
            string number = page.transform.Find("rowItem/0/numsBtn/2/TextNum").GetComponent<Text>().text + page.transform.Find("rowItem/0/numsBtn/3/TextNum").GetComponent<Text>().text;
            Assert.Matches("^7[0-9]$", number);
            // its stake 2, 0 and a delete: 2 (thousand) less the 2D discount of 10%; the box sums the slip and the row
            TapOn(page, "key:numItems/2", "key:numItems/0", "key:delete");
            Assert.Equal(new[] { MoneyFormat.Format(7000), MoneyFormat.Format(1700), MoneyFormat.Format(5300) }, Totals(page));
            TapOn(page, "key:AddSlip", "slipItem/0/clear");
            Assert.False(page.transform.Find("slipItem/1").gameObject.activeSelf);
            Assert.Equal(new[] { MoneyFormat.Format(2000), MoneyFormat.Format(200), MoneyFormat.Format(1800) }, Totals(page));
            // sent: the 2D line, paid and listed in the details
            var bet = ConfirmAndSend(page).betLists.Single();
            Assert.Equal((1, 5, number, 2000L, 1800L), (bet.roomType, bet.betType, bet.betNumber, bet.betJetton, bet.betActualJetton));
            Assert.True(Harness.RunUntil(() => Coins(root) == coins - 1800, 5f));
            Assert.True(Harness.RunUntil(() => Harness.Shows("Total Bet: 1,800"), 3f));
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void TheColokShioAndKombinasiPagesSendTheBetOfARowsPickAndStake()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "coloks");
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            // drop-down entry, the taps of a row (KOMBINASI's second place picked after the stake), its bet (room, type, second type, number, stake) and its subtotal
            var cases = new (int entry, string[] taps, (int, int, int, string, long) bet, long pay)[]
            {
                (4, new[] { "rowItem/7/ButtonBet", "key:numItems/3" }, (4, 201, 0, "7", 3000L), 2700),
                (5, new[] { "rowItem/0/numsBtn/0", "key:numItems/4", "key:numItems/7", "key:numItems/2" }, (5, 301, 0, "47", 2000L), 1800),
                (6, new[] { "rowItem/0/type", "rowItem/0/type/Dropdown List/Item 3", "rowItem/0/ButtonBet", "key:numItems/4" }, (7, 503, 0, "0", 4000L), 3600),
                (12, new[] { "rowItem/1/typeObj/0", "rowItem/1/typeObj/0/Dropdown List/Item 1", "rowItem/1/ButtonBet", "key:numItems/6", "rowItem/1/typeObj/2", "rowItem/1/typeObj/2/Dropdown List/Item 3" }, (13, 2002, 2012, "0", 6000L), 5400),
            };
            foreach (var c in cases)
            {
                long coins = Coins(root);
                var page = Choose(root, c.entry);
                TapOn(page, c.taps);
                if (c.entry == 14) Assert.Equal("KEY_GAMETYPE_Small", page.transform.Find("rowItem/1/typeObj/0").GetComponent<Dropdown>().options[1].text);
                Assert.Equal(MoneyFormat.Format(c.pay), Totals(page)[2]);
                if (c.entry == 8) // the Shio row's slip names its animal
                {
                    TapOn(page, "key:AddSlip");
                    Assert.Equal("KEY_SHIO_3", page.transform.Find("slipItem/0/itemNum/0/TextName").GetComponent<Text>().text);
                }
                var bet = ConfirmAndSend(page).betLists.Single();
                Assert.Equal(c.bet, (bet.roomType, bet.betType, bet.betType_2, bet.betNumber, bet.betJetton));
                Assert.True(Harness.RunUntil(() => Coins(root) == coins - c.pay, 5f));
                Assert.True(Harness.Tap("DyUIRoot/LotterySendBet/close"));
            }
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void TheLotteryKeepsTheOrientationPickedAndItsPortraitKeysRepeatTheLastSlipStake()
    {
        var server = Harness.StartServer();
        int screen = PlayerPrefs.GetInt("Screen");
        try
        {
            PlayerPrefs.SetInt("Screen", 0);
            var root = EnterLottery(server, "turner");
            // first opened in landscape; the settings' portrait toggle turns it, and it stays so on the next visit
            Assert.Equal(1, PlayerPrefs.GetInt("Screen"));
            Assert.NotNull(Harness.Find("DyUIRoot/Game40/RootH"));
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/Setting"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/SettingGame40Page/toggleG/Vertical") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/SettingGame40Page/toggleG/Vertical"));
            Assert.Null(Harness.Find("DyUIRoot/Game40/RootH"));
            Assert.True(Harness.Tap("DyUIRoot/SettingGame40Page/mBackButton"));
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/Exit"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LobbyPage) != null, 5f));
            TapTile("40", "DyUIRoot/LotteryPage");
            Assert.True(Harness.RunUntil(() => UIGame40Root.GetInstance() != null && UIGame40Root.GetInstance() != root, 10f));
            root = UIGame40Root.GetInstance();
            Assert.Equal(2, PlayerPrefs.GetInt("Screen"));
            Assert.NotNull(Harness.Find("DyUIRoot/Game40/RootV"));
            Assert.Null(Harness.Find("DyUIRoot/Game40/RootH"));
            // a 2D rear line of 9 (thousand) to the slip; the next row's stake repeats it
            var page = Choose(root, 1);
            TapOn(page, "rowItem/0/numsBtn/2", "key:numItems/4", "key:numItems/2", "key:numItems/9", "key:AddSlip");
            Assert.True(page.transform.Find("slipItem/0").gameObject.activeSelf);
            TapOn(page, "rowItem/0/numsBtn/0", "key:numItems/1", "key:numItems/1", "rowItem/0/ButtonBet", "key:LastAmount");
            Assert.Equal("9", page.transform.Find("rowItem/0/ButtonBet/TextNum").GetComponent<Text>().text);
            Assert.Equal(new[] { MoneyFormat.Format(18000), MoneyFormat.Format(1800), MoneyFormat.Format(16200) }, Totals(page));
        }
        finally
        {
            PlayerPrefs.SetInt("Screen", screen);
            server.Stop();
        }
    }

    [Fact]
    public void TheIndexOfSubGamesOpensTheOneTappedAndTheClosedVideoHidesItsStream()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "chooser");
            // back to the index: one button a room of the draw; the eighth is 50-50
            Assert.True(Harness.Tap("DyUIRoot/Game40/btnBack"));
            var index = Field<UILotteryGamePage>(root, PlayerPrefs.GetInt("Screen") == 1 ? "smallGamePage" : "smallGamePageS");
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(index.transform.Find("games/7").gameObject));
            var record = Field<System.Collections.Generic.List<int>>(root, "record");
            Assert.True(Harness.RunUntil(() => Field<System.Collections.Generic.List<GameObject>>(root, "allGame")[record.IndexOf(10)].activeInHierarchy, 5f));
            Assert.Equal(10, root.curGameId);
            // the live video closed takes its stream view with it
            Assert.True(Harness.Tap("DyUIRoot/Game40/closeVideo"));
            Assert.False(Field<UILotteryLiveStream>(root, "m_LiveStream").gameObject.activeInHierarchy);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TheQuickBetPageOpensWithASectionForEachQuickRoomOfTheDraw()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "quick");
            // quick bet is the first entry, chosen first; the kinds with no page are not offered
            var page = Choose(root, 0);
            Assert.DoesNotContain("COLOK JITU", Field<System.Collections.Generic.List<string>>(root, "options"));
            Assert.DoesNotContain("COLOK NAGA", Field<System.Collections.Generic.List<string>>(root, "options"));
            // the draw plays rooms 8 to 12: each has its section, and the list is sized to hold them
            foreach (string section in new[] { "obj50", "objDasar", "objTT", "objSH", "objKK" })
                Assert.True(page.transform.Find(section).gameObject.activeSelf);
            float height = PlayerPrefs.GetInt("Screen") == 1 ? 382 + 147 + 143 + 302 + 277 + 100 : 826 + 272 + 248 + 563 + 421 + 100;
            Assert.Equal(height, page.transform.Find("content").GetComponent<RectTransform>().sizeDelta.y);
            Assert.Equal("50-50(Disc 10%)", page.transform.Find("obj50/ImageNmae50/TextSubtotal").GetComponent<Text>().text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void AQuickBetRowsTypeAndKeyedStakeShowTheSubtotalAndAreCharged()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "quickpay");
            long coins = Coins(root);
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            Choose(root, 1);
            var page = Choose(root, 0);
            // the 50-50 section's first row, its first type; then 5 (thousand) on the keypad
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.transform.Find("objItem/0/toogleType/0").gameObject));
            var keys = Field<GameObject>(root, "keysObj").transform;
            UnityEngine.EventSystems.EventSystem.Tap(keys.Find("numItems/5").gameObject);
            // the pay bar shows the stake less the room's 10% discount; confirm sends it
            string bar = (PlayerPrefs.GetInt("Screen") == 1 ? "RootH/Game" : "RootV/GamePage") + "/KeyS/GameObjectPay/";
            Assert.Equal(MoneyFormat.Format(4500), root.transform.Find(bar + "TextPay").GetComponent<Text>().text);
            Assert.Equal(MoneyFormat.Format(9750 + 4500), root.transform.Find(bar + "TextPayOut").GetComponent<Text>().text);
            // in a room of multiple 1 a stake of 3 wins 3 x 1.95: the payout shows its whole part, 5 + 2
            var room = Field<LotteryProto.oneRoom>(page.GetComponent<Game16QuickBet>(), "curRoomOne");
            room.multiple = 1;
            foreach (string k in new[] { "delete", "numItems/3" }) UnityEngine.EventSystems.EventSystem.Tap(keys.Find(k).gameObject);
            Assert.Equal(MoneyFormat.Format(5 + 2), root.transform.Find(bar + "TextPayOut").GetComponent<Text>().text);
            room.multiple = 1000;
            foreach (string k in new[] { "delete", "numItems/5" }) UnityEngine.EventSystems.EventSystem.Tap(keys.Find(k).gameObject);
            lastEvent = null;
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(keys.Find("confirm").gameObject));
            Assert.True(Harness.RunUntil(() => lastEvent is LotteryEventData e && e.sendBet != null, 5f));
            var reply = ((LotteryEventData)lastEvent).sendBet;
            Assert.True(reply.isOk);
            Assert.Equal((10, 801, 5000L), (reply.betLists.Single().roomType, reply.betLists.Single().betType, reply.betLists.Single().betJetton));
            Assert.True(Harness.RunUntil(() => Field<Text>(root, "myCoin").text == MoneyFormat.Format(coins - 4500), 5f));
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void TheTengahTepiAndDasarPagesTakeARowsTypeAndStakeAndSendTheConfirmedBet()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "rows");
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            var keys = Field<GameObject>(root, "keysObj").transform;
            System.Action<string[]> key = names => { foreach (string k in names) UnityEngine.EventSystems.EventSystem.Tap(keys.Find(k).gameObject); };
            foreach (int roomType in new[] { 8, 9 })
            {
                long coins = Coins(root);
                var page = Choose(root, Field<System.Collections.Generic.List<int>>(root, "record").IndexOf(roomType));
                // each row offers its two types
                Assert.Equal(2, page.transform.Find("objItem/1/toogleType").childCount);
                // the second row: its first type, then its stake on the keypad
                Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.transform.Find("objItem/1/toogleType/0").gameObject));
                Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.transform.Find("objItem/1/ButtonBet").gameObject));
                Harness.RunUntil(() => false, 0.1f);
                if (roomType == 8)
                {
                    // 101 (thousand) is over the room's 100000: refused as the page words it, nothing is sent
                    key(new[] { "numItems/1", "numItems/0", "numItems/1", "confirm" });
                    Assert.True(Harness.RunUntil(() => Harness.Shows("The bet Number must be >= 100 and <= 100000in row2"), 2f));
                    key(new[] { "delete", "delete", "delete" });
                }
                // 5 (thousand), less the room's 10% discount; confirmed, the server takes the subtotal
                key(new[] { "numItems/5" });
                Assert.Equal(MoneyFormat.Format(4500), page.transform.Find("objAllMoney/TextSubtotal").GetComponent<Text>().text);
                lastEvent = null;
                key(new[] { "confirm" });
                Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
                Assert.True(Harness.RunUntil(() => lastEvent is LotteryEventData e && e.sendBet != null, 5f));
                var bet = ((LotteryEventData)lastEvent).sendBet.betLists.Single();
                Assert.Equal((roomType, 5000L), (bet.roomType, bet.betJetton));
                Assert.True(Harness.RunUntil(() => Field<Text>(root, "myCoin").text == MoneyFormat.Format(coins - 4500), 5f));
            }
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void TheCombinationPageGeneratesTheBetsOfTheKeyedDigitsAndSendsThemConfirmed()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "combos");
            long coins = Coins(root);
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            var keys = Field<GameObject>(root, "keysObj").transform;
            System.Action<string[]> key = names => { foreach (string k in names) UnityEngine.EventSystems.EventSystem.Tap(keys.Find(k).gameObject); };
            // "4D/3D/2D KOMBINASI": the 3D and front 2D kinds, the digits 1, 2 and 5, a stake of 5 (thousand)
            var page = Choose(root, 2).transform;
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("toggleComb/1").gameObject));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("toggleComb/2").gameObject));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("numCombination").gameObject));
            key(new[] { "numItems/1", "numItems/2", "numItems/5" });
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("ButtonBet").gameObject));
            key(new[] { "numItems/5" });
            // generate lists the six 3D and six 2D numbers with the stake; each line takes its kind's discount (3D 20%, 2D 10%)
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("generate").gameObject));
            var money = page.GetComponentsInChildren<Transform>(true).First(t => t.name == "allMoney");
            Assert.True(Harness.RunUntil(() => money.gameObject.activeInHierarchy && page.Find("betList/mContent/objItem/1").gameObject.activeSelf, 2f));
            Assert.Equal(new[] { MoneyFormat.Format(60000), MoneyFormat.Format(9000), MoneyFormat.Format(51000) }, new[] { "TextBet", "TextDis", "TextSub" }.Select(t => money.Find(t).GetComponent<Text>().text));
            Assert.Equal(MoneyFormat.Format(4000), page.Find("betList/mContent/objItem/0/textSub").GetComponent<Text>().text);
            // the root's confirm, then the box's OK: all the bets are sent, and charged the page's figure
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game40/" + (PlayerPrefs.GetInt("Screen") == 1 ? "ButtonConbet" : "ButtonConbetS")));
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntil(() => lastEvent is LotteryEventData e && e.sendBet != null, 5f));
            var bets = ((LotteryEventData)lastEvent).sendBet.betLists;
            Assert.Equal(new[] { "125", "152", "215", "251", "512", "521", "12", "15", "21", "25", "51", "52" }, bets.Select(b => b.betNumber));
            Assert.All(bets, b => Assert.Equal((b.betNumber.Length == 3 ? 2 : 3, 5000L), (b.betType, b.betJetton)));
            Assert.True(Harness.RunUntil(() => Coins(root) == coins - 51000, 5f));
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void The2DCombinationPageBetsEachNumberOfThePickedKindsConfirmed()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "twod");
            long coins = Coins(root);
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            var keys = Field<GameObject>(root, "keysObj").transform;
            // "2D KOMBINASI": front, odd, small, a stake of 1 (thousand)
            var page = Choose(root, 3).transform;
            foreach (string button in new[] { "toogleType/0", "oddEvent/0", "bigSmall/0", "ButtonBet" })
                Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find(button).gameObject));
            UnityEngine.EventSystems.EventSystem.Tap(keys.Find("numItems/1").gameObject);
            // generate lists the 25 odd numbers under 50 with the stake, the 2D discount and the subtotal
            var money = page.GetComponentsInChildren<Transform>(true).First(t => t.name == "allMoney");
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("Generate").gameObject));
            Assert.True(Harness.RunUntil(() => money.gameObject.activeInHierarchy && page.Find("itemPage/mContent/objItem/1").gameObject.activeSelf, 2f));
            Assert.Equal(new[] { MoneyFormat.Format(25000), MoneyFormat.Format(2500), MoneyFormat.Format(22500) }, new[] { "TextBet", "TextDis", "TextSub" }.Select(t => money.Find(t).GetComponent<Text>().text));
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game40/" + (PlayerPrefs.GetInt("Screen") == 1 ? "ButtonConbet" : "ButtonConbetS")));
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntil(() => lastEvent is LotteryEventData e && e.sendBet != null, 5f));
            var bets = ((LotteryEventData)lastEvent).sendBet.betLists;
            Assert.Equal(Enumerable.Range(0, 25).Select(i => (2 * i + 1).ToString("00")), bets.Select(b => b.betNumber));
            Assert.All(bets, b => Assert.Equal((3, 1000L), (b.betType, b.betJetton)));
            Assert.True(Harness.RunUntil(() => Coins(root) == coins - 22500, 5f));
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void ASlipBeyondTheCoinsOrWithAnEmptyNumberIsRefusedWithItsReason()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "poor");
            var page = Choose(root, 1);
            // a stake keyed on the second row with no number: the page names the line and sends nothing
            TapOn(page, "rowItem/1/ButtonBet", "key:numItems/1", "key:confirm");
            Assert.True(Harness.RunUntil(() => Harness.Shows("Line 2 has the wrong type"), 3f));
            TapOn(page, "key:delete");
            // two 4D lines of 100 (thousand) cost 140,000 after the discount: more than the 100,000 held
            TapOn(page, "rowItem/0/numsBtn/0", "key:numItems/1", "key:numItems/2", "key:numItems/3", "key:numItems/4", "key:numItems/1", "key:numItems/0", "key:numItems/0", "key:AddSlip");
            TapOn(page, "rowItem/0/numsBtn/0", "key:numItems/5", "key:numItems/6", "key:numItems/7", "key:numItems/8", "key:numItems/1", "key:numItems/0", "key:numItems/0", "key:confirm");
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntil(() => Harness.Shows("Not enough coins"), 5f));
            Assert.True(Harness.Tap("DyUIRoot/Game40/refershCoin"));
            Harness.RunUntil(() => false, 0.5f);
            Assert.Equal("100,000", Field<Text>(root, "myCoin").text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TheLotteryShellListsTransactionsBetsOfACountryWinningNumbersADrawsCategoriesAndItsWinners()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("shell", "secret"));
            // the lobby's lottery item opens the shell, which enters the room; a 4D slip of 4321 at 1 (thousand) is sent
            TapTile("40", "DyUIRoot/LotteryPage");
            Assert.True(Harness.RunUntil(() => UIGame40Root.GetInstance() != null && Field<System.Collections.Generic.List<int>>(UIGame40Root.GetInstance(), "record").Count > 0, 10f));
            var root = UIGame40Root.GetInstance();
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            var page = Choose(root, 1);
            TapOn(page, "rowItem/0/numsBtn/0", "key:numItems/4", "key:numItems/3", "key:numItems/2", "key:numItems/1", "key:numItems/1");
            Assert.True(ConfirmAndSend(page).isOk);
            // the slip left open (as each page below), transactions of every country: one row a slip
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/Transaction"));
            var trans = Object.FindObjectOfType<UIGame40HisTrans>();
            var rows = Field<GameObject[]>(trans, "obj");
            Assert.True(Harness.RunUntil(() => !rows[1].activeSelf, 5f));
            Assert.True(rows[0].activeSelf);
            Assert.Equal("700", rows[0].GetComponentsInChildren<Text>(true).First(t => t.name == "txtBet").text);
            Assert.Null(Harness.Find("DyUIRoot/NetTipsPage"));
            // bet history: the first country's slip (its title, its line, its totals); the second country picked has none
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/BetList"));
            var bets = Object.FindObjectOfType<UIGame40HisBetList>();
            var lines = Field<System.Collections.Generic.List<HistoryOneBetItem>>(bets, "itemBetList");
            Assert.True(Harness.RunUntil(() => lines.Count == 3 && lines[0].hisBetInfo.countryType == 1, 5f));
            Assert.Equal(700, lines[0].hisBetInfo.totalBet);
            Field<Dropdown>(bets, PlayerPrefs.GetInt("Screen") == 1 ? "dpCountry" : "dpCountryS").value = 1;
            Assert.True(Harness.RunUntil(() => lines.Count == 0, 5f));
            Harness.RunUntil(() => false, 0.5f);
            Assert.Empty(lines);
            // winning numbers: the draws of the first country, newest first
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/Number"));
            var numbers = Object.FindObjectOfType<UIGame40LotteryNumber>();
            var draws = Field<GameObject[]>(numbers, "obj");
            Assert.True(Harness.RunUntil(() => draws[0].GetComponent<NumberItem>().data != null && !draws[3].activeSelf, 5f));
            // (seed 1: the third draw is 4327)
            Assert.Equal("3", draws[0].GetComponent<NumberItem>().data.periode);
            Assert.Equal("4327", draws[0].GetComponentsInChildren<Text>(true).First(t => t.name == "txtNumber").text);
            // the row opens the draw's categories, and its winners as the server counts them
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(draws[0].transform.Find("btnData").gameObject));
            Assert.True(Harness.RunUntil(() => Harness.Shows("Number:4327"), 5f));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(draws[0].transform.Find("btnWinners").gameObject));
            Assert.True(Harness.RunUntil(() => Harness.Shows("INDOLOTERE 11.30-3 Winner"), 5f));
            Assert.Null(Harness.Find("DyUIRoot/NetTipsPage"));
            // exit leaves the room for the lobby, which shows the coins left, with none of those pages over it
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/Exit"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LobbyPage) != null, 5f));
            Assert.True(Harness.LobbyShowsChips("99,300"));
            Assert.Empty(new[] { "LotterySendBet", "LotteryTransction", "LotteryBetList", "LotteryNumbar", "LotteryNumbarData", "LotteryNumbarDetails" }.Where(p => Harness.Find("DyUIRoot/" + p) != null));
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void TheKeypadPreviewsAHeldKeyAndKeysAndDeletesTheStakeOfTheChosenRow()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterLottery(server, "keyer");
            var page = Choose(root, Field<System.Collections.Generic.List<int>>(root, "record").IndexOf(10));
            // the 50-50 page: the first row's "big", then its stake
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.transform.Find("objItem/0/toogleType/0").gameObject));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.transform.Find("objItem/0/payBet").gameObject));
            var keys = Field<GameObject>(root, "keysObj").transform;
            GameObject five = keys.Find("numItems/5").gameObject, big = five.transform.Find("ImageBig").gameObject;
            var press = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current)
            { pointerCurrentRaycast = new UnityEngine.EventSystems.RaycastResult { gameObject = five }, pointerPress = five };
            // held over a second, the key shows its big preview; released, it is keyed and the preview goes
            UnityEngine.EventSystems.ExecuteEvents.Execute(five, press, UnityEngine.EventSystems.ExecuteEvents.pointerDownHandler);
            Assert.True(Harness.RunUntil(() => big.activeSelf, 3f));
            UnityEngine.EventSystems.ExecuteEvents.Execute(five, press, UnityEngine.EventSystems.ExecuteEvents.pointerUpHandler);
            Assert.False(big.activeSelf);
            // 5, 0, delete: the stake is 5 (thousand), less the room's 10% discount, shown on the row
            foreach (string key in new[] { "numItems/0", "delete" })
                UnityEngine.EventSystems.EventSystem.Tap(keys.Find(key).gameObject);
            Assert.Equal(MoneyFormat.Format(4500), page.transform.Find("objAllMoney/TextSubtotal").GetComponent<Text>().text);
            var subtotal = page.transform.Find("objItem/0/TextSubtotal").GetComponent<Text>();
            Assert.Equal((true, MoneyFormat.Format(4500)), (subtotal.enabled, subtotal.text));
            // the stake deleted, the row shows no figures
            UnityEngine.EventSystems.EventSystem.Tap(keys.Find("delete").gameObject);
            Assert.False(subtotal.enabled);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TheLotterySettingsFlipSoundAndMusicChooseALanguageAndLogOut()
    {
        var server = Harness.StartServer();
        int sound = PlayerPrefs.GetInt(LotterySettingsKeys.SoundOnOff), music = PlayerPrefs.GetInt(LotterySettingsKeys.MusicOnOff);
        string language = PlayerPrefs.GetString(LotterySettingsKeys.Language, "EN");
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("setter", "secret"));
            TapTile("40", "DyUIRoot/LotteryPage");
            Assert.True(Harness.RunUntil(() => UIGame40Root.GetInstance() != null, 10f));
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/Setting"));
            const string page = "DyUIRoot/SettingGame40Page";
            Assert.True(Harness.RunUntil(() => Harness.Find(page + "/mSoundButton") != null, 5f));
            Assert.True(Harness.Tap(page + "/mSoundButton"));
            Assert.Equal(sound > 0 ? 0 : 1, PlayerPrefs.GetInt(LotterySettingsKeys.SoundOnOff));
            Assert.True(Harness.Tap(page + "/mMusicButton"));
            Assert.Equal(music > 0 ? 0 : 1, PlayerPrefs.GetInt(LotterySettingsKeys.MusicOnOff));
            // the language list offers the game's languages; the one picked is kept
            var langs = MonoSingleton<LocManager>.GetInstance().GetLocalizationItems();
            int pick = langs.FindIndex(l => l.mLanguage != language);
            Assert.True(pick >= 0);
            Assert.True(Harness.Tap(page + "/mSettingDropdown/mDropDownBtn"));
            Assert.True(Harness.Tap(page + "/mSettingDropdown/mListViewGo/" + pick));
            Assert.Equal(langs[pick].mLanguage, PlayerPrefs.GetString(LotterySettingsKeys.Language));
            Assert.Equal(langs[pick].mLanguageDes, Harness.Find(page + "/mSettingDropdown/mCurText").GetComponent<Text>().text);
            // initialised again, the page lists each language once and keeps the one picked
            Object.FindObjectOfType<UISettingGame40Page>().InitLanguage();
            Assert.True(Harness.Tap(page + "/mSettingDropdown/mDropDownBtn"));
            Assert.Null(Harness.Find(page + "/mSettingDropdown/mListViewGo/" + langs.Count));
            Assert.True(Harness.Tap(page + "/mSettingDropdown/mListViewGo/" + pick));
            Assert.Equal(langs[pick].mLanguageDes, Harness.Find(page + "/mSettingDropdown/mCurText").GetComponent<Text>().text);
            // the orientation toggles share their group: the one tapped on picks the layout
            var settings = Object.FindObjectOfType<UISettingGame40Page>();
            foreach (var (toggle, heng) in PlayerPrefs.GetInt("Screen") == 1 ? new[] { ("Vertical", false), ("Horizontal", true) } : new[] { ("Horizontal", true), ("Vertical", false) })
            {
                Assert.True(Harness.Tap(page + "/toggleG/" + toggle));
                Assert.Equal(heng, Field<bool>(settings, "isHeng"));
                Assert.False(Harness.Find(page + "/toggleG/" + (heng ? "Vertical" : "Horizontal")).GetComponent<Toggle>().isOn);
            }
            // log out, confirmed: back to the login
            Assert.True(Harness.Tap(page + "/mLogoutButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/MessageBoxPageVertical/mOkButton") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntilState("CStateLogin", 5f));
        }
        finally
        {
            PlayerPrefs.SetInt(LotterySettingsKeys.SoundOnOff, sound);
            PlayerPrefs.SetInt(LotterySettingsKeys.MusicOnOff, music);
            PlayerPrefs.SetString(LotterySettingsKeys.Language, language);
            server.Stop();
        }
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
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            int bet = Field<int>(root, "myOdds");
            Assert.Equal(10, bet);

            // deal: the table's button sends the bet; five cards come back and may be held
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => lastEvent is JokerPokerGameMessage && !Field<bool>(root, "mCardR"), 5f));
            var deal = ((JokerPokerGameMessage)lastEvent).gameStart;
            Assert.Equal(5, deal.cardList.Distinct().Count());
            // the money shows the 100,000 brought to the table less the stake
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game30/moneyPanel/textMoney").GetComponent<Text>().text == "99,990", 5f));
            Assert.True(Field<bool>(root, "isDeal"));

            // hold the first and third cards, then draw: the held ones stay
            Assert.True(Harness.Tap("DyUIRoot/Game30/fiveHold/0"));
            Assert.True(Harness.Tap("DyUIRoot/Game30/fiveHold/2"));
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => lastEvent is JokerPokerGameMessage && !Field<bool>(root, "isDeal"), 5f));
            var draw = ((JokerPokerGameMessage)lastEvent).holdCard;
            Assert.Equal(new[] { 0, 2 }, draw.clientHoldSeq);
            Assert.Equal(deal.cardList[0], draw.cardList[0]);
            Assert.Equal(deal.cardList[2], draw.cardList[2]);
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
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
            TapTile("30", "DyUIRoot/FiveJokerRoomPage");
            // the page asks the rooms of type 1001 (multiplier 1, group 1): room 1 is listed
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/FiveJokerRoomPage/mItemCatch")?.GetComponentsInChildren<UIRoomFivePageItem>()
                .Select(r => r.GetNowGridPoker().roomId).SequenceEqual(new[] { 1 }) == true, 5f));
            Assert.Equal("1X", Harness.Find("DyUIRoot/FiveJokerRoomPage/multipParent").transform.GetChild(0).Find("Text").GetComponent<Text>().text);
            Assert.True(Harness.Tap("DyUIRoot/FiveJokerRoomPage/mItemCatch/1/mJoinButton"));
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => UIGame30Root.GetInstance() != null, 5f));
            Assert.Equal("1", Harness.Find("DyUIRoot/Game30/roomId").GetComponent<Text>().text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TheJokerRoomPageRollsItsJackpotTickerAndItsMultiplierTabListsThoseRooms()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("tabber", "secret"));
            TapTile("30", "DyUIRoot/FiveJokerRoomPage");
            const string page = "DyUIRoot/FiveJokerRoomPage";
            System.Func<int[]> listed = () => Harness.Find(page + "/mItemCatch")?.GetComponentsInChildren<UIRoomFivePageItem>().Select(r => r.GetNowGridPoker().roomId).ToArray();
            Assert.True(Harness.RunUntil(() => listed()?.SequenceEqual(new[] { 1 }) == true, 5f));
            // the jackpot ticker rolls its digits (units first) up to the online jackpot
            var rooms = Object.FindObjectOfType<UIRoomFivePage>();
            var ticker = Field<TextAnimation>(rooms, PlayerPrefs.GetInt("Screen") == 1 ? "mOnlineBounds" : "mOnlineBoundsS");
            Assert.True(Harness.RunUntil(() => string.Concat(Field<System.Collections.Generic.List<Text>>(ticker, "mCenterText").Select(t => t.text).Reverse()) == "001000000", 10f));
            // the "2X" tab asks the rooms of type 2001: room 2 is listed in place of room 1
            var tab = Harness.Find(page + "/multipParent").transform.GetChild(1).gameObject;
            Assert.Equal("2X", tab.transform.Find("Text").GetComponent<Text>().text);
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(tab));
            Assert.True(Harness.RunUntil(() => listed()?.SequenceEqual(new[] { 2 }) == true, 5f));
        }
        finally { server.Stop(); }
    }

    /// <summary>Enters Joker Poker room 1 from the lobby and waits for its table.</summary>
    static UIGame30Root EnterJokerRoom(GameServer.Server server, string account)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        MonoSingleton<LobbyManager>.GetInstance().EnterRoom("30", "1");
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
            Assert.True(Harness.RunUntil(() => lastEvent is JokerPokerGameMessage && !Field<bool>(root, "mCardR"), 5f));
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => lastEvent is JokerPokerGameMessage && !Field<bool>(root, "isDeal"), 5f));
            draw = ((JokerPokerGameMessage)lastEvent).holdCard;
        }
        Assert.True(draw.iWinScore > 0);
        return draw;
    }

    [Fact]
    public void AWonHandIsSavedIntoTheTablesBalance()
    {
        // (seed 85: the first hand drawn with no hold is a full house, 10x)
        var server = Harness.StartServer(85);
        try
        {
            var root = EnterJokerRoom(server, "saver");
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            // a stake of 100, whose win counts for a second or more
            Assert.True(Harness.Tap("DyUIRoot/Game30/oddsPanel/changeOdds"));
            Assert.True(Harness.Tap("DyUIRoot/Game30/oddsContainer/100"));
            var draw = PlayUntilAWin(root);
            Assert.Equal(7, draw.winCardType);
            // the win is shown on its paytable row until saved; save counts it into the money
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game30/saveBtn") != null, 5f));
            Assert.Equal(1000, Field<long>(root, "myWinCoin"));
            Assert.True(Harness.Tap("DyUIRoot/Game30/saveBtn"));
            Assert.True(Harness.RunUntil(() => Field<long>(root, "myWinCoin") == 0, 5f));
            Assert.Equal(100000 - 100 + 1000, Field<long>(root, "myMoney"));
            // a second save while it counts ends the count: the final balance, and the hand has ended, so the
            // winning row shows its odds again (and max bet takes the highest stake)
            Assert.True(Harness.Tap("DyUIRoot/Game30/saveBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game30/saveBtn") == null, 0.5f));
            Assert.Equal("100,900", Harness.Find("DyUIRoot/Game30/moneyPanel/textMoney").GetComponent<Text>().text);
            Assert.Equal("1000", Harness.Find("DyUIRoot/Game30/cardTypeOdds/6/num").GetComponent<Text>().text);
            Assert.True(Harness.Tap("DyUIRoot/Game30/maxOddsS"));
            Assert.Equal(200, Field<int>(root, "myOdds"));
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void AWonHandIsGambledAndCollectedBackToTheTable()
    {
        // (seed 85: the first hand drawn with no hold is a full house, 10x, and the first guess doubles)
        var server = Harness.StartServer(85);
        try
        {
            var root = EnterJokerRoom(server, "gambler");
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            var draw = PlayUntilAWin(root);
            Assert.Equal((7, 100L, 100000 - 10 + 100L), (draw.winCardType, draw.iWinScore, draw.allPacketJetton));

            // gamble: the win is staked, a guess doubles it, collect brings it back
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game30/btnGmable") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/Game30/btnGmable"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/FiveJokerGamble/bigBtn") != null, 5f));
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/FiveJokerGamble/bigBtn"));
            Assert.True(Harness.RunUntil(() => lastEvent is JokerPokerGameMessage && ((JokerPokerGameMessage)lastEvent).cmd == 13, 5f));
            Assert.Equal(200, ((JokerPokerGameMessage)lastEvent).gambleSelect.GambleAmount);
            Assert.True(Harness.Tap("DyUIRoot/FiveJokerGamble/collectBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/FiveJokerGamble") == null, 5f));
            Assert.Equal(100000 - 10 + 200, Field<long>(root, "myMoney"));
            // the hand has ended: the bet list takes a stake again, and the winning row shows its odds
            Assert.True(Harness.Tap("DyUIRoot/Game30/oddsPanel/changeOdds"));
            Assert.True(Harness.Tap("DyUIRoot/Game30/oddsContainer/50"));
            Assert.Equal(50, Field<int>(root, "myOdds"));
            Assert.Equal("500", Harness.Find("DyUIRoot/Game30/cardTypeOdds/6/num").GetComponent<Text>().text);
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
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
    public void EachJokerStakeFeedsTheJackpotAndTheTablesBoardRollsToIt()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterJokerRoom(server, "potter");
            var board = Field<JokerpotBoun>(root, "JokerpotBounS");
            Assert.True(Harness.RunUntil(() => Field<int>(board, "mNormal") == 500000, 5f));
            // a deal of 10 adds 1 to the room's pool and to the online one
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => Field<int>(board, "mNormal") == 500001 && Field<int>(board, "mImportant") == 1000001, 5f));
            var digits = Field<System.Collections.Generic.List<Text>>(Field<TextAnimation>(board, "normalJackpot"), "mCenterText");
            Assert.True(Harness.RunUntil(() => string.Concat(digits.Select(t => t.text).Reverse()) == "000500001", 10f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TheJokerTablesCashierOpensTheBank()
    {
        var server = Harness.StartServer();
        try
        {
            EnterJokerRoom(server, "banker");
            Assert.True(Harness.Tap("DyUIRoot/Game30/cashier"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + System.IO.Path.GetFileName(UIManager.GetStoreOrBankPagePath())) != null, 5f));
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
            long table = 100000;
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game30/moneyPanel/textMoney").GetComponent<Text>().text == MoneyFormat.Format(table), 5f));
            Assert.True(Harness.Tap("DyUIRoot/Game30/lobby"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/MessageBoxPageVertical/mOkButton") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntilState("CStateHome", 5f));
            Assert.True(Harness.LobbyShowsChips(MoneyFormat.Format(table)));
            // the leave's reply closes the wait page the leave opened
            Assert.Null(Harness.Find("DyUIRoot/waitTipsPage"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TheJokerStakeFollowsMaxBetAndTheBetListWithItsPaytableAndTheDealShowsTheServersMoney()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterJokerRoom(server, "stakes");
            System.Func<int, string> row = i => Harness.Find("DyUIRoot/Game30/cardTypeOdds/" + i + "/num").GetComponent<Text>().text;
            Assert.True(Harness.RunUntil(() => row(2) == "30", 5f));
            // max bet takes the highest stake; the paytable's rows follow it at once
            Assert.True(Harness.Tap("DyUIRoot/Game30/maxOddsS"));
            Assert.Equal(200, Field<int>(root, "myOdds"));
            Assert.Equal(("200", "600", "100000"), (row(0), row(2), row(11)));
            // the list's 50
            Assert.True(Harness.Tap("DyUIRoot/Game30/oddsPanel/changeOdds"));
            Assert.True(Harness.Tap("DyUIRoot/Game30/oddsContainer/50"));
            Assert.Equal(50, Field<int>(root, "myOdds"));
            Assert.Equal(("50", "150"), (row(0), row(2)));
            // a deal of 50: the money shows what the table holds after it
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game30/moneyPanel/textMoney").GetComponent<Text>().text == MoneyFormat.Format(100000 - 50), 10f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void AJokerRoomsHistoryListsTheBigHandsPlayedThereAndAQuitGivesTheSeatUp()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterJokerRoom(server, "historian");
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, Keep);
            // the test panel asks A A A 2 2 for the next deal; dealt and all held, the draw is a full house
            Assert.True(Harness.Tap("DyUIRoot/Game30/openBtn"));
            foreach (int card in new[] { 0, 13, 26, 1, 14 }) Assert.True(Harness.Tap("DyUIRoot/Game30/cardArry/" + card));
            Assert.True(Harness.Tap("DyUIRoot/Game30/send"));
            Assert.True(Harness.RunUntil(() => lastEvent is JokerPokerGameMessage && ((JokerPokerGameMessage)lastEvent).cmd == 16, 5f));
            Assert.True(Harness.Tap("DyUIRoot/Game30/closeBtn"));
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => lastEvent is JokerPokerGameMessage && !Field<bool>(root, "mCardR"), 5f));
            for (int i = 0; i < 5; i++) Assert.True(Harness.Tap("DyUIRoot/Game30/fiveHold/" + i));
            lastEvent = null;
            Assert.True(Harness.Tap("DyUIRoot/Game30/dealOrDrw"));
            Assert.True(Harness.RunUntil(() => lastEvent is JokerPokerGameMessage && !Field<bool>(root, "isDeal"), 5f));
            Assert.Equal(7, ((JokerPokerGameMessage)lastEvent).holdCard.winCardType);
            // quitting without leaving gives the seat and the table's coins up: logged in again, the player stays in
            // the lobby (a seat kept takes the login back to the table), which shows the 100,000 brought less the
            // stake of 10, with the full house's 100
            LMNetManager.CloseWebSocket();
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("historian", "secret"));
            Assert.Equal("100,090", Harness.Find(Harness.LobbyPage + "/PlayerInfo/mChipsText").GetComponent<Text>().text);
            // the room page's row opens the room's history: the full house
            TapTile("30", "DyUIRoot/FiveJokerRoomPage");
            // the rows of the layout shown (landscape mItemCatch, portrait mItemCatchS) hold the rooms
            string row = null;
            Assert.True(Harness.RunUntil(() => (row = new[] { "mItemCatch", "mItemCatchS" }.Select(rows => "DyUIRoot/FiveJokerRoomPage/" + rows + "/1")
                .FirstOrDefault(r => Harness.Find(r + "/mNoText")?.GetComponent<Text>().text == "1")) != null, 5f));
            Assert.True(Harness.Tap(row + "/mHistoryButton"));
            Assert.True(Harness.RunUntil(() => Harness.Shows("Room1 History") && Harness.Find("DyUIRoot/FivejokerRoomHistroyPage/mLeftButtonArray/0")?.GetComponentInChildren<Text>().text == "FUL", 5f));
            // one hand, one button: the nine others, with no hand behind them, are hidden
            Assert.Null(Harness.Find("DyUIRoot/FivejokerRoomHistroyPage/mLeftButtonArray/1"));
        }
        finally
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, Keep);
            server.Stop();
        }
    }

    [Fact]
    public void LogoutFromTheLotterysSettingsClosesTheLotteryPages()
    {
        var server = Harness.StartServer();
        try
        {
            EnterLottery(server, "lotout");
            Assert.True(Harness.Tap("DyUIRoot/LotteryPage/Setting"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/SettingGame40Page/mLogoutButton") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/SettingGame40Page/mLogoutButton"));
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            // the login page, with neither the lottery's shell nor its settings page over it
            Assert.True(Harness.RunUntilState("CStateLogin"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LoginPage) != null && Harness.Find("DyUIRoot/LotteryPage") == null && Harness.Find("DyUIRoot/SettingGame40Page") == null, 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void AShioRowTurnedBackToNoSignIsRefusedNotSentWithTheSignPickedBefore()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("shioback", "secret"));
            // the lottery's tile (a tap centres it, the next opens it), then SHIO in the drop-down of the orientation shown
            for (int tap = 0; tap < 6 && UIGame40Root.GetInstance() == null; tap++)
            {
                UnityEngine.EngineLoop.Run(0.6f);
                Harness.Tap(Harness.LobbyPage + "/GameList/40");
                Harness.RunUntil(() => UIGame40Root.GetInstance() != null, 1.5f);
            }
            string s = UnityEngine.PlayerPrefs.GetInt("Screen") == 1 ? "" : "S";
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game40/dropDown" + s) != null, 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game40/dropDown" + s));
            Assert.True(Harness.Tap("DyUIRoot/Game40/dropDown" + s + "/Dropdown List/Item 6"));
            var pages = (System.Collections.Generic.List<UnityEngine.GameObject>)typeof(UIGame40Root).GetField("allGame", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(UIGame40Root.GetInstance());
            Assert.True(Harness.RunUntil(() => pages[6].activeInHierarchy, 5f));
            var row = pages[6].transform.Find("rowItem/0");
            void Tap(UnityEngine.Transform t) { UnityEngine.EventSystems.EventSystem.Tap(t.gameObject); Harness.RunUntil(() => false, 0.1f); }
            // a sign and a stake of 4, then the drop-down back to its empty choice
            Tap(row.Find("type"));
            Tap(row.Find("type/Dropdown List/Item 3"));
            Tap(row.Find("ButtonBet"));
            Tap(Harness.Find("DyUIRoot/Game40/keysObj" + s + "/numItems/4").transform);
            Tap(row.Find("type"));
            Tap(row.Find("type/Dropdown List/Item 0"));
            // confirm: the row has no sign, so nothing is offered to send
            Tap(Harness.Find("DyUIRoot/Game40/keysObj" + s + "/confirm").transform);
            Assert.True(Harness.RunUntil(() => Harness.Shows("Line 1 has the wrong type"), 2f));
            Assert.Null(Harness.Find("DyUIRoot/MessageBoxPageVertical"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void AJokerTableRebuiltAfterALostMessageKeepsOneBetList()
    {
        var server = Harness.StartServer();
        try
        {
            var root = EnterJokerRoom(server, "rebuilder");
            // a balance whose sequence skips ahead, as after lost messages: the table asks the server's state again
            server.Accounts["rebuilder"].Session.SendGame("30", 18, new JokerPokerProto.SC_SUBS_REFRESH_BALANCE { allPacketJetton = 100000, logicSeq = 5 });
            Assert.True(Harness.RunUntil(() => Field<int>(root, "mLogicSeq") == -1, 5f));
            Assert.True(Harness.RunUntil(() => Field<int>(root, "mLogicSeq") == 0, 5f));
            Assert.Equal(new[] { 10, 20, 50, 100, 200 }, Field<System.Collections.Generic.List<int>>(root, "betArry"));
        }
        finally { server.Stop(); }
    }

    /// <summary>A free-game history record of room type 1: its bets of 1,000, the first of them won win.</summary>
    static ClientProto.oneMoveListHistory_Lottery HistoryRecord(long win, int bets) => new ClientProto.oneMoveListHistory_Lottery
    {
        date = "2026-12-17", strRef = "REF1", countryType = 1, roomType = 1, periode = "4",
        betDetail = Enumerable.Range(0, bets).Select(i => new ClientProto.oneBetHistory_Lottery { betType = 1, betNumber = "1234", betJetton = 1000, actualBetJetton = 700, odds = 30000000, win = i == 0 ? win : 0 }).ToArray(),
    };

    [Fact]
    public void TheDetailsPageOutsideTheLotteryShowsEachFreeGameRecordsOwnTotalInBothLayoutsAndKeepsEachLayoutsRowsInItsContent()
    {
        // no run reaches this: nothing calls the page's history methods, and only the lottery (where one layout
        // updates) opens the page; so the page is made from its view, outside the lottery, and given the records
        UnityEngine.EngineLoop.ClearScene(true);
        new GameObject("DyUIRoot");
        var page = Object.Instantiate(Resources.Load<GameObject>("LotterySendBet")).GetComponent<UILotteryDetailsPage>();
        string[] FreeTotals(string content) => Field<GameObject>(page, content).transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && t.Find("TextDis")?.GetComponent<Text>().text == "Total :")
            .Select(t => t.Find("TextSub").GetComponent<Text>().text).ToArray();
        // each layout shows the free-game total row, 30,000 in ten-thousandths
        page.getOneMoveHistory(HistoryRecord(30000, 2), false, true);
        Harness.RunUntil(() => false, 0.2f);
        Assert.Equal(new[] { "3" }, FreeTotals("setParent"));
        Assert.Equal(new[] { "3" }, FreeTotals("setParentS"));
        // a second record: its own total only, not the sum of both, and no total row of the first
        page.getOneMoveHistory(HistoryRecord(50000, 2), false, true);
        Harness.RunUntil(() => false, 0.2f);
        Assert.Equal(new[] { "5" }, FreeTotals("setParent"));
        Assert.Equal(new[] { "5" }, FreeTotals("setParentS"));
        // a long record, both contents scrolled down: the rows recycled from the top come back under their own content
        page.getOneMoveHistory(HistoryRecord(0, 40), false, false);
        Harness.RunUntil(() => false, 0.2f);
        foreach (string content in new[] { "setParent", "setParentS" }) Field<GameObject>(page, content).transform.localPosition = new Vector3(0, 2000, 0);
        Harness.RunUntil(() => false, 0.2f);
        foreach (var (rows, content) in new[] { ("itemBetList", "setParent"), ("itemBetListV", "setParentS") })
        {
            var built = Field<System.Collections.Generic.List<HistoryOneBetItem>>(page, rows).Where(r => r.itemObj != null).ToList();
            Assert.NotEmpty(built);
            Assert.All(built, r => Assert.Same(Field<GameObject>(page, content).transform, r.itemObj.transform.parent));
        }
    }
}
