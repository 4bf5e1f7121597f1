// Birds Party (21) game messages: JSON (JsonUtility, public fields). The board is a grid of
// symbols per stage (level); each drop removes the groups in delInfo and pays their winScore.
using System;

namespace BirdsPartyProto
{
	/// <summary>
	/// SUBS_QUERY_ROOMLIST (21) is also the value GameMessageCache.Read tests to route a room list,
	/// so game 19's decoding depends on it.
	/// </summary>
	public enum SUBS_COMMAND
	{
		SUBS_GAME_START = 1,
		SUBS_GAME_SMALLGAME_START = 2,
		SUBS_LEAVE = 8,
		SUBS_BROAD_CHANGE_BET = 10,
		SUBS_REFRESH_BALANCE = 17,
		SUBS_QUERY_ROOMLIST = 21,
	}

	/// <summary>
	/// The same four stage values also arrive flat in every SC_SUBS_GAME_START.
	/// </summary>
	[Serializable] public class StageInfo { public int curStage; public int curStageSymbol; public int curStageSymbolCnt; public int curStageSymbolTotal; }
	/// <summary>
	/// One cell: posx and posy place it on the board and symbol is its id.
	/// </summary>
	[Serializable] public class SymbolInfo { public int posx; public int posy; public int symbol; }
	/// <summary>
	/// One removed group: the cells in allPoint and the coins that group paid.
	/// </summary>
	[Serializable] public class DelSymbolList { public SymbolInfo[] allPoint; public long winScore; }
	[Serializable] public class FreeGame_Scene { public long totalWin; public int curFreeTimes; public int TotalFreeTimes; }
	[Serializable] public class TableInfo
	{
		/// <summary>
		/// gameStatus is typed enGameState, and JsonUtility reads enums as numbers, so the JSON
		/// must carry that enum's number. lastSubMessage stays a raw string.
		/// </summary>
		public int logicSeq; public long roomType; public int betCnt; public int[] betArry; public StageInfo stageInfo; public enGameState gameStatus;
		public long gameUniqueId; public int playerState; public string sceneInfo; public string lastSubMessage;
	}
	[Serializable] public class RoomUnit { public int roomId; public string playerName; public bool bIsCanPlay; }
	[Serializable] public class SC_SUBS_QUERY_ROOMLIST { public int roomType; public int[] roomTypeList; public RoomUnit[] roomList; public string showJetton; public string willShowMessage; }

	[Serializable] public class CS_SUBS_GAME_START { public int LineCount; public int iBet; public bool bIsAuto; }
	[Serializable] public class CS_SUBS_BROAD_CHANGE_BET { public int bet; }
	[Serializable] public class CS_SUBS_QUERY_ROOMLIST { public int roomType; }
	/// <summary>
	/// This request nests its fields under body next to cmd. The other requests here are flat.
	/// </summary>
	[Serializable] public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { public int cmd; public CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body; }
	[Serializable] public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { public int roomId; public long periode; }

	[Serializable] public class SC_SUBS_GAME_START
	{
		/// <summary>
		/// allSymbol lists the board's cells and delInfo the groups removed, each with its own
		/// winScore. iTotalWinScore is the spin's total.
		/// </summary>
		public int logicSeq; public int lastStage; public int curStage; public int curStageSymbol; public int curStageSymbolCnt; public int curStageSymbolTotal;
		public long iTotalWinScore; public long curJetton; public bool bHaveSmallGame; public int iBet; public int freeGameOverride; public long periode;
		public SymbolInfo[] allSymbol; public DelSymbolList[] delInfo;
	}
	/// <summary>
	/// JsonUtility also fills inherited public fields, so one body yields every spin field plus the
	/// three free-game counters.
	/// </summary>
	[Serializable] public class SC_SUBS_GAME_SMALLGAME_START : SC_SUBS_GAME_START { public int curUseFreeTimes; public int curTotalFreeTimes; public bool bAddSmallGame; }
	[Serializable] public class SC_SUBS_LEAVE { public int logicSeq; public string levelPlayerId; public bool result; public long jetton; public string reason; public bool bMustOut; }
	[Serializable] public class SC_SUBS_BROAD_CHANGE_BET { public int logicSeq; public int bet; }
	[Serializable] public class SC_SUBS_REFRESH_BALANCE { public int logicSeq; public long allPacketJetton; }

	// History: gi round id, pe player, we end balance, tp time (s), bet, be base game (GameGraphEx JSON), ft free games.
	[Serializable] public class GameRecord { public string gi; public string pe; public long we; public long tp; public long bet; public string be; public string[] ft; }
	[Serializable] public class WinInfo { public int[] da; }
	/// <summary>
	/// Decoded in a second JsonUtility step from a record's be string.
	/// </summary>
	[Serializable] public class GameGraphEx { public bool isWin; public long totalScore; public WinInfo[] winInfo; public bool isFreeGame; public int freeGameOverride; }
}
