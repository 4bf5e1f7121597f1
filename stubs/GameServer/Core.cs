// Game server stand-in: login (an account is made on its first login; a known account
// with another password is refused), register, the game and server lists, heartbeat, reconnect
// login and revert, language, the ad query, rooms (list, enter, sit down with a buy-in, add chips,
// back to lobby), mail (unread count, list, read, delete, send), jackpot and balance queries, the
// jackpot winner list, game history and the bank. Every reply is computed from the request and the
// server's state: accounts with coins, rooms with their members, mail, bank records.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using ClientProto;

namespace GameServer
{
    /// <summary>A room of a game: its members sit on chairs with the chips they took in.</summary>
    public sealed class Room
    {
        public string GameId, RoomId;
        public int RoomType, MaxMember = 9;
        public long MinGold, MaxGold;
        public readonly List<RoomMember> Members = new List<RoomMember>();
    }

    /// <summary>One mail of an account.</summary>
    public sealed class Mail
    {
        public string Id, Title, Content, Date;
        public bool InBox, Read;
    }

    public sealed partial class Server
    {
        /// <summary>The games this server answers, as the game list sends them (gameid, name).</summary>
        public static readonly string[][] Games =
        {
            new[] { "4", "Texas" }, new[] { "5", "Domino" }, new[] { "6", "SevenPoker" }, new[] { "7", "Roulette" },
            new[] { "8", "BandarDaDu" }, new[] { "9", "BandarQ" }, new[] { "10", "BandarADuQ" }, new[] { "11", "BandarSaKong" },
            new[] { "12", "Oglok" }, new[] { "13", "Sicbo" }, new[] { "14", "Big2" }, new[] { "17", "FiveDragon" }, new[] { "1017", "FiveDragonNew" },
            new[] { "18", "TelriVex" }, new[] { "19", "SuperDragon" }, new[] { "20", "SuperDragonDeluxe" }, new[] { "21", "BirdsParty" },
            new[] { "25", "NostrumGems" }, new[] { "30", "FiveJoker" }, new[] { "40", "Lottery" },
        };
        /// <summary>The refusal a known account gets for another password (shown by the client's message box).</summary>
        public const string WrongPassword = "Wrong account or password";
        public const string AccountExists = "Account already exists";

        readonly Dictionary<(string, string), Room> rooms = new Dictionary<(string, string), Room>();
        readonly List<(string gameId, int type, string name, long win, int roomId, DateTime date)> jackpotWins = new List<(string, int, string, long, int, DateTime)>();
        /// <summary>The shared jackpot pool; games add to it and pay from it.</summary>
        public long Jackpot;
        /// <summary>The login's chips flag: false gives cash accounts, whose buy-in offers the bank.</summary>
        public bool ChipsAccounts = true;
        long nextMailId;

