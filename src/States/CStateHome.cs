using UnityEngine;

/// <summary>
/// 大厅状态: 打开大厅 (直式 UILobbyForVerticalReal, 横式 UILobby)
/// </summary>
public class CStateHome : ml
{
	public const string LobbyPage = "Prefabs/UI/LobbyPage";
	public const string LobbyPageVertical = "Prefabs/Special/LobbyPageVertical";

	string mOpenPage;

	public override void OnStateEnter()
	{
		mOpenPage = LoginManager.IsVerticalMode ? LobbyPageVertical : LobbyPage;
		mn.bax(mOpenPage, false);
	}

	public override void OnStateExit()
	{
		mn.bas(mOpenPage);
	}
}
