using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Joker Poker's game message (game "30") as UIGame30Root reads it on event 9: the sub-command
/// (nc) and the reply of that sub-command: 1 deal, 2 draw, 8 leave, 12 gamble start, 13 gamble
/// result, 16 GM cards, 18 save (the balance after it), 19 jackpot; 14, 15 and 17 carry no body.
/// </summary>
public class JokerPokerGameMessage
{
	public int nc;
	public JokerPokerProto.SC_SUBS_GAME_START ni;
	public JokerPokerProto.SC_SUBS_HOLD_CARD oq;
	public JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START os;
	public JokerPokerProto.SC_SUBS_GAMBLE_SELECT or;
	public JokerPokerProto.SC_SUBS_LEAVE ot;
	public JokerPokerProto.SC_SUBS_GM_MESSAGE ou;
	public JokerPokerProto.SC_SUBS_REFRESH_BALANCE ov;
	public JokerPokerProto.SC_SUBS_QUERY_JACKPOT ow;

	[ModuleInitializer]
	internal static void RegisterGame30Reader()
	{
		LobbyManager.GameMessageReaders["30"] = (int sub, string json) =>
		{
			JokerPokerGameMessage message = new JokerPokerGameMessage();
			message.nc = sub;
			switch (sub)
			{
			case 1: message.ni = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(json); break;
			case 2: message.oq = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(json); break;
			case 8: message.ot = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_LEAVE>(json); break;
			case 12: message.os = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START>(json); break;
			case 13: message.or = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT>(json); break;
			case 16: message.ou = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GM_MESSAGE>(json); break;
			case 18: message.ov = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_REFRESH_BALANCE>(json); break;
			case 19: message.ow = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_JACKPOT>(json); break;
			}
			return message;
		};
	}
}
