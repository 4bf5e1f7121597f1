using System;
using ClientProto;

/// <summary>
/// Event 12 (sit down) as the tables read it: the chair, and the body with the table's logicSeq,
/// the member who sat and whether they join the running round. A negative chair is a failed sit.
/// It is the sit reply itself (LobbyManager posts it), so readers of the raw reply read it too.
/// </summary>
[Serializable]
public class SitDownNotify : MNetMsg
{
	public int chairId;
	public SitDownBody body;

	public static SitDownNotify Read(MNetMsg msg)
	{
		SC_CMD_ROOM_SITDOWN_body reply = msg.Parse<SC_CMD_ROOM_SITDOWN>().body;
		SitDownNotify notify = new SitDownNotify { msgId = msg.msgId, msgData = msg.msgData, body = new SitDownBody() };
		notify.chairId = reply != null && reply.result && reply.member != null ? reply.member.chair : -1;
		if (reply != null)
		{
			notify.body.logicSeq = reply.logicSeq;
			notify.body.member = reply.member;
			notify.body.isPlaying = reply.isPlaying;
		}
		return notify;
	}
}

[Serializable]
public class SitDownBody
{
	public int logicSeq;
	public RoomMember member;
	public bool isPlaying;
}

/// <summary>
/// Event 13 (stand up) as the tables read it: the chair, and the body with the table's logicSeq,
/// the reason (a text id as a number, or empty) and the chair of the player it concerns.
/// It is the stand-up reply itself (LobbyManager posts it), as SitDownNotify.
/// </summary>
[Serializable]
public class StandUpNotify : MNetMsg
{
	public int chairId;
	public StandUpBody body;

	public static StandUpNotify Read(MNetMsg msg)
	{
		SC_CMD_ROOM_SITDOWN_body reply = msg.Parse<SC_CMD_ROOM_SITDOWN>().body;
		StandUpNotify notify = new StandUpNotify { msgId = msg.msgId, msgData = msg.msgData, body = new StandUpBody() };
		notify.chairId = reply == null ? -1 : reply.chair;
		if (reply != null)
		{
			notify.body.logicSeq = reply.logicSeq;
			notify.body.reason = reply.reason;
			notify.body.chair = reply.chair;
		}
		return notify;
	}
}

[Serializable]
public class StandUpBody
{
	public int logicSeq;
	public string reason;
	public int chair;
}
