using JokerPokerProto;

/// <summary>Event 42 for the Joker Poker room page: the room list reply.</summary>
public class Query_RoomList_Result
{
	public SC_SUBS_QUERY_ROOMLIST param;
}

/// <summary>Event 9, sub-command 19: the jackpot push the room page's ticker follows.</summary>
public class Push_Notice_Result
{
	public SC_SUBS_QUERY_JACKPOT param;
}
