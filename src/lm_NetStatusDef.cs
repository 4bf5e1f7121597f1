/// <summary>
/// 网络连接状态 (EConnStatus points here)
/// </summary>
public enum lm_NetStatusDef
{
	enConnectStatus_DisConnected,
	enConnectStatus_Connecting,
	enConnectStatus_Connected,
}
