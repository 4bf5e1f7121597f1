/*
 * Serializable message that carries one integer, uniqueId, and no behavior.
 */
using System;

namespace AduQProto
{
	[Serializable]
	public class CS_SUBS_IS_ONLINE
	{
		public int uniqueId;
	}
}
