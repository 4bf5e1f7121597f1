using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The slot roots against the server stand-in.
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
        OpenHubPage(tile, page);
    }

    /// <summary>From the lobby (its game list laid out), the slot hub's tile of a game tapped until its room page shows.</summary>
    static void OpenHubPage(string tile, string page)
    {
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

    /// <summary>Taps the table's back button and OK on its box: the lobby shows the coins and no box is left.</summary>
    static void LeaveToLobby(string back, long coins)
    {
        Assert.True(Harness.Tap(back));
        Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
        Assert.True(Harness.RunUntilState("CStateHome"));
        Assert.True(Harness.LobbyShowsChips(MoneyFormat.Format(coins), 15f));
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
            // the portrait layout's history button opens the records, as the landscape one does
            Assert.True(Harness.Tap("DyUIRoot/Game25Page/mHistoryS"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/BankRecordPageVertical") != null, 5f));
            var join = (UnityEngine.UI.Button)Field(rows.First(r => r.gameObject.activeSelf), "mJoinButton");
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(join.gameObject));
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.Equal("25", MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().gameid);
            Assert.Equal("2", MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().roomInfo.roomId.ToString());
        }
        finally { server.Stop(); }
    }

    static UIGame25Root EnterNostrumGems(GameServer.Server server, string account) =>
        (UIGame25Root)EnterFromHub(server, account, "25", "Game25Page", "mItemCatch/1/mJoinButton", "UIGame25Root");

    [Fact]
    public void NostrumGemsSpinShowsTheCoinsBetAndWinThePaytableAndLeaves()
    {
        var server = Harness.StartServer(10);
        try
        {
            var root = EnterNostrumGems(server, "gem");
            Assert.Equal(MoneyFormat.Format(100000), TextAt(root, "m_CoinText"));
            Assert.Equal("10", TextAt(root, "m_BetText"));
            Harness.Tap("DyUIRoot/Game25/ButtonSpin");
            Assert.True(Harness.RunUntil(() => root.GetCoins() != 100000 && !root.IsSpinning()));
            // When the reels have landed the table shows the coins and the win: the seed's three gems
            // of type 4 (odds 10) with a multiplier of 3 win 300 on the bet of 10.
            Assert.Equal(MoneyFormat.Format(100290), TextAt(root, "m_CoinText"));
            Assert.Equal(MoneyFormat.Format(300), TextAt(root, "m_WinText"));
            // The paytable shows each gem's odds; its return closes it.
            Assert.True(Harness.Tap("DyUIRoot/Game25/m_RuleButton"));
            Assert.Equal(new[] { "2", "3", "5", "10", "20" }, Enumerable.Range(0, 5).Select(i => Harness.Find("DyUIRoot/UIGame25Rule/imgAll/" + i + "/TextCoin").GetComponent<UnityEngine.UI.Text>().text));
            Assert.True(Harness.Tap("DyUIRoot/UIGame25Rule/returnBtn"));
            EngineLoop.Tick();
            Assert.Null(Harness.Find("DyUIRoot/UIGame25Rule"));
            LeaveToLobby("DyUIRoot/Game25/m_BackButton", 100290);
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
            Assert.Equal("5", TextAt(root, "m_CoinText"));
            Assert.False(root.IsSpinning());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void TelriVexFromItsRoomPageSpinsShowsTheCoinsAndTheWinAndLeaves()
    {
        var server = Harness.StartServer(11);
        try
        {
            var root = StartTelriVex(server, "telri");
            Assert.Equal(MoneyFormat.Format(100000), TextAt(root, "m_CoinText"));
            Harness.Tap("DyUIRoot/Game18/m_SpinButton");
            Assert.True(Harness.RunUntil(() => Call(root, "GetLastReels") != null));
            Assert.Equal(3, ((string[])Call(root, "GetLastReels")).Length);
            // Each reel shows the seed's symbols (row r of reel c in cell r * 5 + c), its art named after the symbol.
            Assert.Equal("icon_A icon_F icon_K icon_J icon_J icon_K icon_K icon_W icon_10 icon_10 icon_Q icon_Q icon_Q icon_A icon_K", string.Join(" ", Enumerable.Range(0, 15).Select(i => root.transform.Find("m_ScrollIconImgs/" + i).GetComponent<UnityEngine.UI.Image>().sprite?.name)));
            // The table shows the bet, the round's win (the seed's reels pay 175) and the coins.
            Assert.Equal(MoneyFormat.Format(100150), TextAt(root, "m_CoinText"));
            Assert.Equal(MoneyFormat.Format(175), TextAt(root, "m_WinText"));
            Assert.Equal("25", TextAt(root, "m_BetText"));
            LeaveToLobby("DyUIRoot/Game18/m_BackButton", 100150);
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
            // the caption below the button now says that a hold cancels auto spin
            Assert.Equal((string)Field(Field(root, "m_SpinButton"), "_spinBotLongDes"), button.transform.Find("m_BotDesText").GetComponent<UnityEngine.UI.Text>().text);
            UnityEngine.EventSystems.ExecuteEvents.Execute(button, press, UnityEngine.EventSystems.ExecuteEvents.pointerUpHandler);
            // Auto spins round after round with no tap: the table plays three.
            var rounds = new System.Collections.Generic.HashSet<int> { 0 };
            Assert.True(Harness.RunUntil(() => { rounds.Add((int)Call(root, "GetLogicSeq")); return rounds.Count >= 4; }));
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
            Assert.True(Harness.RunUntil(() => Call(root, "GetLastReels") != null));
            long periode = (long)Field(root, "_periode");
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
        Assert.True(Harness.RunUntil(() => TextAt(root, "m_PlayerInfoScp/m_PlayerChipsText") == MoneyFormat.Format(100000 / room)));
        return root;
    }

    /// <summary>Taps spin once the table can spin, and runs until the round brings what is looked for.</summary>
    static bool Spin(Component root, System.Func<bool> found) =>
        Harness.RunUntil(() => (bool)Call(root, "CanScrollGame")) && Harness.Tap("DyUIRoot/Game17Root/m_GameButtonScp/m_SpinButtonH") && Harness.RunUntil(found);

    [Fact]
    public void FiveDragonNewRoomThreeChangesTheBetThriceKeepingTheLinkChargesAndPaysTheTextsAtItsRateThenLeaves()
    {
        var server = Harness.StartServer(5);
        try
        {
            var root = StartFiveDragonNew(server, "fivenew", 3);
            const string table = "DyUIRoot/Game17Root/";
            // the table shows its first bet, its bet menu closed
            Assert.Equal("1", TextAt(root, "m_GameTextScp/m_BetText"));
            Assert.Null(Harness.Find(table + "m_GameButtonScp/m_BetMenuRootH"));
            // a longer bet list given again is built in full
            var buttons = (Component)Field(root, "m_GameButtonScp");
            Call(buttons, "SetBetList", new int[] { 10, 20, 50, 100, 200, 500 });
            Assert.Equal(6, ((UnityEngine.UI.Button[])Field(buttons, "_BetMenuButtonsH")).Count(b => b != null && b.gameObject.activeSelf));
            for (int i = 0; i < 3; i++)
            {
                Assert.True(Harness.Tap(table + "m_GameButtonScp/m_BetAddButtonH"));
                Harness.RunUntil(() => false, 0.5f);
            }
            Assert.True(Harness.RunUntil(() => TextAt(root, "m_GameTextScp/m_BetText") == "10"));
            int seq = (int)Call(root, "GetLogicSeq");
            Harness.RunUntil(() => false, 1f);
            Assert.True(Harness.Tap(table + "m_GameButtonScp/m_SpinButtonH"));
            // The round is taken in its order: the link stays.
            Assert.True(Harness.RunUntil(() => (int)Call(root, "GetLogicSeq") >= seq + 2));
            Assert.Equal(lm_NetStatusDef.enConnectStatus_Connected, LMNetManager.GetSocketStatus());
            // Each layout's reels stop on the seed's symbols (cell reel x 3 + row shows row, reel of the
            // server's rows), and the won run of the third row, its ace and two wilds, flickers.
            int[] Won(string whirl) => Enumerable.Range(0, 15).Where(k => root.transform.Find(whirl + "/m_ScrollIconImgs/" + k + "/m_WinFrame")?.gameObject.activeSelf == true).ToArray();
            string[] Cells(string whirl) => Enumerable.Range(0, 15).Select(k => root.transform.Find(whirl + "/m_ScrollIconImgs/" + k)?.GetComponent<UnityEngine.UI.Image>().sprite?.name).ToArray();
            Assert.True(Harness.RunUntil(() => Won("m_ScrollWhirlScp").Length > 0, 10f));
            var rows = new[] { "Ace Ace Jack King Nine", "Scatter Nine Queen Wild Nine", "Ace Wild Wild King Scatter" }.Select(r => r.Split(' ')).ToArray();
            foreach (var whirl in new[] { "m_ScrollWhirlScp", "m_ScrollWhirlScpV" })
            {
                Assert.Equal(new[] { 2, 5, 8 }, Won(whirl));
                Assert.Equal(Enumerable.Range(0, 15).Select(k => rows[k % 3][k / 3]), Cells(whirl));
            }
            // The bet of 10 a line on 30 lines costs 300, and the seed's third row (an ace and two
            // wilds) wins 20 a line bet, 200; room 3 charges and pays three times these, and the texts
            // and the chips (the coins, 99,700, over 3) show them at its rate.
            Assert.True(Harness.RunUntil(() => TextAt(root, "m_PlayerInfoScp/m_PlayerChipsText") == MoneyFormat.Format(99700 / 3), 30f));
            Assert.Equal("200", TextAt(root, "m_GameTextScp/m_WinText"));
            Assert.Equal("300", TextAt(root, "m_GameTextScp/m_TotalBetText"));
            // with the cashier switched off by the server, the bank button is hidden
            var showCashier = typeof(LoginManager).GetField("showCashier", Members);
            showCashier.SetValue(LoginManager.GetInstance(), false);
            Call(buttons, "InitBankButton");
            Assert.False(buttons.transform.Find("m_BankButtonH").gameObject.activeSelf);
            showCashier.SetValue(LoginManager.GetInstance(), true);
            Call(buttons, "InitBankButton");
            // the bank button of a chips account opens the store over the table, which goes with the table
            Assert.True(Harness.Tap(table + "m_GameButtonScp/m_BankButtonH"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/StorePage") != null));
            LeaveToLobby(table + "m_GameButtonScp/m_LeaveButtonH", 99700);
            Assert.Null(Harness.Find("DyUIRoot/StorePage"));
            // the room left: the room list shows its row with no player, to be played
            OpenHubPage("17", "UIRoomFiveDragonForVertical");
            string Row(string text) => Harness.Find("DyUIRoot/UIRoomFiveDragonForVertical/m_RoomItems/2/" + text)?.GetComponent<UnityEngine.UI.Text>().text;
            Assert.True(Harness.RunUntil(() => Row("m_NumText") == "3"));
            Assert.Equal(new[] { "", "PLAY" }, new[] { Row("m_NickNameText"), Row("m_PlayBtnText") });
            // the lobby's heartbeat carries no table's sequence
            Assert.Equal(-1, (int)typeof(LMNetManager).GetMethod("GetCurrentLogicSeq", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null));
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
        var server = Harness.StartServer(31);
        try
        {
            var root = StartFiveDragonNew(server, "freenew");
            // the dragon choice shows only when free games are won (the seed's first spin shows three
            // scatters), and is announced with them
            Assert.False(root.transform.Find("m_PlayerHaveFreeGameRoot").gameObject.activeSelf);
            Assert.True(Spin(root, () => (bool)Field(root, "_bIsFreeGameWill")));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game17Root/m_PlayerHaveFreeGameRoot/m_SelectDragonButton") != null, 10f));
            Assert.Equal("enGameState_In_SmallGame", Field(root, "_curGameStatus").ToString());
            Assert.True(Harness.Tap("DyUIRoot/Game17Root/m_PlayerHaveFreeGameRoot/m_SelectDragonButton"));
            var page = ((Component)Field(root, "m_SelectDragonPage")).transform;
            EngineLoop.Tick();
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("m_ChoiceDragonButton/2").gameObject));
            // The black dragon is the free game's; the table plays its 8 free spins on its own.
            Assert.True(Harness.RunUntil(() => (string)Field(root, "_sSelectDragonName") == "Black" && TextAt(root, "m_GameTextScp/m_FreeTimeText") == "1/8"));
            Assert.Equal("enGameState_In_SmallGame", Field(root, "_curGameStatus").ToString());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FiveDragonNewJackpotBoardTurnsTheCardTapped()
    {
        var server = Harness.StartServer(93);
        try
        {
            var root = StartFiveDragonNew(server, "boardnew");
            // the seed's first spin shows five wilds
            Assert.True(Spin(root, () => (bool)Field(root, "_bIsJackpotWIll")));
            var board = (Component)Field(root, "m_JackpotScp");
            Assert.True(Harness.RunUntil(() => board.gameObject.activeSelf));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(board.transform.Find("m_ItemRootH/3").gameObject));
            var opened = (int[])Field(board, "_positionWithOpen");
            Assert.True(Harness.RunUntil(() => opened[3] != 0));
            // The card shows the dragon the seed's board holds there: the last, Yellow (id 5); a pair of
            // it turned (the board's card 2 is Yellow too) glows in its colour.
            Assert.Equal(5, opened[3]);
            Assert.True(Harness.RunUntil(() => UnityEngine.EventSystems.EventSystem.Tap(board.transform.Find("m_ItemRootH/2").gameObject) && opened[2] == 5, 5f));
            Assert.True(Harness.RunUntil(() => ((ParticleSystem[])Field(board, "m_SelectPSH")).Count(p => p.gameObject.activeSelf) == 2, 5f));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FiveDragonNewGambleOnAColourThenASuitPaysAsTheCardsFall()
    {
        var server = Harness.StartServer(55);
        try
        {
            var root = StartFiveDragonNew(server, "gamblenew");
            // The seed's first round wins 45 (the third row's kings and a wild) and opens no jackpot board.
            Assert.True(Spin(root, () => (long)Field(root, "_lCurTotalWin") == 45));
            Assert.False((bool)Field(root, "_bIsJackpotWIll"));
            Assert.True(Harness.RunUntil(() => (bool)Call(root, "CanScrollGame")));
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(root.transform.Find("m_GameButtonScp/m_GambleButtonH").gameObject));
            Assert.True(Harness.RunUntil(() => Field(root, "m_GambleScp") != null && (long)Field(root, "_lGambleAmount") == 45));
            var page = ((Component)Field(root, "m_GambleScp")).transform;
            EngineLoop.Tick();
            Assert.Equal(MoneyFormat.Format(45), page.Find("m_GambleAmountText").GetComponent<UnityEngine.UI.Text>().text);
            // The seed deals a diamond, then a spade: red (guess 4) pays twice the stake, then the
            // spade (guess 0) four times.
            foreach (var (guess, stake) in new[] { (4, 90L), (0, 360L) })
            {
                Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("m_GuessButtons/" + guess).gameObject));
                Assert.True(Harness.RunUntil(() => (long)Field(root, "_lGambleAmount") == stake));
                // the page shows the stake and what a colour and a suit would pay
                Assert.Equal(new[] { stake, stake * 2, stake * 4 }.Select(v => MoneyFormat.Format(v)), new[] { "m_GambleAmountText", "m_ColorWinText", "m_SuitWinText" }.Select(t => page.Find(t).GetComponent<UnityEngine.UI.Text>().text));
            }
            // The stake is taken: the chips shown are the coins, 100,000 less the spin's 30, with the
            // 45 won gambled to 360.
            Assert.True(UnityEngine.EventSystems.EventSystem.Tap(page.Find("m_TakeButton").gameObject));
            Assert.True(Harness.RunUntil(() => TextAt(root, "m_PlayerInfoScp/m_PlayerChipsText") == MoneyFormat.Format(100330)));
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
            // has not spun yet) and, on the five-dragon tile, the jackpot ticker, drawn in its digit images
            // (it counts up to the grand jackpot, TelriVex's pool, 50,000 before any spin).
            Assert.True(Harness.RunUntil(() => Tile("21").Find("m_HaveGameAndShowRoot").gameObject.activeSelf));
            Assert.Equal("0", Tile("21").Find("m_TotalPlayerText").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(Harness.RunUntil(() => Digits(Tile("17"), "m_TopImgText") == "50000"));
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
            // A drag back by 1.2 tiles from the centred Birds Party tile centres the tile before it, Deluxe's: a tap opens its page.
            UnityEngine.EventSystems.EventSystem.Tap(Tile("21").gameObject);
            Harness.RunUntil(() => false, 1.5f);
            var finger = UnityEngine.EventSystems.EventSystem.Press(hub.Find("m_DragonScroll").gameObject);
            for (int i = 0; i < 5; i++) { UnityEngine.EventSystems.EventSystem.Move(finger, new Vector2(24, 0)); Harness.RunUntil(() => false, 0.15f); }
            UnityEngine.EventSystems.EventSystem.Release(finger);
            Harness.RunUntil(() => false, 1.5f);
            UnityEngine.EventSystems.EventSystem.Tap(Tile("20").gameObject);
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/UIRoomSuperDragonDeluxeForVertical") != null, 1.5f));
            // Five Dragon New's id page, left for an id whose page does not open, opens again when asked for
            var slot = hub.GetComponents<MonoBehaviour>().First(m => m.GetType().Name == "UIRoomSlotMachine");
            Assert.True((bool)Call(slot, "GameIDToOpenPage", "1017") && Harness.Find("DyUIRoot/UIRoomFiveDragonNewForVertical") != null);
            Assert.False((bool)Call(slot, "GameIDToOpenPage", "1018"));
            EngineLoop.Tick();
            Assert.True((bool)Call(slot, "GameIDToOpenPage", "1017") && Harness.Find("DyUIRoot/UIRoomFiveDragonNewForVertical") != null);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SlotHubAsksForItsListAgainFortySecondsOfGameTimeAfterItArrives()
    {
        var server = Harness.StartServer(3);
        int lists = 0;
        GlobalEventHandler counted = (id, arg) => lists++;
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("hubtime", "secret"));
            Harness.RunUntil(() => false, 2f);
            Harness.Tap(Harness.LobbyPage + "/GameList/17");
            if (!Harness.RunUntil(() => Harness.Find(Hub + "21") != null, 1.5f)) Harness.Tap(Harness.LobbyPage + "/GameList/17");
            Assert.True(Harness.RunUntil(() => Harness.Find(Hub + "21/m_HaveGameAndShowRoot") != null));
            // the game clock apart from real time (here 40 times as fast): the list is asked for again 40 s of it after it arrives
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.LazyLoadHotUpdateFinished, counted);
            Time.timeScale = 40f;
            Assert.True(Harness.RunUntil(() => lists == 1, 3f));
            Assert.False(Harness.RunUntil(() => lists > 1, 0.75f));
            Assert.True(Harness.RunUntil(() => lists > 1, 1.5f));
        }
        finally
        {
            Time.timeScale = 1f;
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.LazyLoadHotUpdateFinished, counted);
            server.Stop();
        }
    }

    /// <summary>Super Dragon's root (or Deluxe's, which plays as it): the hub's tile, then room 1 of its room page.</summary>
    static Component EnterSuperDragon(GameServer.Server server, string account, string gameId = "19") =>
        EnterFromHub(server, account, gameId, gameId == "19" ? "UIRoomSuperDragonForVertical" : "UIRoomSuperDragonDeluxeForVertical", "m_DataItems/0/m_EnterBtn", "UIGame19Root");

    static bool TapAt(Component root, string path) => UnityEngine.EventSystems.EventSystem.Tap(root.transform.Find(path).gameObject);

    /// <summary>The digits an image counter at the path draws: the art of its digit images shown, left to right.</summary>
    static string Digits(Component root, string counter) =>
        string.Concat(root.transform.Find(counter + "/m_TextImgChilds")?.GetComponentsInChildren<UnityEngine.UI.Image>().Select(i => i.sprite?.name) ?? new string[0]);

    /// <summary>Each layout's cells of the reels (reel r's row j is cell 3r + j) show the art named in shown, one a cell
    /// ("-": none, a blank on the pay line; "?": a blank off it, which the client fills with a dragon at random):
    /// the cells of the landscape layout, then the portrait's.</summary>
    static UnityEngine.UI.Image[] AssertReelsShow(Component root, string shown)
    {
        string[] expected = shown.Split(' ');
        var cells = new[] { "m_ScrollImg", "m_ScrollImgV" }.SelectMany(layout => Enumerable.Range(0, 9).Select(i =>
            root.transform.Find("m_ScrollWhirlScp/m_NewAniForScroll2/" + layout + "/" + i).GetComponent<UnityEngine.UI.Image>())).ToArray();
        Assert.Equal(expected.Concat(expected), cells.Select((cell, i) => expected[i % 9] == "?" ? "?" : cell.enabled ? cell.sprite?.name : "-"));
        return cells;
    }

    [Fact]
    public void SuperDragonSpinStopsByItselfAndShowsTheMiddleRowsWinInCoins()
    {
        var server = Harness.StartServer(7);
        try
        {
            var root = EnterSuperDragon(server, "sdragon");
            bool Spinning() => (bool)root.GetType().GetProperty("IsSpinning", Members).GetValue(root);
            object whirl = root.GetType().GetField("m_ScrollWhirlScp", Members).GetValue(root);
            bool ShowingWin() => whirl.GetType().GetProperty("CurrentStatus", Members).GetValue(whirl).ToString() == "Settlement";
            // A spin; no reel is tapped: each stops by itself.
            Harness.Tap("DyUIRoot/Game19/m_SpinButton");
            Assert.True(Harness.RunUntil(Spinning));
            Assert.True(Harness.RunUntil(() => ShowingWin() || !Spinning(), 30f));
            // a tap while the win is shown ends the showing: the button can spin again
            Assert.True(ShowingWin());
            // the reels show the seed's symbols (blanks below the first two reels' middle rows); the win flickers the pay
            // line's cells (1, 4, 7) in each layout while its counters count up to the win (3), and each layout's fire
            // of its win type (4, any dragons) lights
            var cells = AssertReelsShow(root, "red black ? blue black ? red red red");
            var flickered = new System.Collections.Generic.SortedSet<int>();
            var fires = new[] { "m_FrameAniScp", "m_FrameAniScpV" }.Select(p => root.transform.Find(p + "/m_FireAnis/4")?.gameObject).ToArray();
            bool fired = false;
            Assert.True(Harness.RunUntil(() =>
            {
                flickered.UnionWith(Enumerable.Range(0, cells.Length).Where(i => cells[i].color.a < 1));
                fired |= fires.All(f => f != null && f.activeInHierarchy);
                return Digits(root, "m_ScrollWhirlScp/m_WinRoot/m_WinText") == "3" && Digits(root, "m_ScrollWhirlScp/m_WinRootV/m_WinTextV") == "3";
            }, 4f));
            Assert.Equal(new[] { 1, 4, 7, 10, 13, 16 }, flickered);
            Assert.True(fired);
            // the player panel shows the round's win in coins too
            Assert.Equal("3", Harness.Find("DyUIRoot/Game19/m_PlayerInfoScp/m_WinText").GetComponent<UnityEngine.UI.Text>().text);
            Harness.Tap("DyUIRoot/Game19/m_SpinButton");
            Assert.True(Harness.RunUntil(() => !Spinning(), 2f));
            // The room-1 bet of 10 tenths costs 1 coin; the seed's middle row, two black dragons and a
            // red one, pays any three dragons' odds, 3.
            Assert.Equal(MoneyFormat.Format(3), TextAt(root, "m_GameTextScp/m_WinText"));
            Assert.Equal(MoneyFormat.Format(100002), TextAt(root, "m_PlayerInfoScp/m_JettonText"));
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
            Assert.Equal("10", TextAt(root, "m_GameTextScp/m_BetText"));
            server.Accounts["sdbet"].Coins = 4321;
            Assert.True(TapAt(root, "m_GameButtonScp/m_RefreshBtn"));
            var jetton = ((Component)Field(root, "m_PlayerInfoScp")).transform.Find("m_JettonText").GetComponent<UnityEngine.UI.Text>();
            Assert.True(Harness.RunUntil(() => jetton.text == MoneyFormat.Format(4321)));
            // the server grants the player's leave (not forced) with the reels at rest: the lobby shows
            var me = server.Accounts["sdbet"];
            me.Session.SendGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_LEAVE, new SuperDragonProto.SC_SUBS_LEAVE { levelPlayerId = me.Id.ToString(), result = true, jetton = me.Coins, reason = "" });
            Assert.True(Harness.RunUntilState("CStateHome"));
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
            Assert.True(Harness.RunUntil(() => (bool)root.GetType().GetProperty("IsSpinning", Members).GetValue(root)));
            Assert.True(TapAt(root, "m_GameButtonScp/m_HoldReelBtns/1"));
            // the server's answer holds reel 1 alone
            Assert.True(Harness.RunUntil(() => root.transform.Find("m_GameButtonScp/m_HoldReelMarks/1").gameObject.activeSelf));
            Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => root.transform.Find("m_GameButtonScp/m_HoldReelMarks/" + i).gameObject.activeSelf));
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
            string Count() => TextAt(root, "m_GameButtonScp/m_AutoTimesText");
            string Spin() => TextAt(root, "m_SpinButton/m_TopDesText");
            // the stops shown: the landscape bar's and the portrait bar's
            int Stops() => root.GetComponentsInChildren<UnityEngine.UI.Button>().Count(b => b.name == "m_AutoStopBtn");
            Assert.Equal(0, Stops());
            Assert.True(TapAt(root, "m_GameButtonScp/m_AutoBtns/4"));
            Assert.True(Harness.RunUntil(() => Count() == "49" && Spin() == "STOP"));
            Assert.Equal(2, Stops());
            // Round after round (the spin button holds the reels), the next spin starts by itself: the count goes down.
            Harness.Tap("DyUIRoot/Game19/m_SpinButton");
            Assert.True(Harness.RunUntil(() => Count() == "48", 30f));
            // Stopped just after the reels stop, before the next round: the count and both stops go.
            Harness.Tap("DyUIRoot/Game19/m_SpinButton");
            Assert.True(Harness.RunUntil(() => Spin() == "SPIN", 30f));
            Assert.True(TapAt(root, "m_GameButtonScp/m_AutoStateGo/m_AutoStopBtn"));
            Assert.True(Harness.RunUntil(() => Count() == ""));
            Assert.Equal(0, Stops());
            // Auto starts again: a round spins with the count and the stops.
            Assert.True(TapAt(root, "m_GameButtonScp/m_AutoBtns/4"));
            Assert.True(Harness.RunUntil(() => Count() == "49" && Spin() == "STOP"));
            Assert.Equal(2, Stops());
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
            // the periode shown: the table's, then each round's
            var rounds = new System.Collections.Generic.HashSet<string> { TextAt(root, "m_GameTextScp/m_SerialText") };
            var button = root.transform.Find("m_SpinButton").gameObject;
            var press = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            UnityEngine.EventSystems.ExecuteEvents.Execute(button, press, UnityEngine.EventSystems.ExecuteEvents.pointerDownHandler);
            Harness.RunUntil(() => false, 1.5f);
            UnityEngine.EventSystems.ExecuteEvents.Execute(button, press, UnityEngine.EventSystems.ExecuteEvents.pointerUpHandler);
            // The rounds go on by themselves: a second one is played with no tap.
            Assert.True(Harness.RunUntil(() => { rounds.Add(TextAt(root, "m_GameTextScp/m_SerialText")); return rounds.Count >= 3; }, 40f));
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
            Assert.Contains("x50", rule.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
            // The rule button shows or exits the rules.
            Assert.True(TapAt(root, "m_GameButtonScp/m_RuleBtn"));
            EngineLoop.Tick();
            Assert.Null(Harness.Find("DyUIRoot/UIGame19RulePage"));
            LeaveToLobby("DyUIRoot/Game19/m_GameButtonScp/m_ExitBtn", 100000);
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
            Assert.Equal("20", MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().gameid);
            // A tap on the spin button (pressed and let go) plays a round at the table.
            TapAt(root, "m_SpinButton");
            Assert.True(Harness.RunUntil(() => (bool)root.GetType().GetProperty("IsSpinning", Members).GetValue(root)));
            // the seed's round wins nothing: no win display (its root, the fire) shows, and the bet of 1 coin is lost
            var display = new[] { "m_ScrollWhirlScp/m_WinRoot", "m_FrameAniScp/m_FireAnis/0" }.Select(p => root.transform.Find(p).gameObject).ToArray();
            bool shown = false;
            Assert.True(Harness.RunUntil(() =>
            {
                shown |= display.Any(d => d.activeInHierarchy);
                return !(bool)root.GetType().GetProperty("IsSpinning", Members).GetValue(root);
            }, 30f));
            Assert.False(shown);
            // the reels show the seed's symbols, the middle reel's blank on the pay line as no art
            AssertReelsShow(root, "black red ? black - blue red blue blue");
            LeaveToLobby("DyUIRoot/Game20/m_GameButtonScp/m_ExitBtn", 99999);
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
        using var errors = new Harness.LoggedExceptions();
        try
        {
            var root = EnterBirdsParty(server, "birds");
            var mid = Field(root, "m_MidSpriteScp");
            string Drop() => mid.GetType().GetProperty("CurSpriteStatus", Members).GetValue(mid).ToString();
            // Two rounds: after each board has dropped, the gold shown is the coins with its win (the
            // seed's boards win nothing: each costs the bet of 10).
            foreach (long coins in new[] { 99990L, 99980L })
            {
                Harness.Tap("DyUIRoot/Game21/m_SpinButtonScp");
                Assert.True(Harness.RunUntil(() => Drop() != "Default"));
                Assert.True(Harness.RunUntil(() => Drop() == "Default" && TextAt(root, "m_PlayerInfoScp/m_GoldText") == MoneyFormat.Format(coins), 30f));
            }
            // the bet raised too, the table's sequence is at 3 (one a message of the table)
            Assert.True(TapAt(root, "m_UIScp/m_BetRaiseBtn"));
            Assert.True(Harness.RunUntil(() => (int)Field(root, "_curBetCount") == 20));
            LeaveToLobby("DyUIRoot/Game21/m_UIScp/m_BackBtn", 99980);
            // entered again, the table starts at the server's sequence (past the two a table takes on
            // trust): its spin (at the table's first bet, again no win) is played, not reconnected
            root = EnterRow("UIRoomBirdsPartyForVertical", "m_DataItems/0/m_EnterBtn", "UIGame21Root");
            Harness.Tap("DyUIRoot/Game21/m_SpinButtonScp");
            Assert.True(Harness.RunUntil(() => TextAt(root, "m_PlayerInfoScp/m_GoldText") == MoneyFormat.Format(99970), 30f));
            Assert.Equal(4, (int)root.GetType().GetProperty("Iseq", Members).GetValue(root));
            // left again, the room page's back asks for its list and keeps the page; Nostrum Gems' tile
            // opens its room page, whose list (a game message too) the Birds Party page passes over, and it plays
            // (the seed's gems win 200 on the bet of 10)
            LeaveToLobby("DyUIRoot/Game21/m_UIScp/m_BackBtn", 99970);
            errors.Clear();
            Assert.True(Harness.Tap("DyUIRoot/UIRoomBirdsPartyForVertical/m_BackBtn"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Hub + "25/m_HaveGameAndShowRoot") != null));
            Harness.Tap(Hub + "25");
            if (!Harness.RunUntil(() => Harness.Find("DyUIRoot/Game25Page") != null, 1.5f)) Harness.Tap(Hub + "25");
            var gems = (UIGame25Root)EnterRow("Game25Page", "mItemCatch/1/mJoinButton", "UIGame25Root");
            Harness.Tap("DyUIRoot/Game25/ButtonSpin");
            Assert.True(Harness.RunUntil(() => gems.GetCoins() != 99970 && !gems.IsSpinning()));
            Assert.Equal(MoneyFormat.Format(100160), TextAt(gems, "m_CoinText"));
            Assert.True(errors.Count == 0, string.Join("\n", errors));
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
            Assert.True(Harness.RunUntil(() => (int)Field(root, "_curBetCount") == 20));
            Assert.True(TapAt(root, "m_UIScp/m_BetMenuRootBtn"));
            Assert.True(root.transform.Find("m_UIScp/m_BetMenuRoot").gameObject.activeSelf);
            Assert.True(TapAt(root, "m_UIScp/m_BetMenuRoot/3"));
            Assert.True(Harness.RunUntil(() => (int)Field(root, "_curBetCount") == 100));
            Assert.False(root.transform.Find("m_UIScp/m_BetMenuRoot").gameObject.activeSelf);
            // the portrait layout's menu holds its own buttons of the same bets
            Assert.True(TapAt(root, "m_UIScp/m_BetMenuRootBtnV") && TapAt(root, "m_UIScp/m_BetMenuRootV/1"));
            Assert.True(Harness.RunUntil(() => (int)Field(root, "_curBetCount") == 20));
            // captions reloaded (a language change) are written though the idle button's look is unchanged
            var spin = Field(root, "m_SpinButtonScp");
            var top = root.transform.Find("m_SpinButtonScp/m_TopDesText").GetComponent<UnityEngine.UI.Text>();
            top.text = "old";
            Call(spin, "RefreshDes");
            Assert.Equal(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME17_BUTTON_SPIN), top.text);
            // a click mode set from outside (auto on, then off) shows on the idle button's bottom caption
            var bot = root.transform.Find("m_SpinButtonScp/m_BotDesText").GetComponent<UnityEngine.UI.Text>();
            var mode = spin.GetType().GetNestedType("ClickStatus", BindingFlags.NonPublic);
            Call(spin, "RefreshBotDes", System.Enum.Parse(mode, "LongStatus"));
            Assert.Equal(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME17_BUTTON_SPIN_LONG), bot.text);
            Call(spin, "RefreshTopDes", System.Enum.Parse(mode, "SortStatus"));
            Assert.Equal(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME17_BUTTON_SPIN_SORT), bot.text);
            // the server grants the player's leave (not forced) with the board at rest: the lobby shows
            var me = server.Accounts["birdbet"];
            me.Session.SendGame("21", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_LEAVE, new BirdsPartyProto.SC_SUBS_LEAVE { levelPlayerId = me.Id.ToString(), result = true, jetton = me.Coins, reason = "" });
            Assert.True(Harness.RunUntilState("CStateHome"));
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
            // The account has filled the last level's count (level 4, 30 of 30 birds; reached by play
            // with no seed in under 40 spins): the next spin clears it.
            var root = EnterBirdsParty(server, "birdfree", a => a.Data["21.stage"] = new BirdsPartyProto.StageInfo { curStage = 4, curStageSymbol = 1, curStageSymbolCnt = 30, curStageSymbolTotal = 30 });
            Harness.Tap("DyUIRoot/Game21/m_SpinButtonScp");
            // After the board drops, the free game starts at the first level and plays its 10 rounds by itself.
            var ui = Field(root, "m_UIScp");
            string Count(string field) { var text = Field(ui, field); return (string)text.GetType().GetProperty("text", Members).GetValue(text); }
            Assert.True(Harness.RunUntil(() => Count("m_FreeGameCurText") == "1" && Count("m_FreeGameTotalText") == "10", 30f));
            Assert.Equal("enGameState_In_SmallGame", Field(root, "_curGameStatus").ToString());
            Assert.Equal(1, (int)Field(root, "_curGameLevel"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void BirdsPartyPeriodeOpensTheRecordOfTheRoundAndCloses()
    {
        var server = Harness.StartServer(4);
        try
        {
            var root = EnterBirdsParty(server, "hist");
            string table = TextAt(root, "m_UIScp/m_PeriodeIdText");
            Harness.Tap("DyUIRoot/Game21/m_SpinButtonScp");
            // the round's periode replaces the table's
            Assert.True(Harness.RunUntil(() => TextAt(root, "m_UIScp/m_PeriodeIdText") != table));
            // the board wins 21 bets, a big win: its counters count up to the win
            Assert.True(Harness.RunUntil(() => Digits(root, "m_MidSpriteScp/m_BigWinRootGo/m_BigWinText") == "210" && Digits(root, "m_MidSpriteScp/m_BigWinRootGoV/m_BigWinTextV") == "210", 20f));
            Assert.True(Harness.Tap("DyUIRoot/Game21/m_UIScp/m_PeriodeIdText"));
            const string page = "DyUIRoot/UIGame21RecordPage/";
            Assert.True(Harness.RunUntil(() => Harness.Find(page + "m_PlayerNameText")?.GetComponent<UnityEngine.UI.Text>().text == "hist"));
            // the seed's board wins 210
            Assert.Equal("210 coin", Harness.Find(page + "m_WinScoreText").GetComponent<UnityEngine.UI.Text>().text);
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
