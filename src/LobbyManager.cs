using System;
using System.Collections.Generic;
using ClientProto;
using UnityEngine;

/// <summary>
/// The lobby's server service: sends the lobby, room and bank requests, keeps what the lobby reads
/// back (the room-enter reply, broadcasts, quick-seat info, the back-to-lobby reason) and reposts
/// the server's lobby, room and game messages as GlobalEventNotify events.
/// </summary>
public partial class LobbyManager : MonoSingleton<LobbyManager>
{
	/// <summary>
	/// gameid → (subcmd, body json) → the object posted on event 9. Each game part registers its
	/// own reader; a game with none gets the MNetMsg itself.
	/// </summary>
	public static readonly Dictionary<string, Func<int, string, object>> GameMessageReaders = new Dictionary<string, Func<int, string, object>>();

	public static readonly string UIMessageBoxPageIDKey = "UIMessageBoxPage";
	public static readonly string UITipsPageKey = "UITipsPage";
	public static readonly string UIMailPageKey = "UIMailPage";
	public static readonly string UIMailPageIDKey = "UIMailPage";
	public static readonly string UISettingPageKey = "UISettingPage";
	public static readonly string UITutorialPageKey = "UITutorialPage";
	public static readonly string UIJackpotPageKey = "UIJackpotPage";
	public static readonly string UIBonusPageKey = "UIBonusPage";
	public static readonly string UIInputNameKey = "UIInputNamePage";
	public static readonly string HistoryPageKey = "UIHistoryPage";
	public static readonly string UIBankPageKey = "UIBankPage";
	public static readonly string UIBankGartaroPageIDKey = "UIBankGartaroPage";
	public static readonly string UIBankRecordPageKey = "UIBankRecordPage";
	public static readonly string UIRoomPageKey = "UIRoomPage";
	public static readonly string UITexasRoomPageKey = "UIRoomPage";
	public static readonly string UIDominoRoomPageKey = "UIRoomDuominoPage";

	/// <summary>Room pages of the games, opened from their bundles.</summary>
	public static readonly string RouletteGameScene = UIManager.NumberGameRoomPage;
	public static readonly string BanderDaDuGameScene = UIManager.BandarDaDuRoomPage;
	public static readonly string BanderQGameScene = UIManager.BandarQRoomPage;
	public static readonly string BanderADuQGameScene = UIManager.BandarADuQRoomPage;
	public static readonly string BanderSKGameScene = UIManager.BandarSaKongRoomPage;
	public static readonly string Big2GameScene = UIManager.Big2RoomPage;
	public static readonly string SlotMachineGameScene = UIManager.UIRoomSlotMachineInLobby;
	public static readonly string FiveJokerGameScene = UIManager.FiveJokerRoomPage;
	public static readonly string LotteryGameScene = UIManager.LotteryPage;

	/// <summary>
	/// The page path of each lobby key, read when the page opens so the vertical or horizontal
	/// view is chosen then.
	/// </summary>
	private static readonly Dictionary<string, Func<string>> PagePaths = new Dictionary<string, Func<string>>
	{
		{ "UIMessageBoxPage", UIManager.GetMessageBoxPagePath },
		{ "UITipsPage", UIManager.GetTipsPagePath },
		{ "UIMailPage", UIManager.GetMailPagePath },
		{ "UISettingPage", UIManager.GetSettingPagePath },
		{ "UITutorialPage", () => UIManager.TutorialPage },
		{ "UIJackpotPage", () => UIManager.JackpotPage },
		{ "UIBonusPage", () => UIManager.BonusPage },
		{ "UIInputNamePage", () => UIManager.InputNamePage },
		{ "UIHistoryPage", () => UIManager.HistoryPage },
		{ "UIBankPage", UIManager.GetStoreOrBankPagePath },
		{ "UIBankGartaroPage", UIManager.GetBankGartaroPagePath },
		{ "UIBankRecordPage", UIManager.GetBankRecordPagePath },
		{ "UIRoomPage", UIManager.GetRoomPagePath },
		{ "UIRoomDuominoPage", UIManager.GetDuominoRoomPagePath },
	};

	private SC_CMD_ROOM_ENTER_body mEnterRoomBody;

	private string mBackReason = string.Empty;

	private List<string> mEnterRoomGameIds = new List<string>();

	private Queue<string> mBroadcastQueue = new Queue<string>();

	private int mSmallGameType;

	private SC_CMD_QUICKSEAT_INFO_body mOpenThingsInfo;

	private string mOpenThingsGameId = string.Empty;

