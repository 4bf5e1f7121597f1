// Domino QiuQiu (gameid "5") game messages: JsonUtility DTOs carried in CMD_GAME_MESSAGE bodies.
// Sub commands (both ways): 1 enable chip, 2 game start, 3 ask for chip (notice bet), 4 send bet,
// 5 compare cards (result), 6 buy jackpot, 7 all face, 8 hand cards, 9 show last card, 10 add chips,
// 11 pre selection, 12 face score, 13 game status, 14 new turn, 16 jackpot change / show last card request.
using System;

namespace DominoProto
{
	public static class SubCmd
	{
		/// <summary>
		/// JACKPOT_CHANGE and SHOW_LAST_CARD share 16: the first is the server notice and the
		/// second the client request. Because C# rejects duplicate constant labels, one switch
		/// cannot hold both as cases. SHOW_LAST_CARD_RES is 9.
		/// </summary>
		public const int ENABLE_CHIP = 1, GAME_START = 2, ASK_FOR_CHIP = 3, SEND_BET = 4, COMP_CARDS = 5, BUY_JACKPOT = 6, ALL_FACE = 7,
			SEND_HAND_CARD = 8, SHOW_LAST_CARD_RES = 9, ADD_CHIPS = 10, PRE_SELECTION = 11, FACE_SCORE = 12, GAME_STATUS = 13, NEW_TURN = 14,
			JACKPOT_CHANGE = 16, SHOW_LAST_CARD = 16;
	}

	[Serializable]
	public class FixRoomTexasInfo
	{
		/// <summary>
		/// Room limits, the four per-hand-rank *Times values and the buy-jackpot stakes. gameStatus
		/// embeds the table status in the same shape as sub command 13.
		/// </summary>
		public long minGold;
		public long maxGold;
		public long smallBlind;
		public int royalFlushTimes;
		public int straightFlushTimes;
		public int fourKindTimes;
		public int fullHouseTimes;
		/// <summary>The three stakes of the table's buy-jackpot panel.</summary>
		public int[] buyJackpotList;
		public SC_SUBS_GAME_STATUS gameStatus;
	}

	[Serializable]
	public class ChairStatus
	{
		/// <summary>
		/// The chair is charId here and iCharId or CharId elsewhere. JsonUtility keys are
		/// case-sensitive, so each spelling must stay as it is.
		/// </summary>
		public int charId;
		public bool isPlaying;
		public bool bIsSet;
		public int betType;
		public long totalJetton;
		public string playerNickName;
	}

	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public ChairStatus[] chairStatusList;
		public int gamePlayingStatus;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_ENABLE_CHIP
	{
		public int iCharId;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int button;
		public int[] playerChairs;
		public long smallBlind;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_NOTICE_BET
	{
		/// <summary>
		/// The turn prompt: iCharId is the chair to act and waitTime its time. The pot and jetton
		/// amounts go with it, and bCanPot1, bCanPot3 and bCanPot5 switch the pot bet options.
		/// </summary>
		public int iCharId;
		public int waitTime;
		public bool bShowBet;
		public long iPot;
		public long iMyJetton;
		public long iTurnJetton;
		public long iAllInMost;
		public long callValue;
		public long iCurTurnMaxJetton;
		public long iRaiseLeast;
		public bool bCanPot1;
		public bool bCanPot3;
		public bool bCanPot5;
		public int logicSeq;
	}

	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public int betType;
		public long betCount;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		/// <summary>
		/// The reply repeats betCount and betType and adds the chair, its totalJetton and its
		/// allPacketJetton.
		/// </summary>
		public long betCount;
		public int betType;
		public int iCharId;
		public long totalJetton;
		public long allPacketJetton;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		/// <summary>
		/// cardList holds the cards as ints, and isFirstTurn is set for the first deal.
		/// </summary>
		public bool isFirstTurn;
		public int[] cardList;
	}

	[Serializable]
	public class SC_SUBS_SHOW_LAST_CARD
	{
		public int iCharId;
		public int card;
	}

	/// <summary>
	/// An empty request, which JsonUtility writes as {}.
	/// </summary>
	[Serializable]
	public class CS_SUBS_SHOW_LAST_CARD
	{
	}

	[Serializable]
	public class SC_SUBS_ADD_CHIPS
	{
		public int iCharId;
		public long addToJetton;
		public long allPacketJetton;
	}

	[Serializable]
	public class SC_SUBS_PRE_SELECTION
	{
		public int selectRes;
	}

	[Serializable]
	public class CS_SUBS_BUY_JACKPOT
	{
		public int jackpotVal;
	}

	[Serializable]
	public class SC_SUBS_BUY_JACKPOT
	{
		/// <summary>
		/// result and the stake jackpotVal of a jackpot purchase.
		/// </summary>
		public bool result;
		public int jackpotVal;
	}

	[Serializable]
	public class CmpPlayer
	{
		public int CharId;
		public string playerid;
		public string nickName;
		public long winJetton;
		public long totalJetton;
		public long feeJetton;
		public long allPacketJetton;
		public int[] cardList;
		public int[] holeCards;
		public int cardType;
		public bool directOver;
	}

	[Serializable]
	public class PotCmpRes
	{
		/// <summary>
		/// One pot's outcome: every player compared in it, the winners in WinnerList and the cards
		/// in ShowKeyCard.
		/// </summary>
		public CmpPlayer[] CmpPlayerList;
		public int winNoticeType;
		public int[] WinnerList;
		public int[] ShowKeyCard;
	}

	[Serializable]
	public class JackpotRes
	{
		public int CharId;
		public long winJetton;
	}

	[Serializable]
	public class SC_SUBS_COMP_CARDS_RES
	{
		/// <summary>
		/// GameResult holds one entry per pot, AllPlayerCmpRes one line per player and
		/// JackpotResult the jackpot payouts by chair.
		/// </summary>
		public PotCmpRes[] GameResult;
		public CmpPlayer[] AllPlayerCmpRes;
		public JackpotRes[] JackpotResult;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_ALL_FACE
	{
		public CmpPlayer[] players;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_FACE_SCORE
	{
		public int iCharId;
		public int score;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_NEW_TURN
	{
		public int turn;
		public long pot;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_JACKPOT_CHANGE
	{
		public long jackpot;
	}

	[Serializable]
	public class hisMemberInfo
	{
		public int iChairId;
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
		/// A stored round: memList has one entry per member, with selfChair and Button naming
		/// chairs. The room, blind and jackpot values are those of that round.
		/// </summary>
		public hisMemberInfo[] memList;
		public int selfChair;
		public int Button;
		public int time;
		public int mxPlayer;
		public long uniqueId;
		public int roomType;
		public int roomId;
		public long smallBlindCount;
		public long JackPot;
	}
}
