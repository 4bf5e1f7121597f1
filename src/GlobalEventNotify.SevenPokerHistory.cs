public partial class GlobalEventNotify
{
	public static partial class GAME_EVENT_KEY
	{
		// The Seven Poker history reply (CMD_QUERY_GAMEHISTORY_POKER7), posted as SC_CMD_QUERY_GAMEHISTORY.
		public const int RECV_GAMEHISTORY_POKER7 = 48;
	}
}
