// Five Dragon (17) and Five Dragon New (1017) game messages: JSON of the CMD_GAME_MESSAGE body
// (JsonUtility, public fields). Scores and coins are whole coins; symbols are the symbol table's
// shorthands; a pay line is "line-symbol-score-wilds-multiplier" in records.
using System;

namespace Dragons5Proto
{
	/// <summary>
	/// row is the row index and Symbol holds the shorthands in that row. A spin's board is
	/// iLineBolck, an array of these.
	/// </summary>
	[Serializable] public class SymbolList { public int row; public string[] Symbol; }
	/// <summary>
	/// One won line as structured data. Records keep the same five values as one dash-joined
	/// string.
	/// </summary>
	[Serializable] public class PayLineData { public int iLineNum; public string WinSymbol; public long winScore; public int WildCnt; public int SelectMultiplier; }

	// Records of a round (history): lb the reel rows, wo the pay lines, te/tw the win.
	[Serializable] public class BaseGameRecord { public string[] lb; public string[] wo; public long te; }
	/// <summary>
	/// Free-spin record: lb and wo are as in the base record and tw is the win. cfs, tcfs, rt and
	/// bsg are stored as the server sends them.
	/// </summary>
	[Serializable] public class FreeGameRecord { public int cfs; public int tcfs; public string[] lb; public string[] wo; public long tw; public int rt; public bool bsg; }
	[Serializable] public class GambolRecord { public long w; }
	[Serializable] public class JackPotWinRecord { public int e; public long w; }

	// The scene a (re)entering player finds the table in.
	[Serializable] public class TableInfo { public int logicSeq; public int gameStatus; public int playerState; public string sceneInfo; }
	[Serializable] public class CommonGame_Show_Scene { public int logicSeq; public long totalWin; }
	[Serializable] public class FreeGame_Scene { public int logicSeq; public long totalWin; public int curFreeTimes; public int TotalFreeTimes; public int rmaindSelectDragonTimes; public string selectDragonName; }
	[Serializable] public class TurnOverDragonUnit { public int posX; public string Dragon; }
	/// <summary>
	/// haveTurnOver lists the cards already turned, each a posX with its Dragon, the same pair a
	/// turn reply carries.
	/// </summary>
	[Serializable] public class TurnOverDragon_Scene { public int logicSeq; public long totalWin; public TurnOverDragonUnit[] haveTurnOver; }
	/// <summary>
	/// Gamble state for a player coming back: the card colour history, haveShowCard and the current
	/// GambleAmount, all named as in the gamble messages below.
	/// </summary>
	[Serializable] public class Gamble_Scene { public int logicSeq; public int[] cardColorHistory; public int haveShowCard; public long GambleAmount; }

	// Client -> server.
	[Serializable] public class CS_SUBS_GAME_START { }
	[Serializable] public class CS_SUBS_SET_AUTO_TIMES { public int autoTimes; }
	[Serializable] public class CS_SUBS_GAMBLE_SELECT { public int selectNextCardSuit; }
	/// <summary>
	/// The request names dragonSeqIndex, posX and posY. The reply echoes dragonSeqIndex and posX
	/// only, and adds the dragon shown.
	/// </summary>
	[Serializable] public class CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON { public int dragonSeqIndex; public int posX; public int posY; }
	[Serializable] public class CS_SUBS_SELECT_DRAGON { public string dragon; }

