// Game server stand-in: the rounds of each Bandar table (8 DaDu, 9 BandarQ, 10 ADuQ,
// 11 SaKong) against the house bandar, who sits on chair 0, dealt with the server's Random. A bet
// (sub 2) or a sit-down opens the first round: start, the bet, stop-bet and dealing; the hand is shown to the
// player (dice when stopped, sub 13, or after the dealing time), and the result follows a hit (sub
// 13) or the peek time; a few seconds later the next round starts (betting again the last stake once
// sub 3 asked so). A round with no bet when its betting time is up stops and the next one follows, by
// the server's clock. Each message carries the next logicSeq. Sub 4 (back to lobby) and 5 (stand up)
// answer with their will-flags and are done at once, or when the round dealt is over. The chips at
// the table are the sit's buy-in (the member's jetton) with chips added (sub 11) and the stake in
// them until the result; the house pays no more than it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public sealed partial class Server
    {
        /// <summary>One player's seat at a Bandar table and the round it plays against the house.</summary>
        sealed class BandarSeat
        {
            public int Chair;
            public long Jetton;
            public int LastBet, Bet;
            public int Round;
            /// <summary>0 no round open, 1 bets open (the start went out), 2 dealt, 3 the hand shown (the result is to come).</summary>
            public int Phase;
            public bool SameGame, WillStandUp, WillLobby;
            public int[] Mine, Bandar;
            public readonly List<int> History = new List<int>();
        }

        /// <summary>The house bandar's chair: it sits there as a member of every Bandar room.</summary>
        const int BandarChair = 0;
        const string BandarHouseId = "0";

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

        static readonly string[] BandarGames = { "8", "9", "10", "11" };

        void RegisterBandar()
        {
            foreach (var gid in BandarGames)
            {
                string game = gid;
                OnGame(game, 2, (s, req) => BandarBet(s, game, Private(req).GetProperty("betCount").GetInt32()));
                // same game again: the next rounds bet the last stake by themselves (a second tap turns it off)
                OnGame(game, 3, (s, req) =>
                {
                    var seat = BandarSeatOf(s, game);
                    seat.SameGame = !seat.SameGame;
                    BandarWill(s, game, 3, seat);
                    if (seat.SameGame && seat.Phase == 1 && seat.LastBet > 0) BandarBet(s, game, seat.LastBet);
                    else if (seat.SameGame && seat.Phase == 0 && seat.LastBet > 0) BandarStart(s, game, seat);
                });
                // back to lobby and stand up wait for the end of a round dealt; otherwise they are done at once
                OnGame(game, 4, (s, req) => { var seat = BandarSeatOf(s, game); seat.WillLobby = seat.Phase >= 2 && !seat.WillLobby; BandarWill(s, game, 4, seat); if (seat.Phase < 2) BandarLeave(s, game); });
                OnGame(game, 5, (s, req) => { var seat = BandarSeatOf(s, game); seat.WillStandUp = seat.Phase >= 2 && !seat.WillStandUp; BandarWill(s, game, 5, seat); if (seat.Phase < 2) BandarStandUp(s, game); });
                // 13: the dice stopped (8), the tiles thrown on the table (9, 10)
                OnGame(game, 13, (s, req) => BandarHit(s, game));
                RoomPrivates[game] = r => BandarPrivate(game, r);
                SeatedMemberLists.Add(game);
                SitReplies[game] = (s, room, body) =>
                {
                    var seat = BandarSeatOf(s, game);
                    seat.Chair = body.member.chair;
                    seat.Jetton = body.member.jetton;
                    seat.Phase = 0; seat.SameGame = seat.WillStandUp = seat.WillLobby = false;
                    seat.Round++;
                    body.logicSeq = BandarNextSeq(game);
                    body.isPlaying = true;
                    // the sit-down opens a round, once its reply is out
                    BandarLater(s, game, 500, (to, st) => { if (st.Phase == 0 && MemberOf(to.Account)?.chair == st.Chair) BandarStart(to, game, st); });
                };
            }
            // a SaKong table holds six places (the table deals and shows six hands)
            foreach (var r in RoomsOf("11")) r.MaxMember = 6;
            // the house takes its chair when a Bandar room is first joined
            RoomJoined += (s, r) =>
            {
                if (!SeatedMemberLists.Contains(r.GameId) || r.Members.Any(m => m.id == BandarHouseId)) return;
                r.Members.Add(new ClientProto.RoomMember { id = BandarHouseId, name = "Bandar", icon = "0", chair = BandarChair, jetton = r.MinGold * 10 });
            };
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
        void BandarSend(Session s, string gid, int sub, string type, BandarSeat seat, Action<dynamic> fill, bool counted = true)
        {
            dynamic payload = BandarObject(gid, type);
            fill(payload);
            var f = ((object)payload).GetType().GetField("logicSeq");
            if (f != null && counted) f.SetValue(payload, BandarNextSeq(gid));
            s.SendGame(gid, sub, payload);
        }

        /// <summary>
        /// The room's FixRoomTexasInfo (fixRoomPrivate of the room-enter reply): stakes, the bandar
        /// buy-in and the table waiting for bets (10 s to bet), the seated members on their chairs
        /// (the house on the bandar's), at the game's current logicSeq.
        /// </summary>
        string BandarPrivate(string gid, Room r)
        {
            dynamic info = BandarObject(gid, "FixRoomTexasInfo");
            info.minGold = (int)r.MinGold; info.maxGold = (int)r.MaxGold; info.bandarBuyIn = (int)r.MinGold * 10;
            dynamic status = BandarObject(gid, "SC_SUBS_GAME_STATUS");
            status.button = BandarChair; status.gameStatus = (int)BandarGameState.enGameState_bet; status.curOpRemainSec = 10000; status.gameUniqueId = "0";
            bandarLogicSeq.TryGetValue(gid, out var seq);
            status.logicSeq = seq;
            var chairs = new object[r.MaxMember];
            for (int i = 0; i < chairs.Length; i++)
            {
                // a seated member (a resync or reconnect re-enters the room): the chair holds its chips, all its coins beside
                var m = r.Members.FirstOrDefault(x => x.chair == i);
                chairs[i] = m == null ? BandarChairOf(gid, i, null, 0, 0) : BandarChairOf(gid, i, m.id, m.jetton, (Accounts.Values.FirstOrDefault(a => a.Id.ToString() == m.id)?.Coins ?? 0) + m.jetton);
            }
            BandarSetField(status, "chairStatusList", chairs);
            BandarSetField(status, "shortHistory", new int[0]);
            info.gameStatus = status;
            // the room list's rows read the bandar's chips (the house's) beside, each game's row under its own name
            string json = UnityEngine.JsonUtility.ToJson(info);
            long bandar = r.Members.FirstOrDefault(m => m.id == BandarHouseId)?.jetton ?? r.MinGold * 10;
            string row = gid == "8" ? "reset2y" : gid == "9" ? "topCoin" : gid == "10" ? "banker" : "bounder";
            return json.Substring(0, json.Length - 1) + ",\"" + row + "\":" + bandar + "}";
        }

        /// <summary>A chair of the game's ChairStatus: empty (no player id) or seated and playing; the house's is the bandar's.</summary>
        object BandarChairOf(string gid, int chair, string playerId, long jetton, long allPacket)
        {
            dynamic c = BandarObject(gid, "ChairStatus");
            c.charId = chair; c.cardList = new int[0];
            if (playerId != null)
            {
                c.playerid = playerId; c.bIsSet = true; c.isPlaying = true; c.jetton = jetton; c.allPacketJetton = allPacket;
                ((object)c).GetType().GetField("isBandarSit")?.SetValue(c, chair == BandarChair);
            }
            return c;
        }

        object BandarObject(string gid, string type)
        {
            string ns = gid == "8" ? "DaduProto" : gid == "9" ? "BandarQProto" : gid == "10" ? "AduQProto" : "SAKONGProto";
            return Activator.CreateInstance(typeof(DaduProto.ChairStatus).Assembly.GetType(ns + "." + type));
        }

        /// <summary>Stands the player up (the chips go back to the coins); the round it waited on is over.</summary>
        void BandarStandUp(Session s, string gid)
        {
            var seat = BandarSeatOf(s, gid);
            seat.Phase = 0;
            seat.Round++;
            var me = MemberOf(s.Account);
            var room = RoomOf(s.Account);
            if (me == null || me.chair < 0) return;
            int chair = me.chair;
            s.Account.Coins += me.jetton;
            me.jetton = 0;
            me.chair = -1;
            SendToRoom(room, new ClientProto.SC_CMD_ROOM_SITDOWN { cmd = (int)enMSGID.CMD_ROOM_STANDUP, body = new ClientProto.SC_CMD_ROOM_SITDOWN_body { result = true, gameid = gid, roomid = room.RoomId, member = me, chair = chair, reason = string.Empty, logicSeq = BandarNextSeq(gid) } });
        }

        /// <summary>Leaves the room for the lobby as cmd 32 does.</summary>
        void BandarLeave(Session s, string gid)
        {
            var seat = BandarSeatOf(s, gid);
            seat.Phase = 0;
            seat.Round++;
            handlers[(int)enMSGID.CMD_ROOM_BACKLOBBY](s, JsonDocument.Parse("{}").RootElement);
        }

        void BandarWill(Session s, string gid, int sub, BandarSeat seat)
        {
            string type = sub == 3 ? "SC_SUBS_WILL_SAME_GAME" : sub == 4 ? "SC_SUBS_WILL_LOBBY" : "SC_SUBS_WILL_STANDUP";
            BandarSend(s, gid, sub, type, seat, m =>
            {
                // the chair the player is on now (-1 stood up): the table answers its own
                m.iCharId = MemberOf(s.Account)?.chair ?? -1;
                if (sub == 3) m.willSameGame = seat.SameGame; else if (sub == 4) m.willLobby = seat.WillLobby; else m.willStandUp = seat.WillStandUp;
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

        /// <summary>Runs the step later (the server's clock) if the seat is still in the same round.</summary>
        void BandarLater(Session s, string gid, int ms, Action<Session, BandarSeat> step)
        {
            var account = s.Account;
            var seat = BandarSeatOf(s, gid);
            int round = seat.Round;
            System.Threading.Tasks.Task.Delay(ms).ContinueWith(_ =>
            {
                lock (Gate)
                {
                    if (seat.Round == round && account.Session != null) step(account.Session, seat);
                }
            });
        }

        /// <summary>Opens a round: the house is bandar, the seated player in it; bets are open. A player
        /// who asked for the same game again bets the last stake at once (unless the round is opened by a bet).</summary>
        void BandarStart(Session s, string gid, BandarSeat seat, bool rebet = true)
        {
            seat.Round++;
            seat.Phase = 1;
            var room = RoomOf(s.Account);
            long house = room?.Members.FirstOrDefault(m => m.id == BandarHouseId)?.jetton ?? 0;
            var chairs = new[] { BandarChairOf(gid, BandarChair, BandarHouseId, house, house), BandarChairOf(gid, seat.Chair, s.Account.Id.ToString(), seat.Jetton, Purse(s.Account)) };
            BandarSend(s, gid, 7, "SC_SUBS_GAME_START", seat, m =>
            {
                m.button = BandarChair; m.waitTime = 10000;
                if (gid == "10") m.gameUniqueId = seat.Round; else m.gameUniqueId = seat.Round.ToString();
                BandarSetField(m, "playerIdList", chairs);
                BandarSetField(m, "shortHistory", seat.History.ToArray());
            });
            // no bet when the betting time is up: the bets stop and the next round follows
            BandarLater(s, gid, 10000, (to, st) =>
            {
                if (st.Phase != 1) return;
                st.Phase = 0;
                BandarSend(to, gid, 9, "SC_SUBS_GAME_STOP_BET", st, m => { BandarSetField(m, "chairBetSure", new object[0]); m.gameStatus = BandarGameState.enGameState_noStart; });
                BandarLater(to, gid, 3000, (to2, st2) => { if (st2.Phase == 0 && MemberOf(to2.Account)?.chair == st2.Chair) BandarStart(to2, gid, st2); });
            });
            if (rebet && seat.SameGame && seat.LastBet > 0) BandarBet(s, gid, seat.LastBet);
        }

        /// <summary>
        /// The player's bet: bets stop and the hands are dealt at once. The dice (8) show when the
        /// player stops them (sub 13) or after the dealing time; the tiles and cards (9, 10, 11) go to
        /// the player to peek and squeeze, and the result follows a hit (sub 13) or the peek time.
        /// </summary>
        void BandarBet(Session s, string gid, int betCount)
        {
            var seat = BandarSeatOf(s, gid);
            var account = s.Account;
            if (betCount <= 0 || betCount > seat.Jetton || seat.Phase >= 2 || MemberOf(account)?.chair != seat.Chair) return;
            if (seat.Phase == 0) BandarStart(s, gid, seat, false);
            // the house pays no more than it holds: the stake is bounded by its purse
            betCount = (int)Math.Min(betCount, RoomOf(account)?.Members.FirstOrDefault(m => m.id == BandarHouseId)?.jetton ?? betCount);
            seat.Phase = 2;
            seat.LastBet = seat.Bet = betCount;
            // the chips on the table (the member's) keep the stake until the result: totalJetton is them with the bet still in
            BandarSend(s, gid, 2, "SC_SUBS_SEND_BET", seat, m =>
            {
                m.iCharId = seat.Chair; m.betCount = betCount; m.totalJetton = seat.Jetton; m.allPacketJetton = Purse(account);
            });
            dynamic sure = BandarObject(gid, "betSure");
            sure.charId = seat.Chair; sure.bet = betCount; sure.totalJetton = (int)seat.Jetton; sure.allPacketJetton = (int)Math.Min(Purse(account), int.MaxValue);
            var sures = Array.CreateInstance(sure.GetType(), 1); sures.SetValue(sure, 0);
            BandarSend(s, gid, 9, "SC_SUBS_GAME_STOP_BET", seat, m => { BandarSetField(m, "chairBetSure", sures); m.gameStatus = BandarGameState.enGameState_dealing; });
            // the dealing time is the time to stop the dice (8), or to peek and hit (9, 10) or squeeze (11)
            BandarSend(s, gid, 10, "SC_SUBS_GAME_DEALING", seat, m => { m.waitTime = gid == "8" ? 3000 : 8000; });
            seat.Mine = BandarDeal(gid);
            seat.Bandar = BandarDeal(gid);
            if (gid == "8") { BandarLater(s, gid, 3000, (to, st) => BandarHit(to, gid)); return; }
            // SaKong deals every one of its six places three cards in one list (chair * 3 onwards), the house's and the player's among them
            int[] dealt = seat.Mine;
            if (gid == "11")
            {
                dealt = Enumerable.Range(0, 6).SelectMany(_ => BandarDeal(gid)).ToArray();
                Array.Copy(seat.Bandar, 0, dealt, BandarChair * 3, 3);
                if (seat.Chair < 6) Array.Copy(seat.Mine, 0, dealt, seat.Chair * 3, 3);
            }
            BandarSend(s, gid, 1, "SC_SUBS_SEND_HAND_CARD", seat, m => { m.charId = seat.Chair; m.cardList = dealt; });
            BandarLater(s, gid, 9000, (to, st) => BandarResult(to, gid));
        }

        /// <summary>Sub 13: the dice stop and show (8); the player's tiles go on the table, the result follows (9, 10).</summary>
        void BandarHit(Session s, string gid)
        {
            var seat = BandarSeatOf(s, gid);
            if (seat.Phase != 2 || gid == "11") return;
            seat.Phase = 3;
            if (gid == "8")
            {
                BandarSend(s, gid, 1, "SC_SUBS_SEND_HAND_CARD", seat, m => { m.charId = BandarChair; m.cardList = seat.Bandar; });
                BandarSend(s, gid, 1, "SC_SUBS_SEND_HAND_CARD", seat, m => { m.charId = seat.Chair; m.cardList = seat.Mine; });
            }
            else BandarSend(s, gid, 13, "SC_SUBS_SHOW_CARD", seat, m => { m.charId = seat.Chair; m.cardList = seat.Mine; }, false);
            // the result waits for the hand shown, no longer for the peek time
            seat.Round++;
            BandarLater(s, gid, gid == "8" ? 4500 : 1500, (to, st) => BandarResult(to, gid));
        }

        /// <summary>The hands compared with the house's: the winner is paid (less a 5% fee), then the
        /// player's wishes are done; still seated, the next round opens a little later.</summary>
        void BandarResult(Session s, string gid)
        {
            var seat = BandarSeatOf(s, gid);
            var account = s.Account;
            if (seat.Phase < 2) return;
            seat.Phase = 0;
            int betCount = seat.Bet;
            int[] mine = seat.Mine, bandar = seat.Bandar;
            bool win = BandarScore(gid, mine) > BandarScore(gid, bandar);
            long fee = win ? betCount / 20 : 0;
            long won = win ? betCount - fee : -betCount;
            seat.Jetton += won;
            var member = MemberOf(account);
            if (member != null) member.jetton = seat.Jetton;
            var house = RoomOf(account)?.Members.FirstOrDefault(m => m.id == BandarHouseId);
            if (house != null) house.jetton -= won;
            // a house left with less than the table's minimum is bought in again (the room's bandarBuyIn), as its seat shows
            if (house != null && house.jetton < RoomOf(account).MinGold) house.jetton = RoomOf(account).MinGold * 10;
            seat.History.Add(win ? (int)BandarWinShort.enWinShort_PlayerWin : (int)BandarWinShort.enWinShort_bandarWin);
            dynamic me = BandarObject(gid, "CmpPlayer");
            me.CharId = seat.Chair; me.playerid = account.Id.ToString(); me.bet = betCount; me.holeCards = mine;
            me.winJetton = won; me.feeJetton = fee; me.totalJetton = seat.Jetton; me.allPacketJetton = Purse(account);
            dynamic bank = BandarObject(gid, "CmpPlayer");
            bank.CharId = BandarChair; bank.playerid = BandarHouseId; bank.holeCards = bandar;
            bank.winJetton = -won; bank.totalJetton = house?.jetton ?? 0; bank.allPacketJetton = house?.jetton ?? 0;
            var players = Array.CreateInstance(me.GetType(), 2); players.SetValue(me, 0); players.SetValue(bank, 1);
            BandarSend(s, gid, 6, "SC_SUBS_COMP_CARDS_RES", seat, m => { BandarSetField(m, "AllPlayerCmpRes", players); });
            if (seat.WillLobby) { seat.WillLobby = false; BandarLeave(s, gid); }
            else if (seat.WillStandUp) { seat.WillStandUp = false; BandarStandUp(s, gid); }
            else BandarLater(s, gid, 4000, (to, st) => { if (st.Phase == 0 && MemberOf(to.Account)?.chair == st.Chair) BandarStart(to, gid, st); });
        }

        /// <summary>Chips added at the table (cmd 31, taken off the coins): they join the seat's chips,
        /// and the table hears of it in the game's own add-chips message (sub 11), in its sequence.</summary>
        void BandarAddChips(Session s, string gid, long chips)
        {
            var seat = BandarSeatOf(s, gid);
            seat.Jetton += chips;
            BandarSend(s, gid, 11, "SC_SUBS_ADD_CHIPS", seat, m =>
            {
                m.iCharId = seat.Chair; m.addToJetton = (int)seat.Jetton; m.allPacketJetton = (int)Math.Min(Purse(s.Account), int.MaxValue); m.bet = seat.Phase >= 2 ? seat.Bet : 0;
            });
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
