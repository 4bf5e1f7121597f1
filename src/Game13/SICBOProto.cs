// Protocol messages of Sicbo (game "13"): the JSON bodies of its game messages and its room's
// fixRoomPrivate. Same shapes as Roulette's, with three dice (ball is int[]) and the leopard rule;
// the result's player, the bet rows and their details are Roulette's own classes.
using System;

namespace SICBOProto
{
    /// <summary>One bet: betType = OddsType, betStart = the dice number or area, betCount = chips.</summary>
    [Serializable]
    public class oneBet
    {
        /// <summary>
        /// JsonUtility matches every field name in this file to its JSON key exactly, case
        /// included, so a renamed field is no longer filled and keeps its default value after
        /// decoding.
        /// </summary>
        public Game13.OddsType betType;
        public int betStart;
        public long betCount;
    }

    /// <summary>
    /// One chair's state: the player, their jetton and two separate bet lists, notSureBetList and
    /// confirmBetLists, both in the oneBet shape.
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public long jetton;
        public oneBet[] notSureBetList;
        public oneBet[] confirmBetLists;
    }

    [Serializable]
    public class historyBallLists
    {
        public int[] balls;
        public int[] bigLists;
        public int[] evenLists;
    }

    [Serializable]
    public class WinBet
    {
        public Game13.OddsType betType;
        public long winJetton;
    }

    [Serializable]
    public class SC_SUBS_GAME_RESULET
    {
        /// <summary>
        /// ball holds the round's three dice. winBet lists what each bet type paid. nowPlayer is
        /// Roulette's ResultPlayer, so its shape follows RouletteProto.
        /// </summary>
        public int[] ball;
        public historyBallLists bigBallList;
        public RouletteProto.ResultPlayer nowPlayer;
        public WinBet[] winBet;
        public int logicSeq;
    }

    [Serializable]
    public class GameStatus
    {
        public Game13.GameStateType gameStatus;
        public int logicSeq;
        public string gameUniqueId;
        public ChairStatus nowPlayer;
        public oneBet[] allConfirmBetLists;
        public historyBallLists bigBallList;
        /// <summary>
        /// lastResult embeds a whole result in the same shape as the sub-command 7 message, so the
        /// previous round comes with the status itself.
        /// </summary>
        public SC_SUBS_GAME_RESULET lastResult;
        public int curOpAllSce;
        public int curOpRemainSec;
        public string vedioAddress;
        public Game13.LeopardType leopardType;
    }

    /// <summary>fixRoomPrivate of a sicbo room; odds, blindMinLists and blindMaxLists are indexed by OddsType.</summary>
    [Serializable]
    public class PveRoomSICBOInfo
    {
        /// <summary>
        /// blindMin and blindMax are the room-wide limits as ints, while bet amounts elsewhere are
        /// long. The per-type limits are in the two lists below.
        /// </summary>
        public int blindMin;
        public int blindMax;
        public int[] blindShow;
        public int[] blindMinLists;
        public int[] blindMaxLists;
        public float[] odds;
        public GameStatus gameStatus;
    }

    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        /// <summary>
        /// Same three fields and names as oneBet, so a request can be filled field by field from a
        /// oneBet.
        /// </summary>
        public Game13.OddsType betType;
        public int betStart;
        public long betCount;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public string playerid;
        public oneBet bet;
        public long totalJetton;
        public int logicSeq;
    }

    /// <summary>
    /// Same shape as SC_SUBS_SEND_SAME_GAME: errorMsg plus the player's new bet lists. Read decodes
    /// this one for sub 6 and the other for sub 5.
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
    /// newBetLists carries the player's bets after the undo. The clear reply below carries no list,
    /// only the player and logicSeq.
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
        /// <summary>
        /// betConfirm lists the bets this reply reports as confirmed for playerid.
        /// </summary>
        public oneBet[] betConfirm;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public string gameUniqueId;
        public int waitTime;
        public string vedioAddress;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_STOP_BET
    {
        public Game13.GameStateType gameStatus;
        public string gameUniqueId;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_DEALING
    {
        public Game13.GameStateType gameStatus;
        public string gameUniqueId;
        public int logicSeq;
    }

    /// <summary>
    /// JsonUtility cannot decode a bare JSON array, so every history reply wraps its list or record
    /// in an object field.
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_HISTORY
    {
        public historyBallLists bigBallList;
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY
    {
        public RouletteProto.RowHistory[] his;
    }

    [Serializable]
    public class BallHistory
    {
        /// <summary>
        /// One entry of the ball history: the dice of a round and the periode the server gives for
        /// it.
        /// </summary>
        public int[] ball;
        public int periode;
    }

    [Serializable]
    public class SC_SUBS_QUERY_BALL_HISTORY
    {
        public BallHistory[] his;
    }

    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        /// <summary>
        /// Same four fields as the leave reply of game 17, which adds logicSeq and bMustOut.
        /// </summary>
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
    }

    [Serializable]
    public class SC_SUBS_BET_ERROR
    {
        public string errorMsg;
        public int logicSeq;
    }
}
