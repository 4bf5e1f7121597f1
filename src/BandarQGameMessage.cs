/*
 * Turns one game 9 message, given as a sub-command and JSON text, into a single object. Read keeps
 * the sub-command in cmd and parses the text into the one field that matches it. The module
 * initializer puts Read into LobbyManager.GameMessageReaders under the key "9" when the assembly
 * loads, before any other code in it runs.
 */
using UnityEngine;

/// <summary>
/// BandarQ (game 9) message as its root reads it from event 9: the sub-command and the payload
/// of that sub-command (the other fields stay null).
/// </summary>
public class BandarQGameMessage
{
	public int cmd;
	public BandarQProto.SC_SUBS_ADD_CHIPS addChips;
	public BandarQProto.SC_SUBS_GAME_START gameStart;
	public BandarQProto.SC_SUBS_SEND_HAND_CARD handCard;
	public BandarQProto.SC_SUBS_GAME_DEALING gameDealing;
	public BandarQProto.SC_SUBS_COMP_CARDS_RES compCards;
	public BandarQProto.SC_SUBS_WILL_LOBBY willLobby;
	public BandarQProto.SC_SUBS_WILL_SAME_GAME willSameGame;
	public BandarQProto.SC_SUBS_WILL_STANDUP willStandUp;
	public BandarQProto.SC_SUBS_SEND_BET sendBet;
	public BandarQProto.SC_SUBS_GAME_STOP_BET stopBet;
	public BandarQProto.SC_SUBS_SHOW_CARD showCard;

	/// <summary>
	/// Only one payload field is ever set. A sub-command with no case, such as 8 or 12, yields a
	/// message with just cmd. For example, Read(13, json) fills showCard and leaves the rest null.
	/// </summary>
	public static BandarQGameMessage Read(int sub, string json)
	{
		BandarQGameMessage message = new BandarQGameMessage();
		message.cmd = sub;
		switch (sub)
		{
			case 11: message.addChips = JsonUtility.FromJson<BandarQProto.SC_SUBS_ADD_CHIPS>(json); break;
			case 7: message.gameStart = JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_START>(json); break;
			case 1: message.handCard = JsonUtility.FromJson<BandarQProto.SC_SUBS_SEND_HAND_CARD>(json); break;
			case 10: message.gameDealing = JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_DEALING>(json); break;
			case 6: message.compCards = JsonUtility.FromJson<BandarQProto.SC_SUBS_COMP_CARDS_RES>(json); break;
			case 4: message.willLobby = JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_LOBBY>(json); break;
			case 3: message.willSameGame = JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_SAME_GAME>(json); break;
			case 5: message.willStandUp = JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_STANDUP>(json); break;
			case 2: message.sendBet = JsonUtility.FromJson<BandarQProto.SC_SUBS_SEND_BET>(json); break;
			case 9: message.stopBet = JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_STOP_BET>(json); break;
			case 13: message.showCard = JsonUtility.FromJson<BandarQProto.SC_SUBS_SHOW_CARD>(json); break;
		}
		return message;
	}

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterGame9Reader()
	{
		// Assigns by key, so it replaces any reader already stored for "9".
		LobbyManager.GameMessageReaders["9"] = (sub, json) => Read(sub, json);
	}
}
