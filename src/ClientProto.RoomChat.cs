using System;

namespace ClientProto
{
	// The table chat (CMD_CHAT): a line of text (type 1) or an emoji name (type 3), sent to the
	// entered room and echoed to its members with the sender's chair.
	[Serializable] public partial class ChatContent { public int type; public string tent; }
	[Serializable] public partial class CS_CMD_CHAT { public int cmd; public CS_CMD_CHAT_body body; }
	[Serializable] public partial class CS_CMD_CHAT_body { public string gameid; public ChatContent content; }
	[Serializable] public partial class SC_CMD_CHAT { public int cmd; public SC_CMD_CHAT_body body; }
	[Serializable] public partial class SC_CMD_CHAT_body { public string gameid; public int playerId; public string name; public ChatContent content; }

	// A room's news to its members (CMD_ROOM_INFO_UPDATE): the room as it stands now and a message for
	// them (the table was left to one player: the "new table?" banner asks it).
	[Serializable] public partial class SC_CMD_ROOM_INFO_UPDATE
	{
		public int cmd; public SC_CMD_ROOM_INFO_UPDATE_body body;

		/// <summary>The message for the members of a game's room that the room event (6) carries, or null.</summary>
		public static string MessageFor(object eventData, string gameId)
		{
			MNetMsg msg = eventData as MNetMsg;
			SC_CMD_ROOM_INFO_UPDATE update = msg == null ? null : msg.Parse<SC_CMD_ROOM_INFO_UPDATE>();
			return update != null && update.body != null && update.body.gameid == gameId && !string.IsNullOrEmpty(update.body.msg) ? update.body.msg : null;
		}
	}
	[Serializable] public partial class SC_CMD_ROOM_INFO_UPDATE_body { public string gameid; public FixRoomInfo roomInfo; public string msg; }
}
