// Game server stand-in: the lottery (game 40) and Joker Poker (game 30).
// Lottery: a bet slip (sub 1) is checked (a number on every line, stakes within the room's
// limits, coins enough for the stake sent less the room's discount), paid from the account and kept
// for the next period; that period is drawn with the server's Random LotteryDrawSeconds after its first
// bet, which settles its bets and pays their wins into the balance; the balance (sub 14), the bet
// history and transactions (106), winning numbers (107) and a draw's winners (108) are read from that state.
// Joker Poker: the test panel (sub 16) picks the next deal's cards; the deal (sub 1) takes the stake (a tenth of it feeds the jackpot pools, sub 19 reads
// them) and deals five cards of a 53-card deck (joker 66);
// the draw (sub 2) replaces the cards not held, scores the hand (types 1-12, as the client's
// paytable) and pays stake * odds; the gamble (12) stakes that win, each guess (13) doubles or
// loses it on an even chance and collect (14) pays it back; save (18) answers the balance; the
// room history (302, sub-message 15) lists the last big hands (a full house or better). Each
// room's TableInfo (fixRoomPrivate) gives the bets (highest first, as the client lists them reversed), the
// stake to start with (the lowest), the paytable and the room's logic sequence.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using ClientProto;

namespace GameServer
{
    public sealed partial class Server
    {
        /// <summary>The lottery's rooms: stake limits, discount (ten-thousandths) and odds (ten-thousandths) of each bet type
        /// the room's page sends: 1-5 (21-25 in play mode B) for 4D/3D/2D, (room type - 2) * 100 + n from room type 3 on (SHIO's
        /// twelve signs), 2000 + n for KOMBINASI. A stake is keyed in thousands (multiple 1000), as the pages' rows, slip and
        /// payout show it. COLOK JITU (3) and COLOK NAGA (6) are not played: the client has no page for them.</summary>
        public static readonly LotteryProto.oneRoom[] LotteryRooms = Enumerable.Range(1, 13).Where(t => t != 3 && t != 6).Select(t => new LotteryProto.oneRoom
        {
            roomType = t, multiple = 1000, minBet = 100, maxBet = 100000,
            disc = new LotteryProto.roomDisc { disc_normal = 1000, disc_4d = 3000, disc_3d = 2000, disc_2d = 1000 },
            odds = t < 3 ? new[] { 1, 2, 3, 4, 5, 21, 22, 23, 24, 25 }.Select(b => new LotteryProto.roomOdds { betType = b, odds = new[] { 30000000, 4000000, 700000, 700000, 700000 }[b % 20 - 1] }).ToArray()
                : Enumerable.Range(1, t == 7 ? 12 : 16).Select(k => new LotteryProto.roomOdds { betType = (t == 13 ? 2000 : (t - 2) * 100) + k, odds = 19500 }).ToArray(),
            specailOdds = new LotteryProto.specalNumRoomOdds[0],
        }).ToArray();

        /// <summary>Joker Poker pays stake * JokerOdds[type - 1] for hand types 1 to 12 (see JokerHandType).</summary>
        public static readonly int[] JokerOdds = { 1, 1, 3, 5, 7, 10, 10, 60, 120, 200, 500, 500 };

        /// <summary>Joker Poker's jackpot pools, the room's (local) and the online one: each stake dealt adds a tenth of it to both.</summary>
        long jokerLocalJackpot = 500000, jokerOnlineJackpot = 1000000;

        /// <summary>The logic sequence of each lottery and Joker Poker room: each reply in the room counts on from the one its fixRoomPrivate gave.</summary>
        readonly Dictionary<string, int> roomSeqs = new Dictionary<string, int>();

        /// <summary>The handlers of message 302 by the game id in its body.</summary>
        public readonly Dictionary<string, Action<Session, CS_CMD_SINGLG_GAME_GLOBAL_MSG>> GlobalGameMessages = new Dictionary<string, Action<Session, CS_CMD_SINGLG_GAME_GLOBAL_MSG>>();

        /// <summary>Called when an account joins a room (Core's room enter) and when it has left one (Core's back to lobby).</summary>
        public event Action<Session, Room> RoomJoined, RoomLeft;

