using BirdsPartyProto;

namespace Game20
{
	/// <summary>
	/// A room list of Super Dragon Deluxe or Birds Party as their room page reads it on event 9.
	/// </summary>
	public class EventParam1
	{
		public SC_SUBS_QUERY_ROOMLIST msg;
	}
}
