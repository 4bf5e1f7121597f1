// Game server stand-in, part cardsB: one round of each Bandar table (8 DaDu, 9 BandarQ, 10 ADuQ,
// 11 SaKong) against the house bandar, dealt with the server's Random. A bet (sub 2) opens the
// round: start, the bet, stop-bet, dealing, the hands and the result follow, each with the next
// logicSeq. Sub 3 (same game again), 4 (back to lobby) and 5 (stand up) answer with their will-flags;
// as the round is over, 4 then leaves the room and 5 stands the player up. The chips at the table are
// the sit's buy-in (the member's jetton).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public sealed partial class Server
    {
        /// <summary>One player's seat at a Bandar table.</summary>
        sealed class BandarSeat
        {
            public int Chair;
            public long Jetton;
            public int LastBet;
            public int Round;
            public readonly List<int> History = new List<int>();
        }

        const int BandarChair = -1;

        /// <summary>The logic sequence of each Bandar game: every message counts on from the one the room snapshot gave.</summary>
        readonly Dictionary<string, int> bandarLogicSeq = new Dictionary<string, int>();

        int BandarNextSeq(string gid)
        {
            bandarLogicSeq.TryGetValue(gid, out var n);
            return bandarLogicSeq[gid] = n + 1;
        }

        /// <summary>Games whose room-enter reply lists only the seated members (the tables index them by chair).</summary>
        public readonly HashSet<string> SeatedMemberLists = new HashSet<string>();

        /// <summary>Per game: fills its part of a granted sit reply (the table's logicSeq, whether the player joins the round).</summary>
        public readonly Dictionary<string, Action<Session, Room, ClientProto.SC_CMD_ROOM_SITDOWN_body>> SitReplies = new Dictionary<string, Action<Session, Room, ClientProto.SC_CMD_ROOM_SITDOWN_body>>();

        void RegisterCardsB()
        {
            foreach (var gid in new[] { "8", "9", "10", "11" })
            {
                string game = gid;
                OnGame(game, 2, (s, req) => BandarBet(s, game, Private(req).GetProperty("betCount").GetInt32()));
                OnGame(game, 3, (s, req) => { var seat = BandarSeatOf(s, game); BandarWill(s, game, 3, seat); if (seat.LastBet > 0) BandarBet(s, game, seat.LastBet); });
                // the round is over (every round here ends with its bet): the player leaves for the lobby as cmd 32 does
                OnGame(game, 4, (s, req) => { BandarWill(s, game, 4, BandarSeatOf(s, game)); handlers[(int)enMSGID.CMD_ROOM_BACKLOBBY](s, req); });
                OnGame(game, 5, (s, req) => { BandarWill(s, game, 5, BandarSeatOf(s, game)); BandarStandUp(s, game); });
                RoomPrivates[game] = r => BandarPrivate(game, r);
                SeatedMemberLists.Add(game);
                SitReplies[game] = (s, room, body) =>
                {
                    var seat = BandarSeatOf(s, game);
                    seat.Chair = body.member.chair;
                    seat.Jetton = body.member.jetton;
                    body.logicSeq = BandarNextSeq(game);
                    body.isPlaying = true;
                };
            }
        }

        BandarSeat BandarSeatOf(Session s, string gid)
        {
            if (!s.Account.Data.TryGetValue("bandar" + gid, out var o))
            {
                o = new BandarSeat();
                s.Account.Data["bandar" + gid] = o;
            }
            return (BandarSeat)o;
        }

        /// <summary>Sends one message of the round: the payload object of the game's proto class, filled by name.</summary>
        void BandarSend(Session s, string gid, int sub, string type, BandarSeat seat, Action<dynamic> fill)
        {
            string ns = gid == "8" ? "DaduProto" : gid == "9" ? "BandarQProto" : gid == "10" ? "AduQProto" : "SAKONGProto";
            var t = typeof(DaduProto.ChairStatus).Assembly.GetType(ns + "." + type);
            dynamic payload = Activator.CreateInstance(t);
            fill(payload);
            var f = t.GetField("logicSeq");
            if (f != null) f.SetValue(payload, BandarNextSeq(gid));
            s.SendGame(gid, sub, payload);
        }

        /// <summary>
        /// The room's FixRoomTexasInfo (fixRoomPrivate of the room-enter reply): stakes, the bandar
        /// buy-in and the table waiting for bets (10 s to bet), the seated members on their chairs, at the game's current logicSeq.
        /// </summary>
        string BandarPrivate(string gid, Room r)
        {
            dynamic info = BandarObject(gid, "FixRoomTexasInfo");
            info.minGold = (int)r.MinGold; info.maxGold = (int)r.MaxGold; info.bandarBuyIn = (int)r.MinGold * 10;
            dynamic status = BandarObject(gid, "SC_SUBS_GAME_STATUS");
            status.button = BandarChair; status.gameStatus = (int)gs.enGameState_bet; status.curOpRemainSec = 10000; status.gameUniqueId = "0";
            bandarLogicSeq.TryGetValue(gid, out var seq);
            status.logicSeq = seq;
            var chairs = new object[r.MaxMember];
            for (int i = 0; i < chairs.Length; i++)
            {
                dynamic chair = BandarObject(gid, "ChairStatus");
                chair.charId = i; chair.cardList = new int[0];
                // a seated member (a resync or reconnect re-enters the room): the chair holds its chips, all its coins beside
                var m = r.Members.FirstOrDefault(x => x.chair == i);
                if (m != null)
                {
                    long coins = Accounts.Values.FirstOrDefault(a => a.Id.ToString() == m.id)?.Coins ?? 0;
                    chair.playerid = m.id; chair.bIsSet = true; chair.isPlaying = true; chair.jetton = m.jetton; chair.allPacketJetton = coins + m.jetton;
                }
                chairs[i] = chair;
            }
            BandarSetField(status, "chairStatusList", chairs);
            BandarSetField(status, "shortHistory", new int[0]);
            info.gameStatus = status;
            return UnityEngine.JsonUtility.ToJson(info);
        }

        object BandarObject(string gid, string type)
        {
            string ns = gid == "8" ? "DaduProto" : gid == "9" ? "BandarQProto" : gid == "10" ? "AduQProto" : "SAKONGProto";
            return Activator.CreateInstance(typeof(DaduProto.ChairStatus).Assembly.GetType(ns + "." + type));
        }

        /// <summary>Stands the player up once the round is over (every round here ends with its bet): the chips go back to the coins.</summary>
        void BandarStandUp(Session s, string gid)
        {
            var me = MemberOf(s.Account);
            var room = RoomOf(s.Account);
            if (me == null || me.chair < 0) return;
            int chair = me.chair;
            s.Account.Coins += me.jetton;
            me.jetton = 0;
            me.chair = -1;
            SendToRoom(room, new ClientProto.SC_CMD_ROOM_SITDOWN { cmd = (int)enMSGID.CMD_ROOM_STANDUP, body = new ClientProto.SC_CMD_ROOM_SITDOWN_body { result = true, gameid = gid, roomid = room.RoomId, member = me, chair = chair, reason = string.Empty, logicSeq = BandarNextSeq(gid) } });
        }

        void BandarWill(Session s, string gid, int sub, BandarSeat seat)
        {
            string type = sub == 3 ? "SC_SUBS_WILL_SAME_GAME" : sub == 4 ? "SC_SUBS_WILL_LOBBY" : "SC_SUBS_WILL_STANDUP";
            BandarSend(s, gid, sub, type, seat, m =>
            {
                m.iCharId = seat.Chair;
                if (sub == 3) m.willSameGame = true; else if (sub == 4) m.willLobby = true; else m.willStandUp = true;
            });
        }

        /// <summary>A hand of the game: two dice (8), two domino tiles as tens|units pips (9, 10), three cards (11).</summary>
        int[] BandarDeal(string gid)
        {
            switch (gid)
            {
                case "8": return new[] { Random.Next(1, 7), Random.Next(1, 7) };
                case "11": return Enumerable.Range(0, 3).Select(_ => Random.Next(1, 14) + 16 * Random.Next(0, 4)).ToArray();
                default: return Enumerable.Range(0, 2).Select(_ => { int a = Random.Next(0, 7), b = Random.Next(a, 7); return a * 10 + b; }).ToArray();
            }
        }

        /// <summary>Dice: the sum. Domino: the pips modulo 10. Cards: ranks (picture cards 10) modulo 10.</summary>
        static int BandarScore(string gid, int[] hand)
        {
            switch (gid)
            {
                case "8": return hand.Sum();
                case "11": return hand.Sum(c => Math.Min(c % 16, 10)) % 10;
                default: return hand.Sum(c => c / 10 % 10 + c % 10) % 10;
            }
        }

        void BandarBet(Session s, string gid, int betCount)
        {
            var seat = BandarSeatOf(s, gid);
            var account = s.Account;
            if (betCount <= 0 || betCount > seat.Jetton) return;
            seat.Round++;
            seat.LastBet = betCount;
            dynamic chair = BandarObject(gid, "ChairStatus");
            chair.charId = seat.Chair; chair.playerid = account.Id.ToString(); chair.isPlaying = true; chair.bIsSet = true;
            chair.jetton = (int)Math.Min(seat.Jetton, int.MaxValue);
            var chairs = Array.CreateInstance(chair.GetType(), 1); chairs.SetValue(chair, 0);
            BandarSend(s, gid, 7, "SC_SUBS_GAME_START", seat, m =>
            {
                m.button = BandarChair; m.waitTime = 10000;
                if (gid == "10") m.gameUniqueId = seat.Round; else m.gameUniqueId = seat.Round.ToString();
                BandarSetField(m, "playerIdList", chairs);
                BandarSetField(m, "shortHistory", seat.History.ToArray());
            });
            // the chips on the table are the member's (the buy-in of the sit); the coins off the table stay
            var member = MemberOf(account);
            seat.Jetton -= betCount;
            if (member != null) member.jetton = seat.Jetton;
            BandarSend(s, gid, 2, "SC_SUBS_SEND_BET", seat, m =>
            {
                m.iCharId = seat.Chair; m.betCount = betCount; m.totalJetton = seat.Jetton; m.allPacketJetton = account.Coins + seat.Jetton;
            });
            dynamic sure = BandarObject(gid, "betSure");
            sure.charId = seat.Chair; sure.bet = betCount; sure.totalJetton = (int)seat.Jetton; sure.allPacketJetton = (int)Math.Min(account.Coins + seat.Jetton, int.MaxValue);
            var sures = Array.CreateInstance(sure.GetType(), 1); sures.SetValue(sure, 0);
            BandarSend(s, gid, 9, "SC_SUBS_GAME_STOP_BET", seat, m => { BandarSetField(m, "chairBetSure", sures); m.gameStatus = gs.enGameState_dealing; });
            BandarSend(s, gid, 10, "SC_SUBS_GAME_DEALING", seat, m => { m.waitTime = 3000; });
            int[] mine = BandarDeal(gid), bandar = BandarDeal(gid);
            // SaKong deals every chair's three cards in one list (chair * 3 onwards); the others a hand of their own
            int[] dealt = mine;
            if (gid == "11") { dealt = new int[3 * Math.Max(6, RoomOf(account)?.MaxMember ?? 0)]; Array.Copy(mine, 0, dealt, Math.Max(seat.Chair, 0) * 3, 3); }
            BandarSend(s, gid, 1, "SC_SUBS_SEND_HAND_CARD", seat, m => { m.charId = seat.Chair; m.cardList = dealt; });
            bool win = BandarScore(gid, mine) > BandarScore(gid, bandar);
            long fee = win ? betCount / 20 : 0;
            long won = win ? betCount * 2 - fee : 0;
            seat.Jetton += won;
            if (member != null) member.jetton = seat.Jetton;
            seat.History.Add(win ? (int)gt.enWinShort_PlayerWin : (int)gt.enWinShort_bandarWin);
            dynamic me = BandarObject(gid, "CmpPlayer");
            me.CharId = seat.Chair; me.playerid = account.Id.ToString(); me.bet = betCount; me.holeCards = mine;
            me.winJetton = win ? betCount - fee : -betCount; me.feeJetton = fee; me.totalJetton = seat.Jetton; me.allPacketJetton = account.Coins + seat.Jetton;
            // the house has no chair at the table (the tables index the results by chair): only the player's result goes out
            var players = Array.CreateInstance(me.GetType(), 1); players.SetValue(me, 0);
            BandarSend(s, gid, 6, "SC_SUBS_COMP_CARDS_RES", seat, m => { BandarSetField(m, "AllPlayerCmpRes", players); });
        }

        /// <summary>Sets a field whose element type differs per game (arrays, the int or enum history).</summary>
        static void BandarSetField(object target, string name, Array value)
        {
            var f = target.GetType().GetField(name);
            var et = f.FieldType.GetElementType();
            var arr = Array.CreateInstance(et, value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                var v = value.GetValue(i);
                arr.SetValue(et.IsEnum ? Enum.ToObject(et, v) : v, i);
            }
            f.SetValue(target, arr);
        }
    }
}
