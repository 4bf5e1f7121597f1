using Xunit;

// The card services: the rule of a four-tile hand, the suit and rank of a card code, and the two-card squeeze page.
public class CardServicesTests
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
}
