/// <summary>
/// What the name page asks of the login service: whether the player is at a game table.
/// </summary>
public sealed partial class LoginManager
{
    public bool IsInGaming()
    {
        return StateMachineManager.GetStateName() == "CStateGame";
    }
}
