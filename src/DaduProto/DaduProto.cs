/*
 * Plain data classes that JsonUtility fills from Bandar DaDu message text, one class per
 * sub-command plus the row types they nest. A field is read only when its name matches a JSON key
 * exactly, and a missing key leaves numbers at 0 and flags false. The snapshots nest the smaller
 * types: FixRoomTexasInfo holds a SC_SUBS_GAME_STATUS, which holds ChairStatus rows and a full
 * SC_SUBS_COMP_CARDS_RES of CmpPlayer rows, so one FromJson call fills every level.
 */
using System;

// Bandar DaDu (game 8) messages: JsonUtility DTOs, carried as game messages (gameid "8").
namespace DaduProto
{
	/// <summary>
	/// The [Serializable] mark is needed on nested row types as well as the top ones. Without it
	/// JsonUtility skips fields of that type, arrays of it included.
	/// </summary>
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
		public bool isBandarSit;
		public bool willLobby;
		public bool willStandUp;
		public bool willSameGame;
	}

	[Serializable]
	public class CmpPlayer
	{
		/// <summary>
		/// The key is CharId with a capital C, unlike charId elsewhere, and JsonUtility is
		/// case-sensitive, so the JSON must use this exact spelling.
		/// </summary>
		public int CharId;
		public string playerid;
		public int bet;
		public long winJetton;
		public long feeJetton;
		public long totalJetton;
		public long allPacketJetton;
		public int[] holeCards;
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
		public int gameStatus;
		/// <summary>
		/// Carries a whole comparison result inside the status, using the same type the standalone
		/// sub-command message uses.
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
	public class betSure
	{
		public int charId;
		public int bet;
		public long totalJetton;
		public long allPacketJetton;
	}

	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int button;
		public string gameUniqueId;
		public ChairStatus[] playerIdList;
		public BandarWinShort[] shortHistory;
		public int waitTime;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_STOP_BET
	{
		public betSure[] chairBetSure;
		public BandarGameState gameStatus;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public int iCharId;
		public int betCount;
		public long totalJetton;
		public long allPacketJetton;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		public int charId;
		public int[] cardList;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_ADD_CHIPS
	{
		public int iCharId;
		public long addToJetton;
		public long allPacketJetton;
		public int bet;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_DEALING
	{
		public int waitTime;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_WILL_LOBBY
	{
		public int iCharId;
		public bool willLobby;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_WILL_SAME_GAME
	{
		public int iCharId;
		public bool willSameGame;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_WILL_STANDUP
	{
		public int iCharId;
		public bool willStandUp;
		public int logicSeq;
	}

	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		/// <summary>
		/// Holds only betCount and has no logicSeq, unlike every SC_SUBS_ type in this namespace.
		/// </summary>
		public int betCount;
	}
}
