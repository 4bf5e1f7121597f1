// Game server stand-in: rename and avatar (the account changes and the reply
// carries it), logout (the account leaves its room and the link), quick seat (the room kinds a
// game offers, and a quick start that enters the first room of the asked kind with a free chair),
// the table chat (passed to everyone in the sender's room), and a game's notice (its latest
// jackpot win, also sent to everyone online when a jackpot is won).
using System.Linq;
using System.Text.Json;
using ClientProto;

namespace GameServer
{
    public sealed partial class Server
    {
        void RegisterLobby()
        {
            On((int)enMSGID.CMD_RENAME, (s, req) =>
            {
                string name = Read<CS_CMD_RENAME>(req).name;
                bool ok = s.Account != null && !string.IsNullOrWhiteSpace(name);
                if (ok) s.Account.Name = name.Trim();
                SendAccountChange(s, (int)enMSGID.CMD_RENAME, ok, ok ? string.Empty : "The name is empty");
            });
            On((int)enMSGID.CMD_CHANGE_ICON, (s, req) =>
            {
                bool ok = int.TryParse(Read<CS_CMD_CHANGE_ICON>(req).icon, out int head) && head >= 0 && s.Account != null;
                if (ok) s.Account.Head = head;
                SendAccountChange(s, (int)enMSGID.CMD_CHANGE_ICON, ok, ok ? string.Empty : "No such avatar");
            });
            On((int)enMSGID.CMD_LOGOUT, (s, req) =>
            {
                if (s.Account == null) return;
                LeaveRoom(s.Account);
                if (s.Account.Session == s) s.Account.Session = null;
                s.Account = null;
            });
            On((int)enMSGID.CMD_QUICKSEAT_INFO, (s, req) =>
            {
                var rooms = RoomsOf(Read<CS_CMD_QUICKSEAT_INFO>(req).gameid);
                var things = rooms.Select(r => new OpenThing { roomType = r.RoomType, maxPlayer = r.MaxMember, isFast = false }).ToArray();
                s.Send(new SC_CMD_QUICKSEAT_INFO { cmd = (int)enMSGID.CMD_QUICKSEAT_INFO, body = new SC_CMD_QUICKSEAT_INFO_body { openThings = things } });
            });
            On((int)enMSGID.CMD_QUICK_START, LobbyQuickStart);
            On((int)enMSGID.CMD_CHAT, LobbyChat);
            On((int)enMSGID.CMD_LOBBY_WORD_GAME, (s, req) => s.Send(LobbyWord(Read<CS_CMD_LOBBY_WORD_GAME>(req).body?.gameId)));
        }

        /// <summary>The game's notice: its latest jackpot win, empty while it has none.</summary>
        SC_CMD_LOBBY_WORD_GAME LobbyWord(string gameId)
        {
            var last = jackpotWins.LastOrDefault(w => w.gameId == gameId);
            string word = last.name == null ? string.Empty : last.name + " won the jackpot: " + last.win;
            return new SC_CMD_LOBBY_WORD_GAME { cmd = (int)enMSGID.CMD_LOBBY_WORD_GAME, body = new SC_CMD_LOBBY_WORD_GAME_body { gameId = gameId, word = word } };
        }

        /// <summary>A new jackpot win goes to everyone online as the game's notice (the lobby word broadcast).</summary>
        void BroadcastLobbyWord(string gameId)
        {
            foreach (var a in Accounts.Values.Where(a => a.Session != null))
                a.Session.Send(LobbyWord(gameId));
        }

        /// <summary>A chat line or emoji goes to everyone in the sender's room (to the sender alone outside one).</summary>
        void LobbyChat(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_CHAT>(req).body;
            if (s.Account == null || b == null || b.content == null) return;
            var chat = new SC_CMD_CHAT { cmd = (int)enMSGID.CMD_CHAT, body = new SC_CMD_CHAT_body { gameid = b.gameid, playerId = (int)s.Account.Id, name = s.Account.Name, content = b.content } };
            var room = RoomOf(s.Account);
            var ids = room == null ? new[] { s.Account.Id.ToString() } : room.Members.Select(m => m.id).ToArray();
            foreach (var a in Accounts.Values.Where(a => ids.Contains(a.Id.ToString()) && a.Session != null))
                a.Session.Send(chat);
        }

        void SendAccountChange(Session s, int cmd, bool ok, string errmsg) =>
            s.Send(new SC_CMD_ACCOUNT_CHANGE { cmd = cmd, body = new SC_CMD_ACCOUNT_CHANGE_body { result = ok, errmsg = errmsg, data = s.Account == null ? null : BaseInfo(s.Account) } });

        /// <summary>
        /// Enters the first room of the asked type and size that has a free chair (else the first of the
        /// type); the answer is the room-enter reply, with its refusals.
        /// </summary>
        void LobbyQuickStart(Session s, JsonElement req)
        {
            var b = Read<CS_CMD_QUICK_START>(req);
            var ofType = RoomsOf(b.gameid).Where(r => r.RoomType == b.roomType).ToList();
            var room = ofType.FirstOrDefault(r => r.MaxMember == b.maxPlayer && r.Members.Count < r.MaxMember) ?? ofType.FirstOrDefault();
            // a new table: the player leaves the one it is at (standing up there as with a stand-up) and comes in unseated
            var me = s.Account == null ? null : MemberOf(s.Account);
            if (room != null && me != null && me.chair >= 0) handlers[(int)enMSGID.CMD_ROOM_STANDUP](s, req);
            if (room != null && s.Account != null) LeaveRoom(s.Account);
            var enter = new CS_CMD_ROOM_ENTER { cmd = (int)enMSGID.CMD_ROOM_ENTER, body = new CS_CMD_ROOM_ENTER_body { gameid = b.gameid, roomid = room == null ? string.Empty : room.RoomId, chair = -1 } };
            using (var doc = JsonDocument.Parse(UnityEngine.JsonUtility.ToJson(enter)))
                CoreRoomEnter(s, doc.RootElement);
        }
    }
}