        /// <summary>Joker Poker and the lottery play with the coins on the table: all of the account's, taken in when it joins the room.</summary>
        ref long TableCoins(Session s)
        {
            var me = MemberOf(s.Account);
            if (me != null) return ref me.jetton;
            return ref s.Account.Coins;
        }

        int RoomSeq(Room r)
        {
            lock (Gate) return r != null && roomSeqs.TryGetValue(r.GameId + "/" + r.RoomId, out int seq) ? seq : 0;
        }

        int NextRoomSeq(Session s, string gameId)
        {
            lock (Gate)
            {
                var r = RoomOf(s.Account);
                string key = (r?.GameId ?? gameId) + "/" + (r?.RoomId ?? "");
                roomSeqs.TryGetValue(key, out int seq);
                return roomSeqs[key] = seq + 1;
            }
        }

        sealed class LotteryState { public List<oneMoveListHistory_Lottery> Moves = new List<oneMoveListHistory_Lottery>(); }
        sealed class JokerState { public List<int> Deck = new List<int>(); public int[] Cards, Wanted; public int Bet; public long LastWin, Gamble; public List<JokerPokerProto.HistoryDetail> History = new List<JokerPokerProto.HistoryDetail>(); }
        readonly Dictionary<int, winNumber_Lottery[]> lotteryDraws = new Dictionary<int, winNumber_Lottery[]>();
        /// <summary>The countries whose next period has bets and a draw to come.</summary>
        readonly HashSet<int> lotteryDrawsDue = new HashSet<int>();
        /// <summary>Seconds from the first bet on a period to its draw.</summary>
        public const double LotteryDrawSeconds = 30;

        static T State<T>(Account a, string key) where T : new()
        {
            if (!a.Data.TryGetValue(key, out var o)) { o = new T(); a.Data[key] = o; }
            return (T)o;
        }

        /// <summary>The lottery room's status, as the client reads it from fixRoomPrivate.</summary>
        public static LotteryProto.SC_SUBS_GAME_STATUS LotteryStatus(int logicSeq) => new LotteryProto.SC_SUBS_GAME_STATUS
        {
            countryType = 1, dateStr = DateTime.UtcNow.ToString("yyyy-MM-dd"), gameUniqueId = "1", isPlayModeA = true, logicSeq = logicSeq, roomLists = LotteryRooms,
        };

