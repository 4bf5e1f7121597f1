/*
 * Turns one Sicbo game message, given as a sub command and its JSON body, into a SicboGameMessage
 * in which one matching field holds the decoded reply. Read picks the reply class from the sub
 * command and decodes the body with JsonUtility. Every other payload field stays null. The module
 * initializer stores Read in LobbyManager.GameMessageReaders under the game id "13", and the lobby
 * reaches it through that table rather than by naming this class.
 */
using UnityEngine;
using SICBOProto;

namespace Game13
{
    /// <summary>
    /// A sicbo game message as the root reads it from event 9: the sub command and its reply.
    /// </summary>
    public class SicboGameMessage
    {
        /// <summary>
        /// subCmd is copied unchanged, so a caller can tell which payload field is set. Read does
        /// not check it against the cases.
        /// </summary>
        public int subCmd;
        public SC_SUBS_SEND_BET sendBet;
        public SC_SUBS_SEND_BET_CONFIRM betConfirm;
        public SC_SUBS_SEND_BET_UNDO betUndo;
        public SC_SUBS_SEND_BET_CLEAR betClear;
        public SC_SUBS_SEND_SAME_GAME sameGame;
        public SC_SUBS_SEND_BET_2X send2XBet;
        public SC_SUBS_GAME_RESULET gameResult;
        public SC_SUBS_GAME_START gameStart;
        public SC_SUBS_GAME_STOP_BET gameStop;
        public SC_SUBS_GAME_DEALING gameDealing;
        public SC_SUBS_ROOM_BACKLOBBY backLobby;
        public SC_SUBS_QUERY_HISTORY queryHistory;
        public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY rowHistory;
        public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail historyDetail;
        public SC_SUBS_QUERY_BALL_HISTORY ballHistory;
        public SC_SUBS_BET_ERROR betError;

        public static SicboGameMessage Read(int subCmd, string json)
        {
            SicboGameMessage message = new SicboGameMessage();
            message.subCmd = subCmd;
            // A sub command without a case, 11 included, returns a message with only subCmd set.
            // JsonUtility throws on malformed JSON, and that exception passes out of Read.
            switch (subCmd)
            {
                case 1: message.sendBet = JsonUtility.FromJson<SC_SUBS_SEND_BET>(json); break;
                case 2: message.betConfirm = JsonUtility.FromJson<SC_SUBS_SEND_BET_CONFIRM>(json); break;
                case 3: message.betUndo = JsonUtility.FromJson<SC_SUBS_SEND_BET_UNDO>(json); break;
                case 4: message.betClear = JsonUtility.FromJson<SC_SUBS_SEND_BET_CLEAR>(json); break;
                case 5: message.sameGame = JsonUtility.FromJson<SC_SUBS_SEND_SAME_GAME>(json); break;
                case 6: message.send2XBet = JsonUtility.FromJson<SC_SUBS_SEND_BET_2X>(json); break;
                case 7: message.gameResult = JsonUtility.FromJson<SC_SUBS_GAME_RESULET>(json); break;
                case 8: message.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(json); break;
                case 9: message.gameStop = JsonUtility.FromJson<SC_SUBS_GAME_STOP_BET>(json); break;
                case 10: message.gameDealing = JsonUtility.FromJson<SC_SUBS_GAME_DEALING>(json); break;
                case 12: message.backLobby = JsonUtility.FromJson<SC_SUBS_ROOM_BACKLOBBY>(json); break;
                case 13: message.queryHistory = JsonUtility.FromJson<SC_SUBS_QUERY_HISTORY>(json); break;
                case 14: message.rowHistory = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(json); break;
                case 15: message.historyDetail = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(json); break;
                case 16: message.ballHistory = JsonUtility.FromJson<SC_SUBS_QUERY_BALL_HISTORY>(json); break;
                case 17: message.betError = JsonUtility.FromJson<SC_SUBS_BET_ERROR>(json); break;
            }
            return message;
        }

        /// <summary>
        /// A ModuleInitializer runs once when the module loads, before other code in it runs, so
        /// the "13" entry exists without any call from game code.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterGame13Reader()
        {
            LobbyManager.GameMessageReaders["13"] = (sub, json) => Read(sub, json);
        }
    }
}
