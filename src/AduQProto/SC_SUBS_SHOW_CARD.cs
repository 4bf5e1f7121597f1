/*
 * Serializable message pairing an integer charId with an int array cardList.
 */
using System;

namespace AduQProto
{
	[Serializable]
	public class SC_SUBS_SHOW_CARD
	{
		public int charId;

		public int[] cardList;
	}
}
