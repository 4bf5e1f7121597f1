using System;
using BirdsPartyProto;

namespace Game21
{
	/// <summary>
	/// The answer to a Birds Party round-detail request (gid 17): the round's record, its periode and
	/// room, as UIGame21RecordPage reads it on event 9.
	/// </summary>
	[Serializable]
	public class Game21AckMsg
	{
		public int gid;
		public Game21AckMsg_message message;
	}

	[Serializable]
	public class Game21AckMsg_message
	{
		public Game21AckMsg_body body;
	}

	[Serializable]
	public class Game21AckMsg_body
	{
		public long periode;
		public GameRecord recode;
		public int roomId;
	}
}
