/// <summary>
/// What the table games keep on the game manager: the game server id they leave, the screen
/// orientation (LoginManager.IsVerticalMode) and whether the player turned it.
/// </summary>
public partial class GameManager
{
	public bool ChangedByUser;

	private string mLastGameServerId = string.Empty;

	public void SetLastGameServerId(string gameId)
	{
		this.mLastGameServerId = gameId;
	}

	public bool IsVertical()
	{
		return LoginManager.IsVerticalMode;
	}

	public bool IsHorizontal()
	{
		return !LoginManager.IsVerticalMode;
	}

	public void SetHorizontal(bool horizontal)
	{
		LoginManager.IsVerticalMode = !horizontal;
	}
}
