/*
 * Turns a sub-command and its JSON text into one object: cmd keeps the sub-command and the single
 * field matching it holds the parsed payload. The module initializer stores Read in
 * LobbyManager.GameMessageReaders under the string key "8", and callers reach this class through
 * that entry.
 */
using UnityEngine;

/// <summary>
/// Bandar DaDu (game 8) message as its root reads it from event 9: the sub-command and the payload
/// of that sub-command (the other fields stay null).
/// </summary>
public class DaduGameMessage
{
	public int cmd;
	public DaduProto.SC_SUBS_ADD_CHIPS addChips;
	public DaduProto.SC_SUBS_GAME_START gameStart;
	public DaduProto.SC_SUBS_SEND_HAND_CARD handCard;
	public DaduProto.SC_SUBS_GAME_DEALING gameDealing;
	public DaduProto.SC_SUBS_COMP_CARDS_RES compCards;
	public DaduProto.SC_SUBS_WILL_LOBBY willLobby;
	public DaduProto.SC_SUBS_WILL_SAME_GAME willSameGame;
	public DaduProto.SC_SUBS_WILL_STANDUP willStandUp;
	public DaduProto.SC_SUBS_SEND_BET sendBet;
	public DaduProto.SC_SUBS_GAME_STOP_BET stopBet;

	public static DaduGameMessage Read(int sub, string json)
	{
		// A fresh instance on every call, so no payload carries over from an earlier message. An
		// unlisted sub-command still returns with cmd set and every payload null.
		DaduGameMessage message = new DaduGameMessage();
		message.cmd = sub;
		switch (sub)
		{
			// JsonUtility matches keys to field names exactly. Text that is not valid JSON makes
			// FromJson throw, and Read does not catch it.
			case 11: message.addChips = JsonUtility.FromJson<DaduProto.SC_SUBS_ADD_CHIPS>(json); break;
			case 7: message.gameStart = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_START>(json); break;
			case 1: message.handCard = JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_HAND_CARD>(json); break;
			case 10: message.gameDealing = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_DEALING>(json); break;
			case 6: message.compCards = JsonUtility.FromJson<DaduProto.SC_SUBS_COMP_CARDS_RES>(json); break;
			case 4: message.willLobby = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_LOBBY>(json); break;
			case 3: message.willSameGame = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_SAME_GAME>(json); break;
			case 5: message.willStandUp = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_STANDUP>(json); break;
			case 2: message.sendBet = JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_BET>(json); break;
			case 9: message.stopBet = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_STOP_BET>(json); break;
		}
		return message;
	}

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterGame8Reader()
	{
		// The indexer assignment replaces any reader already stored under "8" instead of throwing
		// on a duplicate key.
		LobbyManager.GameMessageReaders["8"] = (sub, json) => Read(sub, json);
	}
}
