// Protocol messages of the lottery game (game "40"): JSON bodies carried in the game message
// (client -> server privatedata, server -> client body). Odds and discounts are in ten-thousandths
// (25000 = 2.5x, disc 1000 = 10%). Fields are those the lottery pages read and write.
using System;

namespace LotteryProto
{
    [Serializable]
    public partial class oneBet
    {
        public int countryType;
        public int roomType;
        public int betType;
        public int betType_2;
        /// <summary>
        /// A string, so a number written with leading zeros, such as 0123, keeps them.
        /// </summary>
        public string betNumber;
        public long betJetton;
        public long betActualJetton;
        /// <summary>
        /// In ten-thousandths: 1000 is 10%, which on a betJetton of 500 comes to 50.
        /// </summary>
        public int disc;
        /// <summary>
        /// Also in ten-thousandths: 25000 is 2.5x, so a stake of 200 at those odds gives 500;
        /// odds_1 and odds_2 sit on the same scale.
        /// </summary>
        public int odds;
        public int odds_1;
        public int odds_2;
        public string periode;
        public string bet_time;
    }

    [Serializable]
    public partial class roomOdds
    {
        public int betType;
        public int odds;
        public int odds_1;
        public int odds_2;
    }

    [Serializable]
    public partial class roomDisc
    {
        /// <summary>
        /// Four discounts on the same ten-thousandths scale as oneBet.disc.
        /// </summary>
        public int disc_normal;
        public int disc_2d;
        public int disc_3d;
        public int disc_4d;
    }

    [Serializable]
    public partial class specalNumDetail
    {
        public string specalNum;
        public int odds;
    }

    [Serializable]
    public partial class specalNumRoomOdds
    {
        public int betType;
        public specalNumDetail[] detail;
    }

    [Serializable]
    public partial class oneRoom
    {
        public int roomType;
        public int multiple;
        public int minBet;
        public int maxBet;
        public roomDisc disc;
        public roomOdds[] odds;
        /// <summary>
        /// specailOdds and blockNum share the type specalNumRoomOdds; each entry is a betType with
        /// a list of specalNum and odds pairs.
        /// </summary>
        public specalNumRoomOdds[] specailOdds;
        public specalNumRoomOdds[] blockNum;
    }

    [Serializable]
    public partial class CS_SUBS_SEND_BET
    {
        /// <summary>
        /// One request can carry several bets.
        /// </summary>
        public oneBet[] betLists;
    }

    [Serializable]
    public partial class SC_SUBS_SEND_BET
    {
        public bool isOk;
        public string error;
        public string playerid;
        public long totalJetton;
        public int logicSeq;
        /// <summary>
        /// The reply sends betLists back together with isOk, the new totalJetton and logicSeq.
        /// </summary>
        public oneBet[] betLists;
        public string strRef;
        public string statusWord;
    }

    [Serializable]
    public partial class SC_SUBS_GAME_STATUS
    {
        public int countryType;
        public string dateStr;
        public string gameUniqueId;
        public bool isPlayModeA;
        public int logicSeq;
        /// <summary>
        /// Each room's limits, discounts and odds tables come together in this one message.
        /// </summary>
        public oneRoom[] roomLists;
    }

    [Serializable]
    public partial class SC_SUBS_REFRESH_BALANCE
    {
        /// <summary>
        /// Same shape as the Joker Poker balance refresh: allPacketJetton with logicSeq.
        /// </summary>
        public long allPacketJetton;
        public int logicSeq;
    }

    [Serializable]
    public partial class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string levelPlayerId;
        public long jetton;
        public string reason;
    }
}