        void RegisterLottery()
        {
            RoomJoined += (s, r) =>
            {
                if (r.GameId != "30" && r.GameId != "40") return;
                MemberOf(s.Account).jetton += s.Account.Coins;
                s.Account.Coins = 0;
            };
            // leaving answers with the game's own leave message, which takes the client back to the lobby
            RoomLeft += (s, r) =>
            {
                if (r.GameId == "30") s.SendGame("30", 8, new JokerPokerProto.SC_SUBS_LEAVE { result = true, levelPlayerId = s.Account.Id.ToString(), jetton = s.Account.Coins, reason = "" });
                if (r.GameId == "40") s.SendGame("40", 12, new LotteryProto.SC_SUBS_ROOM_BACKLOBBY { result = true, levelPlayerId = s.Account.Id.ToString(), jetton = s.Account.Coins, reason = "" });
            };
            // a Joker Poker or lottery player who quits without leaving gives the seat up (and its coins back), unless logged in again
            SessionClosed += s =>
            {
                lock (Gate) if (s.Account != null && s.Account.Session == null && RoomOf(s.Account)?.GameId is "30" or "40") LeaveRoom(s.Account);
            };
            RoomPrivates["40"] = r => UnityEngine.JsonUtility.ToJson(LotteryStatus(RoomSeq(r)));
            RoomPrivates["30"] = r =>
            {
                return UnityEngine.JsonUtility.ToJson(new JokerPokerProto.TableInfo
                {
                    logicSeq = RoomSeq(r), roomType = r.RoomType, betArry = new[] { 200, 100, 50, 20, 10 }.Select(b => b * r.RoomType).ToArray(), betCnt = 10 * r.RoomType, gameOddsList = JokerOdds,
                    gameStatus = JokerPokerProto.GameState.GameEnd, gameUniqueId = (int)NextId(), localJackpotScore = jokerLocalJackpot, onlineJackpotScore = jokerOnlineJackpot, sceneInfo = "",
                });
            };
            // Joker Poker's room page asks the room list of a room type (multiplier * 1000 + group);
            // the other games keep Core's list (Core registers first)
            handlers.TryGetValue((int)enMSGID.CMD_QUERY_ROOMLIST, out var coreRoomList);
            On((int)enMSGID.CMD_QUERY_ROOMLIST, (s, req) =>
            {
                var q = Read<CS_CMD_QUERY_ROOMLIST>(req).body;
                if (q?.gameid == "30") JokerRoomList(s, q.roomType); else coreRoomList?.Invoke(s, req);
            });
            OnGame("40", 1, (s, req) => LotteryBet(s, Read<LotteryProto.CS_SUBS_SEND_BET>(Private(req).GetRawText())));
            OnGame("40", 14, (s, req) =>
            {
                s.SendGame("40", 14, new LotteryProto.SC_SUBS_REFRESH_BALANCE { allPacketJetton = TableCoins(s), logicSeq = NextRoomSeq(s, "40") });
            });
            On((int)enMSGID.CMD_QUERY_LOTTERY_HISTORY, (s, req) =>
            {
                var q = Read<CS_SUBS_QUERY_LOTTERY_HISTORY>(req);
                var moves = State<LotteryState>(s.Account, "lottery").Moves.Where(m => q.countryType == 0 || m.countryType == q.countryType).ToList();
                s.Send(new SC_SUBS_QUERY_LOTTERY_HISTORY { cmd = q.cmd, nb = moves });
            });
            On((int)enMSGID.CMD_WIN_NUMBER_LOTTERY, (s, req) =>
            {
                var q = Read<CS_WIN_NUMBER_LOTTERY>(req);
                s.Send(new SC_WIN_NUMBER_LOTTERY { cmd = q.cmd, lists = Draws(q.countryType == 0 ? 1 : q.countryType) });
            });
            On((int)enMSGID.CMD_WIN_WINNER_LOTTERY, (s, req) =>
            {
                var q = Read<CS_WIN_WINNER_Lottery>(req);
                var draw = Draws(q.countryType).FirstOrDefault(d => d.periode == q.periode);
                var winners = draw == null ? new winnerDetail_Lottery[0] : Accounts.Values
                    .SelectMany(a => State<LotteryState>(a, "lottery").Moves.Where(m => m.periode == q.periode && m.countryType == q.countryType)
                    .SelectMany(m => m.betDetail.Where(b => b.win > 0).Select(b => new winnerDetail_Lottery { gameShow = LotteryShows[b.betType % 20], winner = a.Name })))
                    .Take(5).ToArray();
                s.Send(new SC_WIN_WINNER_LOTTERY { cmd = q.cmd, countryType = q.countryType, periode = q.periode, detail = winners });
            });
            OnGame("30", 1, (s, req) => JokerDeal(s, Read<JokerPokerProto.CS_SUBS_GAME_START>(Private(req).GetRawText())));
            OnGame("30", 2, (s, req) => JokerDraw(s, Read<JokerPokerProto.CS_SUBS_HOLD_CARD>(Private(req).GetRawText())));
            OnGame("30", 12, (s, req) => JokerGambleStart(s, Read<JokerPokerProto.CS_SUBS_GAME_START>(Private(req).GetRawText())));
            OnGame("30", 13, (s, req) => JokerGamble(s));
            OnGame("30", 14, (s, req) =>
            {
                var st = State<JokerState>(s.Account, "joker");
                TableCoins(s) += st.Gamble;
                st.LastWin = st.Gamble;
                st.Gamble = 0;
                s.SendGame("30", 14, new JokerPokerProto.Gamble_Scene { GambleAmount = st.LastWin });
            });
            // the test panel (GM, sub 16) asks the five cards the next deal gives
            OnGame("30", 16, (s, req) =>
            {
                var want = Read<JokerPokerProto.CS_SUBS_GM_MESSAGE>(Private(req).GetRawText()).wantCardList ?? new int[0];
                if (want.Length != 5) return;
                State<JokerState>(s.Account, "joker").Wanted = want;
                s.SendGame("30", 16, new JokerPokerProto.SC_SUBS_GM_MESSAGE { keyCardList = want, cardType = JokerHandType(want) });
            });
            OnGame("30", 18, (s, req) => s.SendGame("30", 18, new JokerPokerProto.SC_SUBS_REFRESH_BALANCE { allPacketJetton = TableCoins(s), logicSeq = NextRoomSeq(s, "30") }));
            OnGame("30", 19, (s, req) => s.SendGame("30", 19, new JokerPokerProto.SC_SUBS_QUERY_JACKPOT { localJackpotScore = jokerLocalJackpot, onlineJackpotScore = jokerOnlineJackpot }));
            // 302 carries a game's own message (body.gameId, subMsgId, subMsg): one handler passes it
            // to the game's entry in GlobalGameMessages (other parts add theirs).
            On((int)enMSGID.CMD_SINGLG_GAME_GLOBAL_MSG, (s, req) =>
            {
                var q = Read<CS_CMD_SINGLG_GAME_GLOBAL_MSG>(req);
                if (q.body != null && GlobalGameMessages.TryGetValue(q.body.gameId ?? "", out var handle)) handle(s, q);
            });
            GlobalGameMessages["30"] = (s, q) =>
            {
                var room = UnityEngine.JsonUtility.FromJson<JokerPokerProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(q.body.subMsg ?? "{}");
                var list = State<JokerState>(s.Account, "joker").History.Where(h => h.roomId == room.roomId).Reverse().Take(10).ToArray();
                s.Send(new JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL { cmd = q.cmd, roomId = room.roomId, histroyList = list });
            };
        }

