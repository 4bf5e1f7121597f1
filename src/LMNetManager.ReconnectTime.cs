// The slot games' reconnect timing: the next reconnect attempt waits until the time given
// (Time.realtimeSinceStartup), as StartReconnect's own wait does.
public static partial class LMNetManager
{
	public static void SetReconnectTime(float time)
	{
		reConnectTime = time;
	}
}
