/// <summary>
/// The start's and the lobby's questions to LoginManager that it had no member for.
/// </summary>
public sealed partial class LoginManager
{
    /// <summary>
    /// True when the client takes no hot update: its resources all ship in the package, so the
    /// download page goes straight to its update check.
    /// </summary>
    public bool IsNotHotInstall()
    {
        return true;
    }

    /// <summary>
    /// Logins here always name an account (RequestLogin); there is no guest login.
    /// </summary>
    public bool IfGuestAccount()
    {
        return false;
    }

    /// <summary>The cashier button's switch (IsCashierShown).</summary>
    public bool IsCashierButtonOpen()
    {
        return IsCashierShown();
    }

    /// <summary>The new skins' style (IsInNewSkinGroup).</summary>
    public bool IsChangeStyle()
    {
        return IsInNewSkinGroup();
    }

    /// <summary>Any of the reskinned builds (IsAnyHuanpi).</summary>
    public static bool IsAllInOneSkin()
    {
        return GetInstance().IsAnyHuanpi();
    }
}
