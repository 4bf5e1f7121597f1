/*
 * Turns one Domino table message into a typed object. Read stores the sub-command and the raw
 * JSON, then uses Unity's JsonUtility to parse the JSON into the one field that belongs to that
 * sub-command. A module initializer registers Read under game key "5" in
 * LobbyManager.GameMessageReaders. The lobby then looks the reader up by game key and gets back a
 * Game5MessageArg.
 */
using DominoProto;
using UnityEngine;

/// <summary>
/// A Domino QiuQiu (game 5) message as the table reads it from event 9: msgType is the
/// sub-command, and the field of that sub-command holds the payload (the others stay null).
/// </summary>
public class Game5MessageArg
{
	public int msgType;
	public SC_SUBS_ENABLE_CHIP enableChip;
	public SC_SUBS_GAME_START gameStart;
	public SC_SUBS_NOTICE_BET askForChip;
	public SC_SUBS_SEND_BET sendBet;
	public SC_SUBS_COMP_CARDS_RES compCards;
	public SC_SUBS_ALL_FACE allFace;
	public SC_SUBS_SEND_HAND_CARD sendHandCard;
	public SC_SUBS_FACE_SCORE faceScore;
	public SC_SUBS_NEW_TURN newTurn;
	public SC_SUBS_JACKPOT_CHANGE jackpotChange;
	public SC_SUBS_BUY_JACKPOT buyJackpot;
	/// <summary>
	/// The raw body is kept for every message, so a handler can still reach the text of a
	/// sub-command that has no case below.
	/// </summary>
	public string json;

	public static Game5MessageArg Read(int sub, string json)
	{
		Game5MessageArg arg = new Game5MessageArg();
		arg.msgType = sub;
		arg.json = json;
		// A sub-command with no case leaves every typed field null, and only msgType and json are
		// set.
		switch (sub)
		{
			case SubCmd.ENABLE_CHIP: arg.enableChip = JsonUtility.FromJson<SC_SUBS_ENABLE_CHIP>(json); break;
			case SubCmd.GAME_START: arg.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(json); break;
			case SubCmd.ASK_FOR_CHIP: arg.askForChip = JsonUtility.FromJson<SC_SUBS_NOTICE_BET>(json); break;
			case SubCmd.SEND_BET: arg.sendBet = JsonUtility.FromJson<SC_SUBS_SEND_BET>(json); break;
			case SubCmd.COMP_CARDS: arg.compCards = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(json); break;
			case SubCmd.BUY_JACKPOT: arg.buyJackpot = JsonUtility.FromJson<SC_SUBS_BUY_JACKPOT>(json); break;
			case SubCmd.ALL_FACE: arg.allFace = JsonUtility.FromJson<SC_SUBS_ALL_FACE>(json); break;
			case SubCmd.SEND_HAND_CARD: arg.sendHandCard = JsonUtility.FromJson<SC_SUBS_SEND_HAND_CARD>(json); break;
			case SubCmd.FACE_SCORE: arg.faceScore = JsonUtility.FromJson<SC_SUBS_FACE_SCORE>(json); break;
			case SubCmd.NEW_TURN: arg.newTurn = JsonUtility.FromJson<SC_SUBS_NEW_TURN>(json); break;
			case SubCmd.JACKPOT_CHANGE: arg.jackpotChange = JsonUtility.FromJson<SC_SUBS_JACKPOT_CHANGE>(json); break;
		}
		return arg;
	}

	/// <summary>
	/// Runs when the module is initialized, before other code of the module runs, so the reader is
	/// already in the table by the time the lobby can look it up.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterGame5Reader()
	{
		// Assigning by key replaces any reader already stored under "5".
		LobbyManager.GameMessageReaders["5"] = (sub, json) => Read(sub, json);
	}
}
