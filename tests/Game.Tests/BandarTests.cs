using System.Linq;
using Xunit;

// The Bandar tables (games 8-11) from the lobby through the server stand-in.
public class BandarTests
{
    static int LogicSeq(string gameId)
    {
        switch (gameId)
        {
            case "8": return UIGame8Root.GetInstance().GetLogicSeq();
            case "9": return UIGame9Root.GetInstance().GetLogicSeq();
            case "10": return UIGame10Root.GetInstance().GetLogicSeq();
            default: return UIGame11Root.GetInstance().GetLogicSeq();
        }
    }

    [Fact]
    public void BandarTableResyncsOnAMessageOutOfStep()
    {
        var server = Harness.StartServer();
        try
        {
            EnterTable(server, "bandarseq", "8");
            var root = UIGame8Root.GetInstance();
            var bus = MonoSingleton<GlobalEventNotify>.GetInstance();
            // the next sequence is in step and taken
            bus.PostEvent(9, DaduGameMessage.Read(3, "{\"iCharId\":-5,\"willSameGame\":true,\"logicSeq\":1}"));
            Assert.Equal(1, root.GetLogicSeq());
            // three ahead is out of step: the table drops it and waits for the resync
            bus.PostEvent(9, DaduGameMessage.Read(3, "{\"iCharId\":-5,\"willSameGame\":true,\"logicSeq\":4}"));
            Assert.Equal(-1, root.GetLogicSeq());
            // the resync reconnects and the room's snapshot gives the table the server's sequence back
            Assert.True(Harness.RunUntil(() => UIGame8Root.GetInstance() != null && UIGame8Root.GetInstance().GetLogicSeq() == 0, 15f));
        }
        finally { server.Stop(); }
    }

    static readonly System.Collections.Generic.Dictionary<string, string> RoomPages = new System.Collections.Generic.Dictionary<string, string>
    {
        ["8"] = "BandarDaDuRoomPage", ["9"] = "BandarQRoomPage", ["10"] = "BandarADuQRoomPage", ["11"] = "BandarSaKongRoomPage",
    };

