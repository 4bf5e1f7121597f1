/*
 * Drives the whole client against an in-process test server through the Harness: each test starts
 * a fresh server, starts the program against it, then taps UI paths, types, presses keys and runs
 * the engine loop until a condition or a state name holds. What the client stored is read back
 * through the LoginManager and LobbyManager singletons and compared with the server's account
 * records. The state machine's name shows which screen is up. The server is stopped in finally, so
 * a failed assertion does not leave it running into the next test.
 */
using System.Linq;
using Xunit;

// The start, the login through LoginManager and LMNetManager, the link, the room enter.
public class CoreTests
{
    [Fact]
    public void LoginThroughTheLoginPageStoresTheAccountAndOpensTheLobby()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            // No account is added beforehand, yet one is read from the server's table below, so
            // the login itself leaves it there.
            Assert.True(Harness.LoginToLobby("alice", "secret"));
            // the current-room query's reply takes its wait page down
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/waitTipsPage") == null, 5f));
            // GetAccountBaseInfo holds what the login reply carried: the id as the string form of
            // the server's numeric Id, the token the server issued, and a coin balance of 100000.
            var me = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            var account = server.Accounts["alice"];
            Assert.Equal("alice", me.name);
            Assert.Equal(account.Id.ToString(), me.id);
            Assert.Equal(100000, me.coin);
            Assert.Equal(account.Token, me.token);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void AWrongPasswordShowsTheServersRefusal()
    {
        var server = Harness.StartServer();
        try
        {
            // The account exists before the program starts, with a password that differs from the
            // one typed, so the login reaches a password check that fails.
            server.Accounts["bob"] = new GameServer.Account { Id = server.NextId(), Name = "bob", Password = "right" };
            Harness.StartProgram(server);
            // Login is used rather than LoginToLobby because the lobby is never expected to open
            // here.
            Assert.True(Harness.Login("bob", "wrong"));
            Assert.True(Harness.RunUntil(() => Harness.Shows("Wrong account or password")));
            // A refused login leaves the state machine on the login state and stores no account
            // info, so GetAccountBaseInfo stays null.
            Assert.Equal("CStateLogin", StateMachineManager.GetStateName());
            Assert.Null(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void ALostLinkReconnectsAndLogsInAgain()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("carol", "secret"));
            var account = server.Accounts["carol"];
            // The session kept here is the one the login bound; closing it from the server side
            // drops the client's link without the client asking.
            var first = account.Session;
            first.Close();
            // no message for 5 s starts the reconnect; the reconnect login binds a new session
            Assert.True(Harness.RunUntil(() => account.Session != null && account.Session != first
                && LMNetManager.GetSocketStatus() == lm_NetStatusDef.enConnectStatus_Connected && !LMNetManager.IsReconnecting, 20f));
            // After the reconnect the client is back in the home state, not the login state, so
            // the repeated login happens without the user.
            Assert.Equal("CStateHome", StateMachineManager.GetStateName());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void ARoomRowOfTheLobbysRoomPageStartsThatGamesRoot()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("dave", "secret"));
            // the game tile opens the game's room page, which lists the server's rooms
            string row = "DyUIRoot/RoomPageVertical/mRoomItemParent/1/mRoomPageItemButton";
            // OpenTile waits for the room row itself, not just the page, so the tap below lands on
            // a listed room.
            Assert.True(OpenTile("4", row));
            Assert.True(Harness.Tap(row));
            // The row tap moves the state machine to the game state and builds a root named after
            // the game id, Game4 for tile 4.
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game4") != null, 5f));
            // the room page closed with the lobby
            Assert.Null(Harness.Find("DyUIRoot/RoomPageVertical"));
            // The enter-room body keeps the game id as a string that matches the tile's name.
            Assert.Equal("4", MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().gameid);
        }
        finally { server.Stop(); }
    }

    /// <summary>Taps a lobby tile as a user does: a tap centres it once the carousel is still, a tap on the centred tile opens its page.</summary>
    static bool OpenTile(string tile, string shown)
    {
        // Three tries allow one centring tap and one opening tap with a spare; false means the
        // shown path never appeared.
        for (int tap = 0; tap < 3; tap++)
        {
            // Running 0.6 s first lets the carousel come to rest, since only a still carousel
            // centres a tapped tile.
            UnityEngine.EngineLoop.Run(0.6f);
            Harness.Tap(Harness.LobbyPage + "/GameList/" + tile);
            // Each try waits up to 1.5 s; a tap that only centres the tile times out here and the
            // loop taps again.
            if (Harness.RunUntil(() => Harness.Find(shown) != null, 1.5f)) return true;
        }
        return false;
    }

    [Fact]
    public void EachLobbyTileOpensItsGamesPage()
    {
        var server = Harness.StartServer();
        // LoggedExceptions gathers exceptions logged while it lives and is disposed at the end of
        // the test, so its count covers the whole tile sequence.
        using var errors = new Harness.LoggedExceptions();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("tiles", "secret"));
            // a tap centres a tile, a tap on the centred tile opens its game's page and closes the one before
            string before = null;
            foreach (var (tile, page) in new[] { ("5", "DuominoRoomPageVertical"), ("6", "SevenPokerRootVertical"), ("7", "NumberGameRoomPage"),
                ("8", "BandarDaDuRoomPage"), ("30", "FiveJokerRoomPage"), ("9", "BandarQRoomPage"), ("10", "BandarADuQRoomPage"), ("11", "BandarSaKongRoomPage"),
                ("14", "Big2RoomPage"), ("17", "UIRoomSlotMachineInLobby"), ("40", "LotteryPage") })
            {
                // For tile 9 the test waits for room row 091 rather than the page, since the page
                // could show with another game's rows; the tile id labels a failing assertion.
                Assert.True(OpenTile(tile, tile == "9" ? "DyUIRoot/BandarQRoomPage/mRoomItemParent/091" : "DyUIRoot/" + page), tile);
                // Each newly opened page must have closed the one before; the message names the
                // page that stayed.
                Assert.True(before == null || Harness.Find("DyUIRoot/" + before) == null, before);
                before = page;
            }
            // no page took another game's room list: Bandar Q's, opened after Five Joker's, shows its rows
            Assert.True(errors.Count == 0, string.Join("\n", errors));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void LeavingABandarTableGoesBackToTheLobbyWithNoException()
    {
        var server = Harness.StartServer();
        using var errors = new Harness.LoggedExceptions();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("leaver", "secret"));
            string row = "DyUIRoot/BandarDaDuRoomPage/mRoomItemParent/081/mPlayItemButton";
            Assert.True(OpenTile("8", row));
            Assert.True(Harness.Tap(row));
            // Building the table gets a longer 10 s wait than the other steps.
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game8") != null, 10f));
            Assert.Null(Harness.Find("DyUIRoot/BandarDaDuRoomPage"));
            // not seated: one Escape leaves the table
            errors.Clear();
            UnityEngine.Input.PressKey(UnityEngine.KeyCode.Escape);
            Assert.True(Harness.RunUntilState("CStateHome"));
            // Both must hold: the lobby page is back and the table root is gone.
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LobbyPage) != null && Harness.Find("DyUIRoot/Game8") == null, 5f));
            Assert.True(errors.Count == 0, string.Join("\n", errors));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void AFailedReconnectTryKeepsTheReconnectPageUpUntilTheSwitchToLogin()
    {
        var server = Harness.StartServer();
        int failures = 0;
        // Counts only OnConnected calls reporting false, that is failed connect tries; the event
        // is static, so finally removes the handler to keep it out of later tests.
        LMNetManager.doSocketHandler count = ok => { if (!ok) failures++; };
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("lost", "secret"));
            // Subscribing after the login means only the reconnect's tries reach the counter.
            LMNetManager.OnConnected += count;
            // The server stops before the session closes, so every reconnect try fails.
            server.Stop();
            server.Accounts["lost"].Session.Close();
            Assert.True(Harness.RunUntil(() => failures >= 1, 20f));
            // After at least one failed try the reconnect page is still up.
            Assert.NotNull(Harness.Find("DyUIRoot/NetTipsPage"));
            Assert.True(Harness.RunUntilState("CStateLogin", 20f));
            // The switch to the login state is what takes the reconnect page down.
            Assert.Null(Harness.Find("DyUIRoot/NetTipsPage"));
        }
        finally { LMNetManager.OnConnected -= count; server.Stop(); }
    }

    [Fact]
    public void RegisteringFromTheLoginPageMakesTheAccountAndLogsIn()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            // Waits for both the register button and a connected socket, since registering goes
            // over the link.
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LoginPage + "/mRegisterButton") != null && LMNetManager.GetSocketStatus() == lm_NetStatusDef.enConnectStatus_Connected));
            Assert.True(Harness.Tap(Harness.LoginPage + "/mRegisterButton"));
            string page = Harness.LoginPage + "/mRegisterPage";
            Harness.Type(page + "/mAccountInput", "erin");
            Harness.Type(page + "/mPasswordInput", "pw1234");
            Harness.Type(page + "/mConfirmInput", "pw1234");
            // This mRegisterButton is the one inside the register page, which sends the form.
            Assert.True(Harness.Tap(page + "/mRegisterButton"));
            Assert.True(Harness.RunUntilState("CStateHome"));
            Assert.Equal(server.Accounts["erin"].Id.ToString(), MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id);
            // the registered password logs in again
            Assert.True(Harness.LogOutFromTheLobby());
            Assert.True(Harness.LoginToLobby("erin", "pw1234"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void EscapeInTheLobbyAsksAndGoesBackToLogin()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("fred", "secret"));
            // with no room page open, one Escape asks to leave the lobby
            UnityEngine.Input.PressKey(UnityEngine.KeyCode.Escape);
            // Two engine ticks, not a timed wait, are enough for the message box to be there to
            // tap.
            UnityEngine.EngineLoop.Tick();
            UnityEngine.EngineLoop.Tick();
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntilState("CStateLogin"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LoginPage + "/mLoginButton") != null, 5f));
        }
        finally { server.Stop(); }
    }
}
