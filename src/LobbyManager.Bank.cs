/*
 * Binds bank and password replies to events at module load and sends the matching requests as JSON
 * through Send. The three bank queries share one event type and one key; each reply fills only its
 * own field (withdraw, status or support), so a listener tells them apart by which field is set.
 * The deposit reply gets its own event and key, and the password reply only shows a notice.
 */
using ClientProto;
using UnityEngine;

/// <summary>
/// The lobby pages' requests and replies: the bank replies reposted as events 20/21, the bank day
/// records, the password change.
/// </summary>
public partial class LobbyManager
{
    /// <summary>
    /// A module initializer runs once when the assembly loads, so these listeners exist before any
    /// LobbyManager instance; each lambda fetches GlobalEventNotify only when a reply arrives.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void RegisterPagesReplies()
    {
        LMNetManager.AddEventListener(enMSGID.CMD_QUERY_BANK_WITHDRAW, (MNetMsg msg) =>
            PostBank(new GlobalEventNotify.GameHandleBankGartaro { query_withdraw = msg.Parse<SC_CMD_QUERY_BANK_WITHDRAW>() }));
        LMNetManager.AddEventListener(enMSGID.CMD_QUERY_BANK_STATUS, (MNetMsg msg) =>
            PostBank(new GlobalEventNotify.GameHandleBankGartaro { query_status = msg.Parse<SC_CMD_QUERY_BANK_STATUS>() }));
        LMNetManager.AddEventListener(enMSGID.CMD_QUERY_BANK, (MNetMsg msg) =>
            PostBank(new GlobalEventNotify.GameHandleBankGartaro { query_support = msg.Parse<SC_CMD_QUERY_BANK>() }));
        LMNetManager.AddEventListener(enMSGID.CMD_BANK_INSERT, (MNetMsg msg) =>
        {
            // The deposit reply is read with the bank query's shape; its type is copied to the
            // event so the page can tell which deposit it answers.
            SC_CMD_QUERY_BANK reply = msg.Parse<SC_CMD_QUERY_BANK>();
            GlobalEventNotify.GameEventTnsertBackGartaro evt = new GlobalEventNotify.GameEventTnsertBackGartaro();
            evt.type = reply.type;
            evt.insert_reply = reply;
            MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_INSERT_BANK_GARTARO, evt);
        });
        LMNetManager.AddEventListener(enMSGID.CMD_CHANGE_PASSWORD, (MNetMsg msg) =>
        {
            // The password reply is read with the bank shape too, using only body.result and
            // errmsg.
            SC_CMD_QUERY_BANK reply = msg.Parse<SC_CMD_QUERY_BANK>();
            // A refusal shows errmsg in a box; success, or a reply with no body, shows errmsg (or
            // empty text) as a tip.
            if (reply.body != null && !reply.body.result)
                GameManager.ShowNotice(reply.body.errmsg, GameManager.BOXTIPTYPE.enType_Box, "");
            else
                GameManager.ShowNotice(reply.body == null ? string.Empty : reply.body.errmsg, GameManager.BOXTIPTYPE.enType_Tip, "");
        });
    }

    private static void PostBank(GlobalEventNotify.GameHandleBankGartaro evt)
    {
        MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(GlobalEventNotify.GAME_EVENT_KEY.GE_KEY_BACK_OUERY_BANK, evt);
    }

    /// <summary>Asks for the bank records of a day (cmd 67: lobby; an empty date lists the days).</summary>
    public void NtfReplaySPages(int cmd, string date, int page)
    {
        CS_CMD_BANK_DAY_RECORD request = new CS_CMD_BANK_DAY_RECORD();
        request.cmd = cmd;
        request.date = date;
        request.page = page;
        Send(request);
    }

    /// <summary>The same request for the number game's own records (cmd 88).</summary>
    public void NtfReplaySPagesSeperate(int cmd, string date, int page)
    {
        // The caller's cmd goes through unchanged, so passing 88 is what asks for the number
        // game's records.
        NtfReplaySPages(cmd, date, page);
    }

    /// <summary>Changes the password; the server checks the old one.</summary>
    public void UpdatePassword(string oldPassword, string newPassword)
    {
        CS_CMD_CHANGE_PASSWORD request = new CS_CMD_CHANGE_PASSWORD();
        // This cmd must match the listener registered above, which shows the result notice.
        request.cmd = (int)enMSGID.CMD_CHANGE_PASSWORD;
        request.body = new CS_CMD_CHANGE_PASSWORD_body();
        request.body.oldPassword = oldPassword;
        request.body.newPassword = newPassword;
        Send(request);
    }
}
