using ClientProto;

/// <summary>
/// The Bandar tables' and the point game's part of the lobby service: the lobby's back-to-lobby
/// reply (cmd 32), which these tables get instead of a leave message of their own game.
/// </summary>
public partial class LobbyManager
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterBackLobby()
	{
		LMNetManager.AddEventListener(enMSGID.CMD_ROOM_BACKLOBBY, (MNetMsg msg) => MonoSingleton<LobbyManager>.GetInstance().OnBackLobby(msg.Parse<SC_CMD_ROOM_BACKLOBBY>().body));
	}

	/// <summary>The reply closes the leave's wait page, whatever the state (a game's own leave reply may have left it already); a granted leave still in the game takes the coins back and the table gives way to the lobby, as the games' own leave replies do.</summary>
	private void OnBackLobby(SC_CMD_ROOM_BACKLOBBY_body body)
	{
		UIManager.ClosePage(UIManager.WaitTipsPage);
		if (body != null && body.result && StateMachineManager.GetStateName() == "CStateGame")
		{
			MonoSingleton<LoginManager>.GetInstance().SetAccountCoin(body.coin);
			StateMachineManager.ChangeState("CStateHome", false);
			this.SetBackReason(string.Empty);
		}
	}
}
