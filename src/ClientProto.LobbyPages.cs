// Protocol messages of the lobby pages (mail, jackpot list, hand history, bank withdraw, buy-in,
// store): JsonUtility DTOs with public fields, named as the pages read them.
using System;
using System.Collections.Generic;

namespace ClientProto
{
    [Serializable] public partial class MailItem { public string mailid; public string title; public string date; public string information; public bool isReaded; }

    [Serializable] public partial class CS_CMD_QUERY_MAILBOX_body { public bool isInBox; }
    [Serializable] public partial class CS_CMD_QUERY_MAILBOX { public int cmd; public CS_CMD_QUERY_MAILBOX_body body; }
    [Serializable] public partial class SC_CMD_QUERY_MAILBOX_body { public MailItem[] mailList; public bool isInBox; }
    [Serializable] public partial class SC_CMD_QUERY_MAILBOX { public int cmd; public SC_CMD_QUERY_MAILBOX_body body; }

    [Serializable] public partial class CS_CMD_READ_MAIL_body { public bool isRead; public string mailId; }
    [Serializable] public partial class CS_CMD_READ_MAIL { public int cmd; public CS_CMD_READ_MAIL_body body; }
    [Serializable] public partial class SC_CMD_READ_MAIL_body { public bool result; public bool isRead; public string mailId; public string errmsg; }
    [Serializable] public partial class SC_CMD_READ_MAIL { public int cmd; public SC_CMD_READ_MAIL_body body; }

    [Serializable] public partial class CS_CMD_SEND_MAIL_body { public string title; public string content; }
    [Serializable] public partial class CS_CMD_SEND_MAIL { public int cmd; public CS_CMD_SEND_MAIL_body body; }
    [Serializable] public partial class SC_CMD_SEND_MAIL_body { public bool result; public string errmsg; }
    [Serializable] public partial class SC_CMD_SEND_MAIL { public int cmd; public SC_CMD_SEND_MAIL_body body; }

    [Serializable] public partial class JackPotItem { public string date; public string name; public long win; public int roomId; }
    [Serializable] public partial class JackPotGroup { public int jackPotType; public int nextSaveIndex; public JackPotItem[] itemList; }
    [Serializable] public partial class CS_CMD_QUERY_JACKPOT_WINLIST { public int cmd; public string gameid; }
    [Serializable] public partial class SC_CMD_QUERY_JACKPOT_WINLIST_body { public string gameid; public JackPotGroup[] jackpotGroupList; }
    [Serializable] public partial class SC_CMD_QUERY_JACKPOT_WINLIST { public int cmd; public SC_CMD_QUERY_JACKPOT_WINLIST_body body; }

    [Serializable] public partial class CS_CMD_ROOM_SITDOWN_body { public int chair; public string roomid; public long takeInJetton; }
    [Serializable] public partial class CS_CMD_ROOM_SITDOWN { public int cmd; public CS_CMD_ROOM_SITDOWN_body body; }
    [Serializable] public partial class CS_OPEN_INPUT_MONEY { public int cmd; public string gameid; public int sitNum; }

    /// <summary>Store message ids (the billing flow's own numbering).</summary>
    public enum MSG_TYPE { MSG_SUBS_ADD_CHIPS = 300, SVR_S2C_BUY_RESULT = 301, SVR_S2C_GET_MY_CUR_ITEM_LIST = 302 }
    [Serializable] public partial class CS_SUBS_ADD_CHIPS { public MSG_TYPE cmd; public string productId; public string receipt; public string transactionID; }

    [Serializable] public partial class CS_CMD_QUERY_BANK_body { public int type; public bool isLobby; public string code; }
    [Serializable] public partial class CS_CMD_QUERY_BANK { public int cmd; public CS_CMD_QUERY_BANK_body body; }
    [Serializable] public partial class CS_CMD_INSERT_BANK_body { public long amount; }
    [Serializable] public partial class CS_CMD_INSERT_BANK { public int cmd; public CS_CMD_INSERT_BANK_body body; }
    [Serializable] public partial class SC_CMD_QUERY_BANK_WITHDRAW_body { public long balance; }
    [Serializable] public partial class SC_CMD_QUERY_BANK_WITHDRAW { public int cmd; public int type; public SC_CMD_QUERY_BANK_WITHDRAW_body body; }
    [Serializable] public partial class BankTrans { public string time; public string ket; public string nominal; public string status; }
    [Serializable] public partial class SC_CMD_QUERY_BANK_STATUS_body { public BankTrans[] trans; }
    [Serializable] public partial class SC_CMD_QUERY_BANK_STATUS { public int cmd; public int type; public SC_CMD_QUERY_BANK_STATUS_body body; }
    [Serializable] public partial class SC_CMD_QUERY_BANK_body { public bool result; public string errmsg; }
    [Serializable] public partial class SC_CMD_QUERY_BANK { public int cmd; public int type; public SC_CMD_QUERY_BANK_body body; }
}

namespace ClientProto
{
    [Serializable] public partial class CS_CMD_BANK_DAY_RECORD { public int cmd; public string date; public int page; }
    [Serializable] public partial class SC_CMD_BANK_DAY_RECORD_body { public string date; public BankTrans[] records; }
    [Serializable] public partial class SC_CMD_BANK_DAY_RECORD { public int cmd; public SC_CMD_BANK_DAY_RECORD_body body; }
    [Serializable] public partial class CS_CMD_CHANGE_PASSWORD_body { public string oldPassword; public string newPassword; }
    [Serializable] public partial class CS_CMD_CHANGE_PASSWORD { public int cmd; public CS_CMD_CHANGE_PASSWORD_body body; }
}
