// Game server stand-in, part slots: the spins of TelriVex (18) and Nostrum Gems (25) and the
// jackpot card turn and dragon choice of Five Dragon (17), computed with the server's Random.
// A TelriVex spin stops each of 5 reel strips at a random place (3 rows shown), pays every line
// whose first 3+ symbols from the left match (W stands for any symbol but F and J), gives 5 free
// spins for 3+ F anywhere and the jackpot pool for 5 J on a line. A Nostrum Gems spin draws 3 gems
// and a multiplier; 3 equal gems pay bet x odds x multiplier. A spin whose bet is above the coins
// is refused (sub 20, result 1) and costs nothing.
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

        public const int SlotSubStart = 1, SlotSubRefused = 20;

        void RegisterSlots()
        {
            OnGame("18", SlotSubStart, (s, req) => TelriVexSpin(s, Read<TelriVexProto.CS_SUBS_GAME_START>(Private(req))));
            OnGame("25", SlotSubStart, (s, req) => NostrumSpin(s, Read<NostrumProto.CS_SUBS_GAME_START>(Private(req))));
            OnGame("17", 3, (s, req) => SelectDragon(s, Read<Dragons5Proto.CS_SUBS_SELECT_DRAGON>(Private(req))));
            OnGame("17", 5, (s, req) => JackpotTurnOver(s, Read<Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(Private(req))));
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
            s.SendGame("18", SlotSubStart, new TelriVexProto.SC_SUBS_GAME_START
            {
                logicSeq = (int)NextId(), iBet = (int)bet, iTotalWinScore = win, curJetton = s.Account.Coins, freeTimes = free, periode = NextId(),
                lb = Enumerable.Range(0, 3).Select(row => string.Join("-", Enumerable.Range(0, 5).Select(r => window[row, r]))).ToArray(),
                wo = wins.Select(w => UnityEngine.JsonUtility.ToJson(w)).ToArray(),
            });
        }

        /// <summary>Nostrum Gems: what 3 gems and a multiplier pay for the bet.</summary>
        public static long NostrumPay(int[] gems, int multiple, long bet) =>
            gems.Length == 3 && gems[0] == gems[1] && gems[1] == gems[2] ? bet * NostrumOdds[gems[0] - 1] * multiple : 0;

        void NostrumSpin(Session s, NostrumProto.CS_SUBS_GAME_START req)
        {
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
            s.SendGame("17", 3, new Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON { logicSeq = (int)NextId(), SelectWildName = req.dragon, curFreeTimes = 0, curTotalFreeTimes = 8 });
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
            s.SendGame("17", 5, new Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
            {
                logicSeq = (int)NextId(), dragonSeqIndex = req.dragonSeqIndex, posX = req.posX, dragon = dragon, curJetton = s.Account.Coins,
                bAward = award, JackPotDragon = award ? dragon : "", jackPotScore = score, totalWin = score,
            });
        }
    }
}
