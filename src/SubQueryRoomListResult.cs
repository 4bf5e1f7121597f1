/// <summary>
/// A Nostrum Gems room list as the room page reads it (event NT_SC_SUBS_QUERY_ROOMLIST).
/// </summary>
public class SubQueryRoomListResult
{
	public NostrumProto.SC_SUBS_QUERY_ROOMLIST mQueryLst;
}
