namespace ClientProto
{
	// The Seven Poker history page asks for one room's hands.
	public partial class CS_CMD_QUERY_GAMEHISTORY_POKER7 { public int roomid; }
}
