/*
 * Serializable message with a betSure entry per chair, a BandarGameState, a sequence number and a
 * wait time.
 */
using System;

namespace AduQProto
{
	[Serializable]
	public class SC_SUBS_GAME_STOP_BET
	{
		public betSure[] chairBetSure;

		public BandarGameState gameStatus;

		/// <summary>
		/// Typed as a string here, while SC_SUBS_GAME_START carries gameUniqueId as an int.
		/// </summary>
		public string gameUniqueId;

		public int logicSeq;

		public int waitTime;
	}
}