    /// <summary>Logs in, opens the game's lobby tile (tap to centre, tap again) and its first room's row, until the table has started.</summary>
    static void EnterTable(GameServer.Server server, string account, string gameId)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        string row = "DyUIRoot/" + RoomPages[gameId] + "/mRoomItemParent/" + gameId.PadLeft(2, '0') + "1/mPlayItemButton";
        OpenRoomList(gameId, row);
        // the row shows the room's bet limits (room type 1: 1,000 to 1,000,000)
        Assert.Equal(new[] { "1,000", "1,000,000" }, new[] { Text(row.Replace("mPlayItemButton", "mMinText")), Text(row.Replace("mPlayItemButton", "mMaxText")) });
        // a SaKong room holds six places
        if (gameId == "11") Assert.Equal("0/6", Text(row.Replace("mPlayItemButton", "mTableMemberCountText")));
        Assert.True(Harness.Tap(row));
        Assert.True(Harness.RunUntilState("CStateGame"));
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game" + gameId) != null, 5f));
        // the table started from the room snapshot and took its logic sequence; it names the room's class
        Assert.Equal(0, LogicSeq(gameId));
        Assert.True(Harness.Shows("<color=#FFDE00>KEY_ROOMLIST_TAP_SAMLLEST</color>    " + gameId.PadLeft(2, '0') + "1"));
    }

    /// <summary>The lobby's game tile: a tile off the centre of the carousel comes to it (once still); the centred tile opens the room list.</summary>
    internal static void OpenRoomList(string gameId, string shown)
    {
        for (int tap = 0; tap < 4 && Harness.Find(shown) == null; tap++)
        {
            UnityEngine.EngineLoop.Run(0.6f);
            Harness.Tap(Harness.LobbyPage + "/GameList/" + gameId);
            Harness.RunUntil(() => Harness.Find(shown) != null, 1.5f);
        }
        Assert.NotNull(Harness.Find(shown));
    }

    /// <summary>A finger put on the object and moved by (dx, dy) over five steps, then lifted.</summary>
    static void Drag(string path, float dx, float dy)
    {
        var finger = UnityEngine.EventSystems.EventSystem.Press(Harness.Find(path));
        for (int i = 0; i < 5; i++) UnityEngine.EventSystems.EventSystem.Move(finger, new UnityEngine.Vector2(dx / 5, dy / 5));
        UnityEngine.EventSystems.EventSystem.Release(finger);
    }

    [Theory]
    [InlineData("8", "tab8", "BandarBuy", "BandarStakes", "10,000", 80000)]
    [InlineData("9", "tab9", "BandarQBuy", "BandarQStakes", "10,000", 99500)]
    [InlineData("10", "tab9", "BandarADuQBuy", "BandarADuQStakes", "10,000", 99500)]
    [InlineData("11", "tab9", "SaKongBuy", "SaKongStakes", "-9,500", 119000)]
    public void BandarTableSitsBetsRebetsAndStands(string gameId, string seats, string buyPage, string stakesPage, string houseWin, long coinsAfter)
    {
        // (seed 1 deals the hands: the first round's house win, the coins after the rebet's round)
        var server = Harness.StartServer();
        try
        {
            // (SaKong's player takes the last of its six places)
            string account = "seat" + gameId, table = "DyUIRoot/Game" + gameId + "/", place = gameId == "11" ? "5" : "2", mine = table + seats + "/" + place + "/";
            EnterTable(server, account, gameId);
            // the house is the bandar on chair 0
            Assert.True(Harness.Shows("Bandar"));
            // SaKong's six places: the house's and five sit buttons
            if (gameId == "11") Assert.Equal(new[] { "1", "2", "3", "4", "5" }, System.Array.FindAll(new[] { "1", "2", "3", "4", "5", "6", "7", "8" }, i => Harness.Find(table + seats + "/" + i + "/imgSit") != null));
            // the seat's sit button opens the buy-in page, whose buy button sits the player down (the place shows its name) and closes it
            Assert.True(Harness.Tap(mine + "imgSit"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + buyPage + "/mBuyBtn") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/" + buyPage + "/mBuyBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find(mine + "playerName")?.GetComponent<UnityEngine.UI.Text>().text == account, 5f));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + buyPage) == null, 5f));
            // seated at a table waiting for bets: the bet page opens; its bet deals the own hand, its stake
            // (the slider at its end, all the chips) bounded by what the house holds
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + stakesPage + "/mBetBtn") != null, 5f));
            Drag("DyUIRoot/" + stakesPage + "/mSlider", 3000, 0);
            Assert.True(Harness.Tap("DyUIRoot/" + stakesPage + "/mBetBtn"));
            if (gameId == "8")
            {
                // a swipe turns the big dice and a press stops them (sub 13): the hand is shown at once, not after the dealing time
                string dice = table + "tableSieveAni/Anima";
                Assert.True(Harness.RunUntil(() => Harness.Find(dice) != null, 5f));
                var finger = UnityEngine.EventSystems.EventSystem.Press(Harness.Find(dice));
                UnityEngine.EngineLoop.Tick();
                UnityEngine.EventSystems.EventSystem.Move(finger, new UnityEngine.Vector2(0, -300));
                UnityEngine.EngineLoop.Tick();
                UnityEngine.EventSystems.EventSystem.Release(finger);
                Harness.Tap(dice);
                // the dice show their points on the own seat, their turn (2 s) after the press, not after the dealing time (3 s) too
                Assert.True(Harness.RunUntil(() => Harness.Find(mine + "sieveNum") != null, 4f));
            }
            else if (gameId == "11")
            {
                // the third card is squeezed face up
                string squeeze = table + "CuoPai/Canvas/CuoPaiShowPuKe";
                Assert.True(Harness.RunUntil(() => Harness.Find(squeeze + "/mCardBack") != null, 5f));
                Drag(squeeze, 0, 300);
                Assert.Null(Harness.Find(squeeze + "/mCardBack"));
            }
            else
            {
                // the second tile is peeked by a drag; a double tap throws the tiles on the table (the hit)
                string card = table + "HandCard/BigCardBkg";
                Assert.True(Harness.RunUntil(() => Harness.Find(card + "/rotateCard") != null, 5f));
                Drag(card, -500, 0);
                Assert.Null(Harness.Find(card + "/rotateCard"));
                for (int tap = 0; tap < 3 && Harness.Find(card) != null; tap++)
                {
                    Harness.Tap(card);
                    UnityEngine.EngineLoop.Run(0.3f);
                }
                Assert.True(Harness.RunUntil(() => Harness.Find(table + "HandCard") == null, 3f));
            }
            // rebet: the next round bets the same stake by itself
            Assert.True(Harness.Tap(table + "sameGame"));
            // the result: the house's seat shows what it won (the stake of 10,000) or paid (the stake less the 5% fee)
            Assert.True(Harness.RunUntil(() => Harness.Find(table + seats + "/0/winOrLoss/Text")?.GetComponent<UnityEngine.UI.Text>().text == houseWin, 12f));
            // ADuQ: the result shows the house's and the own totals, the points of their cards (the own hit, the house not)
            System.Func<string[]> totals = () => new[] { "0", place }.Select(i => Harness.Find(table + seats + "/" + i + "/sieveNum")?.GetComponent<UnityEngine.UI.Image>().sprite?.name).ToArray();
            if (gameId == "10") Assert.Equal(new[] { "9", "4" }, totals());
            // and stops the dealing's countdown, which left running flips the seats in the next round's betting
            if (gameId == "10") Assert.Null(Harness.Find(table + "TipsTime"));
            // a round with no bandar comes first (it clears the own seat); the rebet's round finds the own seat again
            MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(9, LobbyManager.GameMessageReaders[gameId](7, "{\"button\":-1,\"waitTime\":10000,\"playerIdList\":[],\"shortHistory\":[],\"logicSeq\":" + (LogicSeq(gameId) + 1) + "}"));
            // the next round (its number shown) opens with the rebet in it, no total shown
            string round = Text(table + "pGameNum");
            Assert.True(Harness.RunUntil(() => Text(table + "pGameNum") != round, 8f));
            if (gameId == "10") Assert.Equal(new string[2], totals());
            // DaDu: the own dice to stop; SaKong: the own third card to squeeze
            if (gameId == "8") Assert.True(Harness.RunUntil(() => Harness.Find(table + "tableSieveAni/Anima") != null, 5f));
            if (gameId == "11") Assert.True(Harness.RunUntil(() => Harness.Find(table + "CuoPai/Canvas/CuoPaiShowPuKe/mCardBack") != null, 12f));
            // BandarQ, ADuQ: the rebet's hand opens with its card to peek, the last round's peeked second card gone
            if (gameId == "9" || gameId == "10") Assert.True(Harness.RunUntil(() => Harness.Find(table + "HandCard/BigCardBkg/rotateCard") != null, 5f));
            if (gameId == "9" || gameId == "10") Assert.Null(Harness.Find(table + "HandCard/BigCardBkg/mCard2"));
            // stand, asked in a round dealt, stands the player up at its end (the place shows its sit button again, no name):
            // the chips, the rebet's stake won or lost, go back to the coins
            Assert.True(Harness.Tap(table + "standUp"));
            // ADuQ: this round's result, with no hit, shows the totals too
            if (gameId == "10") Assert.True(Harness.RunUntil(() => totals().SequenceEqual(new[] { "0", "1" }), 12f));
            Assert.True(Harness.RunUntil(() => Harness.Find(mine + "imgSit") != null && Text(mine + "playerName") == "", 20f));
            Assert.True(Harness.RunUntil(() => MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin == coinsAfter, 3f));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/NetTipsPage") == null, 3f));
            // back to lobby: the table's lobby button takes the player out of the room and back to the lobby, whose room
            // list shows the room with the house alone in it
            Assert.True(Harness.Tap(table + "renRoom"));
            Assert.True(Harness.RunUntilState("CStateHome", 5f));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LobbyPage) != null && Harness.Find("DyUIRoot/Game" + gameId) == null, 5f));
            string count = "DyUIRoot/" + RoomPages[gameId] + "/mRoomItemParent/" + gameId.PadLeft(2, '0') + "1/mTableMemberCountText";
            Assert.True(Harness.RunUntil(() => Harness.Find(count)?.GetComponent<UnityEngine.UI.Text>().text == (gameId == "11" ? "1/6" : "1/9"), 5f));
            Assert.Null(Harness.Find("DyUIRoot/NetTipsPage"));
        }
        finally { server.Stop(); }
    }

    [Theory]
    [InlineData("8", "tab8", "BandarBuy", "BandarStakes")]
    [InlineData("9", "tab9", "BandarQBuy", "BandarQStakes")]
    [InlineData("10", "tab9", "BandarADuQBuy", "BandarADuQStakes")]
    [InlineData("11", "tab9", "SaKongBuy", "SaKongStakes")]
    public void BandarStakesPageClosesWithAStandUpAndWithTheTable(string gameId, string seats, string buyPage, string stakesPage)
    {
        var server = Harness.StartServer();
        try
        {
            string table = "DyUIRoot/Game" + gameId + "/", stakes = "DyUIRoot/" + stakesPage;
            EnterTable(server, "stakes" + gameId, gameId);
            // a sit-down opens a round, and its bet page with the countdown
            void SitUntilTheBetPage()
            {
                Assert.True(Harness.Tap(table + seats + "/2/imgSit"));
                Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + buyPage + "/mBuyBtn") != null, 5f));
                Assert.True(Harness.Tap("DyUIRoot/" + buyPage + "/mBuyBtn"));
                Assert.True(Harness.RunUntil(() => Harness.Find(stakes + "/mBetBtn") != null, 5f));
            }
            // a stand-up before the bet closes the page, long before its count ends; so does the lobby button
            SitUntilTheBetPage();
            Assert.True(Harness.Tap(table + "standUp"));
            Assert.True(Harness.RunUntil(() => Harness.Find(table + seats + "/2/imgSit") != null && Harness.Find(stakes) == null, 3f));
            SitUntilTheBetPage();
            Assert.True(Harness.Tap(table + "renRoom"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LobbyPage) != null && Harness.Find(stakes) == null, 3f));
        }
        finally { server.Stop(); }
    }

    static string Text(string path) => Harness.Find(path).GetComponent<UnityEngine.UI.Text>().text;

    [Fact]
    public void BandarTableDealsWithNoBetTipsUnderTheMinimumTakesChipsAddedAndTheTipClosesWithTheTable()
    {
        var server = Harness.StartServer();
        try
        {
            string table = "DyUIRoot/Game8/", mine = table + "tab8/2/", buy = "DyUIRoot/BandarBuy/", stakes = "DyUIRoot/BandarStakes/mBetBtn";
            EnterTable(server, "bandarclock", "8");
            // a buy-in of the table's minimum (1,000) typed on the keypad, then a bet: the chips left are below the minimum
            Assert.True(Harness.Tap(mine + "imgSit"));
            Assert.True(Harness.RunUntil(() => Harness.Find(buy + "mShowInputBtn") != null, 5f));
            Assert.True(Harness.Tap(buy + "mShowInputBtn"));
            foreach (char digit in "1000") Assert.True(Harness.Tap(buy + "mInputNumPage/mNumberButton/" + digit));
            Assert.True(Harness.Tap(buy + "mInputNumPage/mOkBtn"));
            Assert.True(Harness.Tap(buy + "mBuyBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find(stakes) != null, 5f));
            Assert.True(Harness.Tap(stakes));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/BandarTip") != null, 5f));
            // the table's lobby button leaves at the round's end: the tip closes with the table
            Assert.True(Harness.Tap(table + "renRoom"));
            Assert.True(Harness.RunUntilState("CStateHome", 20f));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LobbyPage) != null, 5f));
            Assert.Null(Harness.Find("DyUIRoot/BandarTip"));
            // back at the table (seed 1: that round lost the 1,000), it sits with 2,485 (the buy-in bar at the table's minimum,
            // three steps of a 200th of the 99,000 coins up)
            string row = "DyUIRoot/BandarDaDuRoomPage/mRoomItemParent/081/mPlayItemButton";
            OpenRoomList("8", row);
            Assert.True(Harness.Tap(row));
            Assert.True(Harness.RunUntil(() => Harness.Find(mine + "imgSit") != null, 5f));
            Assert.True(Harness.Tap(mine + "imgSit"));
            Assert.True(Harness.RunUntil(() => Harness.Find(buy + "mBuyBtn") != null, 5f));
            Drag(buy + "mTakeScrollBar", -3000, 0);
            for (int i = 0; i < 3; i++) Harness.Tap(buy + "mAddBtn");
            Assert.True(Harness.Tap(buy + "mBuyBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find(mine + "playerJetton")?.GetComponent<UnityEngine.UI.Text>().text == "2,485", 5f));
            // the sit-down opens a round; left without a bet, the next one opens by the table's clock
            Assert.True(Harness.RunUntil(() => Harness.Find(stakes) != null, 5f));
            string round = Text(table + "pGameNum");
            Assert.True(Harness.RunUntil(() => Text(table + "pGameNum") != round && Harness.Find(stakes) != null, 16f));
            // a stake of the minimum leaves the minimum on the table and opens no low-chips tip (the round lost: 1,485 left)
            Assert.True(Harness.Tap(stakes));
            Assert.True(Harness.RunUntil(() => Harness.Find(mine + "sieveNum") != null, 8f));
            Assert.Null(Harness.Find("DyUIRoot/BandarTip"));
            // the next round's stake, all the chips, leaves less than the minimum: the tip opens, its add page
            // shows the coins off the table, and the chips added reach the seat in the table's sequence
            round = Text(table + "pGameNum");
            Assert.True(Harness.RunUntil(() => Text(table + "pGameNum") != round && Harness.Find(stakes) != null, 12f));
            Assert.Equal("1,485", Text(mine + "playerJetton"));
            Drag("DyUIRoot/BandarStakes/mSlider", 3000, 0);
            Assert.True(Harness.Tap(stakes));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/BandarTip/mAddBtn") != null, 3f));
            Assert.True(Harness.Tap("DyUIRoot/BandarTip/mAddBtn"));
            Assert.Equal("96,515", Text("DyUIRoot/TakeCoinPageForVertical/mAllMoneyText"));
            // (once the seat's chips have settled and the page is up)
            UnityEngine.EngineLoop.Run(0.6f);
            Assert.True(Harness.Tap("DyUIRoot/TakeCoinPageForVertical/mBuyBtn"));
            // the seat shows its chips less the stake in play; the round's result is paid from all of them:
            // the stake of 1,485 won, less the 5% fee (74)
            Assert.True(Harness.RunUntil(() => Text(mine + "playerJetton") == "96,515", 3f));
            Assert.True(Harness.RunUntil(() => Text(mine + "playerJetton") == "99,411", 10f));
            Assert.NotEqual(-1, UIGame8Root.GetInstance().GetLogicSeq());
        }
        finally { server.Stop(); }
    }

    [Theory]
    [InlineData("8", "tab8")]
    [InlineData("9", "tab9")]
    [InlineData("10", "tab9")]
    public void BandarFiveSeatRoomLaysOutItsSeats(string gameId, string seats)
    {
        var server = Harness.StartServer();
        try
        {
            // the first room holds five places: its table lays them out, the empty ones offering their sit buttons
            server.RoomsOf(gameId)[0].MaxMember = 5;
            using var thrown = new Harness.LoggedExceptions();
            EnterTable(server, "five" + gameId, gameId);
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game" + gameId + "/" + seats + "/2/imgSit") != null, 3f));
            Assert.Empty(thrown);
        }
        finally { server.Stop(); }
    }

    [Theory]
    [InlineData("8", "BandarSeat")]
    [InlineData("11", "SaKongSeat")]
    public void BandarSeatSearchSeatsAtATableOfTheLimit(string gameId, string seatPage)
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("search" + gameId, "secret"));
            OpenRoomList(gameId, "DyUIRoot/" + RoomPages[gameId] + "/mQuickSeatButton");
            // the room page's seat search: the second table limit (room type 3), then search
            Assert.True(Harness.Tap("DyUIRoot/" + RoomPages[gameId] + "/mQuickSeatButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + seatPage + "/mSearchBtn") != null, 5f));
            Assert.True(Harness.Tap("DyUIRoot/" + seatPage + "/mTableLimitTapBar/1"));
            Assert.True(Harness.Tap("DyUIRoot/" + seatPage + "/mSearchBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game" + gameId) != null, 5f));
            // the table names the room's class: medium, room 3 of the game
            Assert.True(Harness.RunUntil(() => Harness.Shows("<color=#FFDE00>KEY_ROOMLIST_TAP_MEDIUM</color>    " + gameId.PadLeft(2, '0') + "3"), 3f));
            // the search page closed with the room pages
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + seatPage) == null, 3f));
        }
        finally { server.Stop(); }
    }
}
