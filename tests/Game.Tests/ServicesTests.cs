using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The shared services: the event bus, the page manager and the text tables.
public partial class ServicesTests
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
        var bus = MonoSingleton<GlobalEventNotify>.GetInstance();
        bus.AddEventListener(9001, listener.OnEvent);
        bus.PostEvent(9001, "first");
        bus.PostEvent(9002, "other id");
        // A new delegate over the same method removes the listener, as the callers write it.
        bus.RemoveEventListener(9001, new GlobalEventHandler(listener.OnEvent));
        bus.PostEvent(9001, "after removal");
        Assert.Equal(new object[] { "first" }, listener.Received);
    }

    [Fact]
    public void TextComesFromTheLoadedLanguageTable()
    {
        PlayerPrefs.SetString(PlayerPrefsSaveLisit.LocalizationLanguage, "EN");
        var loc = MonoSingleton<LocManager>.GetInstance();
        loc.Init();
        Assert.Equal("KEY_NOTICE_TITLE", loc.GetText(LanguageId.KEY_NOTICE_TITLE));
        Assert.Null(loc.GetText(LanguageId.NONE));
        Assert.Equal(new[] { "EN", "TH", "IN" }, loc.GetLocalizationItems().ConvertAll(i => i.mLanguage));
    }
}
