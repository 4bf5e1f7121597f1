using UnityEngine;
using Xunit;

// The services that join the build with the net layer (it waits for every game root): the page
// manager, and LobbyManager's round trip through the server stand-in.
public partial class ServicesTests
{
    [Fact]
    public void PageOpensFromItsViewAndCloses()
    {
        // These are created only when absent, so the root the page must hang under, and a camera,
        // exist whichever test runs first.
        if (GameObject.Find("DyUIRoot") == null) new GameObject("DyUIRoot");
        if (GameObject.Find("Camera") == null) new GameObject("Camera").AddComponent<Camera>();
        // wait tips that earlier tests left open would be the first one closed
        for (int i = 0; i < 10; i++) UIManager.ClosePage(UIManager.WaitTipsPage);
        GameObject page = UIManager.OpenPage(UIManager.WaitTipsPage, false);
        Assert.NotNull(page);
        Assert.NotNull(page.GetComponent<UIWaitTipsPage>());
        Assert.Equal("waitTipsPage", UIManager.GetTopPageName());
        Assert.Same(page, UIManager.GetTopPage());
        Assert.Equal("DyUIRoot", page.transform.parent.name);
        UIManager.ClosePage(UIManager.WaitTipsPage);
        // NotSame holds whether another page or none is now on top.
        Assert.NotSame(page, UIManager.GetTopPage());
        Assert.Null(UIManager.OpenPage("Prefabs/UI/NoSuchPage", false));
    }

    [Fact]
    public void LobbyRequestComesBackAsItsEvent()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.Login("erin", "secret") && Harness.RunUntilState("CStateHome"));
            var received = new System.Collections.Generic.List<object>();
            // The delegate is kept in a variable so the finally block removes this same listener.
            GlobalEventHandler onAccount = (id, data) => received.Add(data);
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.UPDATE_ACCOUNT_HEAD, onAccount);
            try
            {
                MonoSingleton<LobbyManager>.GetInstance().RequestRename("Erin the Bold");
                Assert.True(Harness.RunUntil(() => received.Count == 1, 5f));
                Assert.Equal("Erin the Bold", ((ClientProto.AccountBaseInfo)received[0]).name);
                Assert.True(Harness.RunUntil(() => Harness.Find(Harness.LobbyPage + "/PlayerInfo/mNameText")?.GetComponent<UnityEngine.UI.Text>().text == "Erin the Bold", 5f));
                // an empty name is refused: no event, the name stays
                MonoSingleton<LobbyManager>.GetInstance().RequestRename(" ");
                // The result is ignored; the run only gives a reply a second to arrive, and Single
                // then shows none did.
                Harness.RunUntil(() => received.Count > 1, 1f);
                Assert.Single(received);
                Assert.Equal("Erin the Bold", MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name);
            }
            finally { MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.UPDATE_ACCOUNT_HEAD, onAccount); }
        }
        finally { server.Stop(); }
    }
}
