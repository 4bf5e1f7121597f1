/*
 * Serializable message with the same single int uniqueId field as CS_SUBS_IS_ONLINE.
 */
using System;

namespace AduQProto
{
	[Serializable]
	public class SC_SUBS_IS_ONLINE
	{
		public int uniqueId;
	}
}
