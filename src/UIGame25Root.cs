using NostrumProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Nostrum Gems (25) table: the spin button spins (a long press toggles auto spin), the server's
/// result lands on the gem reels and the multiplier reel; when every reel reports its bounce
/// (LongWen) the table is idle again and auto spin goes on. Results arrive as event 9 (Game25Message).
/// </summary>
public class UIGame25Root : MonoBehaviour
{
	public const string GameId = "25";
	public const int SubGameStart = 1;
	public const int SubGameStartFail = 20;

	public enum StopState
	{
		idle,
		noClick,
	}

	private static UIGame25Root s_instance;

	/// <summary>Gem icons of the multiplier reel, by symbol.</summary>
	public Sprite[] m_Gem;

	/// <summary>Multiplier icons of the multiplier reel, by symbol.</summary>
	public Sprite[] m_Multiple;

	/// <summary>Icons of the gem reels and the paytable, by GameOddsUnit.type - 1.</summary>
	public Sprite[] m_BothScrollIcon;

	[SerializeField]
	private UIGame25ScrollItem[] m_ScrollItems;

	[SerializeField]
	private UIGame25MultyItem m_MultyItem;

	[SerializeField]
	private Button m_SpinButton;

	/// <summary>The coins, the bet of a spin and the last spin's win, shown when its reels land.</summary>
	[SerializeField]
	private Text m_CoinText;

	[SerializeField]
	private Text m_BetText;

	[SerializeField]
	private Text m_WinText;

	/// <summary>The paytable (UIGame25Rule) and the way back to the lobby.</summary>
	[SerializeField]
	private Button m_RuleButton;

	[SerializeField]
	private Button m_BackButton;

	private GameOddsUnit[] _odds = new GameOddsUnit[0];

	/// <summary>idle while nothing spins; noClick once a spin is under way or stopped by the player.</summary>
	public StopState stop = StopState.idle;

	private int _logicSeq;
	private int _bet = 10;
	private bool _auto;
	private bool _spinning;
	private int _reelsLanded;
	private long _coins;
	private long _lastWin;
	private int _lastRefused;

	public static UIGame25Root Instance
	{
		get { return s_instance; }
	}

	public static UIGame25Root GetInstance()
	{
		return s_instance;
	}

	private void Awake()
	{
		s_instance = this;
	}

