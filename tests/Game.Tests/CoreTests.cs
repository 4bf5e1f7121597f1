using System.Linq;
using Xunit;

// Part core: the start, the login through LoginManager and LMNetManager, the link, the room enter.
public class CoreTests
{
    [Fact]
    public void LoginThroughTheLoginPageStoresTheAccountAndOpensTheLobby()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("alice", "secret"));
            // the current-room query's reply takes its wait page down
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/waitTipsPage") == null, 5f));
            var me = RenteZo<LoginManager>.GetInstance().bxj();
            var account = server.Accounts["alice"];
            Assert.Equal("alice", me.name);
            Assert.Equal(account.Id.ToString(), me.id);
            Assert.Equal(account.Coins, me.coin);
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
            server.Accounts["bob"] = new GameServer.Account { Id = server.NextId(), Name = "bob", Password = "right" };
            Harness.StartProgram(server);
            Assert.True(Harness.Login("bob", "wrong"));
            Assert.True(Harness.RunUntil(() => Harness.Shows(GameServer.Server.WrongPassword)));
            Assert.Equal("CStateLogin", StateMachineManager.GetStateName());
            Assert.Null(RenteZo<LoginManager>.GetInstance().bxj());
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
            var first = account.Session;
            first.Close();
            // no message for 5 s starts the reconnect; the reconnect login binds a new session
            Assert.True(Harness.RunUntil(() => account.Session != null && account.Session != first
                && LMNetManager.GetSocketStatus() == lm_NetStatusDef.enConnectStatus_Connected && !LMNetManager.IsReconnecting, 20f));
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
            UILobbyForVerticalReal.GetInstance().UpdateSelBoardCastState("4");
            string row = "DyUIRoot/RoomPageVertical/mRoomItemParent/1/mRoomPageItemButton";
            Assert.True(Harness.RunUntil(() => Harness.Find(row) != null, 5f));
            Assert.True(Harness.Tap(row));
            Assert.True(Harness.RunUntilState("CStateGame"));
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game4") != null, 5f));
            Assert.Equal("4", server.RoomOf(server.Accounts["dave"]).GameId);
            Assert.Equal("4", RenteZo<LobbyManager>.GetInstance().bjy().gameid);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void RegisteringFromTheLoginPageMakesTheAccountAndLogsIn()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LoginPage + "/mRegisterButton") != null && LMNetManager.GetSocketStatus() == lm_NetStatusDef.enConnectStatus_Connected));
            Assert.True(Harness.Tap(Harness.LoginPage + "/mRegisterButton"));
            string page = Harness.LoginPage + "/mRegisterPage";
            Harness.Type(page + "/mAccountInput", "erin");
            Harness.Type(page + "/mPasswordInput", "pw1234");
            Harness.Type(page + "/mConfirmInput", "pw1234");
            Assert.True(Harness.Tap(page + "/mRegisterButton"));
            Assert.True(Harness.RunUntilState("CStateHome"));
            Assert.Equal("pw1234", server.Accounts["erin"].Password);
            Assert.Equal("erin", RenteZo<LoginManager>.GetInstance().bxj().name);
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
            UnityEngine.EngineLoop.Tick();
            UnityEngine.EngineLoop.Tick();
            Assert.True(Harness.Tap("DyUIRoot/MessageBoxPageVertical/mOkButton"));
            Assert.True(Harness.RunUntilState("CStateLogin"));
            Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LoginPage + "/mLoginButton") != null, 5f));
        }
        finally { server.Stop(); }
    }
}