        void RegisterCore()
        {
            GameMessageCmd = (int)enMSGID.CMD_GAME_MESSAGE;
            Jackpot = 1000000 + Random.Next(1000000);
            On((int)enMSGID.CMD_LOGIN, CoreLogin);
            On((int)enMSGID.CMD_REGISTER, CoreRegister);
            On((int)enMSGID.CMD_HEARTBEAT, (s, req) => s.SendJson("{\"cmd\":" + (int)enMSGID.CMD_HEARTBEAT + ",\"time\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "}"));
            On((int)enMSGID.CMD_RECONNECT_LOGIN, CoreReconnectLogin);
            On((int)enMSGID.CMD_REVERT_GAME, (s, req) => { if (s.Account != null && RoomOf(s.Account) != null) SendRoomEnter(s, RoomOf(s.Account), true); });
            On((int)enMSGID.CMD_LANGUAGE_CHOOSE, (s, req) =>
            {
                var lang = Read<CS_LANGUAGE_CHOOSE>(req).language;
                if (s.Account != null) s.Account.Data["language"] = lang;
                s.Send(new CS_LANGUAGE_CHOOSE { cmd = (int)enMSGID.CMD_LANGUAGE_CHOOSE, language = lang });
            });
            On((int)enMSGID.CMD_GET_URL_AD, (s, req) => s.Send(new SC_GET_URL_AD { cmd = (int)enMSGID.CMD_GET_URL_AD, isShow = false, url = string.Empty }));
            On((int)enMSGID.CMD_QUERY_CURRENTFIXROOM, (s, req) =>
            {
                var room = s.Account == null ? null : RoomOf(s.Account);
                s.Send(new SC_CMD_QUERY_CURRENTFIXROOM { cmd = (int)enMSGID.CMD_QUERY_CURRENTFIXROOM, body = new SC_CMD_QUERY_CURRENTFIXROOM_body { isInRoom = room != null, gameid = room?.GameId, roomid = room?.RoomId } });
            });
            On((int)enMSGID.CMD_QUERY_PLAYER_BASICINFO, (s, req) => { if (s.Account != null) s.Send(new SC_CMD_QUERY_PLAYER_BASICINFO { cmd = (int)enMSGID.CMD_QUERY_PLAYER_BASICINFO, body = new SC_CMD_QUERY_PLAYER_BASICINFO_body { data = BaseInfo(s.Account) } }); });
            On((int)enMSGID.CMD_QUERY_JACKPOT, (s, req) =>
            {
                var last = jackpotWins.LastOrDefault();
                s.Send(new SC_CMD_JACKPOT_PUSH { cmd = (int)enMSGID.CMD_JACKPOT_PUSH, body = new SC_CMD_JACKPOT_PUSH_body { coin = Jackpot, name = last.name } });
            });
            On((int)enMSGID.CMD_QUERY_JACKPOT_WINLIST, CoreJackpotWinList);
            On((int)enMSGID.CMD_QUERY_GAMEHISTORY, (s, req) =>
            {
                var gameId = Read<CS_CMD_QUERY_GAMEHISTORY>(req).gameid;
                s.Send(new SC_CMD_QUERY_GAMEHISTORY { cmd = (int)enMSGID.CMD_QUERY_GAMEHISTORY, gameid = gameId, lst = s.Account == null ? new List<string>() : History(s.Account, gameId) });
            });
            // rooms
            On((int)enMSGID.CMD_QUERY_ROOMLIST, (s, req) =>
            {
                var gameId = Read<CS_CMD_QUERY_ROOMLIST>(req).body.gameid;
                if (gameId == "6") { SevenRoomList(s, Read<CS_CMD_QUERY_ROOMLIST>(req).body.roomType); return; }
                s.Send(new SC_CMD_QUERY_ROOMLIST { cmd = (int)enMSGID.CMD_QUERY_ROOMLIST, body = new SC_CMD_QUERY_ROOMLIST_body { gameid = gameId, roomList = RoomsOf(gameId).Select(RoomInfo).ToArray() } });
            });
            On((int)enMSGID.CMD_ROOM_ENTER, CoreRoomEnter);
            On((int)enMSGID.CMD_ROOM_SITDOWN, CoreSitDown);
            On((int)enMSGID.CMD_ROOM_ADD_CHIPS, CoreAddChips);
            On((int)enMSGID.CMD_ROOM_BACKLOBBY, (s, req) =>
            {
                if (s.Account == null) return;
                var room = RoomOf(s.Account);
                LeaveRoom(s.Account);
                if (room != null) RoomLeft?.Invoke(s, room);
                s.Send(new SC_CMD_ROOM_BACKLOBBY { cmd = (int)enMSGID.CMD_ROOM_BACKLOBBY, body = new SC_CMD_ROOM_BACKLOBBY_body { result = room != null, gameid = room?.GameId, coin = s.Account.Coins } });
            });
            // mail
            On((int)enMSGID.CMD_QUERY_MAIL_ISREAD, (s, req) => SendUnread(s));
            On((int)enMSGID.CMD_QUERY_MAILBOX, (s, req) =>
            {
                bool inBox = Read<CS_CMD_QUERY_MAILBOX>(req).body.isInBox;
                var list = MailsOf(s.Account).Where(m => m.InBox == inBox).Reverse()
                    .Select(m => new MailItem { mailid = m.Id, title = m.Title, date = m.Date, information = m.Content, isReaded = m.Read }).ToArray();
                s.Send(new SC_CMD_QUERY_MAILBOX { cmd = (int)enMSGID.CMD_QUERY_MAILBOX, body = new SC_CMD_QUERY_MAILBOX_body { mailList = list, isInBox = inBox } });
            });
            On((int)enMSGID.CMD_READ_MAIL, (s, req) =>
            {
                var b = Read<CS_CMD_READ_MAIL>(req).body;
                var mail = MailsOf(s.Account).FirstOrDefault(m => m.Id == b.mailId);
                // isRead false is the client's delete (the mail page sends no other delete)
                if (mail != null && b.isRead) mail.Read = true;
                else if (mail != null) MailsOf(s.Account).Remove(mail);
                s.Send(new SC_CMD_READ_MAIL { cmd = (int)enMSGID.CMD_READ_MAIL, body = new SC_CMD_READ_MAIL_body { result = mail != null, isRead = b.isRead, mailId = b.mailId, errmsg = mail == null ? "No such mail" : string.Empty } });
                if (mail != null) SendUnread(s);
            });
            On((int)enMSGID.CMD_DELETE_MAIL, (s, req) =>
            {
                var id = req.TryGetProperty("body", out var b) && b.TryGetProperty("mailId", out var m) ? m.GetString() : null;
                int removed = MailsOf(s.Account).RemoveAll(x => x.Id == id);
                s.Send(new SC_CMD_READ_MAIL { cmd = (int)enMSGID.CMD_DELETE_MAIL, body = new SC_CMD_READ_MAIL_body { result = removed > 0, mailId = id, errmsg = removed > 0 ? string.Empty : "No such mail" } });
                SendUnread(s);
            });
            On((int)enMSGID.CMD_SEND_MAIL, (s, req) =>
            {
                var b = Read<CS_CMD_SEND_MAIL>(req).body;
                bool ok = s.Account != null && b != null && !string.IsNullOrEmpty(b.title) && !string.IsNullOrEmpty(b.content);
                if (ok) MailsOf(s.Account).Add(NewMail(b.title, b.content, false));
                s.Send(new SC_CMD_SEND_MAIL { cmd = (int)enMSGID.CMD_SEND_MAIL, body = new SC_CMD_SEND_MAIL_body { result = ok, errmsg = ok ? string.Empty : "Title and content are needed" } });
            });
            // bank: type 1 the withdraw balance (the coins), 2 the records, 3 the support check
            On((int)enMSGID.CMD_QUERY_BANK, CoreQueryBank);
            On((int)enMSGID.CMD_BANK_INSERT, (s, req) =>
            {
                long amount = Read<CS_CMD_INSERT_BANK>(req).body.amount;
                bool ok = s.Account != null && amount > 0 && amount <= s.Account.Coins;
                if (ok)
                {
                    s.Account.Coins -= amount;
                    BankOf(s.Account).Add(new BankTrans { time = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), ket = "Withdraw", nominal = amount.ToString(), status = "OK" });
                }
                s.Send(new SC_CMD_QUERY_BANK { cmd = (int)enMSGID.CMD_BANK_INSERT, type = 0, body = new SC_CMD_QUERY_BANK_body { result = ok, errmsg = ok ? string.Empty : "Not enough coins" } });
                if (ok) SendAsset(s);
            });
        }

