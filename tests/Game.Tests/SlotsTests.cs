using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Part slots: the slot roots against the server stand-in, and the win-line and payout rules.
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

    [Fact]
    public void WinLinesPayFromTheLeftWithWildsAndNotPastAScatter()
    {
        string[,] window =
        {
            { "A", "A", "W", "A", "K" },
            { "K", "W", "K", "F", "K" },
            { "Q", "Q", "Q", "Q", "Q" },
        };
        var wins = GameServer.Server.TelriVexWins(window, 2, out bool jackpot);
        Assert.False(jackpot);
        // top row A A W A: four A; middle K W K then a scatter: three K; bottom: five Q;
        // the V from the bottom Q W W then a scatter: three Q; the other V breaks at Q after A W.
        Assert.Equal(new long[] { 2 * 3, 2 * 4, 2 * 10, 2 * 15 }, wins.Select(w => w.winScore).OrderBy(x => x));
        Assert.Equal(0, GameServer.Server.NostrumPay(new[] { 1, 2, 1 }, 5, 10));
        Assert.Equal(10 * 5 * 3, GameServer.Server.NostrumPay(new[] { 3, 3, 3 }, 3, 10));
    }

    [Fact]
    public void WhirlManagerSwitchesUnderEachBandarName()
    {
        var manager = new GameObject("whirl").AddComponent<UIGameWhirlManager>();
        Assert.False(manager.ccm(SmGameState.HorizontalScreen));
        Assert.True(manager.ScreenStateChange(SmGameState.VerticalScreen));
        Assert.Equal(SmGameState.Vertical, manager.GetSceneState());
        Assert.True(manager.OnWhirlScreen(SmGameState.HorizontalScreen));
        Assert.False(manager.SetScreenContent(SmGameState.HorizontalScreen));
    }

    [Fact]
    public void SuperDragonPaysTheMiddleRowByColourOrAnyThreeDragons()
    {
        Assert.Equal(1, GameServer.Server.SuperDragonWinType(new[] { 1, 1, 1 }));
        Assert.Equal(3, GameServer.Server.SuperDragonWinType(new[] { 3, 3, 3 }));
        Assert.Equal(4, GameServer.Server.SuperDragonWinType(new[] { 1, 2, 3 }));
        Assert.Equal(0, GameServer.Server.SuperDragonWinType(new[] { 2, 0, 2 }));
    }

    [Fact]
    public void BirdsPartyClearsOnlyGroupsOfFourTouchingSideBySide()
    {
        // board[x][y]: the 2s form an L of four; the 3s touch only corner to corner; the 1s are
        // three in a row.
        int[][] board =
        {
            new[] { 2, 3, 1, 4 },
            new[] { 2, 5, 1, 3 },
            new[] { 2, 2, 1, 5 },
            new[] { 4, 3, 5, 4 },
        };
        var groups = GameServer.Server.BirdsPartyGroups(board);
        Assert.Single(groups);
        Assert.Equal(4, groups[0].Count);
        Assert.All(groups[0], c => Assert.Equal(2, board[c.x][c.y]));
    }

    [Fact]
    public void SuperDragonSpinFromItsRoomTakesTheBetAndPaysTheMiddleRow()
    {
        var server = Harness.StartServer(7);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("sdragon", "secret"));
            RenteZo<LobbyManager>.GetInstance().EnterRoom("19", "1");
            Assert.True(Harness.RunUntilState("CStateGame"));
            var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            var type = typeof(UIGame25Root).Assembly.GetType("Game19.UIGame19Root");
            object root = null;
            Assert.True(Harness.RunUntil(() => (root = type.GetProperty("Instance", flags).GetValue(null)) != null));
            long before = server.Accounts["sdragon"].Coins;
            Assert.True((bool)type.GetMethod("Data_RequestStartCommond", flags).Invoke(root, null));
            Assert.True(Harness.RunUntil(() => server.Accounts["sdragon"].Data.ContainsKey("19.last") && (int)type.GetProperty("LogicSeq", flags).GetValue(root) >= 1));
            // The room-1 bet of 10 tenths costs 1 coin; the middle row pays by its win type.
            var reels = (int[][])server.Accounts["sdragon"].Data["19.last"];
            int winType = GameServer.Server.SuperDragonWinType(new[] { reels[0][1], reels[1][1], reels[2][1] });
            long win = winType == 0 ? 0 : GameServer.Server.SuperDragonOdds[winType - 1];
            Assert.Equal(before - 1 + win, server.Accounts["sdragon"].Coins);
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
