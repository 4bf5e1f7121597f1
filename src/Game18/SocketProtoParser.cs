using System;
using TelriVexProto;

namespace Game18
{
	/// <summary>
	/// A TelriVex message sent through the lobby's global game message (cmd 302) as the record page
	/// reads it on event 9: nc is the sub-message (19: a round's detail) and pl its payload.
	/// </summary>
	[Serializable]
	public class SocketProtoParser
	{
		public int nc;
		public SocketProtoParser_pl pl;
	}

	[Serializable]
	public class SocketProtoParser_pl
	{
		public SocketProtoParser_body body;
	}

	/// <summary>The detail of one round: its room, periode and record.</summary>
	[Serializable]
	public class SocketProtoParser_body
	{
		public int roomId;
		public long periode;
		public GameRecord recode;
	}
}