	// Server -> client.
	[Serializable] public class SC_SUBS_GAME_START
	{
		/// <summary>
		/// A spin result: curJetton is the balance, iTotalWinScore the win and the four scores the
		/// jackpot pools. It also carries the board in iLineBolck and its won lines. bHaveJackPot
		/// and bHaveSmallGame flag a jackpot and a free game.
		/// </summary>
		public int logicSeq; public long curJetton; public long timestamp; public long iBet; public int iLineCnt; public long iTotalWinScore;
		public long GrandScore; public long MajorScore; public long MinorScore; public long MiniScore;
		public SymbolList[] iLineBolck; public PayLineData[] winPayLineInfo;
		public bool bHaveJackPot; public bool bHaveSmallGame; public string periode; public bool bOpenGamble;
	}
	/// <summary>
	/// Free-spin result with the spin fields of SC_SUBS_GAME_START plus the free-game counters.
	/// Here bHaveJackPot is an int, not a bool, so code shared with the base spin must read it as a
	/// number.
	/// </summary>
	[Serializable] public class SC_SUBS_GAME_SMALLGAME_START
	{
		public int logicSeq; public long curJetton; public long timestamp; public long iBet; public int iLineCnt; public long iTotalWinScore;
		public long GrandScore; public long MajorScore; public long MinorScore; public long MiniScore;
		public SymbolList[] iLineBolck; public PayLineData[] winPayLineInfo;
		public int curTotalFreeTimes; public int curUseFreeTimes; public int PayLineNum; public int rmaindSelectDragonTimes; public int RedEnvelopeTimes;
		public bool bAddSmallGame; public int bHaveJackPot; public string periode; public bool bOpenGamble;
	}
	/// <summary>
	/// Reply to a dragon choice: the chosen wild's name, PayLineNum, the choices left and the
	/// free-spin counters. The bet and the four pools are repeated.
	/// </summary>
	[Serializable] public class SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON
	{
		public int logicSeq; public string SelectWildName; public int PayLineNum; public int rmaindSelectDragonTimes; public long iBet;
		public long GrandScore; public long MajorScore; public long MinorScore; public long MiniScore;
		public int curFreeTimes; public int curTotalFreeTimes; public bool bOpenGamble;
	}
	/// <summary>
	/// showDragonSeq holds the jackpot board's dragons as shorthand strings.
	/// </summary>
	[Serializable] public class SC_SUBS_GAME_START_JACKPOT { public int logicSeq; public string[] showDragonSeq; }
	[Serializable] public class SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
	{
		/// <summary>
		/// One turned card: dragon is what it showed. bAward, JackPotDragon, jackPotScore and
		/// totalWin carry the jackpot outcome, and curJetton holds the balance.
		/// </summary>
		public int logicSeq; public int dragonSeqIndex; public int posX; public string dragon; public long curJetton; public bool bAward;
		public string JackPotDragon; public long totalWin; public long jackPotScore; public bool bOpenGamble;
	}
	[Serializable] public class SC_SUBS_GAMBLE_SELECT_START { public int logicSeq; public long GambleAmount; public int[] cardHistory; }
	/// <summary>
	/// The gamble reply echoes the chosen suit and adds the drawn cardValue, the updated
	/// cardHistory, the new GambleAmount and the balance.
	/// </summary>
	[Serializable] public class SC_SUBS_GAMBLE_SELECT { public int logicSeq; public int[] cardHistory; public int selectNextCardSuit; public int cardValue; public long GambleAmount; public long curJetton; }
	/// <summary>
	/// Pool refresh with only the four jackpot scores and no logicSeq.
	/// </summary>
	[Serializable] public class SC_SUBS_UPDATE_JACKPOT_POOL { public long GrandScore; public long MajorScore; public long MinorScore; public long MiniScore; }
	[Serializable] public class SC_SUBS_BROAD_CHANGE_BET { public int logicSeq; public int bet; }
	[Serializable] public class SC_SUBS_SET_AUTO_TIMES { public int logicSeq; public int autoTimes; }
	/// <summary>
	/// Same fields as Sicbo's back-lobby reply, plus logicSeq and bMustOut.
	/// </summary>
	[Serializable] public class SC_SUBS_LEAVE { public int logicSeq; public string levelPlayerId; public bool result; public long jetton; public string reason; public bool bMustOut; }
	[Serializable] public class SC_SUBS_ROLL_OVER { public int logicSeq; public int pos; public long totalWin; public long curJetton; }
	/// <summary>
	/// playerState and sceneInfo are the same two fields that TableInfo carries, here sent with the
	/// new playerId and balance.
	/// </summary>
	[Serializable] public class SC_SUBS_CHANGE_PLAYER { public int logicSeq; public string playerId; public int playerState; public string sceneInfo; public long curJetton; }
	[Serializable] public class SC_SUBS_GAMBLE_WIN { public int logicSeq; public long winScore; public long curJetton; }
	[Serializable] public class SC_SUBS_GAME_OVER { public int logicSeq; public long totalWin; public long curJetton; }