        winNumber_Lottery[] Draws(int country)
        {
            lock (Gate)
            {
                if (!lotteryDraws.TryGetValue(country, out var draws))
                {
                    draws = Enumerable.Range(1, 3).Select(p => new winNumber_Lottery
                    {
                        countryType = country, periode = p.ToString(), date = DateTime.UtcNow.AddDays(p - 3).ToString("yyyy-MM-dd"),
                        number1st = Random.Next(10000).ToString("D4"), d4d3d2 = true, jitu = true, bebas = true, shio = true, shioWinBetType = 1 + Random.Next(12),
                    }).ToArray();
                    lotteryDraws[country] = draws;
                }
                return draws;
            }
        }

        /// <summary>
        /// Checks and pays a slip. Refused: an empty slip, a line with no number, a stake outside the
        /// room's limits, or fewer coins than the amount paid.
        /// </summary>
        void LotteryBet(Session s, LotteryProto.CS_SUBS_SEND_BET bet)
        {
            var st = State<LotteryState>(s.Account, "lottery");
            var reply = new LotteryProto.SC_SUBS_SEND_BET { playerid = s.Account.Id.ToString(), betLists = bet.betLists ?? new LotteryProto.oneBet[0] };
            // each line's cost, its discount as an amount (the details page totals it) and, when the page sent none, the room's odds
            foreach (var b in reply.betLists) { b.betActualJetton = LotteryPaid(b); b.disc = (int)(b.betJetton - b.betActualJetton); if (b.odds == 0) b.odds = LotteryOdds(b); }
            string error = LotteryBetError(reply.betLists, TableCoins(s));
            if (error == null)
            {
                TableCoins(s) -= reply.betLists.Sum(b => b.betActualJetton);
                int country = reply.betLists[0].countryType == 0 ? 1 : reply.betLists[0].countryType;
                string periode = (int.Parse(Draws(country).Last().periode) + 1).ToString();
                if (lotteryDrawsDue.Add(country))
                    System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(LotteryDrawSeconds)).ContinueWith(_ => { lock (Gate) LotteryDraw(country, Random.Next(10000).ToString("D4")); });
                foreach (var b in reply.betLists) { b.periode = periode; b.bet_time = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm"); }
                reply.strRef = "REF" + NextId();
                st.Moves.Add(new oneMoveListHistory_Lottery
                {
                    date = reply.betLists[0].bet_time, strRef = reply.strRef, countryType = reply.betLists[0].countryType, roomType = reply.betLists[0].roomType, periode = periode, balance = TableCoins(s),
                    betDetail = reply.betLists.Select(b => new oneBetHistory_Lottery { betType = b.betType, betNumber = b.betNumber, betJetton = b.betJetton, actualBetJetton = b.betActualJetton, disc = b.disc, odds = b.odds, }).ToArray(),
                });
            }
            reply.isOk = error == null;
            reply.error = error;
            reply.totalJetton = TableCoins(s);
            reply.logicSeq = NextRoomSeq(s, "40");
            s.SendGame("40", 1, reply);
        }

