/*
 * Declares the JSON messages exchanged with the server, grouped by topic: login and register, game
 * and server lists, current room and ads, reconnect, heartbeat and asset change, the game-message
 * envelope, rooms, lobby words and history, jackpot and balance, and mail flags. Requests are CS_
 * classes, and replies or pushes are SC_ classes. Most wrap their payload in a nested body class,
 * though some put fields beside cmd. JsonUtility maps fields to keys by exact name and case, so
 * each field's name is its wire key. The game-message envelope carries gameid, subcmd and a
 * privatedata string.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 客户端与服务器之间的 JSON 协议 (JsonUtility: public fields). Each request carries its "cmd"
/// (enMSGID). The classes are partial so that the fields only some files read stand apart, by topic
/// (src/ClientProto.&lt;Topic&gt;.cs).
/// </summary>
namespace ClientProto
{
	//------------------ login / register ------------------
	[Serializable] public partial class CS_CMD_LOGIN { public int cmd; public CS_CMD_LOGIN_body body; }
	[Serializable] public partial class CS_CMD_LOGIN_body
	{
		/// <summary>
		/// JsonUtility.ToJson writes every public field, so fields left unset still go out with
		/// their defaults. isLoginTwice is always sent as true or false, never omitted.
		/// </summary>
		public string account; public string password; public int version; public bool isLoginTwice;
		/// <summary>
		/// The key is appId here but appid in CS_CMD_REGISTER_body. Keys match by exact case, so
		/// the two spellings cannot be merged into one name without the server agreeing.
		/// </summary>
		public string deviceToken; public string appId; public bool website; public string media; public string language;
	}
	[Serializable] public partial class SC_CMD_LOGIN { public int cmd; public SC_CMD_LOGIN_body body; }
	[Serializable] public partial class SC_CMD_LOGIN_body
	{
		/// <summary>
		/// data is the AccountBaseInfo type shared with the reconnect, account-change and
		/// basic-info replies. For reconnect, Boot reads it only when result is true, taking coin
		/// from data when present.
		/// </summary>
		public bool result; public string errmsg; public AccountBaseInfo data; public string gameDownloadUrlBase;
		/// <summary>
		/// gameId is an int array, while game ids elsewhere travel as strings, such as the "9" key
		/// in LobbyManager.GameMessageReaders. Matching the two needs a conversion.
		/// </summary>
		public bool isShowCashier; public bool isShowChat; public bool isShowChat_game5; public int[] gameId;
		/// <summary>
		/// newIconGameId is another int array; centerGameId is a single int.
		/// </summary>
		public bool isChips; public int[] newIconGameId; public int centerGameId; public string logoUrl; public string updateUrl;
	}
	[Serializable] public partial class AccountBaseInfo { public string id; public string token; public string name; public string icon; public long coin; }

	[Serializable] public partial class CS_CMD_REGISTER { public int cmd; public CS_CMD_REGISTER_body body; }
	[Serializable] public partial class CS_CMD_REGISTER_body
	{
		/// <summary>
		/// Unlike the login body, register sends email and phone and carries no device token or
		/// login flags.
		/// </summary>
		public string account; public string password; public string email; public string phone; public bool website;
		/// <summary>
		/// media and language use the same key names as in the login body.
		/// </summary>
		public string appid; public int version; public string media; public string language;
	}
	[Serializable] public partial class SC_CMD_REGISTER { public int cmd; public SC_CMD_REGISTER_body body; }
	[Serializable] public partial class SC_CMD_REGISTER_body { public bool result; public string errmsg; }

	[Serializable] public partial class SC_CMD_GAMELIST { public int cmd; public SC_CMD_GAMELIST_body body; }
	[Serializable] public partial class SC_CMD_GAMELIST_body { public GameListItem[] gamelist; }
	[Serializable] public partial class GameListItem { public string gameid; public string name; }
	[Serializable] public partial class SC_CMD_SERVERLIST { public int cmd; public SC_CMD_SERVERLIST_body body; }
	[Serializable] public partial class SC_CMD_SERVERLIST_body { public ServerItem[] serverlist; }
	[Serializable] public partial class ServerItem { public string gameid; public string ip; public int port; }

	[Serializable] public partial class CS_CMD_QUERY_CURRENTFIXROOM { public int cmd; public CS_CMD_QUERY_CURRENTFIXROOM_body body; }
	[Serializable] public partial class CS_CMD_QUERY_CURRENTFIXROOM_body { public string gameid; }
	[Serializable] public partial class SC_CMD_QUERY_CURRENTFIXROOM { public int cmd; public SC_CMD_QUERY_CURRENTFIXROOM_body body; }
	[Serializable] public partial class SC_CMD_QUERY_CURRENTFIXROOM_body { public bool isInRoom; public string gameid; public string roomid; }

	[Serializable] public partial class CS_GET_URL_AD { public int cmd; public string appId; }
	[Serializable] public partial class SC_GET_URL_AD { public int cmd; public bool isShow; public string url; }
	[Serializable] public partial class CS_LANGUAGE_CHOOSE { public int cmd; public string language; }

	//------------------ link ------------------
	[Serializable] public partial class CS_CMD_RECONNECT_LOGIN { public int cmd; public CS_CMD_RECONNECT_LOGIN_body body; }
	[Serializable] public partial class CS_CMD_RECONNECT_LOGIN_body { public string gameid; public string playerId; public string token; }
	[Serializable] public partial class SC_CMD_RECONNECT_LOGIN { public int cmd; public SC_CMD_RECONNECT_LOGIN_body body; }
	[Serializable] public partial class SC_CMD_RECONNECT_LOGIN_body { public bool result; public string errmsg; public AccountBaseInfo data; }
	[Serializable] public partial class CS_CMD_REVERT_GAME { public int cmd; }
	[Serializable] public partial class CS_HEARTBEAT { public int cmd; public int logicSeq; public int isInRoom; }
	[Serializable] public partial class SC_HEARTBEAT { public int cmd; public long time; }
	[Serializable] public partial class SC_CMD_ASSET_CHG { public int cmd; public SC_CMD_ASSET_CHG_body body; }
	[Serializable] public partial class SC_CMD_ASSET_CHG_body { public long coin; }

	//------------------ game message ------------------
	[Serializable] public partial class CS_CMD_GAME_MESSAGE { public int cmd; public string gameid; public int subcmd; public CS_CMD_GAME_MESSAGE_body body; }
	[Serializable] public partial class CS_CMD_GAME_MESSAGE_body { public string privatedata; }
	[Serializable] public partial class SC_CMD_GAME_MESSAGE { public int cmd; public string gameid; public int subcmd; public SC_CMD_GAME_MESSAGE_body body; }
	[Serializable] public partial class SC_CMD_GAME_MESSAGE_body { public string privatedata; }
	[Serializable] public partial class CS_CMD_SINGLG_GAME_GLOBAL_MSG { public int cmd; public CS_CMD_SINGLG_GAME_GLOBAL_MSG_body body; }
	[Serializable] public partial class CS_CMD_SINGLG_GAME_GLOBAL_MSG_body { }

	//------------------ rooms ------------------
	[Serializable] public partial class CS_CMD_QUERY_ROOMLIST { public int cmd; public CS_CMD_QUERY_ROOMLIST_body body; }
	[Serializable] public partial class CS_CMD_QUERY_ROOMLIST_body { public string gameid; }
	[Serializable] public partial class SC_CMD_QUERY_ROOMLIST { public int cmd; public SC_CMD_QUERY_ROOMLIST_body body; }
	[Serializable] public partial class SC_CMD_QUERY_ROOMLIST_body { public string gameid; public FixRoomInfo[] roomList; }
	[Serializable] public partial class CS_CMD_ROOM_ENTER { public int cmd; public CS_CMD_ROOM_ENTER_body body; }
	[Serializable] public partial class CS_CMD_ROOM_ENTER_body { public string gameid; public string roomid; public long chair; }
	[Serializable] public partial class SC_CMD_ROOM_ENTER { public int cmd; public SC_CMD_ROOM_ENTER_body body; }
	[Serializable] public partial class SC_CMD_ROOM_ENTER_body
	{
		/// <summary>
		/// result and errmsg report the entry; on success, roomInfo describes the room and
		/// memberlist lists its members. isReconnect is a flag separate from result. Each
		/// RoomMember carries an int chair, while CS_CMD_ROOM_ENTER_body sends chair as a long.
		/// </summary>
		public bool result; public string errmsg; public string gameid; public FixRoomInfo roomInfo; public RoomMember[] memberlist; public bool isReconnect;
	}
	[Serializable] public partial class FixRoomInfo
	{
		/// <summary>
		/// minGold and maxGold are long here, whereas the games' FixRoomTexasInfo keeps them as
		/// int, so only this class holds values past int range.
		/// </summary>
		public string roomId; public int roomtype; public int maxmember; public int curmember; public long minGold; public long maxGold; public string fixRoomPrivate;
	}
	[Serializable] public partial class RoomMember { public string id; public string name; public string icon; public int chair; public long jetton; public long feeJetton; public long winJetton; public int betState; }
	[Serializable] public partial class SC_CMD_ROOM_SITDOWN { public int cmd; public SC_CMD_ROOM_SITDOWN_body body; }
	[Serializable] public partial class SC_CMD_ROOM_SITDOWN_body { public bool result; public string errmsg; public string gameid; public string roomid; public RoomMember member; }
	[Serializable] public partial class CS_CMD_ROOM_BACKLOBBY { public int cmd; public CS_CMD_ROOM_BACKLOBBY_body body; }
	[Serializable] public partial class CS_CMD_ROOM_BACKLOBBY_body { public string gameid; public string roomid; }
	[Serializable] public partial class SC_CMD_ROOM_BACKLOBBY { public int cmd; public SC_CMD_ROOM_BACKLOBBY_body body; }
	[Serializable] public partial class SC_CMD_ROOM_BACKLOBBY_body { public bool result; public string gameid; public long coin; }
	[Serializable] public partial class SC_CMD_QUICKSEAT_INFO_body { public OpenThing[] openThings; }
	[Serializable] public partial class OpenThing { public int roomType; public int maxPlayer; public bool isFast; }

	//------------------ lobby words, history ------------------
	[Serializable] public partial class CS_SUBS_LOBBY_WORD_7POKER { public int cmd; }
	[Serializable] public partial class CS_CMD_LOBBY_WORD_GAME { public int cmd; public CS_CMD_LOBBY_WORD_GAME_body body; }
	[Serializable] public partial class CS_CMD_LOBBY_WORD_GAME_body { public string gameId; }
	[Serializable] public partial class SC_CMD_LOBBY_WORD_GAME { public int cmd; public SC_CMD_LOBBY_WORD_GAME_body body; }
	[Serializable] public partial class SC_CMD_LOBBY_WORD_GAME_body { public string gameId; public string word; }
	[Serializable] public partial class CS_CMD_QUERY_GAMEHISTORY { public int cmd; public string gameid; }
	[Serializable] public partial class SC_CMD_QUERY_GAMEHISTORY { public int cmd; public string gameid; public List<string> lst; }
	[Serializable] public partial class CS_CMD_QUERY_GAMEHISTORY_POKER7 { public int cmd; public string gameid; }

	//------------------ jackpot, balance ------------------
	[Serializable] public partial class SC_CMD_JACKPOT_PUSH { public int cmd; public SC_CMD_JACKPOT_PUSH_body body; }
	[Serializable] public partial class SC_CMD_JACKPOT_PUSH_body { public long coin; public string name; }
	[Serializable] public partial class SC_CMD_QUERY_PLAYER_BASICINFO { public int cmd; public SC_CMD_QUERY_PLAYER_BASICINFO_body body; }
	[Serializable] public partial class SC_CMD_QUERY_PLAYER_BASICINFO_body { public AccountBaseInfo data; }

	//------------------ mail (the mailbox messages: ClientProto.LobbyPages.cs) ------------------
	[Serializable] public partial class CS_SUBS_QUERY_MAIL_ISREAD { public int cmd; }
	[Serializable] public partial class SC_SUBS_QUERY_MAIL_ISREAD { public int cmd; public SC_SUBS_QUERY_MAIL_ISREAD_body body; }
	[Serializable] public partial class SC_SUBS_QUERY_MAIL_ISREAD_body { public bool isHaveUnreadMail; public int unreadMailCount; }

}
