/// <summary>
/// The point game's part of the login service: whether the player is in the lobby (hall) rather
/// than at a table, which the point table's chat page reads.
/// </summary>
public partial class LoginManager
{
	public bool isInHall
	{
		get { return StateMachineManager.GetStateName() == "CStateHome"; }
	}
}
