// Texas Hold'em (gameid "4") game messages: JsonUtility DTOs carried in CMD_GAME_MESSAGE bodies.
// Sub commands: 1 game start (blinds), 2 hand cards, 3 ask for bet, 4 send bet (client request and
// server notice), 5 public cards, 6 buy jackpot, 7 compare cards (showdown and pots), 8 pre selection.
using System;

namespace TexaspokerProto
{
	public static class SubCmd
	{
		/// <summary>
		/// These numbers must match the header's list; SEND_BET 4 serves both the client request
		/// and the server notice, which are separate classes.
		/// </summary>
		public const int GAME_START = 1, SEND_HAND_CARD = 2, NOTICE_BET = 3, SEND_BET = 4, PUBLIC_CARD = 5, BUY_JACKPOT = 6, COMP_CARDS = 7, PRE_SELECTION = 8;
	}

	[Serializable]
	public class FixRoomTexasInfo
	{
		/// <summary>
		/// Money here is long, while the SaKong room info uses int.
		/// </summary>
		public long minGold;
		public long maxGold;
		public long smallBlind;
		public long bigBlind;
		/// <summary>The three stakes of the table's buy-jackpot panel.</summary>
		public int[] buyJackpotList;
	}

	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int button;
		public int smallBlindChair;
		public int bigBlindChair;
		public long smallBlind;
		public long bigBlind;
		public int[] playerChairs;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		public int iCharId;
		public int[] cardList;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_NOTICE_BET
	{
		/// <summary>
		/// The notice carries the amounts for the chair named by iCharId, together with waitTime.
		/// </summary>
		public int iCharId;
		public long callValue;
		public long iRaiseLeast;
		public long iMyJetton;
		public long iPot;
		public int waitTime;
		public int logicSeq;
	}

	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		/// <summary>
		/// The request holds only the type and amount; SC_SUBS_SEND_BET echoes both along with the
		/// chair, the balances and the pot.
		/// </summary>
		public int betType;
		public long betCount;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public int iCharId;
		public int betType;
		public long betCount;
		public long totalJetton;
		public long allPacketJetton;
		public long pot;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_PUBLIC_CARD
	{
		public int[] cardList;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_PRE_SELECTION
	{
		public int selectRes;
	}

	[Serializable]
	public class CS_SUBS_BUY_JACKPOT
	{
		/// <summary>
		/// The same int type as the entries of FixRoomTexasInfo.buyJackpotList; SC_SUBS_BUY_JACKPOT
		/// returns the value along with result.
		/// </summary>
		public int jackpotVal;
	}

	[Serializable]
	public class SC_SUBS_BUY_JACKPOT
	{
		public bool result;
		public int jackpotVal;
	}

	[Serializable]
	public class CmpPlayer
	{
		public int CharId;
		public string playerid;
		public long winJetton;
		public long totalJetton;
		public long feeJetton;
		public int[] cardList;
		public int[] holeCards;
		public int cardType;
	}

	[Serializable]
	public class PotCmpRes
	{
		/// <summary>
		/// One PotCmpRes per pot: its players, its amount and WinnerList.
		/// </summary>
		public CmpPlayer[] CmpPlayerList;
		public int winNoticeType;
		public long potJetton;
		public int[] WinnerList;
	}

	[Serializable]
	public class SC_SUBS_COMP_CARDS_RES
	{
		/// <summary>
		/// GameResult is split by pot, while AllPlayerCmpRes is a single CmpPlayer list for the
		/// whole hand.
		/// </summary>
		public PotCmpRes[] GameResult;
		public CmpPlayer[] AllPlayerCmpRes;
		public int logicSeq;
	}

	[Serializable]
	public class hisMemberInfo
	{
		public int iChairId;
		public string id;
		public string name;
		public string icon;
		public int[] handCards;
		public long winJetton;
		public long feeJetton;
		public bool bIsSet;
		public bool bIsPlay;
		public int betState;
	}

	[Serializable]
	public class GameHistory
	{
		/// <summary>
		/// A saved hand: each hisMemberInfo keeps a chair, hand cards, and win and fee amounts.
		/// </summary>
		public hisMemberInfo[] memList;
		public int[] publicCardList;
		public int selfChair;
		public int Button;
		public int time;
		public int mxPlayer;
		/// <summary>
		/// uniqueId is a long here, while the SaKong messages carry gameUniqueId as a string.
		/// </summary>
		public long uniqueId;
		public int roomType;
		public int roomId;
		public long smallBlindCount;
		public long bigBlindCount;
		public long JackPot;
	}
}
