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
    /// Logins here always name an account (bxo); there is no guest login.
    /// </summary>
    public bool IfGuestAccount()
    {
        return false;
    }

    /// <summary>The cashier button's switch (bww).</summary>
    public bool IsCashierButtonOpen()
    {
        return bww();
    }

    /// <summary>The new skins' style (bwu).</summary>
    public bool IsChangeStyle()
    {
        return bwu();
    }

    /// <summary>Any of the reskinned builds (bwj).</summary>
    public static bool IsAllInOneSkin()
    {
        return GetInstance().bwj();
    }
}
