using System;

namespace ClientProto
{
	// The Bandar tables' part of the room-enter reply: whether the round's countdown runs and its seconds.
	public partial class SC_CMD_ROOM_ENTER_body { public bool isCountDownStart; public int countDownTime; }

	// The point table's part of a member: whether the seated player is ready for the next round.
	public partial class RoomMember { public bool bReady; }
}
