using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Joker Poker's game message (game "30") as UIGame30Root reads it on event 9: the sub-command
/// (nc) and the reply of that sub-command: 1 deal, 2 draw, 8 leave, 12 gamble start, 13 gamble
/// result, 16 GM cards, 18 save (the balance after it), 19 jackpot; 14, 15 and 17 carry no body.
/// </summary>
public class JokerPokerGameMessage
{
	public int cmd;
	public JokerPokerProto.SC_SUBS_GAME_START gameStart;
	public JokerPokerProto.SC_SUBS_HOLD_CARD holdCard;
	public JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START gambleSelectStart;
	public JokerPokerProto.SC_SUBS_GAMBLE_SELECT gambleSelect;
	public JokerPokerProto.SC_SUBS_LEAVE leave;
	public JokerPokerProto.SC_SUBS_GM_MESSAGE gmMessage;
	public JokerPokerProto.SC_SUBS_REFRESH_BALANCE refreshBalance;
	public JokerPokerProto.SC_SUBS_QUERY_JACKPOT queryJackpot;

	[ModuleInitializer]
	internal static void RegisterGame30Reader()
	{
		LobbyManager.GameMessageReaders["30"] = (int sub, string json) =>
		{
			JokerPokerGameMessage message = new JokerPokerGameMessage();
			message.cmd = sub;
			switch (sub)
			{
			case 1: message.gameStart = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(json); break;
			case 2: message.holdCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(json); break;
			case 8: message.leave = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_LEAVE>(json); break;
			case 12: message.gambleSelectStart = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START>(json); break;
			case 13: message.gambleSelect = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT>(json); break;
			case 16: message.gmMessage = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GM_MESSAGE>(json); break;
			case 18: message.refreshBalance = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_REFRESH_BALANCE>(json); break;
			case 19: message.queryJackpot = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_JACKPOT>(json); break;
			}
			return message;
		};
	}
}
