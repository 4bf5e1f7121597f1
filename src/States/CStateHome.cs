using UnityEngine;

/// <summary>
/// 大厅状态: 打开大厅 (直式 UILobbyForVerticalReal, 横式 UILobby)
/// </summary>
public class CStateHome : CStateBase
{
	public const string LobbyPage = "Prefabs/UI/LobbyPage";
	public const string LobbyPageVertical = "Prefabs/Special/LobbyPageVertical";

	string mOpenPage;

	public override void OnStateEnter()
	{
		mOpenPage = LoginManager.IsVerticalMode ? LobbyPageVertical : LobbyPage;
		UIManager.OpenPage(mOpenPage, false);
	}

	public override void OnStateExit()
	{
		// the pages the lobby opened close with it (the lottery shell holds the lottery's game and stays)
		if (UILobbyForVerticalReal.SafeGetInstance() != null)
			UILobbyForVerticalReal.SafeGetInstance().CloseRoomPagesForGame();
		if (UILobby.SafeGetInstance() != null)
			UILobby.SafeGetInstance().CloseAllShownPages();
		UIManager.ClosePage(UIManager.QuickSeatPage);
		LobbyManager.destroyPage(LobbyManager.UISettingPageKey);
		LobbyManager.destroyPage(LobbyManager.UIInputNameKey);
		UIManager.ClosePage(mOpenPage);
	}
}
