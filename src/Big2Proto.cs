// Big Two (gameid "14") messages: JsonUtility DTOs of the hand history (SC_CMD_GAMERECORD rows).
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
}
