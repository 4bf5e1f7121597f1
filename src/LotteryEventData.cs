using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The lottery's game message (game "40") as UIGame40Root reads it on event 9: the sub-command and
/// the reply of that sub-command (1 bet result, 12 back to lobby, 14 balance).
/// </summary>
public class LotteryEventData
{
	public int subCmd;
	public LotteryProto.SC_SUBS_SEND_BET sendBet;
	public LotteryProto.SC_SUBS_ROOM_BACKLOBBY backLobby;
	public LotteryProto.SC_SUBS_REFRESH_BALANCE refreshBalance;

	[ModuleInitializer]
	internal static void RegisterGame40Reader()
	{
		LobbyManager.GameMessageReaders["40"] = (int sub, string json) =>
		{
			LotteryEventData data = new LotteryEventData();
			data.subCmd = sub;
			switch (sub)
			{
			case 1:
				data.sendBet = JsonUtility.FromJson<LotteryProto.SC_SUBS_SEND_BET>(json);
				break;
			case 12:
				data.backLobby = JsonUtility.FromJson<LotteryProto.SC_SUBS_ROOM_BACKLOBBY>(json);
				break;
			case 14:
				data.refreshBalance = JsonUtility.FromJson<LotteryProto.SC_SUBS_REFRESH_BALANCE>(json);
				break;
			}
			return data;
		};
		// The lobby-level lottery replies (bet history 106, winning numbers 107, winners 108) and
		// the Joker Poker room history (302), posted as the events their pages listen on.
		LMNetManager.AddEventListener(enMSGID.CMD_QUERY_LOTTERY_HISTORY, (MNetMsg msg) => MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(11, msg.Parse<ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY>()));
		LMNetManager.AddEventListener(enMSGID.CMD_WIN_NUMBER_LOTTERY, (MNetMsg msg) => MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(EventAction.WinNumberLottery, msg.Parse<ClientProto.SC_WIN_NUMBER_LOTTERY>()));
		LMNetManager.AddEventListener(enMSGID.CMD_WIN_WINNER_LOTTERY, (MNetMsg msg) => MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(44, msg.Parse<ClientProto.SC_WIN_WINNER_LOTTERY>()));
		// 302 answers every game's global message: a Joker Poker room history is read into its
		// class, any other reply is posted as it came.
		LMNetManager.AddEventListener(enMSGID.CMD_SINGLG_GAME_GLOBAL_MSG, (MNetMsg msg) => MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(11,
			msg.msgData.Contains("\"histroyList\"") ? msg.Parse<JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL>() : msg));
	}
}

/// <summary>
/// Event ids of the lottery pages that have no id in GlobalEventNotify.
/// </summary>
public static class EventAction
{
	public const int WinNumberLottery = 45;
}
