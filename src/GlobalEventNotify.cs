using System.Collections.Generic;

/// <summary>
/// Handler of a GlobalEventNotify event: the event id and the object posted with it.
/// </summary>
public delegate void GlobalEventHandler(int id, object data);

/// <summary>
/// The int-keyed event bus the lobby, the pages and the games listen on. LobbyManager posts the
/// server's messages here as events (4 jackpot, 9 game message, 12 sit, 13 stand, 14 enter, 25 mail ...).
/// </summary>
public partial class GlobalEventNotify : MonoSingleton<GlobalEventNotify>
{
	/// <summary>
	/// The event ids, as ints so they pass to the bus with or without a cast. The other id names
	/// the callers use (EGlobalEvent, NOTIFY_EVENT, MessageId, eGEN, eEvents) are aliases of it.
	/// </summary>
	public static partial class GAME_EVENT_KEY
	{
		public const int UPDATE_ACCOUNT_HEAD = 3;
		public const int JACKPOT_PUSH = 4;
		public const int UPDATE_ACCOUNT_DATA = 5;
		public const int ROOM_MESSAGE = 6;
		public const int GME_QUICK_SEAT_INFO = 7;
		public const int GAME_MESSAGE = 9;
		public const int QUERY_GAMEHISTORY = 11;
		public const int ROOM_SITDOWN = 12;
		public const int ROOM_STANDUP = 13;
		public const int ROOM_ENTER = 14;
		public const int JACKPOT_WINLIST = 15;
		public const int LOADING_OVER = 18;
		public const int GLOBAL_LANGUAGE = 19;
		public const int Event_System_LocalizationLanguage = 19;
		public const int GE_KEY_BACK_OUERY_BANK = 20;
		public const int GE_KEY_BACK_INSERT_BANK_GARTARO = 21;
		public const int UNREAD_MAIL = 25;
		public const int LOBBY_WORD_GAME = 26;
		public const int ROOMSVR_OP_QUERY_ROOMLIST = 42;
		public const int APPMSG_UPDATE_ROOM_INFO = 43;
	}

	private Dictionary<int, List<GlobalEventHandler>> mListeners = new Dictionary<int, List<GlobalEventHandler>>();

	public void AddEventListener(int id, GlobalEventHandler handler)
	{
		List<GlobalEventHandler> list;
		if (!this.mListeners.TryGetValue(id, out list))
		{
			list = new List<GlobalEventHandler>();
			this.mListeners[id] = list;
		}
		list.Add(handler);
	}

	/// <summary>
	/// Removes the first listener of the id with the same method and target; callers that wrap the
	/// method in a new delegate still find the one they added.
	/// </summary>
	public void RemoveEventListener(int id, GlobalEventHandler handler)
	{
		List<GlobalEventHandler> list;
		if (handler == null || !this.mListeners.TryGetValue(id, out list))
		{
			return;
		}
		int index = list.FindIndex((GlobalEventHandler h) => h.Method == handler.Method && h.Target == handler.Target);
		if (index >= 0)
		{
			list.RemoveAt(index);
		}
	}

	/// <summary>
	/// Calls every listener of the id, in the order they were added, on a copy of the list so a
	/// listener may remove itself; a listener whose object is destroyed is passed over.
	/// </summary>
	public void PostEvent(int id, object data)
	{
		List<GlobalEventHandler> list;
		if (!this.mListeners.TryGetValue(id, out list))
		{
			return;
		}
		GlobalEventHandler[] handlers = list.ToArray();
		for (int i = 0; i < handlers.Length; i++)
		{
			if (handlers[i].Target is UnityEngine.Object target && target == null)
			{
				continue;
			}
			handlers[i](id, data);
		}
	}
}