        // ---------------- login ----------------

        void CoreLogin(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_LOGIN>(req).body;
            var reply = new SC_CMD_LOGIN { cmd = (int)enMSGID.CMD_LOGIN, body = new SC_CMD_LOGIN_body() };
            if (b == null || string.IsNullOrEmpty(b.account) || string.IsNullOrEmpty(b.password))
            {
                reply.body.errmsg = WrongPassword;
                s.Send(reply);
                return;
            }
            var account = Accounts.GetOrAdd(b.account, name => NewAccount(name, b.password));
            if (account.Password != b.password)
            {
                reply.body.errmsg = WrongPassword;
                s.Send(reply);
                return;
            }
            if (account.Session != null && account.Session != s) account.Session.Close();
            account.Session = s;
            account.Token = Guid.NewGuid().ToString("N");
            s.Account = account;
            reply.body.result = true;
            reply.body.data = BaseInfo(account);
            reply.body.isShowCashier = true;
            reply.body.isChips = ChipsAccounts;
            reply.body.gameId = Games.Select(g => int.Parse(g[0])).ToArray();
            reply.body.newIconGameId = new int[0];
            reply.body.centerGameId = reply.body.gameId[0];
            reply.body.gameDownloadUrlBase = string.Empty;
            reply.body.logoUrl = string.Empty;
            reply.body.updateUrl = string.Empty;
            s.Send(reply);
            s.Send(new SC_CMD_SERVERLIST { cmd = (int)enMSGID.CMD_SERVERLIST, body = new SC_CMD_SERVERLIST_body { serverlist = Games.Select(g => new ServerItem { gameid = g[0], ip = "127.0.0.1", port = Port }).ToArray() } });
            s.Send(new SC_CMD_GAMELIST { cmd = (int)enMSGID.CMD_GAMELIST, body = new SC_CMD_GAMELIST_body { gamelist = Games.Select(g => new GameListItem { gameid = g[0], name = g[1] }).ToArray() } });
        }

