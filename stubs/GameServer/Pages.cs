// Stand-in server replies for the lobby pages' own requests: the password change (the old password
// is checked), the bank day records (the days that have bank records, or one day's records), and the
// buy-in page's opening notice.
using System;
using System.Linq;
using System.Text.Json;
using ClientProto;

namespace GameServer
{
    public sealed partial class Server
    {
        void RegisterPages()
        {
            On((int)enMSGID.CMD_CHANGE_PASSWORD, PagesChangePassword);
            On((int)enMSGID.CMD_BANK_DAY_RECORD, PagesDayRecords);
            On((int)enMSGID.CMD_BANK_DAY_RECORD_NUMBERGAME, PagesDayRecords);
            // the buy-in page opened at a chair: the client reads no reply to it
            On((int)enMSGID.CMD_OPEN_INPUT_MONEY, (s, req) => { });
        }

        void PagesChangePassword(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_CHANGE_PASSWORD>(req).body;
            var reply = new SC_CMD_QUERY_BANK { cmd = (int)enMSGID.CMD_CHANGE_PASSWORD, body = new SC_CMD_QUERY_BANK_body() };
            if (s.Account == null || b == null || s.Account.Password != b.oldPassword)
                reply.body.errmsg = "Wrong password";
            else if (string.IsNullOrEmpty(b.newPassword))
                reply.body.errmsg = "Empty password";
            else
            {
                s.Account.Password = b.newPassword;
                reply.body.result = true;
                // the client shows the reply's message as its tip either way
                reply.body.errmsg = "Password changed";
            }
            s.Send(reply);
        }

        /// <summary>An empty date lists the days (time = day, nominal = the day's total); a date lists that day.</summary>
        void PagesDayRecords(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_BANK_DAY_RECORD>(req);
            var trans = s.Account == null ? new BankTrans[0] : BankOf(s.Account).ToArray();
            BankTrans[] records;
            if (string.IsNullOrEmpty(b.date))
                records = trans.GroupBy(t => t.time.Split(' ')[0]).OrderByDescending(g => g.Key)
                    .Select(g => new BankTrans { time = g.Key, ket = g.Count().ToString(), nominal = g.Sum(t => long.Parse(t.nominal)).ToString(), status = string.Empty })
                    .ToArray();
            else
                records = trans.Where(t => t.time.Split(' ')[0] == b.date).ToArray();
            s.Send(new SC_CMD_BANK_DAY_RECORD { cmd = b.cmd, body = new SC_CMD_BANK_DAY_RECORD_body { date = b.date ?? string.Empty, records = records } });
        }
    }
}
