using UnityEngine;

/// <summary>
/// 资源检查状态: 打开 UIDownload 页, 它检查完资源后切到登录
/// </summary>
public class CStateDownload : CStateBase
{
	public const string DownloadPage = "Prefabs/UI/DownloadPage";

	public override void OnStateEnter()
	{
		UIManager.OpenPage(DownloadPage, false);
	}

	public override void OnStateExit()
	{
		UIManager.ClosePage(DownloadPage);
	}
}