        /// <summary>A new account: one made by its first login takes the login as its name; a registered
        /// one is nameless (the register request carries no name) until the first-login page names it.</summary>
        Account NewAccount(string name, string password, bool named = true)
        {
            var a = new Account { Id = NextId(), Name = named ? name : string.Empty, Password = password };
            if (!ChipsAccounts) MailsOf(a).Add(NewMail("Welcome", "Welcome, " + name + ".", true));
            return a;
        }

        void CoreRegister(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_REGISTER>(req).body;
            bool ok = b != null && !string.IsNullOrEmpty(b.account) && !string.IsNullOrEmpty(b.password) && Accounts.TryAdd(b.account, NewAccount(b.account, b.password, false));
            s.Send(new SC_CMD_REGISTER { cmd = (int)enMSGID.CMD_REGISTER, body = new SC_CMD_REGISTER_body { result = ok, errmsg = ok ? string.Empty : b == null || string.IsNullOrEmpty(b.account) || string.IsNullOrEmpty(b.password) ? WrongPassword : AccountExists } });
        }

        void CoreReconnectLogin(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_RECONNECT_LOGIN>(req).body;
            var account = Accounts.Values.FirstOrDefault(a => b != null && a.Id.ToString() == b.playerId && a.Token == b.token);
            var reply = new SC_CMD_RECONNECT_LOGIN { cmd = (int)enMSGID.CMD_RECONNECT_LOGIN, body = new SC_CMD_RECONNECT_LOGIN_body { result = account != null } };
            if (account == null) reply.body.errmsg = WrongPassword;
            else
            {
                if (account.Session != null && account.Session != s) account.Session.Close();
                account.Session = s;
                s.Account = account;
                reply.body.data = BaseInfo(account);
            }
            s.Send(reply);
        }

        public AccountBaseInfo BaseInfo(Account a) => new AccountBaseInfo { id = a.Id.ToString(), token = a.Token, name = a.Name, icon = a.Head.ToString(), coin = Purse(a) };

        /// <summary>The account's coin as the client reads it (login, asset, allPacketJetton): the coins with
        /// the chips it has on a table (a slot table's chips only show the coins).</summary>
        public long Purse(Account a) => a.Coins + (SlotGameIds.Contains(RoomOf(a)?.GameId) ? 0 : MemberOf(a)?.jetton ?? 0);

        /// <summary>Tells the client its coins changed.</summary>
        public void SendAsset(Session s) => s.Send(new SC_CMD_ASSET_CHG { cmd = (int)enMSGID.CMD_ASSET_CHG, body = new SC_CMD_ASSET_CHG_body { coin = Purse(s.Account) } });

        // ---------------- rooms ----------------

        /// <summary>The rooms of a game: three room types, made on first ask. The Bandar games' rows
        /// read the room number after a two-character table prefix ("081"); Big Two's seat search
        /// counts its room types from 2.</summary>
        public List<Room> RoomsOf(string gameId)
        {
            for (int t = 1; t <= 3; t++)
            {
                string id = (gameId == "8" || gameId == "9" || gameId == "10" || gameId == "11" ? gameId.PadLeft(2, '0') : string.Empty) + t;
                if (!rooms.ContainsKey((gameId, id)))
                    rooms[(gameId, id)] = new Room { GameId = gameId, RoomId = id, RoomType = gameId == "14" ? t + 1 : t, MinGold = 1000L * t * t, MaxGold = 1000000L * t };
            }
            return rooms.Values.Where(r => r.GameId == gameId).OrderBy(r => int.Parse(r.RoomId)).ToList();
        }

