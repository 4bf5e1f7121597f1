using ClientProto;

/// <summary>
/// The bank payloads of events 20 (GE_KEY_BACK_OUERY_BANK) and 21 (GE_KEY_BACK_INSERT_BANK_GARTARO),
/// posted by LobbyManager and read by the bank pages.
/// </summary>
public partial class GlobalEventNotify
{
    /// <summary>Event 20: one bank query reply; only the field of the reply that came is set.</summary>
    public class GameHandleBankGartaro
    {
        public string server_msg;
        public SC_CMD_QUERY_BANK insert_support;
        public SC_CMD_QUERY_BANK_WITHDRAW query_withdraw;
        public SC_CMD_QUERY_BANK_STATUS query_status;
        public SC_CMD_QUERY_BANK query_support;
    }

    /// <summary>Event 21: the withdraw (insert) reply.</summary>
    public class GameEventTnsertBackGartaro
    {
        public int type;
        public string cus;
        public SC_CMD_QUERY_BANK insert_reply;
    }
}
