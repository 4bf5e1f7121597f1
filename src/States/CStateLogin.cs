/*
 * On entry, opens the login page and starts a WebSocket connection unless one is already
 * connected; on exit, closes the page and leaves the connection open.
 */
using UnityEngine;

/// <summary>
/// 登录状态: 打开登录页并连接配置里的服务器
/// </summary>
public class CStateLogin : CStateBase
{
	public const string LoginPage = "Prefabs/UI/LoginPage";

	public override void OnStateEnter()
	{
		UIManager.OpenPage(LoginPage, false);
		if (LMNetManager.GetSocketStatus() != lm_NetStatusDef.enConnectStatus_Connected)
		{
			LMNetManager.ConnectWebSocket();
		}
	}

	public override void OnStateExit()
	{
		UIManager.ClosePage(LoginPage);
	}
}