	/// <summary>
	/// The event-9 payload of game 17 (both clients): the sub command as its action and the message
	/// of that action (1 roll over, 2 spin, 3 free spin, 4 jackpot card turned, 5 jackpot board,
	/// 6 player change, 7 dragon chosen, 8 leave, 10 gamble start, 11 bet changed, 12 auto times, 13 gamble card,
	/// 14 round over, 15 gamble won, 16 jackpot pool, 18 game over, 19 server closing).
	/// </summary>
	public sealed class GameNtfBean
	{
		public int action;
		public SC_SUBS_ROLL_OVER rollOverMsg;
		public SC_SUBS_GAME_START gameBeginMsg;
		public SC_SUBS_GAME_SMALLGAME_START freeGameMsg;
		public SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnOverMsg;
		public SC_SUBS_GAME_START_JACKPOT jackpotMsg;
		public SC_SUBS_CHANGE_PLAYER changePlayerMsg;
		public SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON selectDragonMsg;
		public SC_SUBS_LEAVE leaveMsg;
		public SC_SUBS_BROAD_CHANGE_BET changeBetMsg;
		public SC_SUBS_GAMBLE_SELECT_START gambleStartMsg;
		public SC_SUBS_SET_AUTO_TIMES autoTimesMsg;
		public SC_SUBS_GAMBLE_SELECT gambleSelectMsg;
		public SC_SUBS_GAMBLE_WIN gambleWinMsg;
		public SC_SUBS_UPDATE_JACKPOT_POOL jackpotPoolMsg;
		public SC_SUBS_GAME_OVER gameOverMsg;

		/// <summary>
		/// Each case decodes only its own class. A sub with no case returns a bean with only action
		/// set, so callers switch on action before reading a payload. Case order has no effect,
		/// which covers 11 standing before 10.
		/// </summary>
		public static GameNtfBean Read(int sub, string json)
		{
			GameNtfBean bean = new GameNtfBean();
			bean.action = sub;
			switch (sub)
			{
				case 1: bean.rollOverMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_ROLL_OVER>(json); break;
				case 2: bean.gameBeginMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_START>(json); break;
				case 3: bean.freeGameMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(json); break;
				case 4: bean.turnOverMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(json); break;
				case 5: bean.jackpotMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_START_JACKPOT>(json); break;
				case 6: bean.changePlayerMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_CHANGE_PLAYER>(json); break;
				case 7: bean.selectDragonMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(json); break;
				case 8: bean.leaveMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_LEAVE>(json); break;
				case 11: bean.changeBetMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(json); break;
				case 10: bean.gambleStartMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAMBLE_SELECT_START>(json); break;
				case 12: bean.autoTimesMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(json); break;
				case 13: bean.gambleSelectMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAMBLE_SELECT>(json); break;
				case 15: bean.gambleWinMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAMBLE_WIN>(json); break;
				case 16: bean.jackpotPoolMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_UPDATE_JACKPOT_POOL>(json); break;
				case 18: bean.gameOverMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_OVER>(json); break;
			}
			return bean;
		}

		/// <summary>
		/// Runs once at module load and stores Read under the key "17".
		/// </summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterGame17Reader()
		{
			LobbyManager.GameMessageReaders["17"] = (sub, json) => Read(sub, json);
		}
	}
}