        /// <summary>The room list reply of game 6: the body carries the game id beside the list.</summary>
        [Serializable] sealed class SevenRoomListBody : Poker7Proto.SC_SUBS_QUERY_ROOMLIST { public string gameid; }
        [Serializable] sealed class SevenRoomListReply { public int cmd; public SevenRoomListBody body; }

        /// <summary>Seven Poker's rooms of a room type; its page counts types from 2 (0 and 1 are
        /// reserved), so room type t shows as t + 1, and a type below 2 asks for the first.</summary>
        void SevenRoomList(Session s, int type)
        {
            var rooms = RoomsOf("6");
            var types = rooms.Select(r => r.RoomType + 1).Distinct().OrderBy(t => t).ToArray();
            if (!types.Contains(type)) type = types[0];
            var body = new SevenRoomListBody
            {
                gameid = "6", roomType = type, roomTypeList = types, willShowMessage = "",
                roomList = rooms.Where(r => r.RoomType + 1 == type).Select(r => new Poker7Proto.RoomRow
                {
                    roomId = int.Parse(r.RoomId), nowName = r.Members.FirstOrDefault()?.name ?? "", hisToday = new int[0], hisYesterday = new int[0],
                }).ToArray(),
            };
            s.Send(new SevenRoomListReply { cmd = (int)enMSGID.CMD_QUERY_ROOMLIST, body = body });
        }

        /// <summary>The room the account is in, or null.</summary>
        public Room RoomOf(Account a) => a.Data.TryGetValue("room", out var r) ? (Room)r : null;

        /// <summary>The account's member entry in its room, or null.</summary>
        public RoomMember MemberOf(Account a) => RoomOf(a)?.Members.FirstOrDefault(m => m.id == a.Id.ToString());

        FixRoomInfo RoomInfo(Room r) => new FixRoomInfo { roomId = r.RoomId, roomtype = r.RoomType, maxmember = r.MaxMember, curmember = r.Members.Count, minGold = r.MinGold, maxGold = r.MaxGold, fixRoomPrivate = RoomPrivates.TryGetValue(r.GameId, out var p) ? p(r) : "{}" };

        void CoreRoomEnter(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_ROOM_ENTER>(req).body;
            var fail = new SC_CMD_ROOM_ENTER { cmd = (int)enMSGID.CMD_ROOM_ENTER, body = new SC_CMD_ROOM_ENTER_body { gameid = b?.gameid } };
            if (s.Account == null || b == null) { fail.body.errmsg = "Please log in"; s.Send(fail); return; }
            RoomsOf(b.gameid);
            if (!rooms.TryGetValue((b.gameid, b.roomid), out var room)) { fail.body.errmsg = "No such room"; s.Send(fail); return; }
            // the room the account is in lets it stay; for another, the chips on the table it leaves count, as leaving gives them back
            if (RoomOf(s.Account) != room && s.Account.Coins + (MemberOf(s.Account)?.jetton ?? 0) < room.MinGold) { fail.body.errmsg = "Not enough coins, " + room.MinGold + " needed"; s.Send(fail); return; }
            if (RoomOf(s.Account) != room)
            {
                LeaveRoom(s.Account);
                if (room.Members.Count >= room.MaxMember) { fail.body.errmsg = "The room is full"; s.Send(fail); return; }
                room.Members.Add(new RoomMember { id = s.Account.Id.ToString(), name = s.Account.Name, icon = s.Account.Head.ToString(), chair = -1 });
                s.Account.Data["room"] = room;
                RoomJoined?.Invoke(s, room);
            }
            SendRoomEnter(s, room, false);
        }

        void SendRoomEnter(Session s, Room room, bool reconnect) =>
            s.Send(new SC_CMD_ROOM_ENTER { cmd = (int)enMSGID.CMD_ROOM_ENTER, body = new SC_CMD_ROOM_ENTER_body { result = true, gameid = room.GameId, roomInfo = RoomInfo(room), memberlist = room.Members.Where(m => m.chair >= 0 || !SeatedMemberLists.Contains(room.GameId)).ToArray(), isReconnect = reconnect } });

