/*
 * Element type of SC_SUBS_GAME_STOP_BET.chairBetSure, holding charId, bet and two jetton totals as
 * ints.
 */
using System;

namespace AduQProto
{
	[Serializable]
	public class betSure
	{
		public int allPacketJetton;

		public int bet;

		public int charId;

		public int totalJetton;
	}
}
