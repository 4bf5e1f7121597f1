using System;

namespace ClientProto
{
	// The Bandar tables' part of the room-enter reply: whether the round's countdown runs and its seconds.
	public partial class SC_CMD_ROOM_ENTER_body { public bool isCountDownStart; public int countDownTime; }

	// The tables' part of a sit or stand-up reply: the table's logicSeq, whether the seated player joins the
	// running round, and the chair that was left with the reason (a text id, or empty).
	public partial class SC_CMD_ROOM_SITDOWN_body { public int logicSeq; public bool isPlaying; public int chair; public string reason; }

	// The point table's part of a member: whether the seated player is ready for the next round.
	public partial class RoomMember { public bool bReady; }
}
