using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The shared services: the event bus, the page manager and the text tables.
public class ServicesTests
{
    class Listener
    {
        public readonly List<object> Received = new List<object>();
        public void OnEvent(int id, object data) { Received.Add(data); }
    }

    [Fact]
    public void EventBusDeliversToListenerUntilRemoved()
    {
        var listener = new Listener();
        var bus = RenteZo<GlobalEventNotify>.GetInstance();
        bus.AddEventListener(9001, listener.OnEvent);
        bus.PostEvent(9001, "first");
        bus.PostEvent(9002, "other id");
        // A new delegate over the same method removes the listener, as the callers write it.
        bus.RemoveEventListener(9001, new GlobalEventHandler(listener.OnEvent));
        bus.PostEvent(9001, "after removal");
        Assert.Equal(new object[] { "first" }, listener.Received);
    }

    [Fact]
    public void PageOpensFromItsViewAndCloses()
    {
        if (GameObject.Find("DyUIRoot") == null) new GameObject("DyUIRoot");
        if (GameObject.Find("Camera") == null) new GameObject("Camera").AddComponent<Camera>();
        GameObject page = mn.bax(mn.sn, false);
        Assert.NotNull(page);
        Assert.NotNull(page.GetComponent<UIWaitTipsPage>());
        Assert.Equal("waitTipsPage", mn.bau());
        Assert.Equal("DyUIRoot", page.transform.parent.name);
        mn.bas(mn.sn);
        Assert.False(mn.bat("waitTipsPage"));
        Assert.Null(mn.bax("Prefabs/UI/NoSuchPage", false));
    }

    [Fact]
    public void TextComesFromTheLoadedLanguageTable()
    {
        PlayerPrefs.SetString(PlayerPrefsSaveLisit.LocalizationLanguage, "EN");
        var loc = RenteZo<LocManager>.GetInstance();
        loc.Init();
        Assert.Equal("KEY_NOTICE_TITLE", loc.GetText(LanguageId.KEY_NOTICE_TITLE));
        Assert.Null(loc.GetText(LanguageId.NONE));
        Assert.Equal(new[] { "EN", "TH", "IN" }, loc.GetLocalizationItems().ConvertAll(i => i.mLanguage));
    }
}
