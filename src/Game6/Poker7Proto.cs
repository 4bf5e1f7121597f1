// Protocol messages of Seven Poker (game "6"): the JSON bodies of its game messages (client ->
// server privatedata, server -> client body), its room's fixRoomPrivate and its history rows.
// Cards are ints; each push carries the room's logicSeq.
using System;
using Game6;

namespace Poker7Proto
{
    /// <summary>
    /// The current player's seat, carried as nowPlayer in SC_SUBS_GAME_START and
    /// SC_SUBS_GAME_STATUS.
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
        /// <summary>
        /// JsonUtility fills fields by exact name. These names must match the JSON keys letter for
        /// letter and case for case, or the field keeps its default.
        /// </summary>
        public string playerid;
        public string playerNickName;
        public int[] holeCards;
        public int fullSet;
        public long totalJetton;
        public long allPacketJetton;
        public int[] betLists;
    }

    /// <summary>
    /// The current player's settlement, carried as nowPlayer of a comparison result. Besides
    /// winJetton, each kind of win arrives in its own field.
    /// </summary>
    [Serializable]
    public class ResultPlayer
    {
        public string playerid;
        public long winJetton;
        public long jpWin;
        public long fullWin;
        public long murniWin;
        public long shadowWin;
        public long totalJetton;
    }

    /// <summary>
    /// Parsed for sub-commands 7 and 8 and also nested as SC_SUBS_GAME_STATUS.gameResult.
    /// </summary>
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int[] cardList;
        public int cardType;
        public int jPCardType;
        public int[] ShowKeyCard;
        public ResultPlayer nowPlayer;
        public int logicSeq;
    }

    /// <summary>
    /// Sub-command 10 (seqData). The same shape is embedded in the room's fixRoomPrivate as
    /// PveRoomPoker7Info.gameStatus.
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        /// <summary>
        /// If GameStatus is an enum, JsonUtility reads it from its integer value.
        /// </summary>
        public GameStatus gameStatus;
        public int gameUniqueId;
        public int logicSeq;
        public int fullSet;
        public int[] mWinGet;
        public int[] bBet;
        public ChairStatus nowPlayer;
        /// <summary>
        /// Holds a whole comparison result inside the status, nested one level deep.
        /// </summary>
        public SC_SUBS_COMP_CARDS_RES gameResult;
    }

    /// <summary>fixRoomPrivate of a Seven Poker room.</summary>
    [Serializable]
    public class PveRoomPoker7Info
    {
        public int blind;
        public int callInCoin;
        public int coinToCash;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    [Serializable]
    public class CS_SUBS_CALL_IN
    {
        public long nowCoin;
        public long callCoinCount;
    }

    [Serializable]
    public class CS_SUBS_SET_FULL
    {
        public int card;
    }

    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betType;
    }

    /// <summary>
    /// Sub-command 9 (gameStartData).
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public ChairStatus nowPlayer;
        public int gameUniqueId;
        public GameStatus gameStatus;
        public int[] murniWinGet;
        public int logicSeq;
    }

    /// <summary>
    /// Shared by sub-commands 4 and 5 (sendBetData).
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int betType;
        public int[] betLists;
        /// <summary>
        /// A plain int here, whereas GAME_START and GAME_STATUS use GameStatus.
        /// </summary>
        public int mGameState;
        public int[] murniWinGet;
        public long allPacketJetton;
        public long totalJetton;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int[] cardList;
        public int logicSeq;
    }

    /// <summary>
    /// Shared by sub-commands 1 and 2 (callInData).
    /// </summary>
    [Serializable]
    public class SC_SUBS_CALL_IN
    {
        public long nowCoin;
        public long allPacketJetton;
        public int logicSeq;
    }

    /// <summary>
    /// Sub-command 3. The client's CS_SUBS_SET_FULL carries the same card field without logicSeq.
    /// </summary>
    [Serializable]
    public class SC_SUBS_SET_FULL
    {
        public int card;
        public int logicSeq;
    }

    /// <summary>
    /// Sub-command 15 (refreshBalanceData).
    /// </summary>
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long allPacketJetton;
        public int logicSeq;
    }

    /// <summary>
    /// Sub-command 13 (backLobbyData).
    /// </summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
    }

    /// <summary>One row of the Seven Poker history (time in seconds since 1970).</summary>
    [Serializable]
    public class GameHistory
    {
        public int uniqueId;
        public int roomId;
        public long time;
        public string name;
        public long bet;
        public long score;
        public string tipe;
        public int[] cardList;
        public int[] ShowKeyCard;
    }

    // The room list of Seven Poker (UIRoomSevenPage): each room's last leader, its top pots and
    // the hands of today and yesterday.
    [Serializable]
    public class RoomRow
    {
        public int roomId;
        public string nowName;
        public long royal;
        public long k5;
        public long str;
        public long k4;
        public int[] hisToday;
        public int[] hisYesterday;
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public RoomRow[] roomList;
        public int roomType;
        public int[] roomTypeList;
        public string willShowMessage;
    }
}
