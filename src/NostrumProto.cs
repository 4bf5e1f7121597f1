// Nostrum Gems (25) game messages: JSON (JsonUtility, public fields).
using System;

namespace NostrumProto
{
	/// <summary>A paytable row: the gem type (1-based, the index into the root's icons) and its odds.</summary>
	[Serializable] public class GameOddsUnit { public int type; public int odds; }
	[Serializable] public class RoomUnit { public int roomId; public string playerName; public bool bIsCanPlay; }
	/// <summary>A table of the game as the room entered holds it: the bet of a spin and the paytable.</summary>
	[Serializable] public class TableInfo { public int betCnt; public GameOddsUnit[] gameOddsList; }
	[Serializable] public class SC_SUBS_QUERY_ROOMLIST { public int roomType; public int[] roomTypeList; public RoomUnit[] roomList; public long showJetton; public string willShowMessage; }
}

namespace NostrumProto
{
	[Serializable] public class CS_SUBS_GAME_START { public int iBet; public bool bIsAuto; }
	/// <summary>A spin's result: the three gem reels' middle rows, the multiplier reel's, the win and the coins after.</summary>
	[Serializable] public class SC_SUBS_GAME_START { public int logicSeq; public int iBet; public int[] gems; public int[] multiple; public long iTotalWinScore; public long curJetton; }
	/// <summary>A refused spin: result 1 too few coins.</summary>
	[Serializable] public class SC_SUBS_GAME_START_FAIL { public int result; public long curJetton; }
}
