/// <summary>
/// Logo 状态: 进入资源检查
/// </summary>
public class CStateLogo : CStateBase
{
	public override void OnStateEnter()
	{
		StateMachineManager.ChangeState("CStateDownload");
	}
}
