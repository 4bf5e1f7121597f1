/// <summary>
/// What the lottery's live stream asks of the game-8 root when the stream goes off.
/// </summary>
public partial class UIGame8Root
{
    /// <summary>
    /// A live stream off with the connection lost starts the reconnect.
    /// </summary>
    public void FuncCheckIsCanConnect()
    {
        if (LMNetManager.GetSocketStatus() != lm_NetStatusDef.enConnectStatus_Connected)
        {
            LMNetManager.StartReconnect(true);
        }
    }
}
