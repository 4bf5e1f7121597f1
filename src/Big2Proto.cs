// Big Two (gameid "14") messages: JsonUtility DTOs of the hand history (SC_CMD_GAMERECORD rows),
// of the deal and of the hand's play (turns, plays and passes, the result).
using System;

namespace Big2Proto
{
	[Serializable]
	public class hisMemberInfo
	{
		public int iChairId;
		public long winJetton;
		public long totalJetton;
		public string name;
		public string icon;
		public int cardCount;
	}

	[Serializable]
	public class GameHistory
	{
		public int time;
		public int roomId;
		public long uniqueId;
		public long blind;
		public int chair;
		public hisMemberInfo[] memList;
		public int[] handLeftCard;
	}

	/// <summary>The sub-commands of the Big Two game messages.</summary>
	public static class SubCmd
	{
		public const int SEND_HAND_CARD = 2;
		public const int NOTICE_TURN = 3;
		public const int SEND_CARD = 4;
		public const int GAME_RESULT = 5;
	}

	/// <summary>The own hand dealt: server card codes (rank 1-13 plus 0, 16, 32 or 48 by suit).</summary>
	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		public int[] cardList;
		public int logicSeq;
	}

	/// <summary>Whose turn it is, the play to beat (none: a free lead) and the card a first lead must hold (0: none).</summary>
	[Serializable]
	public class SC_SUBS_NOTICE_TURN
	{
		public int iCharId;
		public int lastType;
		public int[] lastCards;
		public int mustCard;
		public int logicSeq;
	}

	/// <summary>The own play (cards as server codes and their hand type, Big2HandType); no cards: a pass.</summary>
	[Serializable]
	public class CS_SUBS_SEND_CARD
	{
		public int[] cardList;
		public int cardType;
	}

	/// <summary>A seat's play or pass, told to the table, with the cards the seat has left.</summary>
	[Serializable]
	public class SC_SUBS_SEND_CARD
	{
		public int iCharId;
		public int[] cardList;
		public int cardType;
		public int leftCount;
		public int logicSeq;
	}

	/// <summary>The hand's end: each seat's win (negative: loss), coins and cards left.</summary>
	[Serializable]
	public class SC_SUBS_GAME_RESULT
	{
		public hisMemberInfo[] memList;
		public int logicSeq;
	}
}
