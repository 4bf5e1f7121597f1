/*
 * Serializable message holding a ChairStatus array, an int history array, integer ids, a sequence
 * number and a wait time.
 */
using System;

namespace AduQProto
{
	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int button;

		public int gameUniqueId;

		public int logicSeq;

		public ChairStatus[] playerIdList;

		public int[] shortHistory;

		public int waitTime;
	}
}
