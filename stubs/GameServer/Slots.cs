// Game server stand-in: the spins of TelriVex (18) and Nostrum Gems (25) and the
// jackpot card turn and dragon choice of Five Dragon (17) and the rounds of Five Dragon New (1017), computed with the server's Random.
// A TelriVex spin stops each of 5 reel strips at a random place (3 rows shown), pays every line
// whose first 3+ symbols from the left match (W stands for any symbol but F and J), gives 5 free
// spins for 3+ F anywhere and the jackpot pool for 5 J on a line. A Nostrum Gems spin draws 3 gems
// and a multiplier; 3 equal gems pay bet x odds x multiplier. A spin whose bet is above the coins
// is refused (sub 20, result 1) and costs nothing. Super Dragon (19) and Birds Party (21): see
// their sections below; the slot hub's game list and the room lists of 21 and 25 too.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        /// <summary>The TelriVex reel strips, one string a reel, one symbol a letter.</summary>
        public static readonly string[] TelriVexReels =
        {
            "AKQJ10AKQWFAKQAJKQ10AKF",
            "KQAJ10KQAWFKQAKJQ10KWA",
            "QAKJ10QAKWFQAKQJA10QKW",
            "AKQJ10AQKWFAKQKJA10AQK",
            "KAQJ10KAQWFKAQAJK10KAQ",
        };

        /// <summary>The TelriVex lines: the row of each reel.</summary>
        public static readonly int[][] TelriVexLines =
        {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 },
            new[] { 0, 1, 2, 1, 0 }, new[] { 2, 1, 0, 1, 2 },
        };

        /// <summary>TelriVex pays per bet unit for 3, 4 and 5 of a symbol on a line.</summary>
        public static readonly Dictionary<string, long[]> TelriVexPays = new Dictionary<string, long[]>
        {
            { "A", new long[] { 5, 10, 25 } }, { "K", new long[] { 4, 8, 20 } }, { "Q", new long[] { 3, 6, 15 } },
            { "10", new long[] { 2, 4, 10 } }, { "W", new long[] { 10, 20, 50 } },
        };

        public const int TelriVexFreeSpins = 5;
        public long TelriVexJackpot = 50000;

        /// <summary>Nostrum Gems odds by gem type (1-based) and the multiplier reel.</summary>
        public static readonly int[] NostrumOdds = { 2, 3, 5, 10, 20 };
        public static readonly int[] NostrumMultipliers = { 1, 1, 1, 2, 2, 3, 5 };
        public const int NostrumBet = 10;

        public const int SlotSubStart = 1, SlotSubRefused = 20;

        void RegisterSlots()
        {
            OnGame("18", SlotSubStart, (s, req) => TelriVexSpin(s, Read<TelriVexProto.CS_SUBS_GAME_START>(Private(req))));
            OnGame("25", SlotSubStart, (s, req) => NostrumSpin(s, Read<NostrumProto.CS_SUBS_GAME_START>(Private(req))));
            OnGame("17", 3, (s, req) => SelectDragon(s, Read<Dragons5Proto.CS_SUBS_SELECT_DRAGON>(Private(req))));
            OnGame("17", 5, (s, req) => JackpotTurnOver(s, Read<Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(Private(req))));
            On(ClientLobbySlotGameListCmd, (s, req) => SlotGameList(s));
            RegisterSuperDragon();
            RegisterBirdsParty();
            RegisterFiveDragonNew();
            GlobalGameMessages["18"] = TelriVexHistoryDetail;
            RoomPrivates["18"] = r => { SlotTable(r); return "{}"; };
            RoomPrivates["25"] = r =>
            {
                SlotTable(r);
                return UnityEngine.JsonUtility.ToJson(new NostrumProto.TableInfo
                {
                    betCnt = NostrumBet, gameOddsList = Enumerable.Range(0, NostrumOdds.Length).Select(i => new NostrumProto.GameOddsUnit { type = i + 1, odds = NostrumOdds[i] }).ToArray(),
                });
            };
            // a slot table's chips only show the player's coins (SlotTable): leaving it gives none back
            foreach (int cmd in new[] { (int)enMSGID.CMD_ROOM_BACKLOBBY, (int)enMSGID.CMD_ROOM_ENTER, (int)enMSGID.CMD_LOGOUT })
            {
                var next = handlers[cmd];
                On(cmd, (s, req) =>
                {
                    if (s.Account != null && SlotGameIds.Contains(RoomOf(s.Account)?.GameId) && MemberOf(s.Account) is ClientProto.RoomMember me) me.jetton = 0;
                    next(s, req);
                });
            }
        }

        public const int ClientLobbySlotGameListCmd = ClientProto.CS_CMD_SLOT_GAME_LIST.CMD;

        /// <summary>The slot games of the hub, in its order.</summary>
        public static readonly string[] SlotGameIds = { "17", "1017", "18", "19", "20", "21", "25" };

        /// <summary>
        /// The hub's list: each slot game with the players online whose last spin was in it, and
        /// for the five-dragon games the jackpots (the grand one is TelriVex's pool, the major a
        /// tenth of it).
        /// </summary>
        void SlotGameList(Session s)
        {
            var games = new List<ClientProto.SoltUnitInfo>();
            foreach (var id in SlotGameIds)
            {
                int players = Accounts.Values.Count(a => a.Session != null && a.Data.TryGetValue("slot", out var g) && (string)g == id);
                string data = id == "17" || id == "1017"
                    ? UnityEngine.JsonUtility.ToJson(new ClientProto.Dragon5SoltInfo { grandJackpot = TelriVexJackpot, majorJackPot = TelriVexJackpot / 10 })
                    : string.Empty;
                games.Add(new ClientProto.SoltUnitInfo { gameId = id, playerCnt = players, privateData = data });
            }
            s.Send(new ClientProto.SC_CMD_SLOT_GAME_LIST { cmd = ClientProto.CS_CMD_SLOT_GAME_LIST.CMD, body = new ClientProto.SC_CMD_SLOT_GAME_LIST_body { games = games } });
        }

        /// <summary>The symbol of a reel strip at a position (10 is one symbol).</summary>
        static List<string> StripSymbols(string strip)
        {
            var list = new List<string>();
            for (int i = 0; i < strip.Length; i++)
            {
                if (strip[i] == '1' && i + 1 < strip.Length && strip[i + 1] == '0') { list.Add("10"); i++; }
                else list.Add(strip[i].ToString());
            }
            return list;
        }

        /// <summary>The 3 rows x 5 reels shown when reel r stops at stops[r] (row 0 at the stop).</summary>
        public static string[,] TelriVexWindow(int[] stops)
        {
            var window = new string[3, 5];
            for (int r = 0; r < 5; r++)
            {
                var strip = StripSymbols(TelriVexReels[r]);
                for (int row = 0; row < 3; row++) window[row, r] = strip[(stops[r] + row) % strip.Count];
            }
            return window;
        }

        /// <summary>The pay of each line of the window for the bet: the line's symbol (first non-wild
        /// from the left), how many match from the left, and what it pays (0 under 3).</summary>
        public static List<TelriVexProto.winPayLine> TelriVexWins(string[,] window, long bet, out bool jackpot)
        {
            var wins = new List<TelriVexProto.winPayLine>();
            jackpot = false;
            foreach (var line in TelriVexLines)
            {
                if (Enumerable.Range(0, 5).All(r => window[line[r], r] == "J")) jackpot = true;
                string symbol = null;
                int count = 0;
                for (int r = 0; r < 5; r++)
                {
                    string cell = window[line[r], r];
                    if (cell == "F" || cell == "J") break;
                    if (cell != "W") { if (symbol == null) symbol = cell; else if (cell != symbol) break; }
                    count++;
                }
                symbol = symbol ?? "W";
                if (count < 3 || !TelriVexPays.ContainsKey(symbol)) continue;
                wins.Add(new TelriVexProto.winPayLine
                {
                    winScore = bet * TelriVexPays[symbol][count - 3],
                    symbolList = Enumerable.Range(0, count).Select(r => new TelriVexProto.SymbolPos { posX = r, posY = line[r], Symbol = symbol }).ToArray(),
                });
            }
            return wins;
        }

        void TelriVexSpin(Session s, TelriVexProto.CS_SUBS_GAME_START req)
        {
            s.Account.Data["slot"] = "18";
            long bet = Math.Max(1, req.iBet);
            int free = s.Account.Data.TryGetValue("18.free", out var f) ? (int)f : 0;
            if (free == 0 && bet > s.Account.Coins)
            {
                s.SendGame("18", SlotSubRefused, new TelriVexProto.SC_SUBS_GAME_START_FAIL { result = 1, curJetton = s.Account.Coins });
                return;
            }
            if (free > 0) free--; else s.Account.Coins -= bet;
            var stops = Enumerable.Range(0, 5).Select(r => Random.Next(StripSymbols(TelriVexReels[r]).Count)).ToArray();
            var window = TelriVexWindow(stops);
            var wins = TelriVexWins(window, bet, out bool jackpot);
            long win = wins.Sum(w => w.winScore);
            if (jackpot) { win += TelriVexJackpot; TelriVexJackpot = 50000; }
            else TelriVexJackpot += bet / 10;
            int scatters = 0;
            foreach (var cell in window) if (cell == "F") scatters++;
            if (scatters >= 3) free += TelriVexFreeSpins;
            s.Account.Data["18.free"] = free;
            s.Account.Coins += win;
            var result = new TelriVexProto.SC_SUBS_GAME_START
            {
                logicSeq = (int)NextId(), iBet = (int)bet, iTotalWinScore = win, curJetton = s.Account.Coins, freeTimes = free, periode = NextId(),
                lb = Enumerable.Range(0, 3).Select(row => string.Join("-", Enumerable.Range(0, 5).Select(r => window[row, r]))).ToArray(),
                wo = wins.Select(w => UnityEngine.JsonUtility.ToJson(w)).ToArray(),
            };
            TelriVexRecords[result.periode] = new TelriVexProto.GameRecord
            {
                gi = result.periode.ToString(), pe = s.Account.Name, we = win, tp = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ft = new string[0], go = new string[0], jn = string.Empty,
                be = UnityEngine.JsonUtility.ToJson(new TelriVexProto.BaseGameRecord { bet = bet * 10, FreeGame = scatters >= 3, lb = result.lb, wo = result.wo, te = win }),
            };
            s.SendGame("18", SlotSubStart, result);
        }

        /// <summary>The TelriVex rounds played, by periode, for the history's round detail: the round's
        /// win, and its bet in tenths as the record page reads it.</summary>
        public readonly Dictionary<long, TelriVexProto.GameRecord> TelriVexRecords = new Dictionary<long, TelriVexProto.GameRecord>();

        /// <summary>The round detail the record page asks through message 302 (sub-message 19):
        /// answered as game 18's message 19 with the round's record, or nothing for an unknown round.</summary>
        void TelriVexHistoryDetail(Session s, ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG msg)
        {
            if (msg.body == null || msg.body.subMsgId != 19) return;
            var q = UnityEngine.JsonUtility.FromJson<TelriVexProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(msg.body.subMsg);
            if (q?.body == null || !TelriVexRecords.TryGetValue(q.body.periode, out var record)) return;
            s.SendGame("18", 19, "{\"body\":" + UnityEngine.JsonUtility.ToJson(new Game18.SocketProtoParser_body { roomId = q.body.roomId, periode = q.body.periode, recode = record }) + "}");
        }

        /// <summary>Nostrum Gems: what 3 gems and a multiplier pay for the bet.</summary>
        public static long NostrumPay(int[] gems, int multiple, long bet) =>
            gems.Length == 3 && gems[0] == gems[1] && gems[1] == gems[2] ? bet * NostrumOdds[gems[0] - 1] * multiple : 0;

        void NostrumSpin(Session s, NostrumProto.CS_SUBS_GAME_START req)
        {
            s.Account.Data["slot"] = "25";
            long bet = Math.Max(1, req.iBet);
            if (bet > s.Account.Coins)
            {
                s.SendGame("25", SlotSubRefused, new NostrumProto.SC_SUBS_GAME_START_FAIL { result = 1, curJetton = s.Account.Coins });
                return;
            }
            s.Account.Coins -= bet;
            var gems = Enumerable.Range(0, 3).Select(_ => 1 + Random.Next(NostrumOdds.Length)).ToArray();
            int multiple = NostrumMultipliers[Random.Next(NostrumMultipliers.Length)];
            long win = NostrumPay(gems, multiple, bet);
            s.Account.Coins += win;
            s.SendGame("25", SlotSubStart, new NostrumProto.SC_SUBS_GAME_START
            {
                logicSeq = (int)NextId(), iBet = (int)bet, gems = gems, multiple = new[] { multiple, multiple, multiple }, iTotalWinScore = win, curJetton = s.Account.Coins,
            });
        }

        void SelectDragon(Session s, Dragons5Proto.CS_SUBS_SELECT_DRAGON req)
        {
            s.Account.Data["17.dragon"] = req.dragon;
            s.SendGame("17", 7, new Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON { logicSeq = CurSeq17(s), SelectWildName = req.dragon, curFreeTimes = 0, curTotalFreeTimes = FreeSpins17(s), iBet = Bet17(s), PayLineNum = Lines17 });
            int free = FreeSpins17(s);
            if (free <= 0) return;
            var scene = new Dragons5Proto.FreeGame_Scene { TotalFreeTimes = FiveDragonFreeSpins, curFreeTimes = FiveDragonFreeSpins - free, selectDragonName = req.dragon };
            SendPlayerState17(s, 4, UnityEngine.JsonUtility.ToJson(scene));
        }

        /// <summary>Five Dragon New's table moves the player to a state (3 common game, 4 free game)
        /// with its scene; the round is over.</summary>
        void SendPlayerState17(Session s, int playerState, string scene)
        {
            s.SendGame("17", 6, new Dragons5Proto.SC_SUBS_CHANGE_PLAYER { logicSeq = Seq17(s), playerId = s.Account.Id.ToString(), playerState = playerState, sceneInfo = scene, curJetton = s.Account.Coins });
            s.SendGame("17", 14, null);
            Seq17(s);
        }

        /// <summary>Five Dragon's jackpot board: 12 cards, each a dragon; the first dragon turned three
        /// times wins its jackpot (White mini ... Yellow grand).</summary>
        static readonly string[] Dragons = { "White", "Red", "Black", "Blue", "Yellow" };
        static readonly long[] DragonJackpots = { 1000, 5000, 20000, 50000, 100000 };

        void JackpotTurnOver(Session s, Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON req)
        {
            if (!s.Account.Data.TryGetValue("17.board", out var b))
            {
                var board = new List<string>();
                foreach (var d in Dragons) { board.Add(d); board.Add(d); }
                board.Add(Dragons[Random.Next(Dragons.Length)]);
                board.Add(Dragons[Random.Next(Dragons.Length)]);
                b = board.OrderBy(_ => Random.Next()).ToArray();
                s.Account.Data["17.board"] = b;
                s.Account.Data["17.turned"] = new HashSet<int>();
            }
            var cards = (string[])b;
            var turned = (HashSet<int>)s.Account.Data["17.turned"];
            if (req.posX < 0 || req.posX >= cards.Length || !turned.Add(req.posX)) return;
            string dragon = cards[req.posX];
            bool award = turned.Count(i => cards[i] == dragon) == 3;
            long score = award ? DragonJackpots[Array.IndexOf(Dragons, dragon)] : 0;
            s.Account.Coins += score;
            if (award) { s.Account.Data.Remove("17.board"); s.Account.Data.Remove("17.turned"); }
            s.SendGame("17", 4, new Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
            {
                logicSeq = Seq17(s), dragonSeqIndex = req.dragonSeqIndex, posX = req.posX, dragon = dragon, curJetton = s.Account.Coins,
                bAward = award, JackPotDragon = award ? dragon : "", jackPotScore = score, totalWin = score,
            });
            if (award) SendPlayerState17(s, 3, string.Empty);
        }
    
        // ---- Super Dragon (19): 3 reels of 3 rows, symbols 0 empty, 1 blue, 2 black, 3 red dragon.
        // The middle row pays: three of one colour pay that colour's odds (win type = the colour),
        // three dragons of mixed colours pay the ANY odds (win type 4). A spin costs iBet / 10 x the
        // room type and wins cost x odds (sent in hundredths, as the client reads the win). A held reel keeps its column for the next spin.
        // The result is sent one list a row, top to bottom, as the client reads it; the pay line's symbols
        // only for a win (the client shows a win for any pay line sent).

        /// <summary>Super Dragon's odds by win type (1 blue, 2 black, 3 red, 4 any), in that order.</summary>
        public static readonly int[] SuperDragonOdds = { 10, 20, 50, 3 };
        public static readonly int[] SuperDragonBets = { 10, 20, 50, 100 };

        /// <summary>At a slot table the player plays with all his coins: the members' chips are
        /// their accounts' coins whenever the table is sent.</summary>
        Room SlotTable(Room r)
        {
            foreach (var m in r.Members)
            {
                var a = Accounts.Values.FirstOrDefault(x => x.Id.ToString() == m.id);
                if (a != null) m.jetton = a.Coins;
            }
            return r;
        }

        void RegisterSuperDragon()
        {
            RoomPrivates["19"] = r => UnityEngine.JsonUtility.ToJson(new SuperDragonProto.TableInfo
            {
                logicSeq = TableSeq(r, "19"), roomType = SlotTable(r).RoomType, betCnt = SuperDragonBets[0], betArry = SuperDragonBets, curTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                gameUniqueId = NextId(), haveHoldReelList = new int[0], playerState = (int)enPlayerState.enPlayerState_Sit,
                gameOddsList = Enumerable.Range(0, SuperDragonOdds.Length).Select(i => new SuperDragonProto.GameOddsUnit { type = i + 1, odds = SuperDragonOdds[i] }).ToArray(),
            });
            // Deluxe (20) plays as Super Dragon: its table is the same and its root sends as 19.
            RoomPrivates["20"] = RoomPrivates["19"];
            foreach (var game in new[] { "18", "19", "20" })
                OnGame(game, (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST, (s, req) => SlotRoomList(s, Read<BirdsPartyProto.CS_SUBS_QUERY_ROOMLIST>(Private(req)), game));
            OnGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_GAME_START, (s, req) => SuperDragonSpin(s, Read<SuperDragonProto.CS_SUBS_GAME_START>(Private(req))));
            OnGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_HOLD_REEL, (s, req) => SuperDragonHold(s, Read<SuperDragonProto.CS_SUBS_HOLD_REEL>(Private(req))));
            OnGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_BROAD_CHANGE_BET, (s, req) =>
            {
                var b = Read<SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET>(Private(req));
                if (Array.IndexOf(SuperDragonBets, b.bet) < 0) return;
                s.Account.Data["19.bet"] = b.bet;
                s.SendGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_BROAD_CHANGE_BET, new SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET { logicSeq = NextSeq(s, "19"), bet = b.bet });
            });
            OnGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_SET_AUTO_TIMES, (s, req) =>
            {
                var a = Read<SuperDragonProto.CS_SUBS_SET_AUTO_TIMES>(Private(req));
                s.Account.Data["19.auto"] = Math.Max(0, a.autoTimes);
                s.SendGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_SET_AUTO_TIMES, new SuperDragonProto.SC_SUBS_SET_AUTO_TIMES { logicSeq = NextSeq(s, "19"), autoTimes = Math.Max(0, a.autoTimes) });
            });
            OnGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_REFRESH_BALANCE, (s, req) =>
                s.SendGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_REFRESH_BALANCE, new SuperDragonProto.SC_SUBS_REFRESH_BALANCE { logicSeq = NextSeq(s, "19"), allPacketJetton = s.Account.Coins }));
        }

        /// <summary>The logic sequence of the room's player at the game's table as it stands (0 before the
        /// first reply), which the table entered reads.</summary>
        int TableSeq(Room r, string gameId) =>
            Accounts.Values.FirstOrDefault(a => r.Members.Any(m => m.id == a.Id.ToString()))?.Data.TryGetValue(gameId + ".seq", out var q) == true ? (int)q : 0;

        /// <summary>The next logic sequence of the account's table of the game (starts at 1).</summary>
        int NextSeq(Session s, string gameId)
        {
            int seq = s.Account.Data.TryGetValue(gameId + ".seq", out var q) ? (int)q + 1 : 1;
            s.Account.Data[gameId + ".seq"] = seq;
            return seq;
        }

        /// <summary>The win type of a middle row: the colour of three equal dragons, 4 for three
        /// dragons of mixed colours, 0 otherwise.</summary>
        public static int SuperDragonWinType(int[] middle)
        {
            if (middle.Any(x => x == 0)) return 0;
            return middle.All(x => x == middle[0]) ? middle[0] : 4;
        }

        void SuperDragonHold(Session s, SuperDragonProto.CS_SUBS_HOLD_REEL req)
        {
            if (req.reel < 0 || req.reel > 2) return;
            var held = s.Account.Data.TryGetValue("19.hold", out var h) ? (HashSet<int>)h : new HashSet<int>();
            if (!held.Remove(req.reel)) held.Add(req.reel);
            s.Account.Data["19.hold"] = held;
            s.SendGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_HOLD_REEL, new SuperDragonProto.SC_SUBS_HOLD_REEL { logicSeq = NextSeq(s, "19"), haveHoldReel = held.OrderBy(x => x).ToArray() });
        }

        void SuperDragonSpin(Session s, SuperDragonProto.CS_SUBS_GAME_START req)
        {
            var room = RoomOf(s.Account);
            s.Account.Data["slot"] = room?.GameId ?? "19";
            int roomType = room == null ? 1 : Math.Max(1, room.RoomType);
            long cost = Math.Max(1, req.iBet) * roomType / 10;
            if (cost <= 0 || cost > s.Account.Coins)
            {
                s.SendGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_REFRESH_BALANCE, new SuperDragonProto.SC_SUBS_REFRESH_BALANCE { logicSeq = NextSeq(s, "19"), allPacketJetton = s.Account.Coins });
                return;
            }
            var held = s.Account.Data.TryGetValue("19.hold", out var h) ? (HashSet<int>)h : new HashSet<int>();
            var last = s.Account.Data.TryGetValue("19.last", out var l) ? (int[][])l : null;
            var reels = new int[3][];
            for (int r = 0; r < 3; r++)
                reels[r] = held.Contains(r) && last != null ? last[r] : new[] { Random.Next(4), Random.Next(4), Random.Next(4) };
            s.Account.Data["19.last"] = reels;
            s.Account.Data.Remove("19.hold");
            var middle = reels.Select(c => c[1]).ToArray();
            int winType = SuperDragonWinType(middle);
            long win = winType == 0 ? 0 : cost * SuperDragonOdds[winType - 1];
            s.Account.Coins += win - cost;
            int auto = s.Account.Data.TryGetValue("19.auto", out var a) ? (int)a : 0;
            if (req.bIsAuto && auto > 0) s.Account.Data["19.auto"] = --auto;
            s.SendGame("19", (int)SuperDragonProto.en_SuperDragon_protocol_Command.SUBS_GAME_START, new SuperDragonProto.SC_SUBS_GAME_START
            {
                logicSeq = NextSeq(s, "19"), iBet = req.iBet, iLineBolck = Enumerable.Range(0, 3).Select(row => new SuperDragonProto.SymbolList { Symbol = reels.Select(c => c[row]).ToArray() }).ToArray(),
                winPayLineInfo = winType == 0 ? new int[0] : middle, winType = winType, iTotalWinScore = win * 100, curJetton = s.Account.Coins,
                timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), autoTimes = auto, periode = NextId(),
            });
        }

        // ---- Birds Party (21): a square board of birds (4, 5 or 6 a side by stage 1, 2, 3-4).
        // Every group of 4 or more equal birds touching side by side is cleared and pays
        // bet x its size x the bird's value; the birds of the stage's own kind count toward the
        // stage, and a full count moves to the next stage (after the last, back to the first, with
        // 10 free games won: boards at the new stage that cost nothing and pay x2). A round's wins are
        // sent in bets (the client shows coins as bets x the room type) with the coins before the win,
        // which the client adds when the board has dropped.

        public static readonly int[] BirdsPartyBets = { 10, 20, 50, 100 };
        public static readonly int[] BirdsPartyValues = { 0, 1, 2, 3, 4, 5 };
        public const int BirdsPartyKinds = 5, BirdsPartyMinGroup = 4, BirdsPartyStageTotal = 30, BirdsPartyMaxStage = 4;
        public const int BirdsPartyFreeGames = 10, BirdsPartyFreeMultiple = 2, BirdsPartyFreeSign = 9;

        /// <summary>The Birds Party rounds played, by periode, for the history's round detail: its win and
        /// cost in hundredths, and the board it started with (detail, a column a list).</summary>
        public readonly Dictionary<long, BirdsPartyProto.GameRecord> BirdsPartyRecords = new Dictionary<long, BirdsPartyProto.GameRecord>();

        /// <summary>The round detail the record page asks through message 302 (sub-message 17):
        /// answered as game 21's message with gid 17 and the round's record.</summary>
        void BirdsPartyHistoryDetail(Session s, ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG msg)
        {
            if (msg.body == null || msg.body.subMsgId != 17) return;
            var q = UnityEngine.JsonUtility.FromJson<BirdsPartyProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(msg.body.subMsg);
            if (q?.body == null || !BirdsPartyRecords.TryGetValue(q.body.periode, out var record)) return;
            s.SendGame("21", 17, new Game21.Game21AckMsg { gid = 17, message = new Game21.Game21AckMsg_message { body = new Game21.Game21AckMsg_body { periode = q.body.periode, recode = record, roomId = q.body.roomId } } });
        }

        void RegisterBirdsParty()
        {
            GlobalGameMessages["21"] = BirdsPartyHistoryDetail;
            RoomPrivates["21"] = r => UnityEngine.JsonUtility.ToJson(new BirdsPartyProto.TableInfo
            {
                logicSeq = TableSeq(r, "21"), roomType = SlotTable(r).RoomType, betCnt = BirdsPartyBets[0], betArry = BirdsPartyBets, gameStatus = enGameState.enGameState_In_CommonGame,
                stageInfo = BirdsPartyStageOf(r), gameUniqueId = NextId(), playerState = (int)enPlayerState.enPlayerState_Sit,
            });
            OnGame("21", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_GAME_START, (s, req) => BirdsPartySpin(s, Read<BirdsPartyProto.CS_SUBS_GAME_START>(Private(req))));
            OnGame("21", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_GAME_SMALLGAME_START, (s, req) => BirdsPartyFreeGame(s));
            OnGame("21", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_BROAD_CHANGE_BET, (s, req) =>
            {
                var b = Read<BirdsPartyProto.CS_SUBS_BROAD_CHANGE_BET>(Private(req));
                if (Array.IndexOf(BirdsPartyBets, b.bet) < 0) return;
                s.SendGame("21", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_BROAD_CHANGE_BET, new BirdsPartyProto.SC_SUBS_BROAD_CHANGE_BET { logicSeq = NextSeq(s, "21"), bet = b.bet });
            });
            OnGame("21", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST, (s, req) => SlotRoomList(s, Read<BirdsPartyProto.CS_SUBS_QUERY_ROOMLIST>(Private(req)), "21"));
            OnGame("25", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST, (s, req) => SlotRoomList(s, Read<BirdsPartyProto.CS_SUBS_QUERY_ROOMLIST>(Private(req)), "25"));
        }

        /// <summary>The rooms of a slot game with rooms at a stake tier (a tier under 1 asks for the
        /// first): each with the name of its player, free when nobody plays in it.</summary>
        void SlotRoomList(Session s, BirdsPartyProto.CS_SUBS_QUERY_ROOMLIST req, string gameId)
        {
            var rooms = RoomsOf(gameId);
            var tiers = rooms.Select(r => r.RoomType).Distinct().OrderBy(t => t).ToArray();
            int tier = tiers.Contains(req.roomType) ? req.roomType : tiers[0];
            var list = rooms.Where(r => r.RoomType == tier).ToList();
            if (gameId == "25")
            {
                s.SendGame(gameId, (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST, new NostrumProto.SC_SUBS_QUERY_ROOMLIST
                {
                    roomType = tier, roomTypeList = tiers, showJetton = list[0].MinGold, willShowMessage = string.Empty,
                    roomList = list.Select(r => new NostrumProto.RoomUnit { roomId = int.Parse(r.RoomId), playerName = r.Members.Count > 0 ? r.Members[0].name : string.Empty, bIsCanPlay = r.Members.Count == 0 }).ToArray(),
                });
                return;
            }
            s.SendGame(gameId, (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST, new BirdsPartyProto.SC_SUBS_QUERY_ROOMLIST
            {
                roomType = tier, roomTypeList = tiers, showJetton = list[0].MinGold.ToString(), willShowMessage = string.Empty,
                roomList = list.Select(r => new BirdsPartyProto.RoomUnit { roomId = int.Parse(r.RoomId), playerName = r.Members.Count > 0 ? r.Members[0].name : string.Empty, bIsCanPlay = r.Members.Count == 0 }).ToArray(),
            });
        }

        /// <summary>The groups of 4 or more equal birds touching side by side on the board
        /// (board[x][y], x the column).</summary>
        public static List<List<(int x, int y)>> BirdsPartyGroups(int[][] board)
        {
            int n = board.Length;
            var seen = new bool[n, n];
            var groups = new List<List<(int x, int y)>>();
            for (int x = 0; x < n; x++)
                for (int y = 0; y < n; y++)
                {
                    if (seen[x, y]) continue;
                    var group = new List<(int x, int y)>();
                    var stack = new Stack<(int x, int y)>();
                    stack.Push((x, y));
                    seen[x, y] = true;
                    while (stack.Count > 0)
                    {
                        var c = stack.Pop();
                        group.Add(c);
                        foreach (var d in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
                        {
                            int nx = c.x + d.Item1, ny = c.y + d.Item2;
                            if (nx < 0 || ny < 0 || nx >= n || ny >= n || seen[nx, ny] || board[nx][ny] != board[x][y]) continue;
                            seen[nx, ny] = true;
                            stack.Push((nx, ny));
                        }
                    }
                    if (group.Count >= BirdsPartyMinGroup) groups.Add(group);
                }
            return groups;
        }

        /// <summary>A board of n columns dropping: each column holds its birds from the bottom up.
        /// The groups are cleared one at a time, at their places when cleared; the birds above fall
        /// and new ones refill the column from the top, until no group is left. Returns each column
        /// as the birds come into it (shown ones, then refills), the groups in clearing order and the
        /// place in the first column of the bird shown on its top at the end.</summary>
        (int[][] columns, List<BirdsPartyProto.SymbolInfo[]> groups, int top) BirdsPartyDrop(int n)
        {
            var all = Enumerable.Range(0, n).Select(_ => Enumerable.Range(0, n).Select(__ => 1 + Random.Next(BirdsPartyKinds)).ToList()).ToArray();
            var shown = all.Select(c => c.ToList()).ToArray();
            var place = all.Select(c => Enumerable.Range(0, n).ToList()).ToArray();
            var groups = new List<BirdsPartyProto.SymbolInfo[]>();
            for (int step = 0; step < 50; step++)
            {
                var found = BirdsPartyGroups(shown.Select(c => c.ToArray()).ToArray());
                if (found.Count == 0) break;
                groups.Add(found[0].Select(c => new BirdsPartyProto.SymbolInfo { posx = c.x, posy = c.y, symbol = shown[c.x][c.y] }).ToArray());
                foreach (var c in found[0].OrderByDescending(c => c.y)) { shown[c.x].RemoveAt(c.y); place[c.x].RemoveAt(c.y); }
                for (int x = 0; x < n; x++)
                    while (shown[x].Count < n) { int bird = 1 + Random.Next(BirdsPartyKinds); shown[x].Add(bird); place[x].Add(all[x].Count); all[x].Add(bird); }
            }
            return (all.Select(c => c.ToArray()).ToArray(), groups, place[0][n - 1]);
        }

        static int BirdsPartySide(int stage) => stage == 1 ? 4 : stage == 2 ? 5 : 6;

        static BirdsPartyProto.SymbolInfo[] BirdsPartySymbols(int[][] columns) =>
            columns.SelectMany((c, x) => c.Select((bird, y) => new BirdsPartyProto.SymbolInfo { posx = x, posy = y, symbol = bird })).ToArray();

        /// <summary>The stage of the table's player (the first stage for a new one).</summary>
        BirdsPartyProto.StageInfo BirdsPartyStageOf(Room r)
        {
            var a = Accounts.Values.FirstOrDefault(x => r.Members.Any(m => m.id == x.Id.ToString()));
            return a != null && a.Data.TryGetValue("21.stage", out var st) ? (BirdsPartyProto.StageInfo)st
                : new BirdsPartyProto.StageInfo { curStage = 1, curStageSymbol = 1, curStageSymbolCnt = 0, curStageSymbolTotal = BirdsPartyStageTotal };
        }

        void BirdsPartySpin(Session s, BirdsPartyProto.CS_SUBS_GAME_START req)
        {
            s.Account.Data["slot"] = "21";
            var room = RoomOf(s.Account);
            int roomType = room == null ? 1 : Math.Max(1, room.RoomType);
            long bet = Math.Max(1, req.iBet);
            long cost = bet * roomType;
            if (cost > s.Account.Coins)
            {
                s.SendGame("21", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_REFRESH_BALANCE, new BirdsPartyProto.SC_SUBS_REFRESH_BALANCE { logicSeq = NextSeq(s, "21"), allPacketJetton = s.Account.Coins });
                return;
            }
            var stage = s.Account.Data.TryGetValue("21.stage", out var st) ? (BirdsPartyProto.StageInfo)st
                : new BirdsPartyProto.StageInfo { curStage = 1, curStageSymbol = 1, curStageSymbolTotal = BirdsPartyStageTotal };
            int lastStage = stage.curStage;
            int n = BirdsPartySide(stage.curStage);
            var (columns, groups, top) = BirdsPartyDrop(n);
            long win = 0;
            var del = new List<BirdsPartyProto.DelSymbolList>();
            foreach (var g in groups)
            {
                int symbol = g[0].symbol;
                long score = cost * g.Length * BirdsPartyValues[symbol];
                win += score;
                if (symbol == stage.curStageSymbol) stage.curStageSymbolCnt += g.Length;
                del.Add(new BirdsPartyProto.DelSymbolList { winScore = score / roomType, allPoint = g });
            }
            bool free = false;
            if (stage.curStageSymbolCnt >= stage.curStageSymbolTotal)
            {
                free = stage.curStage >= BirdsPartyMaxStage;
                if (free) { s.Account.Data["21.free"] = BirdsPartyFreeGames; s.Account.Data["21.freeWin"] = 0L; }
                stage.curStage = stage.curStage >= BirdsPartyMaxStage ? 1 : stage.curStage + 1;
                stage.curStageSymbolCnt = 0;
                stage.curStageSymbol = 1 + Random.Next(BirdsPartyKinds);
            }
            // a won free game shows its sign on the board when it has dropped
            if (free) columns[0][top] = BirdsPartyFreeSign;
            s.Account.Data["21.stage"] = stage;
            s.Account.Coins += win - cost;
            long periode = NextId();
            BirdsPartyRecords[periode] = new BirdsPartyProto.GameRecord
            {
                gi = periode.ToString(), pe = s.Account.Name, we = win * 100, tp = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), bet = cost * 100, ft = new string[0],
                be = UnityEngine.JsonUtility.ToJson(new BirdsPartyProto.GameGraphEx
                {
                    isWin = win > 0, totalScore = win,
                    winInfo = del.Select(d => new BirdsPartyProto.WinInfo { da = new[] { (int)d.winScore, d.allPoint[0].symbol, d.allPoint.Length } }).ToArray(),
                }).TrimEnd('}') + ",\"detail\":[" + string.Join(",", columns.Select(c => "[" + string.Join(",", c.Take(n)) + "]")) + "]}",
            };
            s.SendGame("21", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_GAME_START, new BirdsPartyProto.SC_SUBS_GAME_START
            {
                logicSeq = NextSeq(s, "21"), lastStage = lastStage, curStage = stage.curStage, curStageSymbol = stage.curStageSymbol,
                curStageSymbolCnt = stage.curStageSymbolCnt, curStageSymbolTotal = stage.curStageSymbolTotal, iTotalWinScore = win / roomType, curJetton = s.Account.Coins - win,
                bHaveSmallGame = free, freeGameOverride = free ? BirdsPartyFreeMultiple : 0, iBet = req.iBet, periode = periode,
                allSymbol = BirdsPartySymbols(columns), delInfo = del.ToArray(),
            });
        }

        /// <summary>A free game of Birds Party: a board of the stage at the table's bet that costs nothing,
        /// its groups paying x2; the total of the free games is sent with each.</summary>
        void BirdsPartyFreeGame(Session s)
        {
            int left = s.Account.Data.TryGetValue("21.free", out var f) ? (int)f : 0;
            if (left <= 0) return;
            var room = RoomOf(s.Account);
            long cost = BirdsPartyBets[0] * (room == null ? 1 : Math.Max(1, room.RoomType));
            var stage = (BirdsPartyProto.StageInfo)s.Account.Data["21.stage"];
            var (columns, groups, _) = BirdsPartyDrop(BirdsPartySide(stage.curStage));
            var del = groups.Select(g => new BirdsPartyProto.DelSymbolList { winScore = cost * g.Length * BirdsPartyValues[g[0].symbol] * BirdsPartyFreeMultiple, allPoint = g }).ToArray();
            long win = del.Sum(d => d.winScore);
            long total = (long)s.Account.Data["21.freeWin"] + win;
            s.Account.Data["21.free"] = --left;
            s.Account.Data["21.freeWin"] = total;
            s.Account.Coins += win;
            s.SendGame("21", (int)BirdsPartyProto.SUBS_COMMAND.SUBS_GAME_SMALLGAME_START, new BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START
            {
                logicSeq = NextSeq(s, "21"), lastStage = stage.curStage, curStage = stage.curStage, curStageSymbol = stage.curStageSymbol,
                curStageSymbolCnt = stage.curStageSymbolCnt, curStageSymbolTotal = stage.curStageSymbolTotal, iTotalWinScore = total, curJetton = s.Account.Coins,
                freeGameOverride = BirdsPartyFreeMultiple, periode = NextId(), curTotalFreeTimes = BirdsPartyFreeGames, curUseFreeTimes = BirdsPartyFreeGames - left,
                allSymbol = BirdsPartySymbols(columns), delInfo = del,
            });
        }
    }
    // ---- Five Dragon New (1017, game id 17 on the wire): 5 reels of 3 rows. A spin costs the line
    // bet (tenths) x 30 lines / 10. Each row is a pay line: 3, 4 or 5 of one symbol from the left
    // (Wild stands for any but Scatter) pay the symbol's odds x the line bet; 3 Scatters anywhere
    // give free spins, played after a dragon is chosen; 4 or more Wilds anywhere open the jackpot
    // board (its cards turned as Five Dragon's). A won spin may be gambled: guess a colour
    // (x2) or a suit (x4) of the next card; a wrong guess loses the stake, and the stake is banked
    // when the gamble is left (sub 14 again).
    public sealed partial class Server
    {
        public static readonly string[] DragonNewSymbols = { "Wild", "Scatter", "Ace", "King", "Queen", "Jack", "Ten", "Nine" };
        public static readonly int[] DragonNewOdds = { 50, 0, 20, 15, 10, 8, 5, 4 };
        public const int Lines17 = 30, FiveDragonFreeSpins = 8, DragonNewJackpotWilds = 4;
        public static readonly int[] Bets17 = { 10, 20, 50, 100, 200 };
        public long DragonNewGrand = 100000, DragonNewMajor = 20000, DragonNewMinor = 5000, DragonNewMini = 1000;

        static int Seq17(Session s)
        {
            int seq = s.Account.Data.TryGetValue("17.seq", out var v) ? (int)v + 1 : 1;
            s.Account.Data["17.seq"] = seq;
            return seq;
        }

        /// <summary>The table's sequence as it stands: the bet change and dragon choice replies carry it
        /// without moving it on, as the client counts only the round's messages.</summary>
        static int CurSeq17(Session s) => s.Account.Data.TryGetValue("17.seq", out var v) ? (int)v : 0;

        static int Bet17(Session s) => s.Account.Data.TryGetValue("17.bet", out var v) ? (int)v : Bets17[0];
        static int FreeSpins17(Session s) => s.Account.Data.TryGetValue("17.free", out var v) ? (int)v : 0;

        /// <summary>A room of the 1017 room list: its player's name (empty when free), its minor and mini
        /// jackpots; and the table's sequence and its player's state (3 in the main game, with its scene),
        /// which the table entered reads.</summary>
        [Serializable] sealed class DragonNewRoomRow { public string bzg; public long bzh, bzi; public int logicSeq, playerState; public string sceneInfo; }

        void RegisterFiveDragonNew()
        {
            RoomPrivates["17"] = r =>
            {
                var player = Accounts.Values.FirstOrDefault(a => SlotTable(r).Members.Any(m => m.id == a.Id.ToString()));
                return UnityEngine.JsonUtility.ToJson(new DragonNewRoomRow
                {
                    bzg = r.Members.Count > 0 ? r.Members[0].name : string.Empty, bzh = DragonNewMinor, bzi = DragonNewMini,
                    logicSeq = player != null && player.Data.TryGetValue("17.seq", out var q) ? (int)q : 0,
                    playerState = player != null ? (int)enPlayerState.enPlayerState_Playing_CommonGame_Show : 0, sceneInfo = "{}",
                });
            };
            // a table taken starts at the lowest bet
            RoomJoined += (s, r) => { if (r.GameId == "17") s.Account.Data.Remove("17.bet"); };
            OnGame("17", 1, (s, req) => DragonNewSpin(s, false));
            OnGame("17", 2, (s, req) => DragonNewSpin(s, true));
            OnGame("17", 11, (s, req) =>
            {
                int bet = Read<Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET>(Private(req)).bet;
                if (Array.IndexOf(Bets17, bet) < 0) return;
                s.Account.Data["17.bet"] = bet;
                s.SendGame("17", 11, new Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET { logicSeq = CurSeq17(s), bet = bet });
            });
            OnGame("17", 12, (s, req) =>
            {
                int times = Math.Max(0, Read<Dragons5Proto.CS_SUBS_SET_AUTO_TIMES>(Private(req)).autoTimes);
                s.Account.Data["17.auto"] = times;
                s.SendGame("17", 12, new Dragons5Proto.SC_SUBS_SET_AUTO_TIMES { logicSeq = Seq17(s), autoTimes = times });
            });
            OnGame("17", 14, (s, req) => DragonNewGambleStartOrLeave(s));
            OnGame("17", 13, (s, req) => DragonNewGamble(s, Read<Dragons5Proto.CS_SUBS_GAMBLE_SELECT>(Private(req)).selectNextCardSuit));
            OnGame("17", 16, (s, req) => s.SendGame("17", 16, new Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL
            {
                GrandScore = DragonNewGrand, MajorScore = DragonNewMajor, MinorScore = DragonNewMinor, MiniScore = DragonNewMini,
            }));
        }

        /// <summary>The pay lines of a 3x5 window (rows top to bottom): the rows that pay.</summary>
        public static List<Dragons5Proto.PayLineData> DragonNewWins(string[][] rows, long lineBet)
        {
            var wins = new List<Dragons5Proto.PayLineData>();
            for (int r = 0; r < rows.Length; r++)
            {
                string symbol = rows[r].FirstOrDefault(x => x != "Wild") ?? "Wild";
                if (symbol == "Scatter") continue;
                int count = 0, wilds = 0;
                while (count < rows[r].Length && (rows[r][count] == symbol || rows[r][count] == "Wild"))
                {
                    if (rows[r][count] == "Wild") wilds++;
                    count++;
                }
                if (count < 3) continue;
                long score = DragonNewOdds[Array.IndexOf(DragonNewSymbols, symbol)] * (count - 2) * lineBet;
                // the client reads line n as Game17NewSpinData.LineIndexAry[n] passing row 2 - its value:
                // rows 0, 1 and 2 are its lines 2, 0 and 1
                wins.Add(new Dragons5Proto.PayLineData { iLineNum = (r + 2) % 3, WinSymbol = symbol, winScore = score, WildCnt = wilds, SelectMultiplier = 1 });
            }
            return wins;
        }

        void DragonNewSpin(Session s, bool free)
        {
            int bet = Bet17(s);
            long lineBet = Math.Max(1, bet / 10);
            // coins are charged and paid at the room's rate, which the table divides them by to show them
            long rate = Math.Max(1, RoomOf(s.Account)?.RoomType ?? 1);
            long cost = bet * Lines17 / 10 * rate;
            int freeLeft = FreeSpins17(s);
            if (free ? freeLeft <= 0 || !s.Account.Data.ContainsKey("17.dragon") : s.Account.Coins < cost) return;
            if (!free) s.Account.Coins -= cost;
            var rows = Enumerable.Range(0, 3).Select(_ => Enumerable.Range(0, 5).Select(_ => DragonNewSymbols[Random.Next(DragonNewSymbols.Length)]).ToArray()).ToArray();
            var wins = DragonNewWins(rows, lineBet);
            long win = wins.Sum(w => w.winScore) * rate;
            bool trigger = rows.Sum(r => r.Count(x => x == "Scatter")) >= 3;
            bool jackpot = !free && rows.Sum(r => r.Count(x => x == "Wild")) >= DragonNewJackpotWilds;
            s.Account.Coins += win;
            s.Account.Data["17.lastWin"] = win;
            var block = rows.Select((r, i) => new Dragons5Proto.SymbolList { row = i, Symbol = r }).ToArray();
            if (!free)
            {
                if (trigger) { s.Account.Data["17.free"] = FiveDragonFreeSpins; s.Account.Data.Remove("17.dragon"); }
                s.SendGame("17", 2, new Dragons5Proto.SC_SUBS_GAME_START
                {
                    logicSeq = Seq17(s), curJetton = s.Account.Coins, timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), iBet = bet, iLineCnt = Lines17,
                    iTotalWinScore = win, GrandScore = DragonNewGrand, MajorScore = DragonNewMajor, MinorScore = DragonNewMinor, MiniScore = DragonNewMini,
                    iLineBolck = block, winPayLineInfo = wins.ToArray(), bHaveSmallGame = trigger, bHaveJackPot = jackpot, periode = NextId().ToString(), bOpenGamble = win > 0,
                });
                if (jackpot)
                {
                    s.Account.Data.Remove("17.board"); s.Account.Data.Remove("17.turned");
                    s.SendGame("17", 5, new Dragons5Proto.SC_SUBS_GAME_START_JACKPOT { logicSeq = Seq17(s), showDragonSeq = Dragons });
                }
                // an auto spin: the table learns what is left of its count
                if (s.Account.Data.TryGetValue("17.auto", out var auto) && (int)auto > 0)
                {
                    s.Account.Data["17.auto"] = (int)auto - 1;
                    s.SendGame("17", 12, new Dragons5Proto.SC_SUBS_SET_AUTO_TIMES { logicSeq = Seq17(s), autoTimes = (int)auto - 1 });
                }
            }
            else
            {
                freeLeft--;
                s.Account.Data["17.free"] = freeLeft;
                long total = (s.Account.Data.TryGetValue("17.freeWin", out var fw) ? (long)fw : 0) + win;
                s.Account.Data["17.freeWin"] = total;
                s.SendGame("17", 3, new Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START
                {
                    logicSeq = Seq17(s), curJetton = s.Account.Coins, timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), iBet = bet, iLineCnt = Lines17,
                    iTotalWinScore = total, iLineBolck = block, winPayLineInfo = wins.ToArray(), curTotalFreeTimes = FiveDragonFreeSpins,
                    curUseFreeTimes = FiveDragonFreeSpins - freeLeft, PayLineNum = Lines17, periode = NextId().ToString(),
                });
                if (freeLeft == 0)
                {
                    s.Account.Data.Remove("17.dragon"); s.Account.Data.Remove("17.freeWin");
                    s.SendGame("17", 18, new Dragons5Proto.SC_SUBS_GAME_OVER { logicSeq = Seq17(s), totalWin = total, curJetton = s.Account.Coins });
                }
            }
            s.SendGame("17", 14, null);
            Seq17(s);
        }

        void DragonNewGambleStartOrLeave(Session s)
        {
            if (s.Account.Data.TryGetValue("17.gamble", out var g))
            {
                s.Account.Coins += (long)g;
                s.Account.Data.Remove("17.gamble");
                s.SendGame("17", 15, new Dragons5Proto.SC_SUBS_GAMBLE_WIN { logicSeq = Seq17(s), winScore = (long)g, curJetton = s.Account.Coins });
                return;
            }
            long win = s.Account.Data.TryGetValue("17.lastWin", out var w) ? (long)w : 0;
            if (win <= 0) return;
            s.Account.Data["17.lastWin"] = 0L;
            s.Account.Coins -= win;
            s.Account.Data["17.gamble"] = win;
            s.Account.Data["17.cards"] = new List<int>();
            s.SendGame("17", 10, new Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START { logicSeq = Seq17(s), GambleAmount = win, cardHistory = new int[0] });
        }

        /// <summary>Suits 0 spade, 1 heart, 2 club, 3 diamond; guesses 4 red, 5 black pay x2, a suit x4.</summary>
        public static long DragonNewGamblePay(int guess, int suit, long stake)
        {
            bool red = suit == 1 || suit == 3;
            if (guess == 4 || guess == 5) return (guess == 4) == red ? stake * 2 : 0;
            return guess == suit ? stake * 4 : 0;
        }

        void DragonNewGamble(Session s, int guess)
        {
            if (!s.Account.Data.TryGetValue("17.gamble", out var g) || guess < 0 || guess > 5) return;
            int suit = Random.Next(4), value = 1 + Random.Next(13);
            var cards = (List<int>)s.Account.Data["17.cards"];
            cards.Add(suit);
            long stake = DragonNewGamblePay(guess, suit, (long)g);
            if (stake > 0) s.Account.Data["17.gamble"] = stake; else s.Account.Data.Remove("17.gamble");
            s.SendGame("17", 13, new Dragons5Proto.SC_SUBS_GAMBLE_SELECT
            {
                logicSeq = Seq17(s), cardHistory = cards.ToArray(), selectNextCardSuit = suit, cardValue = value, GambleAmount = stake, curJetton = s.Account.Coins,
            });
        }
    }
}
