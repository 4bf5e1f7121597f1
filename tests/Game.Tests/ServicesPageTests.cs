using UnityEngine;
using Xunit;

// The page manager's test, apart from the others: mn joins the build with the net layer, which
// waits for every game root.
public partial class ServicesTests
{
    [Fact]
    public void PageOpensFromItsViewAndCloses()
    {
        if (GameObject.Find("DyUIRoot") == null) new GameObject("DyUIRoot");
        if (GameObject.Find("Camera") == null) new GameObject("Camera").AddComponent<Camera>();
        GameObject page = mn.bax(mn.sn, false);
        Assert.NotNull(page);
        Assert.NotNull(page.GetComponent<UIWaitTipsPage>());
        Assert.Equal("waitTipsPage", mn.bau());
        Assert.Same(page, mn.bav());
        Assert.Equal("DyUIRoot", page.transform.parent.name);
        mn.bas(mn.sn);
        Assert.NotSame(page, mn.bav());
        Assert.Null(mn.bax("Prefabs/UI/NoSuchPage", false));
    }
}
