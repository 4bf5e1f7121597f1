/*
 * Decodes a Super Dragon game message. Read sends the room-list sub command to the Deluxe room
 * page's own reader and returns whatever that reader yields. Otherwise it builds a
 * GameMessageCache with subType and the one payload that matches the sub command. The module
 * initializer puts Read in LobbyManager.GameMessageReaders under "19", where the lobby finds it by
 * game id.
 */
using SuperDragonProto;

namespace Game19
{
	/// <summary>
	/// A Super Dragon game message as UIGame19Root reads it on event 9: the sub-command and the one
	/// payload of that sub-command (the others stay null).
	/// </summary>
	public class GameMessageCache
	{
		public int subType;
		public SC_SUBS_GAME_START startMsg;
		public SC_SUBS_LEAVE leaveMsg;
		public SC_SUBS_BROAD_CHANGE_BET changeBetMsg;
		public SC_SUBS_SET_AUTO_TIMES setAutoMsg;
		public SC_SUBS_REFRESH_BALANCE refreshMsg;
		public SC_SUBS_HOLD_REEL holdReelMsg;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterGame19Reader()
		{
			LobbyManager.GameMessageReaders["19"] = Read;
		}

		internal static object Read(int subCmd, string json)
		{
			// This test comes before the switch because 21 is a Birds Party command value, not a
			// Super Dragon one. Its result is not a GameMessageCache, so callers must check the
			// returned type.
			if (subCmd == (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST)
			{
				return Game20.UIRoomSDDeluxePage.ReadRoomList(json);
			}
			GameMessageCache msg = new GameMessageCache();
			msg.subType = subCmd;
			// Casting an unknown int to the enum does not fail. It matches no case and leaves
			// every payload null.
			switch ((en_SuperDragon_protocol_Command)subCmd)
			{
				case en_SuperDragon_protocol_Command.SUBS_GAME_START:
					msg.startMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_START>(json);
					break;
				case en_SuperDragon_protocol_Command.SUBS_LEAVE:
					msg.leaveMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_LEAVE>(json);
					break;
				case en_SuperDragon_protocol_Command.SUBS_BROAD_CHANGE_BET:
					msg.changeBetMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(json);
					break;
				case en_SuperDragon_protocol_Command.SUBS_SET_AUTO_TIMES:
					msg.setAutoMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(json);
					break;
				case en_SuperDragon_protocol_Command.SUBS_REFRESH_BALANCE:
					msg.refreshMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(json);
					break;
				case en_SuperDragon_protocol_Command.SUBS_HOLD_REEL:
					msg.holdReelMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_HOLD_REEL>(json);
					break;
			}
			return msg;
		}
	}
}
