// Super Dragon (19) and Super Dragon Deluxe (20) game messages: JSON (JsonUtility, public fields).
// Bets and coins are in tenths of the shown bet (the root divides by 10); reels are 3 columns of
// symbol ids (0 empty), winPayLineInfo the won cells.
using System;

namespace SuperDragonProto
{
	/// <summary>
	/// These values are the sub commands GameMessageCache.Read switches on. Changing one changes
	/// which payload a message is decoded into.
	/// </summary>
	public enum en_SuperDragon_protocol_Command
	{
		SUBS_GAME_START = 1,
		SUBS_LEAVE = 8,
		SUBS_BROAD_CHANGE_BET = 10,
		SUBS_SET_AUTO_TIMES = 12,
		SUBS_HOLD_REEL = 16,
		SUBS_REFRESH_BALANCE = 17,
	}

	/// <summary>
	/// _BLUE to _RED count from 1, like enDragon_BLUE to enDragon_RED, so a win type and a dragon
	/// type of one colour share a value. _ANY is 4.
	/// </summary>
	public enum en_SuperDragonWinType { _NONE = 0, _BLUE, _BLACK, _RED, _ANY }

	public enum en_SuperDragonType { enDragon_EMPTY = 0, enDragon_BLUE, enDragon_BLACK, enDragon_RED }

	[Serializable] public class GameOddsUnit { public int type; public int odds; }
	[Serializable] public class SymbolList { public int[] Symbol; }
	[Serializable] public class CommonGame_Show_Scene { public int remaindAutoTimes; }
	[Serializable] public class TableInfo
	{
		/// <summary>
		/// gameOddsList pairs each type with its odds. betArry holds the bet choices, and
		/// haveHoldReelList has the same int-list form as the hold-reel reply.
		/// </summary>
		public int logicSeq; public float roomType; public int betCnt; public int[] betArry; public long curTimestamp; public long gameUniqueId;
		public GameOddsUnit[] gameOddsList; public int[] haveHoldReelList; public int playerState; public string sceneInfo; public string lastSubMessage;
	}

	[Serializable] public class CS_SUBS_GAME_START { public int iBet; public bool bIsAuto; }
	[Serializable] public class CS_SUBS_SET_AUTO_TIMES { public int autoTimes; }
	[Serializable] public class CS_SUBS_BROAD_CHANGE_BET { public int bet; }
	[Serializable] public class CS_SUBS_HOLD_REEL { public int reel; }

	[Serializable] public class SC_SUBS_GAME_START
	{
		/// <summary>
		/// Keys absent from the JSON keep their defaults, so a missing winType or winPayLineInfo
		/// reads as 0 or null.
		/// </summary>
		public int logicSeq; public int[] winPayLineInfo; public long iTotalWinScore; public long curJetton; public long timestamp; public int iBet;
		public SymbolList[] iLineBolck; public int winType; public int autoTimes; public long periode;
	}
	[Serializable] public class SC_SUBS_LEAVE { public int logicSeq; public string levelPlayerId; public bool result; public long jetton; public string reason; public bool bMustOut; }
	[Serializable] public class SC_SUBS_BROAD_CHANGE_BET { public int logicSeq; public int bet; }
	[Serializable] public class SC_SUBS_SET_AUTO_TIMES { public int logicSeq; public int autoTimes; }
	[Serializable] public class SC_SUBS_REFRESH_BALANCE { public int logicSeq; public long allPacketJetton; }
	/// <summary>
	/// haveHoldReel is a list of reels, while the request CS_SUBS_HOLD_REEL names a single reel.
	/// </summary>
	[Serializable] public class SC_SUBS_HOLD_REEL { public int logicSeq; public int[] haveHoldReel; }
}
