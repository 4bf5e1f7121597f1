/*
 * Parses a roulette table message. Read stores the sub-command in Command and uses JsonUtility to
 * deserialize the JSON into the one field of matching type, leaving the rest null. Handlers pick
 * the field by Command. For example, Read(7, body) fills only SC_SUBS_GAME_RESULET. The module
 * initializer stores one reader under both game keys "7" and "12", so both tables get NetWorkData.
 */
using UnityEngine;

namespace Game7
{
    /// <summary>
    /// A roulette game message as the root reads it from event 9: the sub command and its reply,
    /// in the field named after the reply's class.
    /// </summary>
    public class NetWorkData
    {
        /// <summary>
        /// Codes 11 and anything above 16, or below 1, set only Command. Their JSON is not kept.
        /// </summary>
        public int Command;
        public RouletteProto.SC_SUBS_SEND_BET SC_SUBS_SEND_BET;
        public RouletteProto.SC_SUBS_SEND_BET_CONFIRM SC_SUBS_SEND_BET_CONFIRM;
        public RouletteProto.SC_SUBS_SEND_BET_UNDO SC_SUBS_SEND_BET_UNDO;
        public RouletteProto.SC_SUBS_SEND_BET_CLEAR SC_SUBS_SEND_BET_CLEAR;
        public RouletteProto.SC_SUBS_SEND_SAME_GAME SC_SUBS_SEND_SAME_GAME;
        public RouletteProto.SC_SUBS_SEND_BET_2X SC_SUBS_SEND_BET_2X;
        public RouletteProto.SC_SUBS_GAME_RESULET SC_SUBS_GAME_RESULET;
        public RouletteProto.SC_SUBS_GAME_START SC_SUBS_GAME_START;
        public RouletteProto.SC_SUBS_GAME_STOP_BET SC_SUBS_GAME_STOP_BET;
        public RouletteProto.SC_SUBS_GAME_DEALING SC_SUBS_GAME_DEALING;
        public RouletteProto.SC_SUBS_ROOM_BACKLOBBY SC_SUBS_ROOM_BACKLOBBY;
        public RouletteProto.SC_SUBS_QUERY_HISTORY SC_SUBS_QUERY_HISTORY;
        public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY SC_SUBS_QUERY_ROW_HISTORY;
        public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail SC_SUBS_QUERY_HISTORY_Detail;
        public RouletteProto.SC_SUBS_BET_ERROR SC_SUBS_BET_ERROR;

        public static NetWorkData Read(int subCmd, string json)
        {
            NetWorkData data = new NetWorkData();
            data.Command = subCmd;
            switch (subCmd)
            {
                case 1: data.SC_SUBS_SEND_BET = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET>(json); break;
                case 2: data.SC_SUBS_SEND_BET_CONFIRM = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CONFIRM>(json); break;
                case 3: data.SC_SUBS_SEND_BET_UNDO = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_UNDO>(json); break;
                case 4: data.SC_SUBS_SEND_BET_CLEAR = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CLEAR>(json); break;
                case 5: data.SC_SUBS_SEND_SAME_GAME = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_SAME_GAME>(json); break;
                case 6: data.SC_SUBS_SEND_BET_2X = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_2X>(json); break;
                // The field and type names are spelled RESULET; keep that spelling when matching
                // on them.
                case 7: data.SC_SUBS_GAME_RESULET = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_RESULET>(json); break;
                case 8: data.SC_SUBS_GAME_START = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_START>(json); break;
                case 9: data.SC_SUBS_GAME_STOP_BET = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_STOP_BET>(json); break;
                case 10: data.SC_SUBS_GAME_DEALING = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_DEALING>(json); break;
                case 12: data.SC_SUBS_ROOM_BACKLOBBY = JsonUtility.FromJson<RouletteProto.SC_SUBS_ROOM_BACKLOBBY>(json); break;
                // Codes 13 to 15 carry the three history replies: the ball lists, the rows, and
                // one row's details.
                case 13: data.SC_SUBS_QUERY_HISTORY = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY>(json); break;
                case 14: data.SC_SUBS_QUERY_ROW_HISTORY = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(json); break;
                case 15: data.SC_SUBS_QUERY_HISTORY_Detail = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(json); break;
                case 16: data.SC_SUBS_BET_ERROR = JsonUtility.FromJson<RouletteProto.SC_SUBS_BET_ERROR>(json); break;
            }
            return data;
        }

        /// <summary>
        /// Runs when the module is initialized, before other code of the module runs.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterGame7Reader()
        {
            // the table of game 12 speaks roulette's messages
            LobbyManager.GameMessageReaders["7"] = LobbyManager.GameMessageReaders["12"] = (sub, json) => Read(sub, json);
        }
    }
}