        /// <summary>Leaves the room, taking the chips on the table back to the account's coins; the others see a seated leaver stand up.</summary>
        public void LeaveRoom(Account a)
        {
            var room = RoomOf(a);
            if (room == null) return;
            var me = MemberOf(a);
            if (me != null) { a.Coins += me.jetton; room.Members.Remove(me); }
            a.Data.Remove("room");
            if (me != null && me.chair >= 0) SendStandUp(room, me);
            HouseLeavesEmptyTable(room);
        }

        /// <summary>Tells the room that the member stood up from its chair (the chips go back off the table), as the stand-up reply: the member on no chair, the chair it left, a new logicSeq.</summary>
        public void SendStandUp(Room room, RoomMember me)
        {
            int chair = me.chair;
            me.jetton = 0;
            me.chair = -1;
            SendToRoom(room, new SC_CMD_ROOM_SITDOWN { cmd = (int)enMSGID.CMD_ROOM_STANDUP, body = new SC_CMD_ROOM_SITDOWN_body { result = true, gameid = room.GameId, roomid = room.RoomId, member = me, chair = chair, reason = string.Empty, logicSeq = SeatedMemberLists.Contains(room.GameId) ? BandarNextSeq(room.GameId) : (int)NextId() } });
        }

        void CoreSitDown(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_ROOM_SITDOWN>(req).body;
            var room = s.Account == null ? null : RoomOf(s.Account);
            var reply = new SC_CMD_ROOM_SITDOWN { cmd = (int)enMSGID.CMD_ROOM_SITDOWN, body = new SC_CMD_ROOM_SITDOWN_body { roomid = b?.roomid } };
            var me = s.Account == null ? null : MemberOf(s.Account);
            int chair = b == null ? -1 : b.chair;
            if (room != null && chair < 0) chair = Enumerable.Range(0, room.MaxMember).FirstOrDefault(c => room.Members.All(m => m.chair != c), -1);
            if (room == null || me == null) reply.body.errmsg = "Not in a room";
            else if (chair < 0 || chair >= room.MaxMember || room.Members.Any(m => m != me && m.chair == chair)) reply.body.errmsg = "The seat is taken";
            else if (b.takeInJetton < room.MinGold || b.takeInJetton > s.Account.Coins + me.jetton) reply.body.errmsg = "Not enough coins, " + room.MinGold + " needed";
            else
            {
                s.Account.Coins += me.jetton - b.takeInJetton;
                me.jetton = b.takeInJetton;
                me.chair = chair;
                reply.body.result = true;
                reply.body.gameid = room.GameId;
                reply.body.member = me;
                if (SitReplies.TryGetValue(room.GameId, out var fill)) fill(s, room, reply.body);
            }
            if (reply.body.result) SendToRoom(room, reply); else s.Send(reply);
        }

        void CoreAddChips(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_ROOM_ADD_CHIPS>(req);
            var me = s.Account == null ? null : MemberOf(s.Account);
            // chips is the new total on the table (the take-coin page's floor is the chips already there)
            long add = me == null ? 0 : b.chips - me.jetton;
            if (add <= 0 || add > s.Account.Coins) return;
            s.Account.Coins -= add;
            me.jetton += add;
            // a Bandar table hears of it in the game's own add-chips message
            if (BandarGames.Contains(RoomOf(s.Account).GameId)) BandarAddChips(s, RoomOf(s.Account).GameId, add);
            else SendToRoom(RoomOf(s.Account), new SC_CMD_ROOM_SITDOWN { cmd = (int)enMSGID.CMD_ROOM_SITDOWN, body = new SC_CMD_ROOM_SITDOWN_body { result = true, gameid = b.gameid, roomid = RoomOf(s.Account).RoomId, member = me } });
            SendAsset(s);
        }

        /// <summary>Sends a message to every member of the room that is online.</summary>
        public void SendToRoom(Room room, object message)
        {
            foreach (var m in room.Members.ToList())
                if (Accounts.Values.FirstOrDefault(a => a.Id.ToString() == m.id)?.Session is Session to) to.Send(message);
        }

        // ---------------- mail ----------------

