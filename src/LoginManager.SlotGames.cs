// The slot hub's filter: the game ids the server opened for this login (its game list).
public sealed partial class LoginManager
{
	public string[] GetLoginServerOpenIcons()
	{
		if (this.mGameListBody == null || this.mGameListBody.gamelist == null)
		{
			return new string[0];
		}
		string[] ids = new string[this.mGameListBody.gamelist.Length];
		for (int i = 0; i < ids.Length; i++)
		{
			ids[i] = this.mGameListBody.gamelist[i].gameid;
		}
		return ids;
	}
}

// The Nostrum Gems room page shows its cashier button in the optimized layout or in the SelteNor
// app; both are settings of this client.
public sealed partial class LoginManager
{
	public static bool UseOptimize = true;

	public static bool SelteNorApp = false;

	public bool isUseOptimize()
	{
		return UseOptimize;
	}

	public bool isSelteNorApp()
	{
		return SelteNorApp;
	}
}
