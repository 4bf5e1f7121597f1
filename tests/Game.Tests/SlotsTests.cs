using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Part slots: the slot roots against the server stand-in.
public class SlotsTests
{
    const string Hub = "DyUIRoot/UIRoomSlotMachineInLobby/m_DragonScroll/Content/m_SlotMachineItemArray/";

    /// <summary>Logs in, opens the slot hub from the lobby's slot tile and taps a game's tile (to the
    /// front, then open) until its room page shows.</summary>
    static void OpenRoomPage(GameServer.Server server, string account, string tile, string page, System.Action<GameServer.Account> before = null)
    {
        Harness.StartProgram(server);
        Assert.True(Harness.LoginToLobby(account, "secret"));
        before?.Invoke(server.Accounts[account]);
        Harness.RunUntil(() => false, 2f);
        Harness.Tap(Harness.LobbyPage + "/GameList/17");
        if (!Harness.RunUntil(() => Harness.Find(Hub + tile) != null, 1.5f)) Harness.Tap(Harness.LobbyPage + "/GameList/17");
        Assert.True(Harness.RunUntil(() => Harness.Find(Hub + tile + "/m_HaveGameAndShowRoot") != null));
        Harness.Tap(Hub + tile);
        if (!Harness.RunUntil(() => Harness.Find("DyUIRoot/" + page) != null, 1.5f)) Harness.Tap(Hub + tile);
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + page) != null, 5f));
    }

    /// <summary>The room page's row entered: the table's root once the game state is on.</summary>
    static Component EnterFromHub(GameServer.Server server, string account, string tile, string page, string row, string root, System.Action<GameServer.Account> before = null)
    {
        OpenRoomPage(server, account, tile, page, before);
        return EnterRow(page, row, root);
    }

    /// <summary>The room page's row tapped once it shows a room: the table's root once the game state is on.</summary>
    static Component EnterRow(string page, string row, string root)
    {
        // the row shows a room of the server's list
        Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + page + "/" + row)?.transform.parent.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text != "") == true));
        Harness.Tap("DyUIRoot/" + page + "/" + row);
        Assert.True(Harness.RunUntilState("CStateGame"));
        Component found = null;
        Assert.True(Harness.RunUntil(() => (found = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name == root && m.gameObject.activeInHierarchy)) != null));
        EngineLoop.Tick();
        return found;
    }

    /// <summary>Taps the table's back button and OK on its box: the lobby shows the server's coins and no box is left.</summary>
    static void LeaveToLobby(GameServer.Server server, string account, string back)
    {
        long coins = server.Accounts[account].Coins;
        Assert.True(Harness.Tap(back));
        Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
        Assert.True(Harness.RunUntilState("CStateHome"));
        Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LobbyPage + "/PlayerInfo/mChipsText") is GameObject chips && chips.GetComponent<UnityEngine.UI.Text>().text == mp.bds(coins)));
        Assert.Equal(coins, server.Accounts[account].Coins);
        Assert.Null(Harness.Find("DyUIRoot/MessageBoxPageVertical"));
        Assert.Null(Harness.Find("DyUIRoot/waitTipsPage"));
    }

    static string TextAt(Component root, string path) => root.transform.Find(path).GetComponent<UnityEngine.UI.Text>().text;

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
            OpenRoomPage(server, "gemroom", "25", "Game25Page");
            var page = Harness.Find("DyUIRoot/Game25Page").GetComponent<UIRoom25Page>();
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

    static UIGame25Root EnterNostrumGems(GameServer.Server server, string account) =>
        (UIGame25Root)EnterFromHub(server, account, "25", "Game25Page", "mItemCatch/1/mJoinButton", "UIGame25Root");

    [Fact]
    public void NostrumGemsSpinShowsTheCoinsBetAndWinThePaytableAndLeaves()
    {
        var server = Harness.StartServer(3);
        try
        {
            var root = EnterNostrumGems(server, "gem");
            long before = server.Accounts["gem"].Coins;
            Assert.Equal(mp.bds(before), TextAt(root, "m_CoinText"));
            Assert.Equal("10", TextAt(root, "m_BetText"));
            Harness.Tap("DyUIRoot/Game25/ButtonSpin");
            Assert.True(Harness.RunUntil(() => root.GetCoins() != before && !root.IsSpinning()));
            Assert.Equal(server.Accounts["gem"].Coins, root.GetCoins());
            Assert.Equal(before - 10 + root.GetLastWin(), root.GetCoins());
            // When the reels have landed the table shows the server's coins and the win.
            Assert.Equal(mp.bds(root.GetCoins()), TextAt(root, "m_CoinText"));
            Assert.Equal(mp.bds(root.GetLastWin()), TextAt(root, "m_WinText"));
            // The paytable shows each gem's odds; its return closes it.
            Assert.True(Harness.Tap("DyUIRoot/Game25/m_RuleButton"));
            Assert.Equal(GameServer.Server.NostrumOdds.Select(o => o.ToString()), Enumerable.Range(0, 5).Select(i => Harness.Find("DyUIRoot/UIGame25Rule/imgAll/" + i + "/TextCoin").GetComponent<UnityEngine.UI.Text>().text));
            Assert.True(Harness.Tap("DyUIRoot/UIGame25Rule/returnBtn"));
            EngineLoop.Tick();
            Assert.Null(Harness.Find("DyUIRoot/UIGame25Rule"));
            LeaveToLobby(server, "gem", "DyUIRoot/Game25/m_BackButton");
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void NostrumGemsSpinButtonHeldTurnsAutoOnAndTheReelsLandRoundAfterRound()
    {
        var server = Harness.StartServer(3);
        try
        {
            var root = EnterNostrumGems(server, "gemauto");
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
            var root = EnterNostrumGems(server, "poor");
            server.Accounts["poor"].Coins = 5;
            Harness.Tap("DyUIRoot/Game25/ButtonSpin");
            Assert.True(Harness.RunUntil(() => root.GetLastRefused() == 1));
            Assert.Equal(5, server.Accounts["poor"].Coins);
            Assert.False(root.IsSpinning());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TelriVexFromItsRoomPageSpinsShowsTheCoinsAndTheWinAndLeaves()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = StartTelriVex(server, "telri");
            long before = server.Accounts["telri"].Coins;
            Assert.Equal(mp.bds(before), TextAt(root, "m_CoinText"));
            Harness.Tap("DyUIRoot/Game18/m_SpinButton");
            Assert.True(Harness.RunUntil(() => Call(root, "GetLastReels") != null));
            Assert.Equal(3, ((string[])Call(root, "GetLastReels")).Length);
            long win = (long)Call(root, "GetLastWin");
            Assert.Equal(before - 25 + win, server.Accounts["telri"].Coins);
            // The table shows the bet, the round's win and the server's coins.
            Assert.Equal(mp.bds(server.Accounts["telri"].Coins), TextAt(root, "m_CoinText"));
            Assert.Equal(mp.bds(win), TextAt(root, "m_WinText"));
            Assert.Equal("25", TextAt(root, "m_BetText"));
            LeaveToLobby(server, "telri", "DyUIRoot/Game18/m_BackButton");
        }
        finally { server.Stop(); }
    }

    static Component StartTelriVex(GameServer.Server server, string account) =>
        EnterFromHub(server, account, "18", "UIRoomTelriVexForVertical", "m_DataItems/0/m_EnterBtn", "UIGame18Root");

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
    public void TelriVexRecordButtonShowsTheLastRoundAndCloses()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = StartTelriVex(server, "telrec");
            Harness.Tap("DyUIRoot/Game18/m_SpinButton");
            Assert.True(Harness.RunUntil(() => server.TelriVexRecords.Count == 1 && Call(root, "GetLastReels") != null));
            long periode = server.TelriVexRecords.Keys.First();
            Assert.True(Harness.Tap("DyUIRoot/Game18/m_RecordButton"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIGame18RecordPage/m_PlayerNameText")?.GetComponent<UnityEngine.UI.Text>().text == "telrec"));
            Assert.Equal(periode.ToString(), Harness.Find("DyUIRoot/UIGame18RecordPage/m_UniqueIdText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Harness.Tap("DyUIRoot/UIGame18RecordPage/m_CloseButton"));
            EngineLoop.Tick();
            Assert.Null(Harness.Find("DyUIRoot/UIGame18RecordPage"));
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

    /// <summary>Five Dragon New's root as a new player reaches it: the hub's five-dragon tile opens the
    /// guide's room list, and the first room's Play ends the guide and enters the new game's table.</summary>
    static Component StartFiveDragonNew(GameServer.Server server, string account, int room = 1)
    {
        PlayerPrefs.DeleteKey(LobbySlotScrollView.FiveDragonGuideKey);
        try
        {
            EnterFromHub(server, account, "17", "UIRoomFiveDragonForVertical", "m_RoomItems/" + (room - 1) + "/m_PlayButton", "UIGame17NewRoot");
            Assert.True(LobbySlotScrollView.FiveDragonGuideHasComplete);
        }
        finally { PlayerPrefs.DeleteKey(LobbySlotScrollView.FiveDragonGuideKey); }
        var root = (Component)typeof(UIGame25Root).Assembly.GetType("Game17New.UIGame17NewRoot").GetProperty("Instance", Members | BindingFlags.Static).GetValue(null);
        Assert.Equal("Game17Root", root.name);
        // the player's coins show on the table, at the room's rate
        Assert.True(Harness.RunUntil(() => TextAt(root, "m_PlayerInfoScp/m_PlayerChipsText") == mp.bds(server.Accounts[account].Coins / room)));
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
    public void FiveDragonNewChangesTheBetThriceKeepingTheLinkThenLeaves()
    {
        var server = Harness.StartServer(12);
        try
        {
            var root = StartFiveDragonNew(server, "fivenew");
            const string table = "DyUIRoot/Game17Root/";
            // the table shows its first bet, its bet menu closed
            Assert.Equal("1", TextAt(root, "m_GameTextScp/m_BetText"));
            Assert.Null(Harness.Find(table + "m_GameButtonScp/m_BetMenuRootH"));
            for (int i = 0; i < 3; i++)
            {
                Assert.True(Harness.Tap(table + "m_GameButtonScp/m_BetAddButtonH"));
                Harness.RunUntil(() => false, 0.5f);
            }
            Assert.True(Harness.RunUntil(() => server.Accounts["fivenew"].Data.TryGetValue("17.bet", out var bet) && (int)bet == 100));
            Assert.True(Harness.RunUntil(() => TextAt(root, "m_GameTextScp/m_BetText") == "10"));
            long before = server.Accounts["fivenew"].Coins;
            int seq = (int)Call(root, "GetLogicSeq");
            Harness.RunUntil(() => false, 1f);
            Assert.True(Harness.Tap(table + "m_GameButtonScp/m_SpinButtonH"));
            // The round is taken in its order: the link stays, and the bet of 10 a line on 30 lines costs 300.
            Assert.True(Harness.RunUntil(() => (int)Call(root, "GetLogicSeq") >= seq + 2));
            Assert.Equal(lm_NetStatusDef.enConnectStatus_Connected, LMNetManager.GetSocketStatus());
            long win = (long)Field(root, "_lCurTotalWin");
            Assert.Equal(before - 300 + win, server.Accounts["fivenew"].Coins);
            Assert.True(Harness.RunUntil(() => TextAt(root, "m_PlayerInfoScp/m_PlayerChipsText") == mp.bds(server.Accounts["fivenew"].Coins), 30f));
            // the bank button of a chips account opens the store over the table, which goes with the table
            Assert.True(Harness.Tap(table + "m_GameButtonScp/m_BankButtonH"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/StorePage") != null));
            LeaveToLobby(server, "fivenew", table + "m_GameButtonScp/m_LeaveButtonH");
            Assert.Null(Harness.Find("DyUIRoot/StorePage"));
            Assert.Empty(server.RoomsOf("17")[0].Members);
            // the lobby's heartbeat carries no table's sequence
            Assert.Equal(-1, (int)typeof(LMNetManager).GetMethod("GetCurrentLogicSeq", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FiveDragonNewRoomThreeChargesAndPaysTheTextsAtItsRate()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = StartFiveDragonNew(server, "rate3", 3);
            var account = server.Accounts["rate3"];
            long before = account.Coins;
            Assert.True(Harness.RunUntil(() => (bool)Call(root, "CanScrollGame")));
            Assert.True(Harness.Tap("DyUIRoot/Game17Root/m_GameButtonScp/m_SpinButtonH"));
            Assert.True(Harness.RunUntil(() => account.Coins != before && TextAt(root, "m_PlayerInfoScp/m_PlayerChipsText") == mp.bds(account.Coins / 3), 30f));
            // the coins change by the texts' win (20) less their total bet, times the room's rate
            long win = long.Parse(TextAt(root, "m_GameTextScp/m_WinText"));
            Assert.Equal(before + 3 * (win - long.Parse(TextAt(root, "m_GameTextScp/m_TotalBetText"))), account.Coins);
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
            // the count shown goes down with the spins
            Assert.True(Harness.RunUntil(() => buttons.Find("m_AutoTimesTxtH").GetComponent<UnityEngine.UI.Text>().text == "997", 20f));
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
            // the dragon choice shows only when free games are won, and is announced with them
            Assert.False(root.transform.Find("m_PlayerHaveFreeGameRoot").gameObject.activeSelf);
            Assert.True(SpinUntil(root, () => (bool)Field(root, "_bIsFreeGameWill")));
            Assert.Equal(GameServer.Server.FiveDragonFreeSpins, (int)data["17.free"]);
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game17Root/m_PlayerHaveFreeGameRoot/m_SelectDragonButton") != null, 10f));
            Assert.Equal("enGameState_In_SmallGame", Field(root, "_curGameStatus").ToString());
            Assert.True(Harness.Tap("DyUIRoot/Game17Root/m_PlayerHaveFreeGameRoot/m_SelectDragonButton"));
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
            // a pair of the last dragon (Yellow, id 5) turned glows in its colour
            foreach (int i in Enumerable.Range(0, cards.Length).Where(i => cards[i] == "Yellow" && i != 3).Take(cards[3] == "Yellow" ? 1 : 2))
            {
                Assert.True(Harness.RunUntil(() => UnityEngine.EventSystems.EventSystem.Tap(board.transform.Find("m_ItemRootH/" + i).gameObject) && opened[i] == 5, 5f));
            }
            Assert.True(Harness.RunUntil(() => ((ParticleSystem[])Field(board, "m_SelectPSH")).Count(p => p.gameObject.activeSelf) == 2, 5f));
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
            Assert.Equal(mp.bds(stake), page.Find("m_GambleAmountText").GetComponent<UnityEngine.UI.Text>().text);
            var cards = (System.Collections.Generic.List<int>)data["17.cards"];
            // Red (guess 4) pays twice the stake on a heart or diamond; then a spade (guess 0) four times.
            foreach (var (guess, dealt) in new[] { (4, 1), (0, 2) })
            {
                if (stake == 0) break;
                Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("m_GuessButtons/" + guess).gameObject));
                Assert.True(Harness.RunUntil(() => cards.Count == dealt));
                stake = GameServer.Server.DragonNewGamblePay(guess, cards[dealt - 1], stake);
                Assert.True(Harness.RunUntil(() => (long)Field(root, "_lGambleAmount") == stake));
                // the page shows the stake and what a colour and a suit would pay
                Assert.Equal(new[] { stake, stake * 2, stake * 4 }.Select(v => mp.bds(v)), new[] { "m_GambleAmountText", "m_ColorWinText", "m_SuitWinText" }.Select(t => page.Find(t).GetComponent<UnityEngine.UI.Text>().text));
            }
            // A stake left is taken: the coins shown are the server's.
            if (stake > 0) Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("m_TakeButton").gameObject));
            Assert.True(Harness.RunUntil(() => !data.ContainsKey("17.gamble") && TextAt(root, "m_PlayerInfoScp/m_PlayerChipsText") == mp.bds(server.Accounts["gamblenew"].Coins)));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SlotHubListsTheGamesOnItsTilesAndEachTileOpensItsRoomPage()
    {
        var server = Harness.StartServer(3);
        try
        {
            OpenRoomPage(server, "hub", "19", "UIRoomSuperDragonForVertical");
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
            // Five Dragon's (the guide's) and TelriVex's tiles open their room pages too.
            foreach (var (tile, page) in new[] { ("17", "UIRoomFiveDragonForVertical"), ("18", "UIRoomTelriVexForVertical") })
            {
                Harness.Tap(Hub + tile);
                if (!Harness.RunUntil(() => Harness.Find("DyUIRoot/" + page) != null, 1.5f)) Harness.Tap(Hub + tile);
                Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/" + page) != null, 1.5f));
            }
        }
        finally { server.Stop(); }
    }

    /// <summary>Super Dragon's root (or Deluxe's, which plays as it): the hub's tile, then room 1 of its room page.</summary>
    static Component EnterSuperDragon(GameServer.Server server, string account, string gameId = "19") =>
        EnterFromHub(server, account, gameId, gameId == "19" ? "UIRoomSuperDragonForVertical" : "UIRoomSuperDragonDeluxeForVertical", "m_DataItems/0/m_EnterBtn", "UIGame19Root");

    static bool TapAt(Component root, string path) => UnityEngine.EventSystems.EventSystem.Tap(root.transform.Find(path).gameObject);

    [Fact]
    public void SuperDragonSpinStopsByItselfAndShowsTheMiddleRowsWinInCoins()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = EnterSuperDragon(server, "sdragon");
            var account = server.Accounts["sdragon"];
            bool Spinning() => (bool)root.GetType().GetProperty("IsSpinning", Members).GetValue(root);
            object whirl = root.GetType().GetField("m_ScrollWhirlScp", Members).GetValue(root);
            bool ShowingWin() => whirl.GetType().GetProperty("CurrentStatus", Members).GetValue(whirl).ToString() == "Settlement";
            long win = 0;
            // Spins until one wins; no reel is tapped: each stops by itself.
            for (int i = 0; i < 6 && win == 0; i++)
            {
                long before = account.Coins;
                Harness.Tap("DyUIRoot/Game19/m_SpinButton");
                Assert.True(Harness.RunUntil(Spinning));
                Assert.True(Harness.RunUntil(() => ShowingWin() || !Spinning(), 30f));
                // The room-1 bet of 10 tenths costs 1 coin; the middle row pays by its win type.
                var reels = (int[][])account.Data["19.last"];
                int winType = GameServer.Server.SuperDragonWinType(new[] { reels[0][1], reels[1][1], reels[2][1] });
                win = winType == 0 ? 0 : GameServer.Server.SuperDragonOdds[winType - 1];
                Assert.Equal(before - 1 + win, account.Coins);
            }
            // a tap while the win is shown ends the showing: the button can spin again
            Assert.True(ShowingWin());
            Harness.Tap("DyUIRoot/Game19/m_SpinButton");
            Assert.True(Harness.RunUntil(() => !Spinning(), 2f));
            Assert.True(win > 0);
            Assert.Equal(mp.bds(win), TextAt(root, "m_GameTextScp/m_WinText"));
            Assert.Equal(mp.bds(account.Coins), TextAt(root, "m_PlayerInfoScp/m_JettonText"));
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
            Assert.True(TapAt(root, "m_GameButtonScp/m_AutoBtns/4"));
            Assert.True(Harness.RunUntil(() => root.transform.Find("m_GameButtonScp/m_AutoTimesText").GetComponent<UnityEngine.UI.Text>().text == "50"));
            // Round after round, the reels stop and the next spin starts by themselves.
            Assert.True(Harness.RunUntil(() => server.Accounts["sdauto"].Data.TryGetValue("19.auto", out var left) && (int)left <= 47, 60f));
            // the stop shown with the count ends the auto spins
            Assert.True(TapAt(root, "m_GameButtonScp/m_AutoStateGo/m_AutoStopBtn"));
            Assert.True(Harness.RunUntil(() => (int)server.Accounts["sdauto"].Data["19.auto"] == 0));
            Assert.False((bool)Field(root, "_bIsAuto"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SuperDragonSpinButtonHeldSpinsRoundAfterRound()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = EnterSuperDragon(server, "sdheld");
            var button = root.transform.Find("m_SpinButton").gameObject;
            var press = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            UnityEngine.EventSystems.ExecuteEvents.Execute(button, press, UnityEngine.EventSystems.ExecuteEvents.pointerDownHandler);
            Harness.RunUntil(() => false, 1.5f);
            UnityEngine.EventSystems.ExecuteEvents.Execute(button, press, UnityEngine.EventSystems.ExecuteEvents.pointerUpHandler);
            // The rounds go on by themselves: a second one is played with no tap.
            var rounds = new System.Collections.Generic.HashSet<object>();
            Assert.True(Harness.RunUntil(() => { if (server.Accounts["sdheld"].Data.TryGetValue("19.last", out var r)) rounds.Add(r); return rounds.Count >= 2; }, 40f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SuperDragonRulesOpenAndCloseAndTheExitBoxLeavesWithTheTablesCoins()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = EnterSuperDragon(server, "sdexit");
            Assert.True(TapAt(root, "m_GameButtonScp/m_RuleBtn"));
            var rule = (GameObject)Field(root, "m_RuleRoot");
            Assert.True(rule.activeInHierarchy);
            Assert.Contains("x" + GameServer.Server.SuperDragonOdds[2], rule.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
            // The rule button shows or exits the rules.
            Assert.True(TapAt(root, "m_GameButtonScp/m_RuleBtn"));
            EngineLoop.Tick();
            Assert.Null(Harness.Find("DyUIRoot/UIGame19RulePage"));
            LeaveToLobby(server, "sdexit", "DyUIRoot/Game19/m_GameButtonScp/m_ExitBtn");
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SuperDragonDeluxeTableSpinsAndLeavesBackToItsRoomPageInTheHub()
    {
        var server = Harness.StartServer(3);
        try
        {
            var root = EnterSuperDragon(server, "deluxe", "20");
            Assert.Equal("20", RenteZo<LobbyManager>.GetInstance().bjy().gameid);
            // A tap on the spin button (pressed and let go) plays a round at the table.
            TapAt(root, "m_SpinButton");
            Assert.True(Harness.RunUntil(() => server.Accounts["deluxe"].Data.ContainsKey("19.last") && (bool)root.GetType().GetProperty("IsSpinning", Members).GetValue(root)));
            Assert.True(Harness.RunUntil(() => !(bool)root.GetType().GetProperty("IsSpinning", Members).GetValue(root), 30f));
            LeaveToLobby(server, "deluxe", "DyUIRoot/Game20/m_GameButtonScp/m_ExitBtn");
            // The hub opens Deluxe's room page again, and its tile counts the player.
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIRoomSuperDragonDeluxeForVertical") != null));
            Assert.True(Harness.RunUntil(() => Harness.Find(Hub + "20/m_TotalPlayerText")?.GetComponent<UnityEngine.UI.Text>().text == "1", 10f));
        }
        finally { server.Stop(); }
    }

    /// <summary>Birds Party's root, entered from the lobby into room 1 of the game.</summary>
    static Component EnterBirdsParty(GameServer.Server server, string account, System.Action<GameServer.Account> before = null) =>
        EnterFromHub(server, account, "21", "UIRoomBirdsPartyForVertical", "m_DataItems/0/m_EnterBtn", "UIGame21Root", before);

    [Fact]
    public void BirdsPartySpinDropsTheBoardAndItsGoldEndsAtTheServersCoins()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = EnterBirdsParty(server, "birds");
            var account = server.Accounts["birds"];
            var mid = Field(root, "m_MidSpriteScp");
            string Drop() => mid.GetType().GetProperty("CurSpriteStatus", Members).GetValue(mid).ToString();
            // Two rounds: after each board has dropped, the gold shown is the server's coins.
            for (int round = 0; round < 2; round++)
            {
                long before = account.Coins;
                Harness.Tap("DyUIRoot/Game21/m_SpinButtonScp");
                Assert.True(Harness.RunUntil(() => account.Coins != before && Drop() != "Default"));
                Assert.True(Harness.RunUntil(() => Drop() == "Default" && TextAt(root, "m_PlayerInfoScp/m_GoldText") == mp.bds(account.Coins), 30f));
            }
            LeaveToLobby(server, "birds", "DyUIRoot/Game21/m_UIScp/m_BackBtn");
            // entered again (after more rounds), the table starts at the server's sequence: its spin is played, not reconnected
            account.Data["21.seq"] = 10;
            root = EnterRow("UIRoomBirdsPartyForVertical", "m_DataItems/0/m_EnterBtn", "UIGame21Root");
            long coins = account.Coins;
            Harness.Tap("DyUIRoot/Game21/m_SpinButtonScp");
            Assert.True(Harness.RunUntil(() => account.Coins != coins));
            Assert.True(Harness.RunUntil(() => TextAt(root, "m_PlayerInfoScp/m_GoldText") == mp.bds(account.Coins), 10f));
            Assert.Equal((int)account.Data["21.seq"], (int)root.GetType().GetProperty("Iseq", Members).GetValue(root));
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
    public void BirdsPartyPeriodeOpensTheRecordOfTheRoundAndCloses()
    {
        var server = Harness.StartServer(3);
        try
        {
            var root = EnterBirdsParty(server, "hist");
            Harness.Tap("DyUIRoot/Game21/m_SpinButtonScp");
            Assert.True(Harness.RunUntil(() => server.BirdsPartyRecords.Count == 1 && TextAt(root, "m_UIScp/m_PeriodeIdText") == "Periode: " + server.BirdsPartyRecords.Keys.First()));
            var record = server.BirdsPartyRecords.Values.First();
            Assert.True(Harness.Tap("DyUIRoot/Game21/m_UIScp/m_PeriodeIdText"));
            const string page = "DyUIRoot/UIGame21RecordPage/";
            Assert.True(Harness.RunUntil(() => Harness.Find(page + "m_PlayerNameText")?.GetComponent<UnityEngine.UI.Text>().text == "hist"));
            Assert.Equal(mp.bds(record.we / 100) + " coin", Harness.Find(page + "m_WinScoreText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("10 coin", Harness.Find(page + "m_TotalBetText").GetComponent<UnityEngine.UI.Text>().text);
            // the round's row: its line and the board's symbols
            Assert.NotNull(Harness.Find(page + "m_DataItemPrefabGo(Clone)/m_DescTexts/0"));
            Assert.NotNull(Harness.Find(page + "m_DataItemPrefabGo(Clone)/m_SymbolImgs/0"));
            Assert.True(Harness.Tap(page + "m_CloseButton"));
            EngineLoop.Tick();
            Assert.Null(Harness.Find("DyUIRoot/UIGame21RecordPage"));
        }
        finally { server.Stop(); }
    }
}
