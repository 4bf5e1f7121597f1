using Xunit;

// Part cardsB: the Bandar tables (games 8-11), the point game and the card services.
public class CardsBTests
{
    [Fact]
    public void CardTypeRuleJudgesFourTilesInPriorityOrder()
    {
        // Every tile's pips add up to 6.
        Assert.Equal(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD, CardTypeJudgeLogic.GetCardType(new[] { 15, 24, 42, 51 }));
        // Both rules hold; six god is checked first.
        Assert.Equal(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD, CardTypeJudgeLogic.GetCardType(new[] { 33, 33, 33, 33 }));
        Assert.Equal(LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES, CardTypeJudgeLogic.GetCardType(new[] { 11, 22, 44, 55 }));
        Assert.Equal(LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES, CardTypeJudgeLogic.GetCardType(new[] { 66, 56, 55, 46 }));
        Assert.Equal(LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES, CardTypeJudgeLogic.GetCardType(new[] { 10, 20, 30, 1 }));
        Assert.Equal(LanguageId.KEY_NONE, CardTypeJudgeLogic.GetCardType(new[] { 12, 34, 25, 61 }));
        // Only four-tile hands get a name.
        Assert.Equal(string.Empty, CardTypeJudgeLogic.GetCardTypeName(new[] { 15, 24, 42 }));
    }

    [Fact]
    public void PokerCardUtilLoadsTheSuitAndRankOfACode()
    {
        Assert.Equal("13_blossom", PokerCardUtil.LoadCardTexture(45).name);
        Assert.Equal("1_red", PokerCardUtil.LoadCardTexture(17).name);
        Assert.Null(PokerCardUtil.LoadCardTexture(14));
    }

    [Fact]
    public void PokerHelperLoadsTheSuitAndRankOfAnId()
    {
        Assert.Equal("13_black", PokerHelper.GetPokerSpriteById(61).name);
        Assert.Equal("3_blossom", PokerHelper.GetPokerSpriteById(35).name);
        Assert.Null(PokerHelper.GetPokerSpriteById(30));
    }

    [Fact]
    public void CheckCardPageShowsTheTwoCardsAndClosesAtItsTimeout()
    {
        UnityEngine.EngineLoop.ClearScene(true);
        new UnityEngine.GameObject("DyUIRoot").AddComponent<UnityEngine.Canvas>();
        new UnityEngine.GameObject("Camera").AddComponent<UnityEngine.Camera>();
        var page = UIManager.OpenPage(UIPageManager.CheckCardPage).GetComponent<UICheckCardPage>();
        page.Init(new[] { 45, 17 }, 300);
        var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
        Assert.Equal("13_blossom", ((UnityEngine.Material)typeof(UICheckCardPage).GetField("mCard1", flags).GetValue(page)).mainTexture.name);
        Assert.Equal("1_red", ((UnityEngine.Material)typeof(UICheckCardPage).GetField("mCard2", flags).GetValue(page)).mainTexture.name);
        Assert.True(UIManager.IsPageOpen("CheckCardPage"));
        // past the timeout the page gives way to the one before it
        Assert.True(UnityEngine.EngineLoop.RunUntil(() => !UIManager.IsPageOpen("CheckCardPage"), 3f));
    }

    [Fact]
    public void BigTwoFullHouseOfAcesAndKingsIsAShapeTheGroupButtonTakes()
    {
        UnityEngine.EngineLoop.ClearScene(true);
        new UnityEngine.GameObject("DyUIRoot").AddComponent<UnityEngine.Canvas>();
        new UnityEngine.GameObject("Camera").AddComponent<UnityEngine.Camera>();
        // the table's root, as the game state makes it on entering a Big Two room
        var table = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>(CStateGame.GameRootPath + "14"));
        table.name = "Game14";
        table.transform.SetParent(UnityEngine.GameObject.Find("DyUIRoot").transform, false);
        // the deal: three aces, two kings and eight small cards (server codes: rank plus 0, 16, 32 or 48 by suit)
        int[] dealt = { 1, 17, 33, 13, 29, 3, 20, 37, 54, 7, 24, 41, 59 };
        RenteZo<GlobalEventNotify>.GetInstance().PostEvent(9, new GameEvent { gameid = "14", subcmd = Big2Proto.SubCmd.SEND_HAND_CARD, json = UnityEngine.JsonUtility.ToJson(new Big2Proto.SC_SUBS_SEND_HAND_CARD { cardList = dealt }) });
        var manager = UIGame14Root.GetInstance().cardManager;
        var hand = (System.Collections.Generic.List<int>)typeof(CardDataManager).GetField("originalCard", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(manager);
        // the aces and kings raised: a full house, which the group button takes into a group
        for (int i = 0; i < hand.Count; i++)
            if (hand[i] % 100 == 1 || hand[i] % 100 == 13) Harness.Tap("DyUIRoot/Game14/cardManager/CardNormal/" + (i + 1));
        Assert.Equal(Big2HandType.fullHouse, manager.handCType);
        Assert.True(Harness.Tap("DyUIRoot/Game14/cardManager/groupBtn"));
        Assert.Equal(8, manager.HandCardCount);
    }

    [Fact]
    public void AShioRowTurnedBackToNoSignIsRefusedNotSentWithTheSignPickedBefore()
    {
        var server = Harness.StartServer();
        try
        {
            Harness.StartProgram(server);
            Assert.True(Harness.LoginToLobby("shioback", "secret"));
            // the lottery's tile (a tap centres it, the next opens it), then SHIO in the drop-down of the orientation shown
            for (int tap = 0; tap < 6 && UIGame40Root.GetInstance() == null; tap++)
            {
                UnityEngine.EngineLoop.Run(0.6f);
                Harness.Tap(Harness.LobbyPage + "/GameList/40");
                Harness.RunUntil(() => UIGame40Root.GetInstance() != null, 1.5f);
            }
            string s = UnityEngine.PlayerPrefs.GetInt("Screen") == 1 ? "" : "S";
            Assert.True(Harness.RunUntil(() => Harness.Find("DyUIRoot/Game40/dropDown" + s) != null, 10f));
            Assert.True(Harness.Tap("DyUIRoot/Game40/dropDown" + s));
            Assert.True(Harness.Tap("DyUIRoot/Game40/dropDown" + s + "/Dropdown List/Item 6"));
            var pages = (System.Collections.Generic.List<UnityEngine.GameObject>)typeof(UIGame40Root).GetField("allGame", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(UIGame40Root.GetInstance());
            Assert.True(Harness.RunUntil(() => pages[6].activeInHierarchy, 5f));
            var row = pages[6].transform.Find("rowItem/0");
            void Tap(UnityEngine.Transform t) { UnityEngine.EventSystems.EventSystem.Tap(t.gameObject); Harness.RunUntil(() => false, 0.1f); }
            // a sign and a stake of 4, then the drop-down back to its empty choice
            Tap(row.Find("type"));
            Tap(row.Find("type/Dropdown List/Item 3"));
            Tap(row.Find("ButtonBet"));
            Tap(Harness.Find("DyUIRoot/Game40/keysObj" + s + "/numItems/4").transform);
            Tap(row.Find("type"));
            Tap(row.Find("type/Dropdown List/Item 0"));
            // confirm: the row has no sign, so nothing is offered to send
            Tap(Harness.Find("DyUIRoot/Game40/keysObj" + s + "/confirm").transform);
            Assert.True(Harness.RunUntil(() => Harness.Shows("Line 1 has the wrong type"), 2f));
            Assert.Null(Harness.Find("DyUIRoot/MessageBoxPageVertical"));
        }
        finally { server.Stop(); }
    }
}
