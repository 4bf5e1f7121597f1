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
}
