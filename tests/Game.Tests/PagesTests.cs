using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Part pages: the lobby pages opened the way the lobby opens them, through the server stand-in.
public class PagesTests
{
    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    [Fact]
    public void MailPageListsTheInboxAndRefusesAnEmptyTitle()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("mia", "secret"));
            Field<Button>(UILobby.GetInstance(), "mMailButton").onClick.Invoke();
            UIMailPage page = Object.FindObjectOfType<UIMailPage>();
            Assert.NotNull(page);
            GameObject root = Field<GameObject>(page, "mRootObject");
            // the server stand-in greets each new account with one inbox mail
            Assert.True(Harness.RunUntil(() => root.transform.childCount == 1));

            Field<Button>(page, "mSendButton").onClick.Invoke();
            UISendMailPage send = Object.FindObjectOfType<UISendMailPage>();
            Assert.NotNull(send);
            Field<Button>(send, "mSendButton").onClick.Invoke();
            Harness.RunUntil(() => false, 0.5f);
            Assert.NotNull(Object.FindObjectOfType<UISendMailPage>());
        }
        finally { server.Stop(); }
    }
}
