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
    public void FiveDragonNewSpinTakesTheLineBetAndPaysItsWinLines()
    {
        var server = Harness.StartServer(11);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("fivenew", "secret"));
            var view = mn.bax("Game17Root");
            var type = typeof(UIGame25Root).Assembly.GetType("Game17New.UIGame17NewRoot");
            var root = view.GetComponent(type);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            type.GetMethod("SetupGame", flags).Invoke(root, null);
            EngineLoop.Tick();
            long before = server.Accounts["fivenew"].Coins;
            type.GetMethod("Spin", flags).Invoke(root, null);
            Assert.True(Harness.RunUntil(() => (int)type.GetMethod("GetLogicSeq", flags).Invoke(root, null) >= 1));
            // The first bet, 10 tenths a line on 30 lines, costs 30 coins; the round's win is paid.
            long win = (long)type.GetField("_lCurTotalWin", flags).GetValue(root);
            Assert.Equal(before - 30 + win, server.Accounts["fivenew"].Coins);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SlotHubListsTheGamesWithTheirPlayersAndOpensARoomPage()
    {
        var server = Harness.StartServer(3);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("hub", "secret"));
            var type = typeof(UIGame25Root).Assembly.GetType("UIRoomSlotMachine");
            var hub = mn.bax("Prefabs/Special/UIRoomSlotMachineInLobby").GetComponent(type);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            type.GetMethod("PushRoomPage", flags).Invoke(hub, null);
            var list = (System.Collections.Generic.Dictionary<string, ClientProto.SoltUnitInfo>)type.GetField("_slotGameList", flags).GetValue(hub);
            Assert.True(Harness.RunUntil(() => list.ContainsKey("21")));
            // The one player online is the hub's own login, who has not spun yet.
            Assert.Equal(0, list["21"].playerCnt);
            type.GetMethod("EnterPlayer", flags).Invoke(hub, new object[] { "21" });
            var page = (GameObject)type.GetField("_birdpartyPageGo", flags).GetValue(hub);
            Assert.NotNull(page);
            Assert.True(page.activeSelf);
        }
        finally { server.Stop(); }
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
    public void BirdsPartySpinFromItsRoomDropsTheBoardAndTakesTheBet()
    {
        var server = Harness.StartServer(5);
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("birds", "secret"));
            RenteZo<LobbyManager>.GetInstance().EnterRoom("21", "1");
            Assert.True(Harness.RunUntilState("CStateGame"));
            var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            var type = typeof(UIGame25Root).Assembly.GetType("Game21.UIGame21Root");
            object root = null;
            Assert.True(Harness.RunUntil(() => (root = type.GetProperty("root", flags).GetValue(null)) != null));
            long before = server.Accounts["birds"].Coins;
            type.GetMethod("OnStartRolling", flags).Invoke(root, null);
            // The spin costs the table's bet; the board then drops the server's symbols.
            Assert.True(Harness.RunUntil(() => server.Accounts["birds"].Coins != before));
            var mid = type.GetField("m_MidSpriteScp", flags).GetValue(root);
            Assert.True(Harness.RunUntil(() => mid.GetType().GetProperty("CurSpriteStatus", flags).GetValue(mid).ToString() != "Default"));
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