	/// <summary>
	/// Registers for the lobby, room and game commands.
	/// </summary>
	public void Init()
	{
		LMNetManager.AddEventListener(enMSGID.CMD_ROOM_ENTER, this.OnRoomEnter);
		LMNetManager.AddEventListener(enMSGID.CMD_GAME_MESSAGE, this.OnGameMessage);
		LMNetManager.AddEventListener(enMSGID.CMD_ROOM_SITDOWN, (MNetMsg msg) => this.Post(GlobalEventNotify.GAME_EVENT_KEY.ROOM_SITDOWN, SitDownNotify.Read(msg)));
		LMNetManager.AddEventListener(enMSGID.CMD_ROOM_STANDUP, (MNetMsg msg) => this.Post(GlobalEventNotify.GAME_EVENT_KEY.ROOM_STANDUP, StandUpNotify.Read(msg)));
		LMNetManager.AddEventListener(enMSGID.CMD_ROOM_INFO_UPDATE, (MNetMsg msg) => this.Post(GlobalEventNotify.GAME_EVENT_KEY.ROOM_MESSAGE, msg));
		LMNetManager.AddEventListener(enMSGID.CMD_QUERY_ROOMLIST, (MNetMsg msg) => this.Post(GlobalEventNotify.GAME_EVENT_KEY.ROOMSVR_OP_QUERY_ROOMLIST, RoomListOf(msg)));
		LMNetManager.AddEventListener(enMSGID.CMD_LOBBY_WORD_GAME, this.OnLobbyWord);
		LMNetManager.AddEventListener(enMSGID.CMD_JACKPOT_PUSH, this.OnJackpotPush);
		LMNetManager.AddEventListener(enMSGID.CMD_QUERY_MAIL_ISREAD, this.OnUnreadMail);
		LMNetManager.AddEventListener(enMSGID.CMD_QUERY_JACKPOT_WINLIST, this.OnJackpotWinList);
		LMNetManager.AddEventListener(enMSGID.CMD_QUERY_GAMEHISTORY, (MNetMsg msg) => this.Post(GlobalEventNotify.GAME_EVENT_KEY.QUERY_GAMEHISTORY, msg.Parse<SC_CMD_QUERY_GAMEHISTORY>()));
		LMNetManager.AddEventListener(enMSGID.CMD_QUICKSEAT_INFO, this.OnQuickSeatInfo);
		LMNetManager.AddEventListener(enMSGID.CMD_RENAME, this.OnAccountChanged);
		LMNetManager.AddEventListener(enMSGID.CMD_CHANGE_ICON, this.OnAccountChanged);
		LMNetManager.AddEventListener(enMSGID.CMD_QUERY_PLAYER_BASICINFO, this.OnPlayerBasicInfo);
	}

	private void Post(int eventId, object data)
	{
		MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(eventId, data);
	}

	private static void Send(object request)
	{
		LMNetManager.SendRequest(JsonUtility.ToJson(request), false);
	}

	#region 进房

	/// <summary>
	/// The room-enter reply kept until the game scene reads it (null: no room to enter).
	/// </summary>
	public SC_CMD_ROOM_ENTER_body GetEnterRoomBody()
	{
		return this.mEnterRoomBody;
	}

	public void SetEnterRoomBody(SC_CMD_ROOM_ENTER_body body)
	{
		this.mEnterRoomBody = body;
	}

	/// <summary>
	/// Asks to enter a room; seat -1 lets the server choose.
	/// </summary>
	public void EnterRoom(string gameId, string roomId, long seat = -1)
	{
		CS_CMD_ROOM_ENTER request = new CS_CMD_ROOM_ENTER();
		request.cmd = (int)enMSGID.CMD_ROOM_ENTER;
		request.body = new CS_CMD_ROOM_ENTER_body();
		request.body.gameid = gameId;
		request.body.roomid = roomId;
		request.body.chair = seat;
		Send(request);
	}

	/// <summary>
	/// Game 30 starts in the first room of the given room type.
	/// </summary>
	public void SendHall_ReqStartGame_H(string gameId, int roomType)
	{
		this.EnterRoom(gameId, roomType.ToString(), -1);
	}

	/// <summary>
	/// Enters a room and takes the given chips to the table.
	/// </summary>
	public void SendRoomEnter(string gameId, string roomId, long takeIn)
	{
		CS_CMD_ROOM_SITDOWN request = new CS_CMD_ROOM_SITDOWN();
		request.cmd = (int)enMSGID.CMD_ROOM_SITDOWN;
		request.body = new CS_CMD_ROOM_SITDOWN_body();
		request.body.chair = -1;
		request.body.roomid = roomId;
		request.body.takeInJetton = takeIn;
		Send(request);
	}

