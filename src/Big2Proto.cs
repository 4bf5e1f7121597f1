// Big Two (gameid "14") messages: JsonUtility DTOs of the hand history (SC_CMD_GAMERECORD rows)
// and of the deal.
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
	}

	/// <summary>The own hand dealt: server card codes (rank 1-13 plus 0, 16, 32 or 48 by suit).</summary>
	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		public int[] cardList;
		public int logicSeq;
	}
}
