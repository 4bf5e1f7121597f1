using BirdsPartyProto;

namespace Game21
{
	/// <summary>
	/// A Birds Party room list as the room page reads it on event 9.
	/// </summary>
	public class EventParam1
	{
		public SC_SUBS_QUERY_ROOMLIST msg;
	}
}
