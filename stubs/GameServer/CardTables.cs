// Game server stand-in: one round of Texas Hold'em (game 4) and of Domino QiuQiu
// (game 5) between the player and one house seat, dealt with the server's Random. A round opens
// when the player sits down at the table (the sit-down reply goes out first); each bet (sub 4)
// moves it on: the house calls (or, at Domino, bets after a check), the next street or card follows, and after the last bet the
// hands are compared and the pot paid. Buy jackpot (sub 6) takes the stake from the account (the
// same stake again gives it back) and a Domino special hand pays it times the room's rate; stand up
// takes the player off the chair. The house sits in the room as a member, on the first free chair,
// from the first round until no player is seated there. A Big Two table (game 14) deals the player
// and the house 13 cards each; the lowest card leads, the house answers each play with its smallest
// play that beats it, or passes, and the side first out of cards wins the blind for each card the
// other holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public sealed partial class Server
    {
        /// <summary>One round at a card table: the player's chair, the house chair, cards, bets.</summary>
        sealed class CardRound
        {
            public int Chair, House, Street, LogicSeq;
            public long MyJetton, HouseJetton, MyBet, HouseBet, Pot, Blind;
            public List<int> Deck = new List<int>(), MyCards = new List<int>(), HouseCards = new List<int>(), Board = new List<int>();
        }

        void RegisterCardTables()
        {
            OnGame("4", TexaspokerProto.SubCmd.SEND_BET, (s, req) => TexasBet(s, Read<TexaspokerProto.CS_SUBS_SEND_BET>(Private(req).GetRawText())));
            OnGame("4", TexaspokerProto.SubCmd.BUY_JACKPOT, (s, req) => BuyJackpot(s, "4", Private(req).GetProperty("jackpotVal").GetInt32()));
            OnGame("5", DominoProto.SubCmd.SEND_BET, (s, req) => DominoBet(s, Read<DominoProto.CS_SUBS_SEND_BET>(Private(req).GetRawText())));
            OnGame("5", DominoProto.SubCmd.SHOW_LAST_CARD, (s, req) => DominoShowLast(s));
            OnGame("5", DominoProto.SubCmd.BUY_JACKPOT, (s, req) => BuyJackpot(s, "5", Private(req).GetProperty("jackpotVal").GetInt32()));
            OnGame("14", Big2Proto.SubCmd.SEND_CARD, (s, req) => BigTwoPlay(s, Read<Big2Proto.CS_SUBS_SEND_CARD>(Private(req).GetRawText())));
            // the rooms' three buy-jackpot stakes grow with the room type
            RoomPrivates["4"] = r => UnityEngine.JsonUtility.ToJson(new TexaspokerProto.FixRoomTexasInfo { minGold = r.MinGold, maxGold = r.MaxGold, smallBlind = 50 * r.RoomType, bigBlind = 100 * r.RoomType, buyJackpotList = new[] { 500 * r.RoomType, 1000 * r.RoomType, 2000 * r.RoomType } });
            // the Domino rooms' blind and jackpot rates by hand beside their stakes; the blinds of both games grow with the room type
            RoomPrivates["5"] = r => UnityEngine.JsonUtility.ToJson(new DominoProto.FixRoomTexasInfo { minGold = r.MinGold, maxGold = r.MaxGold, smallBlind = 100 * r.RoomType, buyJackpotList = new[] { 500 * r.RoomType, 1000 * r.RoomType, 2000 * r.RoomType }, royalFlushTimes = 100, straightFlushTimes = 50, fourKindTimes = 20, fullHouseTimes = 10 });
            // a Texas or Domino table left with one player seated: the room tells its members so (the "new table?" banner)
            RoomLeft += (s, room) =>
            {
                // the leaver's hand ends with its leave: a later sit-down opens a new round
                if (room.GameId == "4" || room.GameId == "5") s.Account.Data.Remove("round" + room.GameId);
                var seated = room.Members.Where(m => m.chair >= 0 && m.id != HouseId).ToList();
                if ((room.GameId == "4" || room.GameId == "5") && seated.Count == 1)
                    SendToRoom(room, new ClientProto.SC_CMD_ROOM_INFO_UPDATE { cmd = (int)enMSGID.CMD_ROOM_INFO_UPDATE, body = new ClientProto.SC_CMD_ROOM_INFO_UPDATE_body { gameid = room.GameId, roomInfo = RoomInfo(room), msg = seated[0].name + ", the other players have left this table. Move to a new table?" } });
            };
        }

        static T Read<T>(string json) => UnityEngine.JsonUtility.FromJson<T>(json);

        /// <summary>
        /// Runs after RegisterCore (the Register methods run in the order of their names): a sit-down
        /// at a Texas or Domino table that seats the player opens a round; stand up gives the chair back.
        /// </summary>
        void RegisterRoundsCardTables()
        {
            var sitDown = handlers[(int)enMSGID.CMD_ROOM_SITDOWN];
            On((int)enMSGID.CMD_ROOM_SITDOWN, (s, req) =>
            {
                sitDown(s, req);
                var me = s.Account == null ? null : MemberOf(s.Account);
                var room = s.Account == null ? null : RoomOf(s.Account);
                if (me == null || me.chair < 0 || room == null || RoundOf(s, room.GameId) != null) return;
                if (room.GameId == "4") TexasStart(s, me.chair);
                else if (room.GameId == "5") DominoStart(s, me.chair);
            });
            // a Big Two table seats whoever enters (from its room list or the quick seat search) and deals the
            // hand, once the client has had the moment it takes to put the table up
            foreach (var cmd in new[] { (int)enMSGID.CMD_ROOM_ENTER, (int)enMSGID.CMD_QUICK_START })
            {
                var enter = handlers[cmd];
                On(cmd, (s, req) => { enter(s, req); if (s.Account != null && RoomOf(s.Account)?.GameId == "14") System.Threading.Tasks.Task.Delay(500).ContinueWith(_ => { lock (Gate) BigTwoDeal(s); }); });
            }
            if (!handlers.ContainsKey((int)enMSGID.CMD_ROOM_STANDUP))
                On((int)enMSGID.CMD_ROOM_STANDUP, (s, req) =>
                {
                    var me = s.Account == null ? null : MemberOf(s.Account);
                    var room = s.Account == null ? null : RoomOf(s.Account);
                    if (me == null || room == null) return;
                    s.Account.Coins += me.jetton;
                    // the hand of a player standing up ends with it, as with a leave: a later sit-down opens a new round
                    if (room.GameId == "4" || room.GameId == "5") s.Account.Data.Remove("round" + room.GameId);
                    SendStandUp(room, me);
                    SendAsset(s);
                    HouseLeavesEmptyTable(room);
                });
        }

        /// <summary>After the room-enter reply: the player entered at a Big Two table takes the first free chair and is dealt 13 cards.</summary>
        void BigTwoDeal(Session s)
        {
            var me = s.Account == null ? null : MemberOf(s.Account);
            var room = s.Account == null ? null : RoomOf(s.Account);
            if (me == null || room == null || room.GameId != "14" || me.chair >= 0) return;
            me.chair = Enumerable.Range(0, room.MaxMember).FirstOrDefault(c => room.Members.All(m => m.chair != c), -1);
            if (me.chair < 0) return;
            SendToRoom(room, new ClientProto.SC_CMD_ROOM_SITDOWN { cmd = (int)enMSGID.CMD_ROOM_SITDOWN, body = new ClientProto.SC_CMD_ROOM_SITDOWN_body { result = true, gameid = room.GameId, roomid = room.RoomId, member = me } });
            var deck = PokerDeck().OrderBy(_ => Random.Next()).ToList();
            var r = new BigTwoRound { Chair = me.chair, House = me.chair == 0 ? 1 : 0, MyCards = deck.Take(13).ToList(), HouseCards = deck.Skip(13).Take(13).ToList(), Blind = room.MinGold / 10 };
            r.HouseJetton = r.Blind * 100;
            s.Account.Data["round14"] = r;
            Console.WriteLine("big two: room " + room.RoomId + ", " + s.Account.Name + " holds " + BigTwoNames(r.MyCards) + ", the house " + BigTwoNames(r.HouseCards));
            s.SendGame("14", Big2Proto.SubCmd.SEND_HAND_CARD, new Big2Proto.SC_SUBS_SEND_HAND_CARD { cardList = r.MyCards.ToArray(), logicSeq = ++r.LogicSeq });
            // the lowest card dealt leads, and the first lead holds it
            r.MustCard = r.MyCards.Concat(r.HouseCards).OrderBy(BigTwoValue).First();
            if (r.MyCards.Contains(r.MustCard) || !BigTwoMove(s, r, r.House, BigTwoHousePlay(r)))
                BigTwoTurn(s, r);
        }

        // ---------------- Big Two ----------------

        /// <summary>A Big Two hand: the player's and the house's cards, the play to beat (none: a free lead) and the card the first lead holds.</summary>
        sealed class BigTwoRound
        {
            public int Chair, House, LogicSeq, MustCard;
            public long Blind, HouseJetton;
            public List<int> MyCards, HouseCards, Last = new List<int>();
        }

        /// <summary>A card's Big Two order: rank (3 low .. ace, two high), then suit (diamond, club, heart, spade).</summary>
        static int BigTwoValue(int card) => (card % 16 <= 2 ? card % 16 + 13 : card % 16) * 4 + new[] { 0, 2, 1, 3 }[card / 16];

        /// <summary>The card as the client keeps it: suit digit (1 diamond, 2 club, 3 heart, 4 spade) * 100 + rank.</summary>
        static int BigTwoLocal(int card) => card % 16 + 100 * new[] { 1, 3, 2, 4 }[card / 16];

        static string BigTwoNames(IEnumerable<int> cards) => string.Join(" ", cards.OrderBy(BigTwoValue).Select(c => "A23456789TJQK"[c % 16 - 1] + "dhcs".Substring(c / 16, 1)));

        /// <summary>
        /// The hand type of the cards as the client names it (Big2HandType: 1 single, 2 pair, 3 triple, 4
        /// straight, 5 flush, 6 full house, 7 four of a kind, 8 straight flush; 0 none) and the value
        /// that ranks it within its type: the top card, or the rank of the three or four.
        /// </summary>
        static (int type, int key) BigTwoKind(List<int> cards)
        {
            var v = cards.Select(BigTwoValue).OrderBy(x => x).ToList();
            var ranks = v.Select(x => x / 4).ToList();
            if (cards.Count < 4) return ranks.Distinct().Count() == 1 && cards.Count > 0 ? (cards.Count, v.Last()) : (0, 0);
            if (cards.Count != 5) return (0, 0);
            var groups = ranks.GroupBy(x => x).Select(g => g.Count()).OrderByDescending(x => x).ToList();
            bool flush = cards.Select(c => c / 16).Distinct().Count() == 1;
            // a run of 3 .. ace (the two not inside it), or A-2-3-4-5 and 2-3-4-5-6, ranked by their 5 and 6
            int top = groups.Count < 5 ? -1 : ranks[4] - ranks[0] == 4 && ranks[4] <= 14 ? v[4] : ranks.SequenceEqual(new[] { 3, 4, 5, 14, 15 }) ? v[2] : ranks.SequenceEqual(new[] { 3, 4, 5, 6, 15 }) ? v[3] : -1;
            if (top >= 0 && flush) return (8, top);
            if (groups[0] == 4) return (7, ranks[2]);
            if (groups[0] == 3 && groups[1] == 2) return (6, ranks[2]);
            if (flush) return (5, v[4]);
            return top >= 0 ? (4, top) : (0, 0);
        }

        /// <summary>A play beats the last when it is a hand of the same size and of a higher type (five cards), or of its type and higher.</summary>
        static bool BigTwoBeats(List<int> play, List<int> last)
        {
            var k = BigTwoKind(play);
            var l = BigTwoKind(last);
            return k.type > 0 && (last.Count == 0 || play.Count == last.Count && (k.type > l.type || k.type == l.type && k.key > l.key));
        }

        static IEnumerable<List<int>> Subsets(List<int> cards, int k) =>
            k == 0 ? new[] { new List<int>() } : cards.SelectMany((c, i) => Subsets(cards.Skip(i + 1).ToList(), k - 1).Select(rest => rest.Prepend(c).ToList()));

        /// <summary>The house's play: on a lead its lowest card (the first lead's card), else the smallest play that beats the last; none: a pass.</summary>
        static List<int> BigTwoHousePlay(BigTwoRound r) =>
            r.Last.Count == 0 ? new List<int> { r.HouseCards.OrderBy(BigTwoValue).First() }
            : Subsets(r.HouseCards, r.Last.Count).Where(p => BigTwoBeats(p, r.Last)).OrderBy(p => BigTwoKind(p).type).ThenBy(p => BigTwoKind(p).key).FirstOrDefault() ?? new List<int>();

        /// <summary>Tells the player it is its turn, with the play to beat.</summary>
        void BigTwoTurn(Session s, BigTwoRound r) =>
            s.SendGame("14", Big2Proto.SubCmd.NOTICE_TURN, new Big2Proto.SC_SUBS_NOTICE_TURN { iCharId = r.Chair, lastType = BigTwoKind(r.Last).type, lastCards = r.Last.ToArray(), mustCard = r.MustCard, logicSeq = ++r.LogicSeq });

        /// <summary>
        /// The player's play or pass (no cards): a pass when there is a play to beat, a play of its own
        /// cards that holds the first lead's card and beats the last; the house answers. Anything else
        /// gives the turn back.
        /// </summary>
        void BigTwoPlay(Session s, Big2Proto.CS_SUBS_SEND_CARD req)
        {
            var r = s.Account.Data.TryGetValue("round14", out var o) ? (BigTwoRound)o : null;
            if (r == null) return;
            var cards = (req.cardList ?? new int[0]).Distinct().ToList();
            bool ok = cards.Count == 0 ? r.Last.Count > 0 : cards.All(r.MyCards.Contains) && (r.MustCard == 0 || cards.Contains(r.MustCard)) && BigTwoBeats(cards, r.Last);
            if (ok && (BigTwoMove(s, r, r.Chair, cards) || BigTwoMove(s, r, r.House, BigTwoHousePlay(r)))) return;
            BigTwoTurn(s, r);
        }

        /// <summary>A side's play (or pass: no cards) goes to the table; a pass (two sides) gives the other a free lead. True when it ends the hand.</summary>
        bool BigTwoMove(Session s, BigTwoRound r, int chair, List<int> cards)
        {
            var hand = chair == r.Chair ? r.MyCards : r.HouseCards;
            hand.RemoveAll(cards.Contains);
            s.SendGame("14", Big2Proto.SubCmd.SEND_CARD, new Big2Proto.SC_SUBS_SEND_CARD { iCharId = chair, cardList = cards.ToArray(), cardType = BigTwoKind(cards).type, leftCount = hand.Count, logicSeq = ++r.LogicSeq });
            r.Last = cards;
            if (cards.Count > 0) r.MustCard = 0;
            if (hand.Count > 0) return false;
            BigTwoFinish(s, r, chair == r.Chair);
            return true;
        }

        /// <summary>The side out of cards wins the blind for each card the other holds: the result, the coins, the hand's history row.</summary>
        void BigTwoFinish(Session s, BigTwoRound r, bool iWin)
        {
            long mine = iWin ? r.Blind * r.HouseCards.Count : -r.Blind * r.MyCards.Count;
            s.Account.Coins += mine;
            r.HouseJetton -= mine;
            var room = RoomOf(s.Account);
            var seats = new[]
            {
                new Big2Proto.hisMemberInfo { iChairId = r.Chair, winJetton = mine, totalJetton = s.Account.Coins, name = s.Account.Name, icon = s.Account.Head.ToString(), cardCount = r.MyCards.Count },
                new Big2Proto.hisMemberInfo { iChairId = r.House, winJetton = -mine, totalJetton = r.HouseJetton, name = "house", icon = "0", cardCount = r.HouseCards.Count },
            };
            s.SendGame("14", Big2Proto.SubCmd.GAME_RESULT, new Big2Proto.SC_SUBS_GAME_RESULT { memList = seats, logicSeq = ++r.LogicSeq });
            SendAsset(s);
            History(s.Account, "14").Add(UnityEngine.JsonUtility.ToJson(new Big2Proto.GameHistory { time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), roomId = int.TryParse(room?.RoomId, out var id) ? id : 0, uniqueId = NextId(), blind = r.Blind, chair = r.Chair, memList = seats, handLeftCard = r.MyCards.Select(BigTwoLocal).ToArray() }));
            Console.WriteLine("big two: hand over, " + s.Account.Name + (mine >= 0 ? " wins " : " loses ") + Math.Abs(mine) + ", coins " + s.Account.Coins);
            s.Account.Data.Remove("round14");
        }

        CardRound RoundOf(Session s, string gid) => s.Account.Data.TryGetValue("round" + gid, out var o) ? (CardRound)o : null;

        CardRound NewRound(Session s, string gid, int chair, List<int> deck, long blind)
        {
            var r = new CardRound { Chair = chair, House = SeatHouse(s, chair, blind * 100), Blind = blind, Deck = deck.OrderBy(_ => Random.Next()).ToList() };
            r.MyJetton = MemberOf(s.Account)?.jetton ?? 0;
            r.HouseJetton = blind * 100;
            s.Account.Data["round" + gid] = r;
            return r;
        }

        /// <summary>The house's member id: it sits at a Texas or Domino table as a member of the room while its rounds run there.</summary>
        const string HouseId = "house";

        /// <summary>The house's chair at the player's table: the house takes the first free chair (once, the table's rounds share it) and the room sees it sit down.</summary>
        int SeatHouse(Session s, int chair, long jetton)
        {
            var room = RoomOf(s.Account);
            var house = room.Members.FirstOrDefault(m => m.id == HouseId);
            if (house == null)
            {
                house = new ClientProto.RoomMember { id = HouseId, name = "house", icon = "0", jetton = jetton, chair = Enumerable.Range(0, room.MaxMember).FirstOrDefault(c => room.Members.All(m => m.chair != c), chair == 0 ? 1 : 0) };
                room.Members.Add(house);
                SendToRoom(room, new ClientProto.SC_CMD_ROOM_SITDOWN { cmd = (int)enMSGID.CMD_ROOM_SITDOWN, body = new ClientProto.SC_CMD_ROOM_SITDOWN_body { result = true, gameid = room.GameId, roomid = room.RoomId, member = house } });
            }
            return house.chair;
        }

        /// <summary>The house stands up from a table where no player sits any more, and leaves the room.</summary>
        void HouseLeavesEmptyTable(Room room)
        {
            var house = room.Members.FirstOrDefault(m => m.id == HouseId);
            if (house == null || room.Members.Any(m => m != house && m.chair >= 0)) return;
            room.Members.Remove(house);
            SendStandUp(room, house);
        }

        /// <summary>The player's chips on the table follow the round.</summary>
        void KeepJetton(Session s, CardRound r) { var me = MemberOf(s.Account); if (me != null) me.jetton = r.MyJetton; }

        static int Draw(CardRound r) { int c = r.Deck[0]; r.Deck.RemoveAt(0); return c; }

        /// <summary>The jackpot stake the account holds at the game's table (0: none).</summary>
        static int JackpotOf(Session s, string gid) => s.Account.Data.TryGetValue("jackpot" + gid, out var o) ? (int)o : 0;

        void BuyJackpot(Session s, string gid, int value)
        {
            int had = JackpotOf(s, gid);
            if (value == had) value = 0;
            bool ok = value >= 0 && s.Account.Coins + had >= value;
            if (ok)
            {
                s.Account.Coins += had - value;
                s.Account.Data["jackpot" + gid] = value;
                SendAsset(s);
            }
            if (gid == "4") s.SendGame(gid, 6, new TexaspokerProto.SC_SUBS_BUY_JACKPOT { result = ok, jackpotVal = value });
            else
            {
                // the point table reads the payload as JSON in body.privatedata, the Domino table the body itself
                string json = UnityEngine.JsonUtility.ToJson(new DominoProto.SC_SUBS_BUY_JACKPOT { result = ok, jackpotVal = value });
                s.SendGame(gid, 6, json.Substring(0, json.Length - 1) + ",\"privatedata\":" + JsonSerializer.Serialize(json) + "}");
            }
        }

        // ---------------- Texas Hold'em ----------------

        /// <summary>Cards as the client draws them (PokerHelper): suit block * 16 + rank (1 ace .. 13 king).</summary>
        static List<int> PokerDeck() { var d = new List<int>(); for (int su = 0; su < 4; su++) for (int rk = 1; rk <= 13; rk++) d.Add(su * 16 + rk); return d; }

        /// <summary>The rank for comparing: the ace is high (14).</summary>
        static int Rank(int card) => card % 16 == 1 ? 14 : card % 16;

        void TexasStart(Session s, int chair)
        {
            var r = NewRound(s, "4", chair, PokerDeck(), Read<TexaspokerProto.FixRoomTexasInfo>(RoomPrivates["4"](RoomOf(s.Account))).smallBlind);
            s.SendGame("4", 1, new TexaspokerProto.SC_SUBS_GAME_START { button = r.House, smallBlindChair = r.Chair, bigBlindChair = r.House, smallBlind = r.Blind, bigBlind = r.Blind * 2, playerChairs = new[] { r.Chair, r.House }, logicSeq = ++r.LogicSeq });
            TexasPut(s, r, true, (int)TPBetState.enTPBetState_SMALLBLIND, r.Blind);
            TexasPut(s, r, false, (int)TPBetState.enTPBetState_BIGBLIND, r.Blind * 2);
            r.MyCards.Add(Draw(r)); r.HouseCards.Add(Draw(r)); r.MyCards.Add(Draw(r)); r.HouseCards.Add(Draw(r));
            s.SendGame("4", 2, new TexaspokerProto.SC_SUBS_SEND_HAND_CARD { iCharId = r.Chair, cardList = r.MyCards.ToArray(), logicSeq = ++r.LogicSeq });
            TexasNotice(s, r);
        }

        void TexasPut(Session s, CardRound r, bool mine, int betType, long count)
        {
            count = Math.Min(count, mine ? r.MyJetton : r.HouseJetton);
            if (mine) { r.MyJetton -= count; r.MyBet += count; KeepJetton(s, r); } else { r.HouseJetton -= count; r.HouseBet += count; }
            r.Pot += count;
            s.SendGame("4", 4, new TexaspokerProto.SC_SUBS_SEND_BET { iCharId = mine ? r.Chair : r.House, betType = betType, betCount = count, totalJetton = mine ? r.MyJetton : r.HouseJetton, allPacketJetton = Purse(s.Account), pot = r.Pot, logicSeq = ++r.LogicSeq });
        }

        void TexasNotice(Session s, CardRound r)
        {
            long call = Math.Max(0, r.HouseBet - r.MyBet);
            s.SendGame("4", 3, new TexaspokerProto.SC_SUBS_NOTICE_BET { iCharId = r.Chair, callValue = call, iRaiseLeast = call + r.Blind * 2, iMyJetton = r.MyJetton, iPot = r.Pot, waitTime = 15, logicSeq = ++r.LogicSeq });
        }

        void TexasBet(Session s, TexaspokerProto.CS_SUBS_SEND_BET bet)
        {
            var r = RoundOf(s, "4");
            if (r == null) return;
            if (bet.betType == (int)TPBetState.enTPBetState_FOLD)
            {
                s.SendGame("4", 4, new TexaspokerProto.SC_SUBS_SEND_BET { iCharId = r.Chair, betType = bet.betType, totalJetton = r.MyJetton, allPacketJetton = Purse(s.Account), pot = r.Pot, logicSeq = ++r.LogicSeq });
                TexasFinish(s, r, false, true);
                return;
            }
            long call = Math.Max(0, r.HouseBet - r.MyBet);
            long put = bet.betType == (int)TPBetState.enTPBetState_CHECK ? 0 : bet.betType == (int)TPBetState.enTPBetState_ALLIN ? r.MyJetton : Math.Max(call, bet.betCount);
            TexasPut(s, r, true, bet.betType, put);
            if (r.HouseBet < r.MyBet) TexasPut(s, r, false, (int)TPBetState.enTPBetState_CALL, r.MyBet - r.HouseBet);
            // what the house can't match goes back to the player
            if (r.HouseBet < r.MyBet) { r.MyJetton += r.MyBet - r.HouseBet; r.Pot -= r.MyBet - r.HouseBet; KeepJetton(s, r); }
            r.MyBet = r.HouseBet = 0;
            r.Street++;
            if (r.Street > 3 || r.MyJetton == 0 || r.HouseJetton == 0)
            {
                // after an all-in the rest of the board is dealt and shown; equal hands split the pot
                var rest = new List<int>();
                while (r.Board.Count + rest.Count < 5) rest.Add(Draw(r));
                r.Board.AddRange(rest);
                if (rest.Count > 0) s.SendGame("4", 5, new TexaspokerProto.SC_SUBS_PUBLIC_CARD { cardList = rest.ToArray(), logicSeq = ++r.LogicSeq });
                int mine = TexasValue(r.MyCards.Concat(r.Board)), house = TexasValue(r.HouseCards.Concat(r.Board));
                TexasFinish(s, r, mine > house, false, mine == house);
                return;
            }
            var cards = new List<int>();
            for (int i = r.Street == 1 ? 3 : 1; i > 0; i--) cards.Add(Draw(r));
            r.Board.AddRange(cards);
            s.SendGame("4", 5, new TexaspokerProto.SC_SUBS_PUBLIC_CARD { cardList = cards.ToArray(), logicSeq = ++r.LogicSeq });
            TexasNotice(s, r);
        }

        void TexasFinish(Session s, CardRound r, bool iWin, bool directOver, bool tie = false)
        {
            long win = tie ? r.Pot / 2 : iWin ? r.Pot : 0;
            r.MyJetton += win;
            KeepJetton(s, r);
            // a fold before the flop leaves no five cards to rank
            int Kind(List<int> hole) => r.Board.Count < 3 ? 0 : TexasValue(hole.Concat(r.Board)) >> 20;
            var me = new TexaspokerProto.CmpPlayer { CharId = r.Chair, playerid = s.Account.Id.ToString(), winJetton = win, totalJetton = r.MyJetton, holeCards = r.MyCards.ToArray(), cardList = r.MyCards.Concat(r.Board).ToArray(), cardType = Kind(r.MyCards) };
            var house = new TexaspokerProto.CmpPlayer { CharId = r.House, playerid = "house", winJetton = r.Pot - win, totalJetton = r.HouseJetton + r.Pot - win, holeCards = r.HouseCards.ToArray(), cardList = r.HouseCards.Concat(r.Board).ToArray(), cardType = Kind(r.HouseCards) };
            var pot = new TexaspokerProto.PotCmpRes { CmpPlayerList = directOver ? new[] { house } : new[] { me, house }, potJetton = r.Pot, winNoticeType = directOver ? 0 : 1, WinnerList = tie ? new[] { r.Chair, r.House } : new[] { iWin ? r.Chair : r.House } };
            s.SendGame("4", 7, new TexaspokerProto.SC_SUBS_COMP_CARDS_RES { GameResult = new[] { pot }, AllPlayerCmpRes = new[] { me, house }, logicSeq = ++r.LogicSeq });
            // the hand joins the account's game-4 history (one seat a chair, empty chairs not set, a fold is betState 1), as Domino's does
            var room = RoomOf(s.Account);
            History(s.Account, "4").Add(UnityEngine.JsonUtility.ToJson(new TexaspokerProto.GameHistory { selfChair = r.Chair, Button = r.House, time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), mxPlayer = room?.MaxMember ?? 9, uniqueId = NextId(), roomType = room?.RoomType ?? 0, roomId = int.TryParse(room?.RoomId, out var id) ? id : 0, smallBlindCount = r.Blind, bigBlindCount = r.Blind * 2, JackPot = JackpotOf(s, "4"), publicCardList = r.Board.ToArray(),
                memList = Enumerable.Range(0, Math.Max(room?.MaxMember ?? 9, Math.Max(r.Chair, r.House) + 1)).Select(c => c != r.Chair && c != r.House ? new TexaspokerProto.hisMemberInfo { iChairId = c, handCards = new int[0] } : new TexaspokerProto.hisMemberInfo { iChairId = c, name = c == r.Chair ? s.Account.Name : "house", icon = c == r.Chair ? s.Account.Head.ToString() : "0", handCards = c == r.Chair ? r.MyCards.ToArray() : r.HouseCards.ToArray(), winJetton = c == r.Chair ? win : r.Pot - win, bIsSet = true, bIsPlay = true, betState = c == r.Chair && directOver ? 1 : 0 }).ToArray() }));
            s.Account.Data.Remove("round4");
        }

        /// <summary>
        /// The value of the best five of the cards: category (0 high card .. 8 straight flush) in the
        /// top bits, then the ranks that break ties, so a larger value is a better hand.
        /// </summary>
        public static int TexasValue(IEnumerable<int> cards)
        {
            var all = cards.ToList();
            int best = 0;
            for (int a = 0; a < all.Count; a++) for (int b = a + 1; b < all.Count; b++)
            {
                var five = all.Where((_, i) => i != a && i != b).ToList();
                if (all.Count == 5) five = all;
                best = Math.Max(best, FiveValue(five));
                if (all.Count == 5) return best;
            }
            return best;
        }

        static int FiveValue(List<int> five)
        {
            var ranks = five.Select(Rank).OrderByDescending(x => x).ToList();
            bool flush = five.Select(c => c / 16).Distinct().Count() == 1;
            if (ranks.SequenceEqual(new[] { 14, 5, 4, 3, 2 })) ranks = new List<int> { 5, 4, 3, 2, 1 };
            bool straight = ranks.Distinct().Count() == 5 && ranks[0] - ranks[4] == 4;
            var groups = ranks.GroupBy(x => x).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
            int cat = straight && flush ? 8 : groups[0].Count() == 4 ? 7 : groups[0].Count() == 3 && groups[1].Count() == 2 ? 6 : flush ? 5 : straight ? 4 : groups[0].Count() == 3 ? 3 : groups[0].Count() == 2 && groups[1].Count() == 2 ? 2 : groups[0].Count() == 2 ? 1 : 0;
            int value = cat;
            foreach (var g in groups) for (int i = 0; i < g.Count(); i++) value = value * 16 + g.Key;
            return value;
        }

        // ---------------- Domino QiuQiu ----------------

        /// <summary>The 28 tiles, each tens|units pips (a <= b).</summary>
        static List<int> DominoDeck() { var d = new List<int>(); for (int a = 0; a <= 6; a++) for (int b = a; b <= 6; b++) d.Add(a * 10 + b); return d; }

        void DominoStart(Session s, int chair)
        {
            var r = NewRound(s, "5", chair, DominoDeck(), Read<DominoProto.FixRoomTexasInfo>(RoomPrivates["5"](RoomOf(s.Account))).smallBlind);
            // the hand is played by every chair seated at the table (the others play theirs with the house); it opens with the deal, as the table resets its seats there, then the blinds
            s.SendGame("5", 2, new DominoProto.SC_SUBS_GAME_START { button = r.House, playerChairs = RoomOf(s.Account).Members.Where(m => m.chair >= 0).Select(m => m.chair).ToArray(), smallBlind = r.Blind, logicSeq = ++r.LogicSeq });
            for (int i = 0; i < 3; i++) { r.MyCards.Add(Draw(r)); r.HouseCards.Add(Draw(r)); }
            s.SendGame("5", 8, new DominoProto.SC_SUBS_SEND_HAND_CARD { isFirstTurn = true, cardList = r.MyCards.ToArray() });
            DominoPut(s, r, true, (int)TPBetState.enTPBetState_SMALLBLIND, r.Blind);
            DominoPut(s, r, false, (int)TPBetState.enTPBetState_SMALLBLIND, r.Blind);
            DominoNotice(s, r);
        }

        void DominoPut(Session s, CardRound r, bool mine, int betType, long count)
        {
            count = Math.Min(count, mine ? r.MyJetton : r.HouseJetton);
            if (mine) { r.MyJetton -= count; r.MyBet += count; KeepJetton(s, r); } else { r.HouseJetton -= count; r.HouseBet += count; }
            r.Pot += count;
            s.SendGame("5", 4, new DominoProto.SC_SUBS_SEND_BET { iCharId = mine ? r.Chair : r.House, betType = betType, betCount = count, totalJetton = mine ? r.MyJetton : r.HouseJetton, allPacketJetton = Purse(s.Account), logicSeq = ++r.LogicSeq });
        }

        void DominoNotice(Session s, CardRound r)
        {
            long call = Math.Max(0, r.HouseBet - r.MyBet);
            s.SendGame("5", 3, new DominoProto.SC_SUBS_NOTICE_BET { iCharId = r.Chair, waitTime = 15, bShowBet = call == 0, iPot = r.Pot, iMyJetton = r.MyJetton, iTurnJetton = r.MyBet, iAllInMost = r.HouseJetton + r.HouseBet, callValue = call, iCurTurnMaxJetton = r.HouseBet, iRaiseLeast = r.Blind * 2, bCanPot1 = r.Pot <= r.MyJetton, bCanPot3 = r.Pot * 3 <= r.MyJetton, bCanPot5 = r.Pot * 5 <= r.MyJetton, logicSeq = ++r.LogicSeq });
        }

        void DominoBet(Session s, DominoProto.CS_SUBS_SEND_BET bet)
        {
            var r = RoundOf(s, "5");
            if (r == null) return;
            if (bet.betType == (int)TPBetState.enTPBetState_FOLD)
            {
                DominoPut(s, r, true, bet.betType, 0);
                DominoFinish(s, r, false, true);
                return;
            }
            // the confirm page sends a raise over a bet as type 8 with its amount: the amount goes in, up to the chips (all of them: all-in)
            long call = Math.Max(0, r.HouseBet - r.MyBet);
            long put = bet.betType == (int)TPBetState.enTPBetState_CHECK ? 0 : Math.Min(r.MyJetton, Math.Max(call, bet.betCount));
            DominoPut(s, r, true, put > 0 && put == r.MyJetton ? (int)TPBetState.enTPBetState_ALLIN : bet.betType == (int)TPBetState.enTPBetState_ALLIN ? (int)TPBetState.enTPBetState_RAISE : bet.betType, put);
            // a check is met by a bet of the house every other time or so: the player then calls, raises or folds
            if (put == 0 && r.HouseJetton >= r.Blind * 2 && Random.Next(2) == 0)
            {
                DominoPut(s, r, false, (int)TPBetState.enTPBetState_BET, r.Blind * 2);
                DominoNotice(s, r);
                return;
            }
            if (r.HouseBet < r.MyBet) DominoPut(s, r, false, (int)TPBetState.enTPBetState_CALL, r.MyBet - r.HouseBet);
            r.MyBet = r.HouseBet = 0;
            r.Street++;
            if (r.Street == 1 && r.MyJetton > 0 && r.HouseJetton > 0)
            {
                // the four tiles go as their best two pairs, which the client counts as [0,1] and [2,3]
                r.MyCards.Add(Draw(r)); r.HouseCards.Add(Draw(r));
                s.SendGame("5", 8, new DominoProto.SC_SUBS_SEND_HAND_CARD { isFirstTurn = false, cardList = DominoBestOrder(r.MyCards) });
                DominoNotice(s, r);
                return;
            }
            // an all-in before the fourth tile: it is dealt and sent before the result
            if (r.MyCards.Count < 4)
            {
                r.MyCards.Add(Draw(r)); r.HouseCards.Add(Draw(r));
                s.SendGame("5", 8, new DominoProto.SC_SUBS_SEND_HAND_CARD { isFirstTurn = false, cardList = DominoBestOrder(r.MyCards) });
            }
            DominoFinish(s, r, DominoValue(r.MyCards) >= DominoValue(r.HouseCards), false);
        }

        void DominoShowLast(Session s)
        {
            var r = RoundOf(s, "5");
            if (r == null || r.MyCards.Count < 4) return;
            s.SendGame("5", 9, new DominoProto.SC_SUBS_SHOW_LAST_CARD { iCharId = r.Chair, card = r.MyCards[3] });
        }

        void DominoFinish(Session s, CardRound r, bool iWin, bool directOver)
        {
            long win = iWin ? r.Pot : 0;
            r.MyJetton += win;
            KeepJetton(s, r);
            var room = RoomOf(s.Account);
            // a special hand shown with a jackpot stake bought wins the stake times the room's rate for that hand
            int myType = directOver ? 1 : DominoType(r.MyCards);
            var rates = room == null ? null : Read<DominoProto.FixRoomTexasInfo>(RoomPrivates["5"](room));
            long jackpot = rates == null ? 0 : JackpotOf(s, "5") * (long)(myType == 5 ? rates.royalFlushTimes : myType == 4 ? rates.straightFlushTimes : myType == 2 ? rates.fourKindTimes : myType == 3 ? rates.fullHouseTimes : 0);
            if (jackpot > 0) { s.Account.Coins += jackpot; SendAsset(s); }
            var me = new DominoProto.CmpPlayer { CharId = r.Chair, playerid = s.Account.Id.ToString(), nickName = s.Account.Name, winJetton = win, totalJetton = r.MyJetton, allPacketJetton = Purse(s.Account), cardList = DominoBestOrder(r.MyCards), holeCards = r.MyCards.ToArray(), cardType = myType };
            var house = new DominoProto.CmpPlayer { CharId = r.House, playerid = "house", nickName = "house", winJetton = r.Pot - win, totalJetton = r.HouseJetton + r.Pot - win, cardList = DominoBestOrder(r.HouseCards), holeCards = r.HouseCards.ToArray(), cardType = directOver ? 1 : DominoType(r.HouseCards), directOver = directOver };
            // the pot's winner first: the client reads CmpPlayerList[0] as the winner (its move line, its hand on the seats)
            var pot = new DominoProto.PotCmpRes { CmpPlayerList = directOver ? new[] { house } : iWin ? new[] { me, house } : new[] { house, me }, winNoticeType = directOver ? 0 : 1, WinnerList = new[] { iWin ? r.Chair : r.House }, ShowKeyCard = new int[0] };
            s.SendGame("5", 5, new DominoProto.SC_SUBS_COMP_CARDS_RES { GameResult = new[] { pot }, AllPlayerCmpRes = new[] { me, house }, JackpotResult = jackpot > 0 ? new[] { new DominoProto.JackpotRes { CharId = r.Chair, winJetton = jackpot } } : new DominoProto.JackpotRes[0], logicSeq = ++r.LogicSeq });
            // the win joins the game's jackpot winners (tab 1 six god, 2 twin, 3 big, 4 small series), told after the result
            if (jackpot > 0) RecordJackpotWin("5", myType == 5 ? 1 : myType == 4 ? 2 : myType == 2 ? 3 : 4, s.Account, jackpot, int.TryParse(room.RoomId, out var jr) ? jr : 0);
            History(s.Account, "5").Add(UnityEngine.JsonUtility.ToJson(new DominoProto.GameHistory
            {
                selfChair = r.Chair, Button = r.House, time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), mxPlayer = room?.MaxMember > 5 ? 7 : 5, uniqueId = NextId(),
                roomType = room?.RoomType ?? 0, roomId = int.TryParse(room?.RoomId, out var id) ? id : 0, smallBlindCount = r.Blind,
                // one entry a chair of the table, the chair's index (empty chairs not set)
                memList = Enumerable.Range(0, Math.Max(room?.MaxMember > 5 ? 7 : 5, Math.Max(r.Chair, r.House) + 1)).Select(c =>
                    c == r.Chair ? new DominoProto.hisMemberInfo { iChairId = c, name = s.Account.Name, icon = s.Account.Head.ToString(), handCards = DominoBestOrder(r.MyCards), winJetton = win, bIsSet = true, bIsPlay = true, betState = directOver ? 1 : 0 }
                    : c == r.House ? new DominoProto.hisMemberInfo { iChairId = c, name = "house", icon = "0", handCards = DominoBestOrder(r.HouseCards), winJetton = r.Pot - win, bIsSet = true, bIsPlay = true }
                    : new DominoProto.hisMemberInfo { iChairId = c, handCards = new int[0] }).ToArray(),
            }));
            s.Account.Data.Remove("round5");
        }

        static int Pips(int card) => card / 10 + card % 10;

        /// <summary>The four tiles ordered as the best two pairs: higher pair value (pips mod 10) first (a folded hand of three as dealt).</summary>
        static int[] DominoBestOrder(List<int> cards)
        {
            if (cards.Count < 4) return cards.ToArray();
            int[][] splits = { new[] { 0, 1, 2, 3 }, new[] { 0, 2, 1, 3 }, new[] { 0, 3, 1, 2 } };
            int[] best = null; int bestValue = -1;
            foreach (var sp in splits)
            {
                int p1 = (Pips(cards[sp[0]]) + Pips(cards[sp[1]])) % 10, p2 = (Pips(cards[sp[2]]) + Pips(cards[sp[3]])) % 10;
                int v = Math.Max(p1, p2) * 10 + Math.Min(p1, p2);
                if (v > bestValue) { bestValue = v; best = p1 >= p2 ? new[] { cards[sp[0]], cards[sp[1]], cards[sp[2]], cards[sp[3]] } : new[] { cards[sp[2]], cards[sp[3]], cards[sp[0]], cards[sp[1]] }; }
            }
            return best;
        }

        /// <summary>
        /// A hand's value: its kind, then the higher pair and the lower pair of its best split (99 is
        /// qiu-qiu), so a special hand beats any pairs.
        /// </summary>
        public static int DominoValue(List<int> cards)
        {
            var o = DominoBestOrder(cards);
            return DominoType(cards) * 100 + ((Pips(o[0]) + Pips(o[1])) % 10) * 10 + (Pips(o[2]) + Pips(o[3])) % 10;
        }

        /// <summary>
        /// The kind of four tiles as the client names them (cardType, CardTypeJudgeLogic): 5 six god
        /// (each tile's pips add up to 6), 4 twin series (all doubles), 3 small series (9 pips or fewer), 2 big series (39 pips
        /// or more), else 1 (pairs).
        /// </summary>
        static int DominoType(List<int> cards) =>
            cards.All(c => Pips(c) == 6) ? 5 : cards.All(c => c / 10 == c % 10) ? 4 : cards.Sum(Pips) <= 9 ? 3 : cards.Sum(Pips) >= 39 ? 2 : 1;
    }
}
