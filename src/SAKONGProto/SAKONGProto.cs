/*
 * Defines the Bandar SaKong payloads that SubscribeMessage.Read parses by sub-command. Several
 * classes add nothing to a DaduProto base, so their fields come entirely from that type and change
 * whenever it changes. Room state nests: FixRoomTexasInfo holds a SC_SUBS_GAME_STATUS, which in
 * turn holds every ChairStatus, the last SC_SUBS_COMP_CARDS_RES and the short history.
 */
using System;

// Bandar SaKong (game 11) messages: JsonUtility DTOs, carried as game messages (gameid "11").
namespace SAKONGProto
{
	[Serializable]
	public class ChairStatus
	{
		public int charId;
		public int[] cardList;
		public int bet;
		public long jetton;
		public long allPacketJetton;
		public string playerid;
		public bool isPlaying;
		public bool bIsSet;
		public bool willLobby;
		public bool willStandUp;
		public bool willSameGame;
	}

	/// <summary>
	/// Empty: every field comes from DaduProto.CmpPlayer.
	/// </summary>
	[Serializable]
	public class CmpPlayer : DaduProto.CmpPlayer
	{
	}

	[Serializable]
	public class SC_SUBS_COMP_CARDS_RES
	{
		public CmpPlayer[] AllPlayerCmpRes;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int button;
		public ChairStatus[] chairStatusList;
		public int curOpRemainSec;
		public int curOpAllSce;
		public int gameStatus;
		/// <summary>
		/// The same type as the compare-cards message, so a status snapshot carries a complete last
		/// result.
		/// </summary>
		public SC_SUBS_COMP_CARDS_RES lastResult;
		public BandarWinShort[] shortHistory;
		public int logicSeq;
		public string gameUniqueId;
		public string vedioAddress;
	}

	[Serializable]
	public class FixRoomTexasInfo
	{
		public int minGold;
		public int maxGold;
		public int bandarBuyIn;
		public SC_SUBS_GAME_STATUS gameStatus;
	}

	[Serializable]
	public class betSure : DaduProto.betSure
	{
	}

	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int button;
		public string gameUniqueId;
		/// <summary>
		/// Holds ChairStatus entries, despite the name playerIdList.
		/// </summary>
		public ChairStatus[] playerIdList;
		public BandarWinShort[] shortHistory;
		public int waitTime;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_STOP_BET
	{
		public betSure[] chairBetSure;
		/// <summary>
		/// Typed as BandarGameState, while SC_SUBS_GAME_STATUS.gameStatus is a plain int.
		/// </summary>
		public BandarGameState gameStatus;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET : DaduProto.SC_SUBS_SEND_BET
	{
	}

	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD : DaduProto.SC_SUBS_SEND_HAND_CARD
	{
	}

	[Serializable]
	public class SC_SUBS_ADD_CHIPS : DaduProto.SC_SUBS_ADD_CHIPS
	{
	}

	[Serializable]
	public class SC_SUBS_GAME_DEALING : DaduProto.SC_SUBS_GAME_DEALING
	{
	}

	[Serializable]
	public class SC_SUBS_WILL_LOBBY : DaduProto.SC_SUBS_WILL_LOBBY
	{
	}

	[Serializable]
	public class SC_SUBS_WILL_SAME_GAME : DaduProto.SC_SUBS_WILL_SAME_GAME
	{
	}

	[Serializable]
	public class SC_SUBS_WILL_STANDUP : DaduProto.SC_SUBS_WILL_STANDUP
	{
	}

	[Serializable]
	public class CS_SUBS_SEND_BET : DaduProto.CS_SUBS_SEND_BET
	{
	}
}