	/// <summary>The table entered: its bet and paytable, and the player's coins on it.</summary>
	private void Start()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		if (room != null && room.roomInfo != null && !string.IsNullOrEmpty(room.roomInfo.fixRoomPrivate))
		{
			TableInfo table = JsonUtility.FromJson<TableInfo>(room.roomInfo.fixRoomPrivate);
			_bet = table.betCnt > 0 ? table.betCnt : _bet;
			_odds = table.gameOddsList ?? _odds;
			ClientProto.RoomMember me = room.memberlist == null ? null : System.Array.Find(room.memberlist, m => m.id == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id);
			_coins = me == null ? 0 : me.jetton;
		}
		m_RuleButton.onClick.AddListener(OpenRule);
		m_BackButton.onClick.AddListener(ShowExitBox);
		ShowTexts();
	}

	private void ShowTexts()
	{
		m_CoinText.text = MoneyFormat.Format(_coins);
		m_BetText.text = MoneyFormat.Format(_bet);
		m_WinText.text = MoneyFormat.Format(_lastWin);
	}

	/// <summary>The paytable: each gem's odds.</summary>
	private void OpenRule()
	{
		GameObject page = UIManager.OpenPage("UIGame25Rule");
		if (page != null)
		{
			page.GetComponent<UIGame25Rule>().JieShouArr(_odds);
		}
	}

	/// <summary>The back button asks first; OK leaves the table for the lobby.</summary>
	private void ShowExitBox()
	{
		UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false).GetComponent<UIMessageBoxPage>().Init(MessageBoxType.enMessageBoxType_OK_CANCEL,
			MonoSingleton<LocManager>.GetInstance().GetText(EnCommonTextKey.KEY_NOTICE_TITLE),
			MonoSingleton<LocManager>.GetInstance().GetText(EnCommonTextKey.KEY_BACKPAGE_BACK_MAKESURE), OnExitBoxResult);
	}

	private void OnExitBoxResult(MessageBoxResult result)
	{
		UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
		if (result == MessageBoxResult.OK)
		{
			_auto = false;
			MonoSingleton<LobbyManager>.GetInstance().SendBackLobby();
		}
	}

	private void OnEnable()
	{
		MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, OnGameMessage);
	}

	private void OnDisable()
	{
		MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, OnGameMessage);
	}

	private void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	public int GetLogicSeq() { return _logicSeq; }
	public long GetCoins() { return _coins; }
	public long GetLastWin() { return _lastWin; }
	public int GetLastRefused() { return _lastRefused; }
	public bool IsSpinning() { return _spinning; }

	/// <summary>The spin button: one spin, unless one is under way.</summary>
	public void AutoSpin()
	{
		if (_spinning)
		{
			return;
		}
		_spinning = true;
		stop = StopState.idle;
		CS_SUBS_GAME_START req = new CS_SUBS_GAME_START();
		req.iBet = _bet;
		req.bIsAuto = _auto;
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, SubGameStart, JsonUtility.ToJson(req));
		ButtonSetActive();
	}

	public bool IsAutoSpin()
	{
		return _auto;
	}

	public void SetAutoSpin(bool auto)
	{
		_auto = auto;
	}

	/// <summary>The player stops the reels: they land on the result at once.</summary>
	public void StopCall()
	{
		if (m_MultyItem != null)
		{
			m_MultyItem.ItemSpin(true, 0);
		}
	}

	/// <summary>The spin button can be pressed while nothing spins.</summary>
	public void ButtonSetActive()
	{
		if (m_SpinButton != null)
		{
			m_SpinButton.interactable = !_spinning;
		}
	}

	/// <summary>A reel finished its landing bounce; when all have, the spin is over.</summary>
	public void LongWen(string reelObjectName)
	{
		_reelsLanded++;
		if (_spinning && _reelsLanded >= ReelCount())
		{
			EndSpin();
		}
	}

	/// <summary>The reels that report their landing: the multiplier reel (the gem reels only bounce).</summary>
	private int ReelCount()
	{
		return m_MultyItem != null ? 1 : 0;
	}

	private void EndSpin()
	{
		_spinning = false;
		ShowTexts();
		stop = StopState.idle;
		ButtonSetActive();
		if (_auto)
		{
			AutoSpin();
		}
	}

	private void OnGameMessage(int id, object data)
	{
		Game25Message msg = data as Game25Message;
		if (msg == null)
		{
			return;
		}
		if (msg.start != null)
		{
			_logicSeq = msg.start.logicSeq;
			_coins = msg.start.curJetton;
			_lastWin = msg.start.iTotalWinScore;
			_lastRefused = 0;
			_reelsLanded = 0;
			if (m_ScrollItems != null)
			{
				for (int i = 0; i < m_ScrollItems.Length; i++)
				{
					m_ScrollItems[i].JieshouResultArr(new int[] { msg.start.gems[i % msg.start.gems.Length], msg.start.gems[(i + 1) % msg.start.gems.Length], msg.start.gems[(i + 2) % msg.start.gems.Length] });
					m_ScrollItems[i].StartDeceleration(true);
				}
			}
			if (m_MultyItem != null)
			{
				m_MultyItem.SetItemResult(msg.start.multiple);
				m_MultyItem.ItemTwoPunishAnim(true);
			}
			if (ReelCount() == 0)
			{
				EndSpin();
			}
		}
		else if (msg.fail != null)
		{
			_lastRefused = msg.fail.result;
			_coins = msg.fail.curJetton;
			_auto = false;
			_spinning = false;
			ShowTexts();
			ButtonSetActive();
		}
	}
}

/// <summary>The event-9 payload of game 25.</summary>
public sealed class Game25Message
{
	public int subCmd;
	public SC_SUBS_GAME_START start;
	public SC_SUBS_GAME_START_FAIL fail;

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterGame25Reader()
	{
		LobbyManager.GameMessageReaders[UIGame25Root.GameId] = (sub, json) =>
		{
			// The room list (asked by LobbyManager.RequestRoomList) goes to the room page's event.
			if (sub == (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST)
			{
				SubQueryRoomListResult result = new SubQueryRoomListResult();
				result.mQueryLst = JsonUtility.FromJson<NostrumProto.SC_SUBS_QUERY_ROOMLIST>(json);
				MonoSingleton<GlobalEventNotify>.GetInstance().PostEvent(GlobalEventNotify.GAME_EVENT_KEY.NT_SC_SUBS_QUERY_ROOMLIST, result);
				return result;
			}
			Game25Message message = new Game25Message();
			message.subCmd = sub;
			if (sub == UIGame25Root.SubGameStart) message.start = JsonUtility.FromJson<SC_SUBS_GAME_START>(json);
			else if (sub == UIGame25Root.SubGameStartFail) message.fail = JsonUtility.FromJson<SC_SUBS_GAME_START_FAIL>(json);
			return message;
		};
	}
}
