// TelriVex (18) game messages: JSON (JsonUtility, public fields). A record's reel rows are
// "S1-S2-S3-S4-S5" symbol shorthands; its pay lines are winPayLine JSON strings.
using System;

namespace TelriVexProto
{
	[Serializable] public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { public int cmd; public CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body; }
	[Serializable] public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { public int roomId; public long periode; }

	/// <summary>One round of the history: gi round id, pe player, we end balance, tp time (s),
	/// be base game (BaseGameRecord JSON), ft free games (FreeGameRecord JSON), go gambles, jn jackpot.</summary>
	[Serializable] public class GameRecord { public string gi; public string pe; public long we; public long tp; public string be; public string[] ft; public string[] go; public string jn; }
	[Serializable] public class BaseGameRecord { public long bet; public bool FreeGame; public string[] lb; public string[] wo; public long te; }
	[Serializable] public class FreeGameRecord { public int cft; public int cfs; public int tcfs; public string[] lb; public string[] wo; public long tw; public int rts; public bool bsg; }
	[Serializable] public class SymbolPos { public int posX; public int posY; public string Symbol; }
	[Serializable] public class winPayLine { public SymbolPos[] symbolList; public long winScore; }
}

namespace TelriVexProto
{
	[Serializable] public class CS_SUBS_GAME_START { public int iBet; public bool bIsAuto; }
	/// <summary>A spin's result: lb the three reel rows ("S-S-S-S-S"), wo the won lines (winPayLine JSON), iTotalWinScore the win, curJetton the coins after.</summary>
	[Serializable] public class SC_SUBS_GAME_START { public int logicSeq; public int iBet; public string[] lb; public string[] wo; public long iTotalWinScore; public long curJetton; public int freeTimes; public long periode; }
	/// <summary>A refused spin: result 1 too few coins.</summary>
	[Serializable] public class SC_SUBS_GAME_START_FAIL { public int result; public long curJetton; }
}
