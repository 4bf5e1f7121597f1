// Game server stand-in: the Roulette (7) and Sicbo (13) tables and Seven Poker's (6)
// chips. At a roulette or sicbo table the player keys bets (kept unconfirmed), may undo, clear,
// double them or repeat the last round's, and confirms: confirming takes the chips and plays the
// round at once with the server's Random (stop bets, dealing, the ball 1..max or three dice, the
// result), then the next round starts after a pause that leaves the result in view. A bet's reply
// carries the coins before the unconfirmed bets, and the result the coins before its payout (the
// table adds the wins itself). A confirmed bet that wins pays its chips times the room's
// odds for its type, plus the chips back. A bet whose chips are outside the room's limits for its
// type, or above the coins not yet bet, is refused with a bet error; each sicbo round's bets and
// what they won are kept for its payment row's detail. Seven Poker's call-in and
// call-out move chips between the coins and the table, and the full-house rank the player picks is
// kept; with chips on the table a hand starts: each
// bet puts a blind in and deals (4, 5, 6, then 7 cards), a fold ends it, and after the seventh card
// save shows the best five, paid as the room's table says; refresh answers the table's chips; each ended hand
// is kept for its room's history page; stop-win after a hand starts the next one; a hand left while
// betting goes on when the table is entered again. Leaving any of these rooms answers with the game's own leave message.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        /// <summary>A room's fixRoomPrivate by game id (the room-enter reply carries it).</summary>
        public readonly Dictionary<string, Func<Room, string>> RoomPrivates = new Dictionary<string, Func<Room, string>>();

        /// <summary>Roulette odds by BetType ordinal, and the limits of a bet of each type.</summary>
        public static readonly float[] RouletteOdds = { 35, 1, 1, 1, 2, 2, 9, 3, 3 };
        public const long TableBlindMin = 100, TableBlindMax = 100000;
        public static readonly long[] TableChips = { 100, 500, 1000, 5000, 10000 };

        /// <summary>Roulette's chip row: six chips and the keyed one (-1), one for each of the table's seven chip buttons.</summary>
        public static readonly long[] RouletteChips = { 100, 500, 1000, 5000, 10000, 50000, -1 };

        /// <summary>
        /// Sicbo odds by OddsType ordinal: a face (per die showing it), any triple, a given triple,
        /// two faces, big/small, odd/even, a pair, then the sums 4..17 (types 7..20).
        /// </summary>
        public static readonly float[] SicboOdds = { 1, 30, 180, 5, 1, 1, 10, 50, 30, 18, 12, 8, 6, 6, 6, 6, 8, 12, 18, 30, 50 };

        static readonly int[] Red24 = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23 };
        static readonly int[] Red36 = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
        static readonly int[] Red50 = { 1, 3, 5, 7, 9, 10, 12, 14, 16, 18, 21, 23, 25, 27, 29, 30, 32, 34, 36, 38, 41, 43, 45, 47, 49 };

        public const int TableSubBet = 1, TableSubConfirm = 2, TableSubUndo = 3, TableSubClear = 4, TableSubSame = 5, TableSubDouble = 6;
        public const int TableSubResult = 7, TableSubStart = 8, TableSubStop = 9, TableSubDealing = 10, TableSubBackLobby = 12;

        /// <summary>One player's table: bets keyed and confirmed this round, the last round's, the sequence.</summary>
        public sealed class TableState
        {
            public List<RouletteProto.oneBet> Unconfirmed = new List<RouletteProto.oneBet>();
            public List<RouletteProto.oneBet> Confirmed = new List<RouletteProto.oneBet>();
            public List<RouletteProto.oneBet> Last = new List<RouletteProto.oneBet>();
            public int LogicSeq;
            public int Round = 1;
            public int Ball = -1;
            public int[] Dice;
            public List<int[]> Draws = new List<int[]>();
            public List<RouletteProto.RowHistory> Rows = new List<RouletteProto.RowHistory>();
            /// <summary>Sicbo's pay detail of each round, by its history id: the bets, what each won (its loss as less than 0) and the dice.</summary>
            public Dictionary<int, RouletteProto.SC_SUBS_QUERY_HISTORY_Detail> Details = new Dictionary<int, RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>();
        }

        public TableState TableOf(Account a, string gameId)
        {
            if (!a.Data.TryGetValue("table" + gameId, out var o)) { o = new TableState(); a.Data["table" + gameId] = o; }
            return (TableState)o;
        }

        /// <summary>The highest ball of a roulette room: types 2, 3 and 4 are the 24, 36 and 50 tables.</summary>
        public static int RouletteMax(int roomType) => roomType == 4 ? 50 : roomType == 3 ? 36 : 24;

        void RegisterTable()
        {
            RoomPrivates["7"] = RoulettePrivate;
            // roulette's tables are room types 2, 3 and 4 (24, 36 and 50 balls): room 1 is a 24 table, room 4 the 50 table
            rooms[("7", "1")] = new Room { GameId = "7", RoomId = "1", RoomType = 2, MinGold = 1000, MaxGold = 1000000 };
            rooms[("7", "4")] = new Room { GameId = "7", RoomId = "4", RoomType = 4, MinGold = 16000, MaxGold = 4000000 };
            RoomPrivates["13"] = SicboPrivate;
            // the table of game 12 takes bets on its 38 areas as roulette's table does
            RoomPrivates["12"] = RoulettePrivate;
            OnGame("12", TableSubBet, (s, req) => TableBet(s, "12", Read<RouletteProto.oneBet>(Private(req))));
            RoomPrivates["6"] = Poker7Private;
            foreach (var game in new[] { "7", "13" })
            {
                string id = game;
                OnGame(id, TableSubBet, (s, req) => TableBet(s, id, Read<RouletteProto.oneBet>(Private(req))));
                OnGame(id, TableSubConfirm, (s, req) => TableConfirm(s, id));
                OnGame(id, TableSubUndo, (s, req) => { var t = TableOf(s.Account, id); if (t.Unconfirmed.Count > 0) t.Unconfirmed.RemoveAt(t.Unconfirmed.Count - 1); s.SendGame(id, TableSubUndo, new RouletteProto.SC_SUBS_SEND_BET_UNDO { playerid = s.Account.Id.ToString(), newBetLists = t.Unconfirmed.ToArray(), logicSeq = ++t.LogicSeq }); });
                OnGame(id, TableSubClear, (s, req) => { var t = TableOf(s.Account, id); t.Unconfirmed.Clear(); s.SendGame(id, TableSubClear, new RouletteProto.SC_SUBS_SEND_BET_CLEAR { playerid = s.Account.Id.ToString(), logicSeq = ++t.LogicSeq }); });
                OnGame(id, TableSubSame, (s, req) => TableRebet(s, id, TableSubSame, TableOf(s.Account, id).Last.Select(b => Copy(b, 1)).ToList()));
                OnGame(id, 13, (s, req) => TableDraws(s, id));
                OnGame(id, 14, (s, req) => s.SendGame(id, 14, new RouletteProto.SC_SUBS_QUERY_ROW_HISTORY { his = TableOf(s.Account, id).Rows.ToArray() }));
                OnGame(id, TableSubDouble, (s, req) => TableRebet(s, id, TableSubDouble, TableOf(s.Account, id).Unconfirmed.Select(b => Copy(b, 2)).ToList()));
            }
            OnGame("13", 15, (s, req) => { if (TableOf(s.Account, "13").Details.TryGetValue(Read<OGLOKProto.CS_SUBS_QUERY_HISTORY_Detail>(Private(req)).historyUniqueId, out var d)) s.SendGame("13", 15, d); });
            OnGame("13", 16, (s, req) => { var t = TableOf(s.Account, "13"); s.SendGame("13", 16, new SICBOProto.SC_SUBS_QUERY_BALL_HISTORY { his = t.Draws.Select((d, i) => new SICBOProto.BallHistory { ball = d, periode = i + 1 }).ToArray() }); });
            OnGame("6", 1, (s, req) => Poker7Call(s, Read<Poker7Proto.CS_SUBS_CALL_IN>(Private(req)), 1));
            OnGame("6", 2, (s, req) => Poker7Call(s, Read<Poker7Proto.CS_SUBS_CALL_IN>(Private(req)), -1));
            // the history page's hands of a room: the Seven Poker hands played there, oldest first
            On((int)enMSGID.CMD_QUERY_GAMEHISTORY_POKER7, (s, req) =>
            {
                var q = Read<ClientProto.CS_CMD_QUERY_GAMEHISTORY_POKER7>(req);
                List<string> hands;
                lock (Gate) hands = poker7Hands.TryGetValue(q.roomid.ToString(), out var h) ? h.ToList() : new List<string>();
                s.Send(new ClientProto.SC_CMD_QUERY_GAMEHISTORY { cmd = q.cmd, gameid = q.gameid, lst = hands });
            });
            // leaving a table room answers with the game's own leave message, which takes the client back to the lobby
            RoomLeft += (s, r) =>
            {
                // a Seven Poker hand left before its save is shown and paid, as its countdown's end would
                if (r.GameId == "6" && Poker7Of(s.Account).Status == Game6.GameStatus.enGameState_waitCompareCard) Poker7Compare(s, Poker7Of(s.Account), true, r);
                if (r.GameId == "6") s.SendGame("6", 13, new Poker7Proto.SC_SUBS_ROOM_BACKLOBBY { result = true, levelPlayerId = s.Account.Id.ToString(), jetton = s.Account.Coins, reason = "" });
                if (r.GameId == "7" || r.GameId == "13" || r.GameId == "12") s.SendGame(r.GameId, TableSubBackLobby, new RouletteProto.SC_SUBS_ROOM_BACKLOBBY { result = true, levelPlayerId = s.Account.Id.ToString(), jetton = s.Account.Coins, reason = "" });
            };
            // the full-house rank (1 A .. 13 K) the player picks for the FUL row; it stays with the account
            OnGame("6", 3, (s, req) =>
            {
                int card = Read<Poker7Proto.CS_SUBS_SET_FULL>(Private(req)).card;
                if (card >= 1 && card <= 13) s.Account.Data["poker7Full"] = card;
                s.SendGame("6", 3, new Poker7Proto.SC_SUBS_SET_FULL { card = Poker7Full(s.Account), logicSeq = ++TableOf(s.Account, "6").LogicSeq });
            });
            OnGame("6", 4, (s, req) => Poker7Bet(s, Read<Poker7Proto.CS_SUBS_SEND_BET>(Private(req)).betType));
            // save, offered once the seventh card is out, shows the hand and pays it
            OnGame("6", 8, (s, req) => { var p = Poker7Of(s.Account); if (p.Status == Game6.GameStatus.enGameState_waitCompareCard) Poker7Compare(s, p, true); });
            // the Seven Poker room list's notice: the game's latest jackpot win, as the lobby word of game 6
            On((int)enMSGID.CMD_LOBBY_WORD_7POKER, (s, req) => s.Send(LobbyWord("6")));
            // stop-win ends the count of a shown hand's win: the next hand starts while the table has a blind
            OnGame("6", 14, (s, req) => Poker7Next(s, Poker7Of(s.Account)));
            // a table entered with chips on it and no hand in progress starts its hand after the pause, as after a fold;
            // a hand left while betting goes on from the room data, which shows it
            var enter = handlers[(int)enMSGID.CMD_ROOM_ENTER];
            On((int)enMSGID.CMD_ROOM_ENTER, (s, req) =>
            {
                enter(s, req);
                if (s.Account == null || RoomOf(s.Account)?.GameId != "6") return;
                var p = Poker7Of(s.Account);
                if (p.Status == Game6.GameStatus.enGameState_waitRestart_0) AfterTablePause(s, "6", () => Poker7Next(s, p));
            });
            OnGame("6", 15, (s, req) => s.SendGame("6", 15, new Poker7Proto.SC_SUBS_REFRESH_BALANCE { allPacketJetton = s.Account.Coins, logicSeq = ++TableOf(s.Account, "6").LogicSeq }));
        }

        /// <summary>The past draws: the ball (roulette) or the dice total (sicbo), and whether each was big and even.</summary>
        void TableDraws(Session s, string gameId) =>
            s.SendGame(gameId, 13, new RouletteProto.SC_SUBS_QUERY_HISTORY { bigBallList = BallLists(TableOf(s.Account, gameId), gameId, RoomOf(s.Account)) });

        static RouletteProto.historyBallLists BallLists(TableState t, string gameId, Room room)
        {
            int half = gameId == "7" ? RouletteMax(room == null ? 2 : room.RoomType) / 2 : 10;
            int[] values = t.Draws.Select(d => d.Sum()).ToArray();
            return new RouletteProto.historyBallLists { balls = values, bigLists = values.Select(v => v > half ? 1 : 0).ToArray(), evenLists = values.Select(v => v % 2 == 0 ? 1 : 0).ToArray() };
        }

        static RouletteProto.oneBet Copy(RouletteProto.oneBet b, int times) => new RouletteProto.oneBet { betType = b.betType, betStart = b.betStart, betCount = b.betCount * times };

        /// <summary>The player a PVE table room was entered for: its last member.</summary>
        Account TablePlayer(Room r)
        {
            var me = r.Members.LastOrDefault();
            return me == null ? null : Accounts.Values.FirstOrDefault(a => a.Id.ToString() == me.id);
        }

        string RoulettePrivate(Room r)
        {
            var a = TablePlayer(r);
            var t = a == null ? new TableState() : TableOf(a, r.GameId);
            return UnityEngine.JsonUtility.ToJson(new RouletteProto.PveRoomRouletteInfo
            {
                blindMin = TableBlindMin, blindMax = TableBlindMax, blindShow = RouletteChips,
                blindMinLists = RouletteOdds.Select(o => TableBlindMin).ToArray(), blindMaxLists = RouletteOdds.Select(o => TableBlindMax).ToArray(), odds = RouletteOdds,
                gameStatus = new RouletteProto.GameStatus
                {
                    gameStatus = Game7.GameState.enGameState_bet, gameUniqueId = t.Round.ToString(), logicSeq = t.LogicSeq,
                    nowPlayer = new RouletteProto.ChairStatus { playerid = a?.Id.ToString(), playerNickName = a?.Name, jetton = a == null ? 0 : a.Coins, notSureBetList = t.Unconfirmed.ToArray(), confirmBetLists = t.Confirmed.ToArray() },
                    allConfirmBetLists = t.Confirmed.ToArray(), bigBallList = BallLists(t, r.GameId, r),
                },
            });
        }

        string Poker7Private(Room r)
        {
            var a = TablePlayer(r);
            // the player's hand: the one in progress (its state, number, cards and bets) or the last one's number,
            // with no cards or bets while the table waits for the next
            var p = a == null ? new Poker7State() : Poker7Of(a);
            var shown = p.Status == Game6.GameStatus.enGameState_waitRestart_0 ? new Poker7State() : p;
            return UnityEngine.JsonUtility.ToJson(new Poker7Proto.PveRoomPoker7Info
            {
                blind = (int)r.MinGold / 10, callInCoin = (int)r.MinGold, coinToCash = 1,
                gameStatus = new Poker7Proto.SC_SUBS_GAME_STATUS
                {
                    gameStatus = p.Status, gameUniqueId = p.Round, logicSeq = a == null ? 0 : TableOf(a, "6").LogicSeq, fullSet = a == null ? 1 : Poker7Full(a), mWinGet = new[] { 0, 2, 3, 5, 10, 25, 50, 100, 250, 500, 1000 },
                    nowPlayer = a == null ? new Poker7Proto.ChairStatus { fullSet = 1, holeCards = new int[0], betLists = new int[0] } : Poker7Player(a, shown),
                },
            });
        }

        static SICBOProto.oneBet[] SicboBets(List<RouletteProto.oneBet> bets) =>
            bets.Select(b => new SICBOProto.oneBet { betType = (Game13.OddsType)b.betType, betStart = b.betStart, betCount = b.betCount }).ToArray();

        string SicboPrivate(Room r)
        {
            var a = TablePlayer(r);
            var t = a == null ? new TableState() : TableOf(a, "13");
            return UnityEngine.JsonUtility.ToJson(new SICBOProto.PveRoomSICBOInfo
            {
                blindMin = (int)TableBlindMin, blindMax = (int)TableBlindMax, blindShow = TableChips.Select(c => (int)c).ToArray(),
                blindMinLists = SicboOdds.Select(o => (int)TableBlindMin).ToArray(), blindMaxLists = SicboOdds.Select(o => (int)TableBlindMax).ToArray(), odds = SicboOdds,
                gameStatus = new SICBOProto.GameStatus
                {
                    gameStatus = Game13.GameStateType.enGameState_bet, gameUniqueId = t.Round.ToString(), logicSeq = t.LogicSeq,
                    nowPlayer = new SICBOProto.ChairStatus { playerid = a?.Id.ToString(), playerNickName = a?.Name, jetton = a == null ? 0 : a.Coins, notSureBetList = SicboBets(t.Unconfirmed), confirmBetLists = SicboBets(t.Confirmed) },
                    allConfirmBetLists = SicboBets(t.Confirmed), bigBallList = new SICBOProto.historyBallLists { balls = new int[0], bigLists = new int[0], evenLists = new int[0] },
                },
            });
        }

        /// <summary>The chips not yet on the table: the coins less the unconfirmed bets.</summary>
        static long Free(Account a, TableState t) => a.Coins - t.Unconfirmed.Sum(b => b.betCount);

        void TableBet(Session s, string gameId, RouletteProto.oneBet bet)
        {
            var t = TableOf(s.Account, gameId);
            long sameArea = t.Unconfirmed.Concat(t.Confirmed).Where(b => b.betType == bet.betType && b.betStart == bet.betStart).Sum(b => b.betCount) + bet.betCount;
            if (bet.betCount < TableBlindMin || sameArea > TableBlindMax || bet.betCount > Free(s.Account, t))
            {
                TableError(s, gameId, t, bet.betCount > Free(s.Account, t) ? "Not enough coins" : "The bet is outside the limits");
                return;
            }
            t.Unconfirmed.Add(bet);
            s.SendGame(gameId, TableSubBet, new RouletteProto.SC_SUBS_SEND_BET { playerid = s.Account.Id.ToString(), bet = bet, totalJetton = s.Account.Coins, logicSeq = ++t.LogicSeq });
        }

        void TableError(Session s, string gameId, TableState t, string message)
        {
            // roulette's (and game 12's) bet error is sub 16, sicbo's 17
            s.SendGame(gameId, gameId == "13" ? 17 : 16, new RouletteProto.SC_SUBS_BET_ERROR { errorMsg = message, logicSeq = ++t.LogicSeq });
        }

        void TableRebet(Session s, string gameId, int sub, List<RouletteProto.oneBet> bets)
        {
            var t = TableOf(s.Account, gameId);
            string error = string.Empty;
            if (bets.Sum(b => b.betCount) - (sub == TableSubDouble ? t.Unconfirmed.Sum(b => b.betCount) : 0) > Free(s.Account, t)) error = "Not enough coins";
            else if (bets.Any(b => b.betCount > TableBlindMax)) error = "The bet is outside the limits";
            else t.Unconfirmed = bets;
            s.SendGame(gameId, sub, new RouletteProto.SC_SUBS_SEND_BET_2X { playerid = s.Account.Id.ToString(), errorMsg = error, newBetLists = t.Unconfirmed.ToArray(), logicSeq = ++t.LogicSeq });
        }

        void TableConfirm(Session s, string gameId)
        {
            var t = TableOf(s.Account, gameId);
            var room = RoomOf(s.Account);
            s.Account.Coins -= t.Unconfirmed.Sum(b => b.betCount);
            t.Confirmed.AddRange(t.Unconfirmed);
            t.Unconfirmed.Clear();
            string me = s.Account.Id.ToString();
            s.SendGame(gameId, TableSubConfirm, new RouletteProto.SC_SUBS_SEND_BET_CONFIRM { playerid = me, betConfirm = t.Confirmed.ToArray(), logicSeq = ++t.LogicSeq });
            string round = t.Round.ToString();
            s.SendGame(gameId, TableSubStop, new RouletteProto.SC_SUBS_GAME_STOP_BET { gameStatus = Game7.GameState.enGameState_waitDealing, gameUniqueId = round, logicSeq = ++t.LogicSeq });
            s.SendGame(gameId, TableSubDealing, new RouletteProto.SC_SUBS_GAME_DEALING { gameStatus = Game7.GameState.enGameState_dealing, gameUniqueId = round, logicSeq = ++t.LogicSeq });
            long bet = t.Confirmed.Sum(b => b.betCount), win = 0;
            if (gameId == "7")
            {
                int max = RouletteMax(room == null ? 2 : room.RoomType);
                t.Ball = Random.Next(1, max + 1);
                t.Draws.Add(new[] { t.Ball });
                var wins = t.Confirmed.Where(b => RouletteWins(b, t.Ball, max)).ToList();
                win = wins.Sum(b => b.betCount + (long)(b.betCount * RouletteOdds[b.betType]));
                s.Account.Coins += win;
                s.SendGame(gameId, TableSubResult, new RouletteProto.SC_SUBS_GAME_RESULET
                {
                    ball = t.Ball, bigBallList = BallLists(t, gameId, room),
                    nowPlayer = new RouletteProto.ResultPlayer { playerid = me, nickName = s.Account.Name, bet = bet, confirmBet = bet, totalJetton = s.Account.Coins - win, winLose = win - bet },
                    winBet = wins.Select(b => new RouletteProto.WinBet { betType = (Game7.BetType)b.betType, winJetton = b.betCount + (long)(b.betCount * RouletteOdds[b.betType]) }).ToArray(),
                    logicSeq = ++t.LogicSeq,
                });
            }
            else
            {
                t.Dice = new[] { Random.Next(1, 7), Random.Next(1, 7), Random.Next(1, 7) };
                t.Draws.Add(t.Dice);
                var wins = t.Confirmed.Select(b => (b, pay: SicboPays(b, t.Dice))).Where(w => w.pay > 0).ToList();
                win = wins.Sum(w => w.pay);
                long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                t.Details[t.Round] = new RouletteProto.SC_SUBS_QUERY_HISTORY_Detail
                {
                    gameId = gameId, ball = t.Dice,
                    betLists = t.Confirmed.Select(b => new RouletteProto.HistoryBet { bet = b, odds = SicboOdds[b.betType], win = SicboPays(b, t.Dice) > 0 ? SicboPays(b, t.Dice) : -b.betCount, time = now, winTime = now }).ToArray(),
                };
                s.Account.Coins += win;
                s.SendGame(gameId, TableSubResult, new SICBOProto.SC_SUBS_GAME_RESULET
                {
                    ball = t.Dice,
                    nowPlayer = new RouletteProto.ResultPlayer { playerid = me, nickName = s.Account.Name, bet = bet, confirmBet = bet, totalJetton = s.Account.Coins - win, winLose = win - bet },
                    winBet = wins.Select(w => new SICBOProto.WinBet { betType = (Game13.OddsType)w.b.betType, winJetton = w.pay }).ToArray(),
                    logicSeq = ++t.LogicSeq,
                });
            }
            t.Rows.Add(new RouletteProto.RowHistory { periode = t.Round, type = "bet", amount = bet, finalJetton = s.Account.Coins, historyUniqueId = t.Round, gameId = gameId, roomType = room == null ? 0 : room.RoomType });
            t.Last = t.Confirmed;
            t.Confirmed = new List<RouletteProto.oneBet>();
            t.Round++;
            // the next round starts after a pause, while the player is still at this table
            AfterTablePause(s, gameId, () => s.SendGame(gameId, TableSubStart, new RouletteProto.SC_SUBS_GAME_START { gameUniqueId = t.Round.ToString(), waitTime = 30, logicSeq = ++t.LogicSeq }));
        }

        /// <summary>Runs a table's next start after the pause, while the player is still at that table.</summary>
        void AfterTablePause(Session s, string gameId, Action start) =>
            System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(TablePause)).ContinueWith(_ => { lock (Gate) if (s.Account.Session == s && RoomOf(s.Account)?.GameId == gameId) start(); });

        /// <summary>Seconds between a table's result and its next round.</summary>
        public const double TablePause = 3;

        /// <summary>
        /// Whether a roulette bet wins on the ball: a number; red (start 1) or black/blue (2); small
        /// (start 1) or big; even (2) or odd (1); a dozen (start 1, 13, 31) or a head (start 1, 11 .. 41: the
        /// tens 0-9, 10-19 ..); a column (2 to 1, start 1-3); big or small and even or odd together. 0 loses
        /// every outside bet. The 50 table reads its 50 as its cell 0: small, even, head 0.
        /// </summary>
        public static bool RouletteWins(RouletteProto.oneBet b, int ball, int max)
        {
            int half = max / 2;
            int[] red = max == 50 ? Red50 : max == 36 ? Red36 : Red24;
            if ((Game7.BetType)b.betType == Game7.BetType.enOdds_straightSingle) return b.betStart == ball;
            if (ball == 0) return false;
            int cell = max == 50 ? ball % 50 : ball;
            bool big = cell > half, even = ball % 2 == 0;
            switch ((Game7.BetType)b.betType)
            {
                case Game7.BetType.enOdds_redBlack: return red.Contains(ball) == (b.betStart == 1);
                case Game7.BetType.enOdds_smallBig: return big == (b.betStart > 1);
                case Game7.BetType.enOdds_evenOdd: return even == (b.betStart == 2);
                case Game7.BetType.enOdds_dozen:
                    // the table sends 1, 13 and 31 for the three dozens
                    int first = b.betStart == 1 ? 1 : b.betStart == 13 ? 13 : 25;
                    return ball >= first && ball < first + 12;
                case Game7.BetType.enOdds_2to1: return ball % 3 == b.betStart % 3;
                case Game7.BetType.enOdds_head: return cell / 10 == b.betStart / 10;
                case Game7.BetType.enOdds_bigEvenOdd: return big && even == (b.betStart % 2 == 0);
                case Game7.BetType.enOdds_smallEvenOdd: return !big && even == (b.betStart % 2 == 0);
            }
            return false;
        }

        /// <summary>
        /// What a sicbo bet pays on three dice (0 when it loses), with the table's bet starts: a face
        /// pays once per die showing it; any triple (start 0); a given triple or a pair of the start's
        /// face; two faces (start 12 = faces 1 and 2); small (start 4, totals 4-10) or big (17, 11-17)
        /// and odd (5) or even (6) totals, which a triple loses; a sum bet (types 7..20) on the total.
        /// </summary>
        public static long SicboPays(RouletteProto.oneBet b, int[] dice)
        {
            int sum = dice.Sum();
            bool triple = dice[0] == dice[1] && dice[1] == dice[2];
            if (b.betType < 0 || b.betType >= SicboOdds.Length) return 0;
            long pay = b.betCount + (long)(b.betCount * SicboOdds[b.betType]);
            if (b.betType >= 7) return sum == b.betStart ? pay : 0;
            switch ((Game13.OddsType)b.betType)
            {
                case Game13.OddsType.enOdds_1In6:
                    int n = dice.Count(d => d == b.betStart);
                    return n == 0 ? 0 : b.betCount + (long)(b.betCount * SicboOdds[0] * n);
                case Game13.OddsType.enOdds_3sameIn1: return triple ? pay : 0;
                case Game13.OddsType.enOdds_3sameIn6: return triple && dice[0] == b.betStart ? pay : 0;
                case Game13.OddsType.enOdds_2In15: return dice.Contains(b.betStart / 10) && dice.Contains(b.betStart % 10) ? pay : 0;
                case Game13.OddsType.enOdds_BigSmall: return !triple && (sum >= 11) == (b.betStart == 17) ? pay : 0;
                case Game13.OddsType.enOdds_OddEven: return !triple && (sum % 2 == 0) == (b.betStart == 6) ? pay : 0;
                case Game13.OddsType.enOdds_2sameIn6: return dice.Count(d => d == b.betStart) >= 2 ? pay : 0;
            }
            return 0;
        }

        /// <summary>Seven Poker call-in (+1) takes count x blind coins to the table; call-out (-1) gives them back.</summary>
        void Poker7Call(Session s, Poker7Proto.CS_SUBS_CALL_IN req, int sign)
        {
            var t = TableOf(s.Account, "6");
            var room = RoomOf(s.Account);
            long unit = room == null ? 1000 : room.MinGold;
            long amount = req.callCoinCount * unit;
            long onTable = s.Account.Data.TryGetValue("poker7Chips", out var c) ? (long)c : 0;
            if (req.callCoinCount > 0 && (sign > 0 ? amount <= s.Account.Coins : amount <= onTable))
            {
                s.Account.Coins -= sign * amount;
                onTable += sign * amount;
                s.Account.Data["poker7Chips"] = onTable;
            }
            s.SendGame("6", sign > 0 ? 1 : 2, new Poker7Proto.SC_SUBS_CALL_IN { nowCoin = onTable, allPacketJetton = s.Account.Coins, logicSeq = ++t.LogicSeq });
            var p = Poker7Of(s.Account);
            if (p.Status <= Game6.GameStatus.enGameState_waitRestart_0 && onTable >= Poker7Blind(room)) Poker7Start(s, p);
        }

        /// <summary>One Seven Poker hand: the deck, the cards dealt, the bets and the state.</summary>
        public sealed class Poker7State
        {
            public Game6.GameStatus Status = Game6.GameStatus.enGameState_waitRestart_0;
            public List<int> Deck = new List<int>();
            public List<int> Hand = new List<int>();
            public List<int> Bets = new List<int>();
            public int Round;
        }

        public Poker7State Poker7Of(Account a)
        {
            if (!a.Data.TryGetValue("poker7", out var o)) { o = new Poker7State(); a.Data["poker7"] = o; }
            return (Poker7State)o;
        }

        static long Poker7Blind(Room room) => (room == null ? 1000 : room.MinGold) / 10;

        static long Poker7Chips(Account a) => a.Data.TryGetValue("poker7Chips", out var c) ? (long)c : 0;

        static int Poker7Full(Account a) => a.Data.TryGetValue("poker7Full", out var f) ? (int)f : 1;

        Poker7Proto.ChairStatus Poker7Player(Account a, Poker7State p) => new Poker7Proto.ChairStatus
        {
            playerid = a.Id.ToString(), playerNickName = a.Name, holeCards = p.Hand.ToArray(), fullSet = Poker7Full(a), totalJetton = Poker7Chips(a), allPacketJetton = a.Coins, betLists = p.Bets.ToArray(),
        };

        /// <summary>After a shown or folded hand, the next starts while the table has a blind.</summary>
        void Poker7Next(Session s, Poker7State p)
        {
            if (p.Status == Game6.GameStatus.enGameState_waitRestart_0 && Poker7Chips(s.Account) >= Poker7Blind(RoomOf(s.Account))) Poker7Start(s, p);
        }

        /// <summary>A new hand: a shuffled deck (suits in blocks of 16: 1-13, 17-29, 33-45, 49-61) and the first bet awaited.</summary>
        void Poker7Start(Session s, Poker7State p)
        {
            p.Deck = Enumerable.Range(0, 4).SelectMany(suit => Enumerable.Range(1, 13).Select(rank => suit * 16 + rank)).OrderBy(c => Random.Next()).ToList();
            p.Hand.Clear();
            p.Bets.Clear();
            p.Round++;
            p.Status = Game6.GameStatus.enGameState_waitBet_1;
            s.SendGame("6", 9, new Poker7Proto.SC_SUBS_GAME_START { nowPlayer = Poker7Player(s.Account, p), gameUniqueId = p.Round, gameStatus = p.Status, murniWinGet = new int[0], logicSeq = ++TableOf(s.Account, "6").LogicSeq });
        }

        /// <summary>
        /// A bet (type 5) puts one blind in and deals: 4, 5 and 6 cards after the first three bets, all 7
        /// after the fourth, whose save shows the hand. A fold (type 1) ends the hand, the bets lost, and the next follows.
        /// </summary>
        void Poker7Bet(Session s, int betType)
        {
            var p = Poker7Of(s.Account);
            var t = TableOf(s.Account, "6");
            long blind = Poker7Blind(RoomOf(s.Account));
            int step = ((int)p.Status - (int)Game6.GameStatus.enGameState_waitBet_1) / 2 + 1;
            bool waiting = p.Status >= Game6.GameStatus.enGameState_waitBet_1 && p.Status <= Game6.GameStatus.enGameState_waitBet_4 && ((int)p.Status - (int)Game6.GameStatus.enGameState_waitBet_1) % 2 == 0;
            if (!waiting || (betType == 5 && Poker7Chips(s.Account) < blind)) return;
            if (betType != 5)
            {
                s.SendGame("6", 5, new Poker7Proto.SC_SUBS_SEND_BET { betType = betType, betLists = p.Bets.ToArray(), mGameState = (int)Game6.GameStatus.enGameState_CompareCard, murniWinGet = new int[0], allPacketJetton = s.Account.Coins, totalJetton = Poker7Chips(s.Account), logicSeq = ++t.LogicSeq });
                Poker7Compare(s, p, false);
                // a fold has no win to count: the next hand starts after the pause, while the table has a blind
                AfterTablePause(s, "6", () => Poker7Next(s, p));
                return;
            }
            s.Account.Data["poker7Chips"] = Poker7Chips(s.Account) - blind;
            p.Bets.Add((int)blind);
            p.Status = (Game6.GameStatus)((int)p.Status + 1);
            s.SendGame("6", 4, new Poker7Proto.SC_SUBS_SEND_BET { betType = 5, betLists = p.Bets.ToArray(), mGameState = (int)p.Status, murniWinGet = new int[0], allPacketJetton = s.Account.Coins, totalJetton = Poker7Chips(s.Account), logicSeq = ++t.LogicSeq });
            int count = step < 4 ? 3 + step : 7;
            while (p.Hand.Count < count) { p.Hand.Add(p.Deck[0]); p.Deck.RemoveAt(0); }
            s.SendGame("6", 6, new Poker7Proto.SC_SUBS_SEND_HAND_CARD { cardList = p.Hand.ToArray(), logicSeq = ++t.LogicSeq });
            // after the seventh card the hand waits for save
            p.Status = step < 4 ? (Game6.GameStatus)((int)p.Status + 1) : Game6.GameStatus.enGameState_waitCompareCard;
        }

        /// <summary>Pays the bets times the room's table (mWinGet) for the best five of the seven cards, kept in the room's (by default the player's) history.</summary>
        void Poker7Compare(Session s, Poker7State p, bool shown, Room room = null)
        {
            int[] best = new int[0];
            int type = shown ? Poker7Best(p.Hand, out best) : 0;
            long win = type > 0 ? p.Bets.Sum() * (long)Poker7Pays[type] : 0;
            s.Account.Data["poker7Chips"] = Poker7Chips(s.Account) + win;
            p.Status = Game6.GameStatus.enGameState_waitRestart_0;
            room = room ?? RoomOf(s.Account);
            string roomId = room == null ? "0" : room.RoomId;
            lock (Gate)
            {
                if (!poker7Hands.TryGetValue(roomId, out var hands)) poker7Hands[roomId] = hands = new List<string>();
                hands.Add(UnityEngine.JsonUtility.ToJson(new Poker7Proto.GameHistory
                {
                    uniqueId = p.Round, roomId = int.Parse(roomId), time = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), name = s.Account.Name,
                    bet = p.Bets.Sum(), score = win - p.Bets.Sum(), tipe = Poker7Labels[type], cardList = p.Hand.ToArray(), ShowKeyCard = best,
                }));
            }
            s.SendGame("6", shown ? 8 : 7, new Poker7Proto.SC_SUBS_COMP_CARDS_RES
            {
                cardList = p.Hand.ToArray(), cardType = type, ShowKeyCard = best,
                nowPlayer = new Poker7Proto.ResultPlayer { playerid = s.Account.Id.ToString(), winJetton = win, totalJetton = Poker7Chips(s.Account) },
                logicSeq = ++TableOf(s.Account, "6").LogicSeq,
            });
        }

        /// <summary>The hands played in each Seven Poker room (GameHistory JSON), by room id.</summary>
        readonly Dictionary<string, List<string>> poker7Hands = new Dictionary<string, List<string>>();

        /// <summary>The history page's short name of each hand type (as the room list labels them; none for no hand).</summary>
        static readonly string[] Poker7Labels = { "", "AA", "2P", "3K", "STR", "FL", "FUL", "4K", "mSTR", "", "mROYAL" };

        /// <summary>The room's pay table by hand type (the same numbers as its fixRoomPrivate's mWinGet).</summary>
        public static readonly int[] Poker7Pays = { 0, 2, 3, 5, 10, 25, 50, 100, 250, 500, 1000 };

        /// <summary>
        /// The best hand of five among the cards: 10 royal flush, 8 straight flush, 7 four of a kind,
        /// 6 full house, 5 flush, 4 straight, 3 three of a kind, 2 two pairs, 1 a pair of aces, 0 none.
        /// </summary>
        public static int Poker7Best(List<int> cards, out int[] best)
        {
            best = cards.Take(5).ToArray();
            int top = -1;
            int n = cards.Count;
            for (int a = 0; a < n; a++) for (int b = a + 1; b < n; b++) for (int c = b + 1; c < n; c++) for (int d = c + 1; d < n; d++) for (int e = d + 1; e < n; e++)
            {
                var five = new[] { cards[a], cards[b], cards[c], cards[d], cards[e] };
                int type = Poker7Type(five);
                if (type > top) { top = type; best = five; }
            }
            return Math.Max(top, 0);
        }

        static int Poker7Type(int[] five)
        {
            var ranks = five.Select(c => c % 16).OrderBy(r => r).ToArray();
            bool flush = five.Select(c => c / 16).Distinct().Count() == 1;
            bool royal = ranks.SequenceEqual(new[] { 1, 10, 11, 12, 13 });
            bool straight = royal || (ranks.Distinct().Count() == 5 && ranks[4] - ranks[0] == 4);
            var groups = ranks.GroupBy(r => r).Select(g => g.Count()).OrderByDescending(x => x).ToArray();
            if (flush && royal) return 10;
            if (flush && straight) return 8;
            if (groups[0] == 4) return 7;
            if (groups[0] == 3 && groups[1] == 2) return 6;
            if (flush) return 5;
            if (straight) return 4;
            if (groups[0] == 3) return 3;
            if (groups[0] == 2 && groups[1] == 2) return 2;
            if (ranks.Count(r => r == 1) == 2) return 1;
            return 0;
        }
    }
}
