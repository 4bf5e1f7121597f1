/// <summary>
/// The store page's connection check when the app comes back to the front.
/// </summary>
public static partial class LMNetManager
{
	/// <summary>
	/// Starts a reconnect when the socket is down and no reconnect is running yet.
	/// </summary>
	public static void DoDetectHttpAuto()
	{
		if (!IsReconnecting && GetSocketStatus() != lm_NetStatusDef.enConnectStatus_Connected)
		{
			StartReconnect(true);
		}
	}
}