        /// <summary>
        /// Draws a country's next period on the first prize given: its bets are settled (each line's win and
        /// the slip's result kept in the history) and the wins paid into their accounts' balance (the coins
        /// on the table of the room the account is in, else its coins).
        /// </summary>
        public void LotteryDraw(int country, string prize)
        {
            lock (Gate)
            {
                var draws = Draws(country);
                var draw = new winNumber_Lottery
                {
                    countryType = country, periode = (int.Parse(draws.Last().periode) + 1).ToString(), date = DateTime.UtcNow.ToString("yyyy-MM-dd"),
                    number1st = prize, d4d3d2 = true, jitu = true, bebas = true, shio = true, shioWinBetType = 1 + Random.Next(12),
                };
                lotteryDraws[country] = draws.Append(draw).ToArray();
                lotteryDrawsDue.Remove(country);
                foreach (var a in Accounts.Values)
                    foreach (var m in State<LotteryState>(a, "lottery").Moves.Where(m => m.countryType == country && m.periode == draw.periode))
                    {
                        m.resultNumber_1 = prize;
                        foreach (var b in m.betDetail) b.win = LotteryWin(m.roomType, b, prize);
                        long pay = m.betDetail.Sum(b => b.win) / 10000;
                        var me = MemberOf(a);
                        if (me != null) me.jetton += pay; else a.Coins += pay;
                    }
            }
        }

