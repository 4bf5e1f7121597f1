using System;
using ClientProto;

/// <summary>
/// Event 12 (sit down) as the tables read it: the chair, and the body with the table's logicSeq,
/// the member who sat and whether they join the running round. A negative chair is a failed sit.
/// </summary>
[Serializable]
public class SitDownNotify
{
	public int chairId;
	public SitDownBody body;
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
/// </summary>
[Serializable]
public class StandUpNotify
{
	public int chairId;
	public StandUpBody body;
}

[Serializable]
public class StandUpBody
{
	public int logicSeq;
	public string reason;
	public int chair;
}
