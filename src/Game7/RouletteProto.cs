// Protocol messages of Roulette (game "7"): the JSON bodies of its game messages (client ->
// server privatedata, server -> client body) and its room's fixRoomPrivate. Sicbo (13) and the
// game-12 table read the history messages of this namespace too.
using System;

namespace RouletteProto
{
    /// <summary>One bet: betType = BetType ordinal, betStart = number or area, betCount = chips.</summary>
    [Serializable]
    public class oneBet
    {
        /// <summary>
        /// This is an int here, but CS_SUBS_SEND_BET uses Game7.BetType. JsonUtility writes an enum
        /// as its integer, so both carry the same number.
        /// </summary>
        public int betType;
        public int betStart;
        /// <summary>
        /// A long, like every chip amount in these messages.
        /// </summary>
        public long betCount;
    }

    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public long jetton;
        public oneBet[] notSureBetList;
        public oneBet[] confirmBetLists;
    }

    /// <summary>
    /// Carried by the result, the status snapshot and the history reply. UIGame7DataStatistic joins
    /// each of these arrays with commas.
    /// </summary>
    [Serializable]
    public class historyBallLists
    {
        public int[] balls;
        public int[] bigLists;
        public int[] evenLists;
    }

    /// <summary>
    /// The current player's settlement, carried as nowPlayer of SC_SUBS_GAME_RESULET.
    /// </summary>
    [Serializable]
    public class ResultPlayer
    {
        public string playerid;
        public string nickName;
        public long bet;
        public long confirmBet;
        public long totalJetton;
        public long winLose;
    }

    [Serializable]
    public class WinBet
    {
        /// <summary>
        /// Typed as the enum, so JsonUtility reads its integer value.
        /// </summary>
        public Game7.BetType betType;
        public long winJetton;
    }

    /// <summary>
    /// Sub-command 7. It is also nested as GameStatus.lastResult.
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_RESULET
    {
        public int ball;
        public historyBallLists bigBallList;
        public ResultPlayer nowPlayer;
        public WinBet[] winBet;
        public int logicSeq;
    }

    /// <summary>
    /// The snapshot embedded in PveRoomRouletteInfo. Its gameStatus holds a Game7.GameState.
    /// </summary>
    [Serializable]
    public class GameStatus
    {
        public Game7.GameState gameStatus;
        public int logicSeq;
        public string gameUniqueId;
        public ChairStatus nowPlayer;
        public oneBet[] allConfirmBetLists;
        public historyBallLists bigBallList;
        public SC_SUBS_GAME_RESULET lastResult;
        /// <summary>
        /// Two second counts of the current phase, sent as ints.
        /// </summary>
        public int curOpAllSce;
        public int curOpRemainSec;
        /// <summary>
        /// The key is spelled vedioAddress and must stay so to match the JSON; SC_SUBS_GAME_START
        /// uses the same spelling.
        /// </summary>
        public string vedioAddress;
    }

    /// <summary>fixRoomPrivate of a roulette room; odds, blindMinLists and blindMaxLists are indexed by BetType.</summary>
    [Serializable]
    public class PveRoomRouletteInfo
    {
        public long blindMin;
        public long blindMax;
        public long[] blindShow;
        /// <summary>
        /// Lookups by BetType stay in range only when the server sends an entry for every BetType
        /// ordinal used.
        /// </summary>
        public long[] blindMinLists;
        public long[] blindMaxLists;
        /// <summary>
        /// Floats, unlike the long stake fields.
        /// </summary>
        public float[] odds;
        public GameStatus gameStatus;
    }

    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        /// <summary>
        /// Sent as its integer value.
        /// </summary>
        public Game7.BetType betType;
        public int betStart;
        public long betCount;
    }

    [Serializable]
    public class CS_SUBS_QUERY_HISTORY_DETAIL
    {
        public int historyUniqueId;
    }

    /// <summary>
    /// Sub-command 1: one bet per push, plus the player's total.
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public string playerid;
        public oneBet bet;
        public long totalJetton;
        public int logicSeq;
    }

    /// <summary>
    /// Sub-command 6. It has the same shape as SEND_SAME_GAME (5): an error text or the new bet
    /// list.
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_2X
    {
        public string playerid;
        public string errorMsg;
        public oneBet[] newBetLists;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_SEND_SAME_GAME
    {
        public string playerid;
        public string errorMsg;
        public oneBet[] newBetLists;
        public int logicSeq;
    }

    /// <summary>
    /// Sub-command 3. Sub-command 4 (CLEAR) below carries no list at all.
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_UNDO
    {
        public string playerid;
        public oneBet[] newBetLists;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET_CLEAR
    {
        public string playerid;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET_CONFIRM
    {
        public string playerid;
        public oneBet[] betConfirm;
        public int logicSeq;
    }

    /// <summary>
    /// Sub-command 8. The other roulette messages here use GameState, but this one carries no
    /// state.
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public string gameUniqueId;
        public int waitTime;
        public string vedioAddress;
        public int logicSeq;
    }

    /// <summary>
    /// Sub-command 9. It has the same shape as DEALING (10).
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_STOP_BET
    {
        public Game7.GameState gameStatus;
        public string gameUniqueId;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_DEALING
    {
        public Game7.GameState gameStatus;
        public string gameUniqueId;
        public int logicSeq;
    }

    /// <summary>
    /// Sub-command 13.
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_HISTORY
    {
        public historyBallLists bigBallList;
    }

    [Serializable]
    public class RowHistory
    {
        public int periode;
        public string type;
        public long amount;
        public long finalJetton;
        public int historyUniqueId;
        public string gameId;
        public int roomType;
    }

    /// <summary>
    /// Sub-command 14.
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY
    {
        public RowHistory[] his;
    }

    [Serializable]
    public class HistoryBet
    {
        public oneBet bet;
        public float odds;
        public long win;
        /// <summary>
        /// Times arrive as longs.
        /// </summary>
        public long time;
        public long winTime;
    }

    /// <summary>
    /// Sub-command 15. Here ball is an array, while the result message carries a single int.
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_HISTORY_Detail
    {
        public HistoryBet[] betLists;
        public int[] ball;
        public string gameId;
    }

    /// <summary>
    /// Sub-command 12.
    /// </summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
    }

    /// <summary>
    /// Sub-command 16.
    /// </summary>
    [Serializable]
    public class SC_SUBS_BET_ERROR
    {
        public string errorMsg;
        public int logicSeq;
    }
}