        static readonly string[] LotteryShows = { "", "4D", "3D", "2D_FRONT", "2D_MIDDLE", "2D_REAR", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        /// <summary>
        /// What a 4D/3D/2D line wins at the draw (kept in the history, where the winners are read from; in ten-thousandths of a coin, as the bet history reads it) on its first prize: stake * the line's odds when its digits are the
        /// prize's (4D all four, 3D the last three, 2D front, middle or rear the first, middle or
        /// last two), else 0. The other rooms' lines are not settled here.
        /// </summary>
        public static long LotteryWin(int roomType, oneBetHistory_Lottery b, string prize)
        {
            int type = roomType <= 2 ? b.betType % 20 : 0;
            if (type < 1 || type > 5 || string.IsNullOrEmpty(b.betNumber) || prize.Length != 4) return 0;
            string digits = type == 1 ? prize : type == 2 ? prize.Substring(1) : prize.Substring(type == 3 ? 0 : type == 4 ? 1 : 2, 2);
            return b.betNumber == digits ? b.betJetton * b.odds : 0;
        }

        /// <summary>The room's odds of the line's bet type (0 when the room has none).</summary>
        static int LotteryOdds(LotteryProto.oneBet b) =>
            (LotteryRooms.FirstOrDefault(r => r.roomType == b.roomType) ?? LotteryRooms[0]).odds.FirstOrDefault(o => o.betType == b.betType)?.odds ?? 0;

        public static string LotteryBetError(LotteryProto.oneBet[] bets, long coins)
        {
            if (bets == null || bets.Length == 0) return "No bet";
            foreach (var b in bets)
            {
                if (string.IsNullOrEmpty(b.betNumber)) return "Empty number";
                var room = LotteryRooms.FirstOrDefault(r => r.roomType == b.roomType) ?? LotteryRooms[0];
                if (b.betJetton < room.minBet || b.betJetton > room.maxBet) return "The bet Number must be >= " + room.minBet + " and <= " + room.maxBet;
            }
            return bets.Sum(b => b.betActualJetton) > coins ? "Not enough coins" : null;
        }

        /// <summary>
        /// What a bet line costs: the stake sent (betJetton, the stake times the room's multiple as
        /// the bet page computes it) less the room's discount, in ten-thousandths: the normal
        /// discount from room type 3 on, else the 4D, 3D or 2D discount of the bet type, as the
        /// lottery root reckons it.
        /// </summary>
        public static long LotteryPaid(LotteryProto.oneBet b)
        {
            var room = LotteryRooms.FirstOrDefault(r => r.roomType == b.roomType) ?? LotteryRooms[0];
            int disc = b.roomType >= 3 ? room.disc.disc_normal
                : b.betType % 20 == 1 ? room.disc.disc_4d : b.betType % 20 == 2 ? room.disc.disc_3d
                : b.betType % 20 >= 3 && b.betType % 20 <= 5 ? room.disc.disc_2d : 0;
            return b.betJetton - b.betJetton * disc / 10000;
        }

        /// <summary>The room list reply of game 30: the body carries the game id beside the list.</summary>
        [Serializable] sealed class JokerRoomListBody : JokerPokerProto.SC_SUBS_QUERY_ROOMLIST { public string gameid; }
        [Serializable] sealed class JokerRoomListReply { public int cmd; public JokerRoomListBody body; }

        /// <summary>Joker Poker's rooms of a room type: each room type of the game is a multiplier with one
        /// group (R1); a room shows its player and its last big hands.</summary>
        void JokerRoomList(Session s, int code)
        {
            var rooms = RoomsOf("30");
            if (code == 0) code = 1001;
            var types = rooms.Select(r => r.RoomType).Distinct().OrderBy(t => t).ToArray();
            var body = new JokerRoomListBody
            {
                gameid = "30", roomType = code, roomTypeList = types, OnlineJackPotScore = jokerOnlineJackpot, willShowMessage = "",
                jackpotRoomType = types.Select(t => new JokerPokerProto.JackpotRoomType { roomType = t, jackpotList = new[] { 1 } }).ToArray(),
                roomList = rooms.Where(r => r.RoomType == code / 1000 && code % 1000 == 1).Select(r => new JokerPokerProto.RoomSnapshot
                {
                    roomId = int.Parse(r.RoomId), playerName = r.Members.FirstOrDefault()?.name ?? "", localJackPotScore = jokerLocalJackpot,
                    history = Accounts.Values.SelectMany(a => State<JokerState>(a, "joker").History).Where(h => h.roomId == int.Parse(r.RoomId))
                        .Reverse().Take(5).Select(h => new JokerPokerProto.HistorySnapshotNew { cardType = h.cardType, winJetton = h.score }).ToArray(),
                }).ToArray(),
            };
            s.Send(new JokerRoomListReply { cmd = (int)enMSGID.CMD_QUERY_ROOMLIST, body = body });
        }

        void JokerDeal(Session s, JokerPokerProto.CS_SUBS_GAME_START start)
        {
            var st = State<JokerState>(s.Account, "joker");
            if (start.iBet <= 0 || start.iBet > TableCoins(s)) return;
            TableCoins(s) -= start.iBet;
            lock (Gate) { jokerLocalJackpot += start.iBet / 10; jokerOnlineJackpot += start.iBet / 10; }
            st.Deck = Enumerable.Range(0, 4).SelectMany(suit => Enumerable.Range(1, 13).Select(r => suit * 16 + r)).Append(66).OrderBy(_ => Random.Next()).ToList();
            if (st.Wanted != null) { st.Deck.RemoveAll(c => st.Wanted.Contains(c)); st.Deck.InsertRange(0, st.Wanted); st.Wanted = null; }
            st.Cards = st.Deck.Take(5).ToArray();
            st.Deck.RemoveRange(0, 5);
            st.Bet = start.iBet;
            s.SendGame("30", 1, new JokerPokerProto.SC_SUBS_GAME_START { iBet = start.iBet, allPacketJetton = TableCoins(s), cardList = st.Cards, periode = (int)NextId(), localJackpotScore = jokerLocalJackpot, onlineJackpotScore = jokerOnlineJackpot, logicSeq = NextRoomSeq(s, "30") });
        }

        void JokerDraw(Session s, JokerPokerProto.CS_SUBS_HOLD_CARD hold)
        {
            var st = State<JokerState>(s.Account, "joker");
            if (st.Cards == null) return;
            var held = new HashSet<int>(hold.holdCardIndexList ?? new int[0]);
            for (int i = 0; i < 5; i++)
                if (!held.Contains(i)) { st.Cards[i] = st.Deck[0]; st.Deck.RemoveAt(0); }
            int type = JokerHandType(st.Cards);
            long win = type > 0 ? (long)st.Bet * JokerOdds[type - 1] : 0;
            TableCoins(s) += win;
            st.LastWin = win;
            if (type >= 6) st.History.Add(new JokerPokerProto.HistoryDetail { roomId = int.TryParse(RoomOf(s.Account)?.RoomId, out int rid) ? rid : 0, nickName = s.Account.Name, cardType = type, Bet = st.Bet, score = win, cardList = st.Cards.ToArray(), WinCardList = type > 0 ? st.Cards.ToArray() : new int[0], timeStamp = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
            s.SendGame("30", 2, new JokerPokerProto.SC_SUBS_HOLD_CARD { allPacketJetton = TableCoins(s), cardList = st.Cards, clientHoldSeq = held.OrderBy(i => i).ToArray(), iBet = st.Bet, iWinScore = win, winCardType = type, keyCardList = st.Cards, logicSeq = NextRoomSeq(s, "30") });
            st.Cards = null;
        }

        /// <summary>
        /// The gamble stakes the last win (taken back from the coins, at most the win paid): each
        /// guess (sub 13) doubles it or loses it, at even chances of the server's Random, until it
        /// is lost or collected (sub 14).
        /// </summary>
        void JokerGambleStart(Session s, JokerPokerProto.CS_SUBS_GAME_START start)
        {
            var st = State<JokerState>(s.Account, "joker");
            long amount = Math.Min(Math.Min(start.iBet, st.LastWin), TableCoins(s));
            if (amount <= 0) return;
            TableCoins(s) -= amount;
            st.Gamble = amount;
            st.LastWin = 0;
            s.SendGame("30", 12, new JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START { GambleAmount = amount, logicSeq = NextRoomSeq(s, "30") });
        }

        void JokerGamble(Session s)
        {
            var st = State<JokerState>(s.Account, "joker");
            if (st.Gamble <= 0) return;
            st.Gamble = Random.Next(2) == 0 ? st.Gamble * 2 : 0;
            s.SendGame("30", 13, new JokerPokerProto.SC_SUBS_GAMBLE_SELECT { GambleAmount = st.Gamble, logicSeq = NextRoomSeq(s, "30") });
        }

        /// <summary>
        /// The client's hand types: 0 nothing; 1 kings or better, 2 two pair, 3 three of a kind,
        /// 4 straight, 5 flush, 6 full house with the joker, 7 full house, 8 four of a kind,
        /// 9 straight flush, 10 five of a kind, 11 royal flush with the joker, 12 royal flush.
        /// The joker (66) stands for the card that makes the best hand.
        /// </summary>
        public static int JokerHandType(int[] cards)
        {
            int j = Array.IndexOf(cards, 66);
            if (j < 0) return PlainHandType(cards);
            int best = 0;
            for (int c = 1; c < 64; c++)
            {
                if (c % 16 == 0 || c % 16 > 13) continue;
                var tryCards = (int[])cards.Clone();
                tryCards[j] = c;
                int type = PlainHandType(tryCards);
                best = Math.Max(best, type == 7 ? 6 : type == 12 ? 11 : type);
            }
            return best;
        }

        static int PlainHandType(int[] cards)
        {
            var ranks = cards.Select(c => c % 16).ToArray();
            var counts = ranks.GroupBy(r => r).Select(g => g.Count()).OrderByDescending(n => n).ToArray();
            bool flush = cards.Select(c => c / 16).Distinct().Count() == 1;
            var sorted = ranks.OrderBy(r => r).ToArray();
            bool straight = counts[0] == 1 && (sorted[4] - sorted[0] == 4 || sorted.SequenceEqual(new[] { 1, 10, 11, 12, 13 }));
            if (counts[0] == 5) return 10;
            if (straight && flush) return sorted[0] == 1 && sorted[1] == 10 ? 12 : 9;
            if (counts[0] == 4) return 8;
            if (counts[0] == 3 && counts[1] == 2) return 7;
            if (flush) return 5;
            if (straight) return 4;
            if (counts[0] == 3) return 3;
            if (counts[0] == 2 && counts[1] == 2) return 2;
            if (counts[0] == 2 && ranks.GroupBy(r => r).Any(g => g.Count() == 2 && (g.Key == 1 || g.Key == 13))) return 1;
            return 0;
        }
    }
}
