/*
 * Parses one Bandar ADuQ sub-command: a switch on the sub-command picks which AduQProto type
 * JsonUtility builds and which single field receives it. The module initializer stores Read in
 * LobbyManager.GameMessageReaders under the string key "10", and lookups of that key end up here.
 * Apart from the key and the extra showCard case, it follows the same path as the game 8 reader.
 */
using UnityEngine;

/// <summary>
/// Bandar ADuQ (game 10) message as its root reads it from event 9: the sub-command and the payload
/// of that sub-command (the other fields stay null).
/// </summary>
public class Game10StatusNotify
{
	public int cmd;
	public AduQProto.SC_SUBS_ADD_CHIPS addChips;
	public AduQProto.SC_SUBS_GAME_START gameStart;
	public AduQProto.SC_SUBS_SEND_HAND_CARD handCard;
	public AduQProto.SC_SUBS_GAME_DEALING gameDealing;
	public AduQProto.SC_SUBS_COMP_CARDS_RES compCards;
	public AduQProto.SC_SUBS_WILL_LOBBY willLobby;
	public AduQProto.SC_SUBS_WILL_SAME_GAME willSameGame;
	public AduQProto.SC_SUBS_WILL_STANDUP willStandUp;
	public AduQProto.SC_SUBS_SEND_BET sendBet;
	public AduQProto.SC_SUBS_GAME_STOP_BET stopBet;
	public AduQProto.SC_SUBS_SHOW_CARD showCard;

	public static Game10StatusNotify Read(int sub, string json)
	{
		// Each call builds a new object, so fields from earlier messages never leak in. cmd is set
		// first, so an unknown sub-command returns with only cmd filled.
		Game10StatusNotify message = new Game10StatusNotify();
		message.cmd = sub;
		switch (sub)
		{
			case 11: message.addChips = JsonUtility.FromJson<AduQProto.SC_SUBS_ADD_CHIPS>(json); break;
			case 7: message.gameStart = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_START>(json); break;
			case 1: message.handCard = JsonUtility.FromJson<AduQProto.SC_SUBS_SEND_HAND_CARD>(json); break;
			case 10: message.gameDealing = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_DEALING>(json); break;
			case 6: message.compCards = JsonUtility.FromJson<AduQProto.SC_SUBS_COMP_CARDS_RES>(json); break;
			case 4: message.willLobby = JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_LOBBY>(json); break;
			case 3: message.willSameGame = JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_SAME_GAME>(json); break;
			case 5: message.willStandUp = JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_STANDUP>(json); break;
			case 2: message.sendBet = JsonUtility.FromJson<AduQProto.SC_SUBS_SEND_BET>(json); break;
			case 9: message.stopBet = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_STOP_BET>(json); break;
			// Only this reader has a branch for sub-command 13; elsewhere that value falls through
			// and leaves every payload null.
			case 13: message.showCard = JsonUtility.FromJson<AduQProto.SC_SUBS_SHOW_CARD>(json); break;
		}
		return message;
	}

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterGame10Reader()
	{
		// Assigning through the indexer overwrites whatever reader was stored under "10" and never
		// throws on a duplicate key.
		LobbyManager.GameMessageReaders["10"] = (sub, json) => Read(sub, json);
	}
}
