// The event the slot hub listens to: the slot game list arrived (LazyLoadHotUpdateFinishedEventParam).
public partial class GlobalEventNotify
{
	public static partial class GAME_EVENT_KEY
	{
		public const int LazyLoadHotUpdateFinished = 60;
	}
}

// The Nostrum Gems room page's events: its room list (SubQueryRoomListResult), the lobby's word
// for a game (the lobby posts it as LOBBY_WORD_GAME) and the refresh of the room-type corner.
public partial class GlobalEventNotify
{
	public static partial class GAME_EVENT_KEY
	{
		public const int NT_SC_SUBS_QUERY_ROOMLIST = 61;
		public const int CG_COMMAND_LOBBY_WORD_GAME = LOBBY_WORD_GAME;
		public const int NT_UI_GAMERTYPE_UPDATE_CORNER = 62;
	}
}