	public void SendChipsAdd(string gameId, long chips)
	{
		CS_CMD_ROOM_ADD_CHIPS request = new CS_CMD_ROOM_ADD_CHIPS();
		request.cmd = (int)enMSGID.CMD_ROOM_ADD_CHIPS;
		request.gameid = gameId;
		request.chips = chips;
		Send(request);
	}

	/// <summary>
	/// Asks for the room list of a room type.
	/// </summary>
	public void GetRoomInfo(string gameId, int roomType)
	{
		CS_CMD_QUERY_ROOMLIST request = new CS_CMD_QUERY_ROOMLIST();
		request.cmd = (int)enMSGID.CMD_QUERY_ROOMLIST;
		request.body = new CS_CMD_QUERY_ROOMLIST_body();
		request.body.gameid = gameId;
		request.body.roomType = roomType;
		Send(request);
	}

	/// <summary>
	/// A reply that lets the player in is kept (GetEnterRoomBody) and posted as event 14; the state machine
	/// then starts the game. A refused entry shows the server's message.
	/// </summary>
	private void OnRoomEnter(MNetMsg msg)
	{
		SC_CMD_ROOM_ENTER reply = msg.Parse<SC_CMD_ROOM_ENTER>();
		if (reply.body == null || !reply.body.result)
		{
			GameManager.ShowNotice(reply.body == null ? string.Empty : reply.body.errmsg, GameManager.BOXTIPTYPE.enType_Box, "");
			return;
		}
		this.mEnterRoomBody = reply.body;
		this.mEnterRoomGameIds.Add(reply.body.gameid);
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.ROOM_ENTER, reply.body);
		if (StateMachineManager.GetStateName() != "CStateGame")
		{
			StateMachineManager.ChangeState("CStateGame");
		}
	}

	/// <summary>
	/// Posts a game message as event 9, read by its game's reader when one is registered.
	/// </summary>
	private void OnGameMessage(MNetMsg msg)
	{
		GameMessageHead head = JsonUtility.FromJson<GameMessageHead>(msg.msgData);
		Func<int, string, object> reader;
		if (head.gameid != null && GameMessageReaders.TryGetValue(head.gameid, out reader))
		{
			this.Post(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, reader(head.subcmd, BodyJson(msg.msgData)));
			return;
		}
		MNetMsg game = new MNetMsg();
		game.msgId = msg.msgId;
		game.msgData = BodyJson(msg.msgData);
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, game);
	}

	[Serializable]
	private class GameMessageHead
	{
		public string gameid;
		public int subcmd;
	}

	/// <summary>
	/// The JSON text of the message's "body" object ("{}" when it has none).
	/// </summary>
	public static string BodyJson(string json)
	{
		int key = json.IndexOf("\"body\"", StringComparison.Ordinal);
		if (key < 0)
		{
			return "{}";
		}
		int start = json.IndexOf('{', key);
		int depth = 0;
		bool inString = false;
		for (int i = start; i < json.Length; i++)
		{
			char c = json[i];
			if (inString)
			{
				if (c == '\\')
				{
					i++;
				}
				else if (c == '"')
				{
					inString = false;
				}
			}
			else if (c == '"')
			{
				inString = true;
			}
			else if (c == '{')
			{
				depth++;
			}
			else if (c == '}' && --depth == 0)
			{
				return json.Substring(start, i - start + 1);
			}
		}
		return "{}";
	}

	/// <summary>
	/// Games already entered this session.
	/// </summary>
	public List<string> GetMEnterRoomGameID()
	{
		return this.mEnterRoomGameIds;
	}

	/// <summary>
	/// The game the player is in, or empty in the lobby.
	/// </summary>
	public string GetCurGameName()
	{
		if (this.mEnterRoomBody != null && StateMachineManager.GetStateName() == "CStateGame")
		{
			return this.mEnterRoomBody.gameid;
		}
		return string.Empty;
	}

	public string GetBackReason()
	{
		return this.mBackReason;
	}

	public void SetBackReason(string reason)
	{
		this.mBackReason = reason;
	}

	#endregion

	#region 大厅

	/// <summary>
	/// Opens a lobby page by its key (a key with no path is taken as the path itself).
	/// </summary>
	public static GameObject createPage(string key)
	{
		return UIManager.OpenPage(PagePath(key), false);
	}

	/// <summary>
	/// Opens a game's room page from the game's bundle.
	/// </summary>
	public static GameObject createPage(string key, string bundle)
	{
		return UIManager.OpenBundlePage(key, bundle);
	}

	public static void destroyPage(string key)
	{
		UIManager.ClosePage(PagePath(key));
	}

	private static string PagePath(string key)
	{
		Func<string> path;
		if (PagePaths.TryGetValue(key, out path))
		{
			return path();
		}
		return key;
	}

	public Queue<string> GetBroadcastQueue()
	{
		return this.mBroadcastQueue;
	}

	public int GetSmallGameType()
	{
		return this.mSmallGameType;
	}

	public void SetSmallGameType(int type)
	{
		this.mSmallGameType = type;
	}

	/// <summary>
	/// A lobby word (game notice) goes to the broadcast queue and out as event 26.
	/// </summary>
	private void OnLobbyWord(MNetMsg msg)
	{
		SC_CMD_LOBBY_WORD_GAME reply = msg.Parse<SC_CMD_LOBBY_WORD_GAME>();
		if (reply.body != null && !string.IsNullOrEmpty(reply.body.word))
		{
			this.mBroadcastQueue.Enqueue(reply.body.word);
			// the word also drops the top notice banner
			GameObject banner = UIManager.OpenPage(UIManager.NotificationTopTipsPagePath, false);
			if (banner != null)
				banner.GetComponent<NotificationTopTipsPage>().OnShowContext(reply.body.word);
		}
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.LOBBY_WORD_GAME, reply.body);
	}

	public void QueryJackPotInfo()
	{
		CS_CMD_QUERY_JACKPOT request = new CS_CMD_QUERY_JACKPOT();
		request.cmd = (int)enMSGID.CMD_QUERY_JACKPOT;
		Send(request);
	}

	private void OnJackpotPush(MNetMsg msg)
	{
		JackPotPushNotify notify = new JackPotPushNotify();
		notify.proto = msg.Parse<SC_CMD_JACKPOT_PUSH>();
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.JACKPOT_PUSH, notify);
	}

	public void RequestQueryJackpotWinList(string gameId)
	{
		CS_CMD_QUERY_JACKPOT_WINLIST request = new CS_CMD_QUERY_JACKPOT_WINLIST();
		request.cmd = (int)enMSGID.CMD_QUERY_JACKPOT_WINLIST;
		request.gameid = gameId;
		Send(request);
	}

	private void OnJackpotWinList(MNetMsg msg)
	{
		JackpotWinListEvent evt = new JackpotWinListEvent();
		evt.message = msg.Parse<SC_CMD_QUERY_JACKPOT_WINLIST>();
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.JACKPOT_WINLIST, evt);
	}

	private void OnUnreadMail(MNetMsg msg)
	{
		UnreadMailNotify notify = new UnreadMailNotify();
		notify.body = msg.Parse<SC_SUBS_QUERY_MAIL_ISREAD>().body;
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.UNREAD_MAIL, notify);
	}

	/// <summary>
	/// Asks for the player's account (coins) again; the reply updates LoginManager's account.
	/// </summary>
	public void QueryPlayerBasicInfo()
	{
		CS_CMD_QUERY_PLAYER_BASICINFO request = new CS_CMD_QUERY_PLAYER_BASICINFO();
		request.cmd = (int)enMSGID.CMD_QUERY_PLAYER_BASICINFO;
		Send(request);
	}

	private void OnPlayerBasicInfo(MNetMsg msg)
	{
		SC_CMD_QUERY_PLAYER_BASICINFO reply = msg.Parse<SC_CMD_QUERY_PLAYER_BASICINFO>();
		AccountBaseInfo account = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (reply.body != null && reply.body.data != null && account != null)
		{
			account.coin = reply.body.data.coin;
		}
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.UPDATE_ACCOUNT_DATA, account);
	}

	#endregion

	#region 快速坐下

	public SC_CMD_QUICKSEAT_INFO_body GetCacheOpenThingsInfo()
	{
		return this.mOpenThingsInfo;
	}

	public string GetCacheRequestOpenGameID()
	{
		return this.mOpenThingsGameId;
	}

	public void SetGameID(string gameId)
	{
		this.mOpenThingsGameId = gameId;
	}

	public void RequestOpenThingsInfo(string gameId)
	{
		CS_CMD_QUICKSEAT_INFO request = new CS_CMD_QUICKSEAT_INFO();
		request.cmd = (int)enMSGID.CMD_QUICKSEAT_INFO;
		request.gameid = gameId;
		this.mOpenThingsGameId = gameId;
		Send(request);
	}

	private void OnQuickSeatInfo(MNetMsg msg)
	{
		this.mOpenThingsInfo = msg.Parse<SC_CMD_QUICKSEAT_INFO>().body;
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.GME_QUICK_SEAT_INFO, this.mOpenThingsInfo);
	}

	public void RequestQuickStart(string gameId, int roomType, int maxPlayer, int speed)
	{
		CS_CMD_QUICK_START request = new CS_CMD_QUICK_START();
		request.cmd = (int)enMSGID.CMD_QUICK_START;
		request.gameid = gameId;
		request.roomType = roomType;
		request.maxPlayer = maxPlayer;
		request.isFast = speed;
		Send(request);
	}

	#endregion

	#region 账号

	public void RequestRename(string name)
	{
		CS_CMD_RENAME request = new CS_CMD_RENAME();
		request.cmd = (int)enMSGID.CMD_RENAME;
		request.name = name;
		Send(request);
	}

	public void RequestChangeIcon(string icon)
	{
		CS_CMD_CHANGE_ICON request = new CS_CMD_CHANGE_ICON();
		request.cmd = (int)enMSGID.CMD_CHANGE_ICON;
		request.icon = icon;
		Send(request);
	}

	/// <summary>
	/// A rename or new avatar the server accepted updates the account and goes out as event 3.
	/// </summary>
	private void OnAccountChanged(MNetMsg msg)
	{
		SC_CMD_ACCOUNT_CHANGE reply = msg.Parse<SC_CMD_ACCOUNT_CHANGE>();
		AccountBaseInfo account = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (reply.body == null || !reply.body.result)
		{
			GameManager.ShowNotice(reply.body == null ? string.Empty : reply.body.errmsg, GameManager.BOXTIPTYPE.enType_Tip, "");
			return;
		}
		if (account != null && reply.body.data != null)
		{
			account.name = reply.body.data.name;
			account.icon = reply.body.data.icon;
		}
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.UPDATE_ACCOUNT_HEAD, account);
	}

	public void ReqSendMail(string title, string content)
	{
		CS_CMD_SEND_MAIL request = new CS_CMD_SEND_MAIL();
		request.cmd = (int)enMSGID.CMD_SEND_MAIL;
		request.body = new CS_CMD_SEND_MAIL_body();
		request.body.title = title;
		request.body.content = content;
		Send(request);
	}

	/// <summary>
	/// Leaves the account: tells the server, drops the kept room and goes back to the login state.
	/// </summary>
	public void ReqLogout()
	{
		CS_CMD_LOGOUT request = new CS_CMD_LOGOUT();
		request.cmd = (int)enMSGID.CMD_LOGOUT;
		Send(request);
		this.mEnterRoomBody = null;
		StateMachineManager.ChangeState("CStateLogin");
	}

	#endregion

	#region 银行

	/// <summary>
	/// Leaves the bank page for the full lobby page.
	/// </summary>
	public void switchFullPage()
	{
		destroyPage(UIBankGartaroPageIDKey);
		destroyPage(UIBankPageKey);
	}

	/// <summary>
	/// Bank query: type 1 withdraw balance, 2 transfer status, 3 supported banks.
	/// </summary>
	public void nsBankOpenSocket(int type, bool isLobby, string code)
	{
		CS_CMD_QUERY_BANK request = new CS_CMD_QUERY_BANK();
		request.cmd = (int)enMSGID.CMD_QUERY_BANK;
		request.body = new CS_CMD_QUERY_BANK_body();
		request.body.type = type;
		request.body.isLobby = isLobby;
		request.body.code = code;
		Send(request);
	}

	public void nsBankInsertSocket(long amount)
	{
		CS_CMD_INSERT_BANK request = new CS_CMD_INSERT_BANK();
		request.cmd = (int)enMSGID.CMD_BANK_INSERT;
		request.body = new CS_CMD_INSERT_BANK_body();
		request.body.amount = amount;
		Send(request);
	}

	#endregion
}

/// <summary>Event 4: a jackpot win pushed by the server.</summary>
public class JackPotPushNotify
{
	public SC_CMD_JACKPOT_PUSH proto;
}

/// <summary>Event 25: whether unread mail waits.</summary>
public class UnreadMailNotify
{
	public SC_SUBS_QUERY_MAIL_ISREAD_body body;
}

/// <summary>Event 15: the jackpot winners of a game.</summary>
public class JackpotWinListEvent
{
	public SC_CMD_QUERY_JACKPOT_WINLIST message;
}
