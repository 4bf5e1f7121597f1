using BirdsPartyProto;
using Game20;

namespace Game21
{
	/// <summary>
	/// A Birds Party game message as UIGame21Root reads it on event 9: the sub-command and the one
	/// payload of that sub-command (the others stay null).
	/// </summary>
	public class Combo_EnterRoom_BroadCastProcessData
	{
		public int m_subCommand;
		public SC_SUBS_GAME_START Ding;
		public SC_SUBS_GAME_SMALLGAME_START BowedEnd;
		public SC_SUBS_LEAVE Goodbye;
		public SC_SUBS_BROAD_CHANGE_BET BetBroad;
		public SC_SUBS_REFRESH_BALANCE Gward;

		/// <summary>
		/// Registers the reader of game 21's messages: a round detail of the history (a body with a
		/// gid) becomes a Game21AckMsg, a room list an EventParam1, every other sub-command this class.
		/// </summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterGame21Reader()
		{
			LobbyManager.GameMessageReaders["21"] = Read;
		}

		internal static object Read(int subCmd, string json)
		{
			if (json != null && json.Contains("\"gid\""))
			{
				return UnityEngine.JsonUtility.FromJson<Game21AckMsg>(json);
			}
			if (subCmd == (int)SUBS_COMMAND.SUBS_QUERY_ROOMLIST)
			{
				EventParam1 param = new EventParam1();
				param.msg = UnityEngine.JsonUtility.FromJson<SC_SUBS_QUERY_ROOMLIST>(json);
				return param;
			}
			Combo_EnterRoom_BroadCastProcessData combo = new Combo_EnterRoom_BroadCastProcessData();
			combo.m_subCommand = subCmd;
			switch ((SUBS_COMMAND)subCmd)
			{
				case SUBS_COMMAND.SUBS_GAME_START:
					combo.Ding = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_START>(json);
					break;
				case SUBS_COMMAND.SUBS_GAME_SMALLGAME_START:
					combo.BowedEnd = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(json);
					break;
				case SUBS_COMMAND.SUBS_LEAVE:
					combo.Goodbye = UnityEngine.JsonUtility.FromJson<SC_SUBS_LEAVE>(json);
					break;
				case SUBS_COMMAND.SUBS_BROAD_CHANGE_BET:
					combo.BetBroad = UnityEngine.JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(json);
					break;
				case SUBS_COMMAND.SUBS_REFRESH_BALANCE:
					combo.Gward = UnityEngine.JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(json);
					break;
			}
			return combo;
		}
	}
}
