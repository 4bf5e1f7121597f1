public partial class LoginManager
{
    /// <summary>True once a login reply has stored the account.</summary>
    public bool isLogin()
    {
        return mAccountBaseInfo != null;
    }
}