        static List<Mail> MailsOf(Account a)
        {
            if (a == null) return new List<Mail>();
            if (!a.Data.TryGetValue("mail", out var o)) a.Data["mail"] = o = new List<Mail>();
            return (List<Mail>)o;
        }

        Mail NewMail(string title, string content, bool inBox) =>
            new Mail { Id = (++nextMailId).ToString(), Title = title, Content = content, InBox = inBox, Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm") };

        /// <summary>Puts a mail in the account's inbox (games use it for prizes).</summary>
        public void SendMail(Account a, string title, string content)
        {
            MailsOf(a).Add(NewMail(title, content, true));
            if (a.Session != null) SendUnread(a.Session);
        }

        void SendUnread(Session s)
        {
            int unread = MailsOf(s.Account).Count(m => m.InBox && !m.Read);
            s.Send(new SC_SUBS_QUERY_MAIL_ISREAD { cmd = (int)enMSGID.CMD_QUERY_MAIL_ISREAD, body = new SC_SUBS_QUERY_MAIL_ISREAD_body { isHaveUnreadMail = unread > 0, unreadMailCount = unread } });
        }

        // ---------------- jackpot, history ----------------

        /// <summary>Records a jackpot win (games call it) and takes it from the pool.</summary>
        public void RecordJackpotWin(string gameId, int type, Account a, long win, int roomId)
        {
            Jackpot = Math.Max(0, Jackpot - win);
            jackpotWins.Add((gameId, type, a.Name, win, roomId, DateTime.Now));
            BroadcastLobbyWord(gameId);
        }

        void CoreJackpotWinList(Session s, JsonElement req)
        {
            var gameId = Read<CS_CMD_QUERY_JACKPOT_WINLIST>(req).gameid;
            var groups = jackpotWins.Where(w => w.gameId == gameId).GroupBy(w => w.type).OrderBy(g => g.Key)
                .Select(g => new JackPotGroup { jackPotType = g.Key, nextSaveIndex = g.Count(), itemList = g.Select(w => new JackPotItem { date = w.date.ToString("yyyy-MM-dd HH:mm"), name = w.name, win = w.win, roomId = w.roomId }).ToArray() }).ToArray();
            s.Send(new SC_CMD_QUERY_JACKPOT_WINLIST { cmd = (int)enMSGID.CMD_QUERY_JACKPOT_WINLIST, body = new SC_CMD_QUERY_JACKPOT_WINLIST_body { gameid = gameId, jackpotGroupList = groups } });
        }

        /// <summary>The account's history entries of a game, newest last (games add to it).</summary>
        public static List<string> History(Account a, string gameId)
        {
            if (!a.Data.TryGetValue("history" + gameId, out var o)) a.Data["history" + gameId] = o = new List<string>();
            return (List<string>)o;
        }

        // ---------------- bank ----------------

        static List<BankTrans> BankOf(Account a)
        {
            if (!a.Data.TryGetValue("bank", out var o)) a.Data["bank"] = o = new List<BankTrans>();
            return (List<BankTrans>)o;
        }

        void CoreQueryBank(Session s, JsonElement req)
        {
            if (s.Account == null) return;
            var b = Read<CS_CMD_QUERY_BANK>(req).body;
            switch (b.type)
            {
                case 1:
                    s.Send(new SC_CMD_QUERY_BANK_WITHDRAW { cmd = (int)enMSGID.CMD_QUERY_BANK_WITHDRAW, type = b.type, body = new SC_CMD_QUERY_BANK_WITHDRAW_body { balance = s.Account.Coins } });
                    break;
                case 2:
                    s.Send(new SC_CMD_QUERY_BANK_STATUS { cmd = (int)enMSGID.CMD_QUERY_BANK_STATUS, type = b.type, body = new SC_CMD_QUERY_BANK_STATUS_body { trans = BankOf(s.Account).AsEnumerable().Reverse().ToArray() } });
                    break;
                default:
                    s.Send(new SC_CMD_QUERY_BANK { cmd = (int)enMSGID.CMD_QUERY_BANK, type = b.type, body = new SC_CMD_QUERY_BANK_body { result = true, errmsg = string.Empty } });
                    break;
            }
        }
    }
}
