using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Part slots: the slot roots against the server stand-in.
public class SlotsTests
{
    static T StartRoot<T>(GameServer.Server server, string account) where T : Component
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        var root = new GameObject(typeof(T).Name).AddComponent<T>();
        EngineLoop.Tick();
        return root;
    }

    [Fact]
    public void NostrumGemsRoomPageShowsATabsRoomsFiltersThemAndJoinsOne()
    {
        var server = Harness.StartServer(3);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("gemroom", "secret"));
            var page = mn.bax("Game25Page").GetComponent<UIRoom25Page>();
            var tabs = (System.Collections.Generic.List<UnityEngine.UI.Button>)Field(page, "mRoomTypeButton");
            var rows = (UIRoom25PageItem[])Field(page, "mItemCatch");
            string[] Shown() => rows.Where(r => r.gameObject.activeSelf).Select(r => r.name).ToArray();
            // A tab for each stake of the server's rooms; the first stake's room is listed.
            Assert.True(Harness.RunUntil(() => tabs.Count == 3 && Shown().SequenceEqual(new[] { "1" })));
            Assert.Equal("x2", tabs[1].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(tabs[1].gameObject));
            Assert.True(Harness.RunUntil(() => Shown().SequenceEqual(new[] { "2" })));
            // The search keeps the rooms whose number ends with the text typed.
            var search = (UnityEngine.UI.InputField)Field(page, "mSearchInput");
            search.text = "7";
            Assert.Empty(Shown());
            search.text = "2";
            Assert.True(Harness.RunUntil(() => Shown().SequenceEqual(new[] { "2" })));
            var join = (UnityEngine.UI.Button)Field(rows.First(r => r.gameObject.activeSelf), "mJoinButton");
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(join.gameObject));
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.Equal("25", RenteZo<LobbyManager>.GetInstance().bjy().gameid);
            Assert.Equal("2", RenteZo<LobbyManager>.GetInstance().bjy().roomInfo.roomId.ToString());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void NostrumGemsSpinPaysWhatTheGemsAndMultiplierWin()
    {
        var server = Harness.StartServer(3);
        try
        {
            var root = StartRoot<UIGame25Root>(server, "gem");
            long before = server.Accounts["gem"].Coins;
            root.AutoSpin();
            Assert.True(Harness.RunUntil(() => root.GetCoins() != 0));
            Assert.Equal(server.Accounts["gem"].Coins, root.GetCoins());
            Assert.Equal(before - 10 + root.GetLastWin(), root.GetCoins());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void NostrumGemsSpinButtonHeldTurnsAutoOnAndTheReelsLandRoundAfterRound()
    {
        var server = Harness.StartServer(3);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("gemauto", "secret"));
            RenteZo<LobbyManager>.GetInstance().EnterRoom("25", "1");
            Assert.True(Harness.RunUntilState("CStateGame"));
            UIGame25Root root = null;
            Assert.True(Harness.RunUntil(() => (root = UIGame25Root.Instance) != null));
            var button = root.transform.Find("ButtonSpin").gameObject;
            var press = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            UnityEngine.EventSystems.ExecuteEvents.Execute(button, press, UnityEngine.EventSystems.ExecuteEvents.pointerDownHandler);
            float until = Time.time + 3.1f;
            Harness.RunUntil(() => Time.time > until);
            UnityEngine.EventSystems.ExecuteEvents.Execute(button, press, UnityEngine.EventSystems.ExecuteEvents.pointerUpHandler);
            Assert.True(root.IsAutoSpin());
            // The first round's reels land, and the next round starts by itself.
            var rounds = new System.Collections.Generic.HashSet<int> { 0 };
            Assert.True(Harness.RunUntil(() => { rounds.Add(root.GetLogicSeq()); return rounds.Count >= 3; }, 30f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void ASpinWithTooFewCoinsIsRefused()
    {
        var server = Harness.StartServer();
        try
        {
            var root = StartRoot<UIGame25Root>(server, "poor");
            server.Accounts["poor"].Coins = 5;
            root.AutoSpin();
            Assert.True(Harness.RunUntil(() => root.GetLastRefused() == 1));
            Assert.Equal(5, server.Accounts["poor"].Coins);
            Assert.False(root.IsSpinning());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TelriVexTapSpinsAndTheResultShowsItsReels()
    {
        var server = Harness.StartServer(5);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("telri", "secret"));
            var type = typeof(UIGame25Root).Assembly.GetType("Game18.UIGame18Root");
            var root = new GameObject("UIGame18Root").AddComponent(type);
            EngineLoop.Tick();
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            long before = server.Accounts["telri"].Coins;
            type.GetMethod("jxt", flags).Invoke(root, null);
            Assert.True(Harness.RunUntil(() => type.GetMethod("GetLastReels", flags).Invoke(root, null) != null));
            var reels = (string[])type.GetMethod("GetLastReels", flags).Invoke(root, null);
            Assert.Equal(3, reels.Length);
            long win = (long)type.GetMethod("GetLastWin", flags).Invoke(root, null);
            Assert.Equal(before - 25 + win, server.Accounts["telri"].Coins);
        }
        finally { server.Stop(); }
    }

    static Component StartTelriVex(GameServer.Server server, string account)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        var root = Object.Instantiate(Resources.Load<GameObject>("Prefabs/GameRoot/Game18")).GetComponents<MonoBehaviour>().First(m => m.GetType().Name == "UIGame18Root");
        EngineLoop.Tick();
        return root;
    }

    [Fact]
    public void TelriVexHoldOnSpinTurnsAutoOnAndItSpinsOnItsOwn()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = StartTelriVex(server, "telauto");
            var button = ((Component)Field(root, "m_SpinButton")).gameObject;
            var press = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            UnityEngine.EventSystems.ExecuteEvents.Execute(button, press, UnityEngine.EventSystems.ExecuteEvents.pointerDownHandler);
            Assert.True(Harness.RunUntil(() => (bool)Call(root, "IsAuto")));
            UnityEngine.EventSystems.ExecuteEvents.Execute(button, press, UnityEngine.EventSystems.ExecuteEvents.pointerUpHandler);
            // Auto spins round after round with no tap: the server records them.
            Assert.True(Harness.RunUntil(() => server.TelriVexRecords.Count >= 3));
            Assert.True((bool)Call(root, "IsAuto"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TelriVexRecordPageShowsTheDetailOfARoundPlayed()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = StartTelriVex(server, "telrec");
            Call(root, "jxt");
            Assert.True(Harness.RunUntil(() => server.TelriVexRecords.Count == 1));
            long periode = server.TelriVexRecords.Keys.First();
            var page = mn.bax("UIGame18RecordPage").GetComponents<MonoBehaviour>()[0];
            Call(page, "CreateBeforeInitializeH", "1", periode.ToString());
            var name = (UnityEngine.UI.Text)Field(page, "m_PlayerNameText");
            Assert.True(Harness.RunUntil(() => name.text == "telrec"));
            Assert.Equal(periode.ToString(), ((UnityEngine.UI.Text)Field(page, "m_UniqueIdText")).text);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FiveDragonJackpotTurnsACardOnceAndWaitsForTheAnswer()
    {
        var server = Harness.StartServer();
        try
        {
            var root = StartRoot<Game17.UIGame17Root>(server, "dragon");
            Assert.True(root.CanBeOpen(1, 4));
            Assert.False(root.CanBeOpen(2, 5));
            Assert.True(Harness.RunUntil(() => root.CanBeOpen(2, 5)));
            Assert.True(Harness.RunUntil(() => root.GetLogicSeq() != 0));
            root.StartGame(Game17.Game17Def.vFiveDragonTypes[2]);
            Assert.True(Harness.RunUntil(() => root.GetSelectedDragon() == "Black"));
        }
        finally { server.Stop(); }
    }

    const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Members).Invoke(o, args);
    static object Field(object o, string name) => o.GetType().GetField(name, Members).GetValue(o);

    /// <summary>Five Dragon New's root as a player who has done the five-dragon guide reaches it: the
    /// hub's five-dragon tile opens the 1017 room list, and the first room's Play enters it.</summary>
    static Component StartFiveDragonNew(GameServer.Server server, string account)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        PlayerPrefs.SetInt(LobbySlotScrollView.FiveDragonGuideKey, 1);
        try
        {
            Assert.True(UILobbyForVerticalReal.GetInstance().OnClickSlotRoomPageItem(0));
            var hub = Object.FindObjectsOfType<MonoBehaviour>().First(m => m.GetType().Name == "UIRoomSlotMachine").transform;
            Transform tile = null;
            Assert.True(Harness.RunUntil(() => (tile = hub.Find("m_DragonScroll/Content/m_SlotMachineItemArray/17")) != null && tile.Find("m_HaveGameAndShowRoot").gameObject.activeSelf));
            var type = typeof(UIGame25Root).Assembly.GetType("Game17New.UIRoomDragonNewPage");
            Component Page() => Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(m => m.GetType() == type && m.gameObject.activeInHierarchy);
            UnityEngine.EventSystems.EventSystem.Tap(tile.gameObject);
            if (Page() == null) UnityEngine.EventSystems.EventSystem.Tap(tile.gameObject);
            var row = ((Component[])Field(Page(), "m_RoomItems"))[0];
            Assert.True(Harness.RunUntil(() => row.name == "0"));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(((Component)Field(row, "m_PlayButton")).gameObject));
            Assert.True(Harness.RunUntilState("CStateGame"));
        }
        finally { PlayerPrefs.DeleteKey(LobbySlotScrollView.FiveDragonGuideKey); }
        var root = (Component)typeof(UIGame25Root).Assembly.GetType("Game17New.UIGame17NewRoot").GetProperty("Instance", Members | BindingFlags.Static).GetValue(null);
        Assert.Equal("Game17Root", root.name);
        EngineLoop.Tick();
        return root;
    }

    /// <summary>Taps spin, as a player hurrying the reels, until a round brings what is looked for.</summary>
    static bool SpinUntil(Component root, System.Func<bool> found) => Harness.RunUntil(() =>
    {
        if (found()) return true;
        UnityEngine.EventSystems.EventSystem.Tap(root.transform.Find("m_GameButtonScp/m_SpinButtonH").gameObject);
        return false;
    }, 60f);

    [Fact]
    public void FiveDragonNewSpinTakesTheLineBetAndPaysItsWinLines()
    {
        var server = Harness.StartServer(11);
        try
        {
            var root = StartFiveDragonNew(server, "fivenew");
            long before = server.Accounts["fivenew"].Coins;
            Call(root, "Spin");
            Assert.True(Harness.RunUntil(() => (int)Call(root, "GetLogicSeq") >= 1));
            // The first bet, 10 tenths a line on 30 lines, costs 30 coins; the round's win is paid.
            long win = (long)Field(root, "_lCurTotalWin");
            Assert.Equal(before - 30 + win, server.Accounts["fivenew"].Coins);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FiveDragonNewAutoPickerStartsTheChosenCountOfSpins()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = StartFiveDragonNew(server, "autonew");
            var buttons = root.transform.Find("m_GameButtonScp");
            Assert.True(Harness.RunUntil(() => (bool)Call(root, "CanScrollGame")));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(buttons.Find("m_AutoButtonH").gameObject));
            var picker = buttons.Find("m_AutoSelectRootGoH");
            Assert.Equal(new[] { "999", "500", "200", "100", "50" }, picker.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
            int seq = (int)Call(root, "GetLogicSeq");
            UnityEngine.EventSystems.EventSystem.Tap(picker.GetComponentsInChildren<UnityEngine.UI.Text>().First(t => t.text == "999").gameObject);
            Assert.False(picker.gameObject.activeSelf);
            Assert.True(Harness.RunUntil(() => buttons.Find("m_AutoTimesTxtH").GetComponent<UnityEngine.UI.Text>().text == "999"));
            // The server's count is set (one message) and a spin is played (its result and round over) with no tap.
            Assert.True(Harness.RunUntil(() => (int)Call(root, "GetLogicSeq") >= seq + 3));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FiveDragonNewFreeSpinsArePlayedWithTheDragonChosen()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = StartFiveDragonNew(server, "freenew");
            var data = server.Accounts["freenew"].Data;
            Assert.True(SpinUntil(root, () => (bool)Field(root, "_bIsFreeGameWill")));
            Assert.Equal(GameServer.Server.FiveDragonFreeSpins, (int)data["17.free"]);
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(root.transform.Find("m_SelectDragonButton").gameObject));
            var page = ((Component)Field(root, "m_SelectDragonPage")).transform;
            EngineLoop.Tick();
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("m_ChoiceDragonButton/2").gameObject));
            // The black dragon is the free game's; the table plays its free spins on its own.
            Assert.True(Harness.RunUntil(() => data.TryGetValue("17.dragon", out var d) && (string)d == "Black" && (int)data["17.free"] < GameServer.Server.FiveDragonFreeSpins));
            Assert.Equal("enGameState_In_SmallGame", Field(root, "_curGameStatus").ToString());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FiveDragonNewJackpotBoardTurnsTheCardTapped()
    {
        var server = Harness.StartServer(3);
        try
        {
            var root = StartFiveDragonNew(server, "boardnew");
            Assert.True(SpinUntil(root, () => (bool)Field(root, "_bIsJackpotWIll")));
            var board = (Component)Field(root, "m_JackpotScp");
            Assert.True(Harness.RunUntil(() => board.gameObject.activeSelf));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(board.transform.Find("m_ItemRootH/3").gameObject));
            var opened = (int[])Field(board, "_positionWithOpen");
            Assert.True(Harness.RunUntil(() => opened[3] != 0));
            // The card shows the dragon the server's board holds there.
            var cards = (string[])server.Accounts["boardnew"].Data["17.board"];
            Assert.Equal(System.Array.IndexOf(Game17.Game17Def.vFiveDragonTypes, cards[3]) + 1, opened[3]);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FiveDragonNewGambleOnAColourThenASuitPaysAsTheCardsFall()
    {
        var server = Harness.StartServer(2);
        try
        {
            var root = StartFiveDragonNew(server, "gamblenew");
            var data = server.Accounts["gamblenew"].Data;
            // A round that wins and opens no jackpot board.
            Assert.True(SpinUntil(root, () => (long)Field(root, "_lCurTotalWin") > 0 && !(bool)Field(root, "_bIsJackpotWIll")));
            long stake = (long)Field(root, "_lCurTotalWin");
            Assert.True(Harness.RunUntil(() => (bool)Call(root, "CanScrollGame")));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(root.transform.Find("m_GameButtonScp/m_GambleButtonH").gameObject));
            Assert.True(Harness.RunUntil(() => Field(root, "m_GambleScp") != null && (long)Field(root, "_lGambleAmount") == stake));
            var page = ((Component)Field(root, "m_GambleScp")).transform;
            EngineLoop.Tick();
            var cards = (System.Collections.Generic.List<int>)data["17.cards"];
            // Red (guess 4) pays twice the stake on a heart or diamond; then a spade (guess 0) four times.
            foreach (var (guess, dealt) in new[] { (4, 1), (0, 2) })
            {
                if (stake == 0) break;
                Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("m_GuessButtons/" + guess).gameObject));
                Assert.True(Harness.RunUntil(() => cards.Count == dealt));
                stake = GameServer.Server.DragonNewGamblePay(guess, cards[dealt - 1], stake);
                Assert.True(Harness.RunUntil(() => (long)Field(root, "_lGambleAmount") == stake));
            }
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SlotHubListsTheGamesOnItsTilesAndATapOpensTheGamesRoomPage()
    {
        var server = Harness.StartServer(3);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("hub", "secret"));
            Assert.True(UILobbyForVerticalReal.GetInstance().OnClickSlotRoomPageItem(0));
            var hub = Object.FindObjectsOfType<MonoBehaviour>().First(m => m.GetType().Name == "UIRoomSlotMachine").transform;
            Transform Tile(string id) => hub.Find("m_DragonScroll/Content/m_SlotMachineItemArray/" + id);
            // The tiles, named by their game ids, show the server's list: players (the one online
            // has not spun yet) and, on the five-dragon tile, the jackpot ticker.
            Assert.True(Harness.RunUntil(() => Tile("21").Find("m_HaveGameAndShowRoot").gameObject.activeSelf));
            Assert.Equal("0", Tile("21").Find("m_TotalPlayerText").GetComponent<UnityEngine.UI.Text>().text);
            var ticker = Tile("17").Find("m_TopImgText").GetComponents<MonoBehaviour>()[0];
            Assert.True(Harness.RunUntil(() => ticker.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ticker) is string t && t != "" && t != "0"));
            Assert.Null(Tile("1017"));
            // A first tap brings the Birds Party tile to the front of the carousel, a second opens its room page.
            UnityEngine.EventSystems.EventSystem.Tap(Tile("21").gameObject);
            Assert.False(Object.FindObjectsOfType<MonoBehaviour>().Any(m => m.GetType().Name == "UIRoomBirdsPartyPage"));
            UnityEngine.EventSystems.EventSystem.Tap(Tile("21").gameObject);
            Assert.True(Object.FindObjectsOfType<MonoBehaviour>().Any(m => m.GetType().Name == "UIRoomBirdsPartyPage" && m.gameObject.activeInHierarchy));
        }
        finally { server.Stop(); }
    }

    /// <summary>Super Dragon's root, entered from the lobby into room 1 of the game.</summary>
    static Component EnterSuperDragon(GameServer.Server server, string account, string gameId = "19")
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        RenteZo<LobbyManager>.GetInstance().EnterRoom(gameId, "1");
        Assert.True(Harness.RunUntilState("CStateGame"));
        var type = typeof(UIGame25Root).Assembly.GetType("Game19.UIGame19Root");
        object root = null;
        Assert.True(Harness.RunUntil(() => (root = type.GetProperty("Instance", Members | BindingFlags.Static).GetValue(null)) != null));
        return (Component)root;
    }

    static bool TapAt(Component root, string path) => UnityEngine.EventSystems.EventSystem.Tap(root.transform.Find(path).gameObject);

    [Fact]
    public void SuperDragonSpinFromItsRoomTakesTheBetAndPaysTheMiddleRow()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = EnterSuperDragon(server, "sdragon");
            long before = server.Accounts["sdragon"].Coins;
            Assert.True((bool)Call(root, "Data_RequestStartCommond"));
            Assert.True(Harness.RunUntil(() => server.Accounts["sdragon"].Data.ContainsKey("19.last") && (int)root.GetType().GetProperty("LogicSeq", Members).GetValue(root) >= 1));
            // The room-1 bet of 10 tenths costs 1 coin; the middle row pays by its win type.
            var reels = (int[][])server.Accounts["sdragon"].Data["19.last"];
            int winType = GameServer.Server.SuperDragonWinType(new[] { reels[0][1], reels[1][1], reels[2][1] });
            long win = winType == 0 ? 0 : GameServer.Server.SuperDragonOdds[winType - 1];
            Assert.Equal(before - 1 + win, server.Accounts["sdragon"].Coins);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SuperDragonBetButtonsStepTheBetAndRefreshShowsTheBalance()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = EnterSuperDragon(server, "sdbet");
            Assert.True(TapAt(root, "m_GameButtonScp/m_BetAddBtn"));
            Assert.True(Harness.RunUntil(() => (float)Field(root, "_iBetCount") == 2f));
            Assert.True(TapAt(root, "m_GameButtonScp/m_BetSubBtn"));
            Assert.True(Harness.RunUntil(() => (float)Field(root, "_iBetCount") == 1f));
            Assert.True(TapAt(root, "m_GameButtonScp/m_BetSubBtn"));
            // Down from the first bet wraps to the last.
            Assert.True(Harness.RunUntil(() => (float)Field(root, "_iBetCount") == 10f));
            Assert.Equal(100, (int)server.Accounts["sdbet"].Data["19.bet"]);
            server.Accounts["sdbet"].Coins = 4321;
            Assert.True(TapAt(root, "m_GameButtonScp/m_RefreshBtn"));
            var jetton = ((Component)Field(root, "m_PlayerInfoScp")).transform.Find("m_JettonText").GetComponent<UnityEngine.UI.Text>();
            Assert.True(Harness.RunUntil(() => jetton.text == mp.bds(4321)));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SuperDragonReelTappedWhileSpinningIsHeld()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = EnterSuperDragon(server, "sdhold");
            // A tap on an idle reel spins; a tap on a turning reel holds it.
            Assert.True(TapAt(root, "m_GameButtonScp/m_HoldReelBtns/1"));
            Assert.True(Harness.RunUntil(() => (bool)root.GetType().GetProperty("IsSpinning", Members).GetValue(root) && server.Accounts["sdhold"].Data.ContainsKey("19.last")));
            Assert.True(TapAt(root, "m_GameButtonScp/m_HoldReelBtns/1"));
            Assert.True(Harness.RunUntil(() => root.transform.Find("m_GameButtonScp/m_HoldReelMarks/1").gameObject.activeSelf));
            Assert.Equal(new[] { 1 }, ((System.Collections.Generic.HashSet<int>)server.Accounts["sdhold"].Data["19.hold"]).ToArray());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SuperDragonAutoButtonSpinsTheCountWithoutATap()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = EnterSuperDragon(server, "sdauto");
            long before = server.Accounts["sdauto"].Coins;
            Assert.True(TapAt(root, "m_GameButtonScp/m_AutoBtns/4"));
            Assert.True(Harness.RunUntil(() => root.transform.Find("m_GameButtonScp/m_AutoTimesText").GetComponent<UnityEngine.UI.Text>().text == "50"));
            Assert.True(Harness.RunUntil(() => server.Accounts["sdauto"].Data.ContainsKey("19.last")));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SuperDragonRulesShowTheOddsAndTheExitBoxLeavesForTheLobby()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = EnterSuperDragon(server, "sdexit");
            Assert.True(TapAt(root, "m_GameButtonScp/m_RuleBtn"));
            var rule = (GameObject)Field(root, "m_RuleRoot");
            Assert.True(rule.activeInHierarchy);
            Assert.Contains("x" + GameServer.Server.SuperDragonOdds[2], rule.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
            Assert.True(TapAt(root, "m_GameButtonScp/m_ExitBtn"));
            var box = (GameObject)Field(root, "_gTuichuBox");
            Assert.NotNull(box);
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(((Component)Field(box.GetComponent<UIMessageBoxPage>(), "mOkButton")).gameObject));
            Assert.True(Harness.RunUntilState("CStateHome"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SuperDragonDeluxeRoomPageEntersATableThatSpins()
    {
        var server = Harness.StartServer(3);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("deluxe", "secret"));
            var page = mn.bax("UIRoomSuperDragonDeluxeForVertical");
            var comp = page.GetComponents<MonoBehaviour>()[0];
            var first = ((System.Array)Field(comp, "m_DataItems")).GetValue(0);
            Assert.True(Harness.RunUntil(() => (int)first.GetType().GetProperty("RoomId", Members).GetValue(first) == 1));
            ((UnityEngine.UI.Button)Field(first, "m_EnterBtn")).onClick.Invoke();
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.Equal("20", RenteZo<LobbyManager>.GetInstance().bjy().gameid);
            var type = typeof(UIGame25Root).Assembly.GetType("Game19.UIGame19Root");
            Component root = null;
            Assert.True(Harness.RunUntil(() => (root = (Component)type.GetProperty("Instance", Members | BindingFlags.Static).GetValue(null)) != null));
            // A tap on the spin button (pressed and let go) plays a round at the table.
            TapAt(root, "m_SpinButton");
            Assert.True(Harness.RunUntil(() => server.Accounts["deluxe"].Data.ContainsKey("19.last") && (bool)root.GetType().GetProperty("IsSpinning", Members).GetValue(root)));
        }
        finally { server.Stop(); }
    }

    /// <summary>Birds Party's root, entered from the lobby into room 1 of the game.</summary>
    static Component EnterBirdsParty(GameServer.Server server, string account, System.Action<GameServer.Account> before = null)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        before?.Invoke(server.Accounts[account]);
        RenteZo<LobbyManager>.GetInstance().EnterRoom("21", "1");
        Assert.True(Harness.RunUntilState("CStateGame"));
        var type = typeof(UIGame25Root).Assembly.GetType("Game21.UIGame21Root");
        object root = null;
        Assert.True(Harness.RunUntil(() => (root = type.GetProperty("root", Members | BindingFlags.Static).GetValue(null)) != null));
        return (Component)root;
    }

    [Fact]
    public void BirdsPartySpinFromItsRoomDropsTheBoardAndTakesTheBet()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = EnterBirdsParty(server, "birds");
            long before = server.Accounts["birds"].Coins;
            Call(root, "OnStartRolling");
            // The spin costs the table's bet; the board then drops the server's symbols.
            Assert.True(Harness.RunUntil(() => server.Accounts["birds"].Coins != before));
            var mid = Field(root, "m_MidSpriteScp");
            Assert.True(Harness.RunUntil(() => mid.GetType().GetProperty("CurSpriteStatus", Members).GetValue(mid).ToString() != "Default"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BirdsPartyBetButtonAndBetMenuSetTheTablesBet()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = EnterBirdsParty(server, "birdbet");
            Assert.True(TapAt(root, "m_UIScp/m_BetRaiseBtn"));
            Assert.True(Harness.RunUntil(() => (int)Field(root, "_curBetCount") == GameServer.Server.BirdsPartyBets[1]));
            Assert.True(TapAt(root, "m_UIScp/m_BetMenuRootBtn"));
            Assert.True(root.transform.Find("m_UIScp/m_BetMenuRoot").gameObject.activeSelf);
            Assert.True(TapAt(root, "m_UIScp/m_BetMenuRoot/3"));
            Assert.True(Harness.RunUntil(() => (int)Field(root, "_curBetCount") == GameServer.Server.BirdsPartyBets[3]));
            Assert.False(root.transform.Find("m_UIScp/m_BetMenuRoot").gameObject.activeSelf);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BirdsPartyRulesOpenAtTheFirstPageTurnAndClose()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = EnterBirdsParty(server, "birdrule");
            Assert.True(TapAt(root, "m_UIScp/m_RuleBtn"));
            var page = Object.FindObjectsOfType<MonoBehaviour>().First(m => m.GetType().Name == "UIGame21RulePage");
            var pages = (Component)Field(page, "m_ViewForDragon");
            Assert.Equal(0, (int)Call(pages, "GetCurrentIndex"));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(((Component)Field(pages, "m_RightPageButton")).gameObject));
            Assert.Equal(1, (int)Call(pages, "GetCurrentIndex"));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(((Component)Field(page, "m_RuleCloseButton")).gameObject));
            EngineLoop.Tick();
            Assert.DoesNotContain(Object.FindObjectsOfType<MonoBehaviour>(), m => m.GetType().Name == "UIGame21RulePage" && m.gameObject.activeInHierarchy);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BirdsPartyLastLevelClearedPlaysTheFreeGames()
    {
        var server = Harness.StartServer(8);
        try
        {
            // The player has filled the last level's count: the next spin clears it.
            var root = EnterBirdsParty(server, "birdfree", a => a.Data["21.stage"] = new BirdsPartyProto.StageInfo { curStage = GameServer.Server.BirdsPartyMaxStage, curStageSymbol = 1, curStageSymbolCnt = GameServer.Server.BirdsPartyStageTotal, curStageSymbolTotal = GameServer.Server.BirdsPartyStageTotal });
            var data = server.Accounts["birdfree"].Data;
            Call(root, "OnStartRolling");
            Assert.True(Harness.RunUntil(() => data.ContainsKey("21.free")));
            // After the board drops, the free game starts and plays its rounds by itself.
            Assert.True(Harness.RunUntil(() => (int)data["21.free"] < GameServer.Server.BirdsPartyFreeGames, 30f));
            Assert.Equal("enGameState_In_SmallGame", Field(root, "_curGameStatus").ToString());
            Assert.Equal(1, ((BirdsPartyProto.StageInfo)data["21.stage"]).curStage);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BirdsPartyRoomPageListsTheRoomsOfItsTierAndEntersOne()
    {
        var server = Harness.StartServer(3);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("roomer", "secret"));
            var page = mn.bax("UIRoomBirdsPartyForVertical");
            Assert.NotNull(page);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            var comp = page.GetComponents<MonoBehaviour>()[0];
            var items = (System.Array)comp.GetType().BaseType.GetField("m_DataItems", flags).GetValue(comp);
            var first = items.GetValue(0);
            Assert.True(Harness.RunUntil(() => (int)first.GetType().GetProperty("RoomId", flags).GetValue(first) == 1));
            ((UnityEngine.UI.Button)first.GetType().GetField("m_EnterBtn", flags).GetValue(first)).onClick.Invoke();
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.Equal("21", RenteZo<LobbyManager>.GetInstance().bjy().gameid);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BirdsPartyRecordPageShowsTheRoundItAsksFor()
    {
        var server = Harness.StartServer(3);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("hist", "secret"));
            server.BirdsPartyRecords[77] = new BirdsPartyProto.GameRecord
            {
                gi = "77", pe = "hist", we = 500, tp = 0, bet = 10, ft = new string[0],
                be = JsonUtility.ToJson(new BirdsPartyProto.GameGraphEx { isWin = true, totalScore = 40, winInfo = new[] { new BirdsPartyProto.WinInfo { da = new[] { 40, 2, 4 } } } }),
            };
            var page = mn.bax("UIGame21RecordPage");
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            var comp = page.GetComponents<MonoBehaviour>()[0];
            comp.GetType().GetMethod("SetInfo", flags).Invoke(comp, new object[] { "1", "77" });
            var name = (UnityEngine.UI.Text)comp.GetType().GetField("m_PlayerNameText", flags).GetValue(comp);
            Assert.True(Harness.RunUntil(() => name.text == "hist"));
        }
        finally { server.Stop(); }
    }
}
