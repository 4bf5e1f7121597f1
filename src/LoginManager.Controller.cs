/// <summary>
/// The card tables' part of the login service: whether the player controls an account (a logged-in
/// account may chat at the table; without one only the game-move log shows).
/// </summary>
public sealed partial class LoginManager
{
    public bool IsController()
    {
        ClientProto.AccountBaseInfo info = this.GetAccountBaseInfo();
        return info != null && !string.IsNullOrEmpty(info.id);
    }
}
