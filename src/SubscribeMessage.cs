/*
 * Turns a game 11 message into one object: Read stores the sub-command and parses the JSON into
 * the single field of that sub-command's type. The module initializer registers Read under the key
 * "11" in LobbyManager.GameMessageReaders when the module loads. Lookups by game id therefore
 * reach it without any other setup.
 */
using UnityEngine;

/// <summary>
/// Bandar SaKong (game 11) message as its root reads it from event 9: the sub-command and the payload
/// of that sub-command (the other fields stay null).
/// </summary>
public class SubscribeMessage
{
	public int cmdId;
	public SAKONGProto.SC_SUBS_ADD_CHIPS mSC_SUBS_ADD_CHIPS;
	public SAKONGProto.SC_SUBS_GAME_START mSC_SUBS_GAME_START;
	public SAKONGProto.SC_SUBS_SEND_HAND_CARD mSC_SUBS_SEND_HAND_CARD;
	public SAKONGProto.SC_SUBS_GAME_DEALING mSC_SUBS_GAME_DEALING;
	public SAKONGProto.SC_SUBS_COMP_CARDS_RES mSC_SUBS_COMP_CARDS_RES;
	public SAKONGProto.SC_SUBS_WILL_LOBBY mSC_SUBS_WILL_LOBBY;
	public SAKONGProto.SC_SUBS_WILL_SAME_GAME mSC_SUBS_WILL_SAME_GAME;
	public SAKONGProto.SC_SUBS_WILL_STANDUP mSC_SUBS_WILL_STANDUP;
	public SAKONGProto.SC_SUBS_SEND_BET mSC_SUBS_SEND_BET;
	public SAKONGProto.SC_SUBS_GAME_STOP_BET mSC_SUBS_GAME_STOP_BET;

	public static SubscribeMessage Read(int sub, string json)
	{
		SubscribeMessage message = new SubscribeMessage();
		message.cmdId = sub;
		// An unknown sub-command gives a message with only cmdId set and every payload null, so
		// callers must switch on cmdId before reading a field.
		switch (sub)
		{
			// The sub-command numbers are not in order; for example, 9 parses
			// SC_SUBS_GAME_STOP_BET and 10 parses SC_SUBS_GAME_DEALING.
			case 11: message.mSC_SUBS_ADD_CHIPS = JsonUtility.FromJson<SAKONGProto.SC_SUBS_ADD_CHIPS>(json); break;
			case 7: message.mSC_SUBS_GAME_START = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_START>(json); break;
			case 1: message.mSC_SUBS_SEND_HAND_CARD = JsonUtility.FromJson<SAKONGProto.SC_SUBS_SEND_HAND_CARD>(json); break;
			case 10: message.mSC_SUBS_GAME_DEALING = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_DEALING>(json); break;
			case 6: message.mSC_SUBS_COMP_CARDS_RES = JsonUtility.FromJson<SAKONGProto.SC_SUBS_COMP_CARDS_RES>(json); break;
			case 4: message.mSC_SUBS_WILL_LOBBY = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_LOBBY>(json); break;
			case 3: message.mSC_SUBS_WILL_SAME_GAME = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_SAME_GAME>(json); break;
			case 5: message.mSC_SUBS_WILL_STANDUP = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_STANDUP>(json); break;
			case 2: message.mSC_SUBS_SEND_BET = JsonUtility.FromJson<SAKONGProto.SC_SUBS_SEND_BET>(json); break;
			case 9: message.mSC_SUBS_GAME_STOP_BET = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_STOP_BET>(json); break;
		}
		return message;
	}

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterGame11Reader()
	{
		// Assigning by index replaces any reader already under "11" instead of throwing.
		LobbyManager.GameMessageReaders["11"] = (sub, json) => Read(sub, json);
	}
}
