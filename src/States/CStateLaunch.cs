/// <summary>
/// 启动状态: 直接进入 Logo
/// </summary>
public class CStateLaunch : CStateBase
{
	public override void OnStateEnter()
	{
		StateMachineManager.ChangeState("CStateLogo");
	}
}
