/// <summary>
/// 状态基类: StateMachineManager 在注册、进入、退出、暂停、恢复、每帧和注销时调用
/// </summary>
public class CStateBase
{
	/// <summary>
	/// Every hook is empty, so a state overrides only the calls it needs.
	/// </summary>
	public virtual void OnStateCreate() { }
	public virtual void OnStateEnter() { }
	public virtual void OnStateExit() { }
	public virtual void OnStatePause() { }
	public virtual void OnStateUnPause() { }
	public virtual void OnStateFrame() { }
	public virtual void OnStateDestroy() { }
}
