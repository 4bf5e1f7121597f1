using TelriVexProto;
using UnityEngine;

namespace Game18
{
	/// <summary>
	/// The TelriVex (18) table: a tap on the spin button spins once, a long press toggles auto spin,
	/// which spins again after each result. Results arrive as event 9 (Game18Message).
	/// </summary>
	internal sealed class UIGame18Root : MonoBehaviour
	{
		public const string GameId = "18";
		public const int SubGameStart = 1;
		public const int SubGameStartFail = 20;
		/// <summary>The answer to the record page's round-detail query (through cmd 302): SocketProtoParser.</summary>
		public const int SubHistoryDetail = 19;

		/// <summary>The bet unit: a record's bet divided by it is the bet multiple shown.</summary>
		internal static float _betMultiple = 25f;

		private static UIGame18Root s_instance;

		[SerializeField]
		private UIGame18SpinButton m_SpinButton;

		/// <summary>The coins, the bet of a spin and the last round's win.</summary>
		[SerializeField]
		private UnityEngine.UI.Text m_CoinText;

		[SerializeField]
		private UnityEngine.UI.Text m_BetText;

		[SerializeField]
		private UnityEngine.UI.Text m_WinText;

		/// <summary>The last round's record (UIGame18RecordPage) and the way back to the lobby.</summary>
		[SerializeField]
		private UnityEngine.UI.Button m_RecordButton;

		[SerializeField]
		private UnityEngine.UI.Button m_BackButton;

		/// <summary>The reels' cells, 3 rows of 5 (row r of reel c is cell r * 5 + c, as the record page lays
		/// them), and the symbols' art in the symbol table's order, as the record page holds it.</summary>
		[SerializeField]
		private UnityEngine.UI.Image[] m_ScrollIconImgs;

		[SerializeField]
		private Sprite[] m_ScorllIconSprites;

		private string _roomId = string.Empty;
		private long _periode;
		private GameObject _exitBox;

		private int _logicSeq;
		private int _bet = 25;
		private bool _waitResult;
		private bool _auto;
		private long _coins;
		private long _lastWin;
		private string[] _lastReels;
		private int _lastRefused;

		internal static UIGame18Root GetInstance()
		{
			return s_instance;
		}

		private void Awake()
		{
			s_instance = this;
		}

		private void Start()
		{
			if (m_SpinButton != null)
			{
				m_SpinButton.Init(this);
			}
			// the table entered: its room and the player's coins on it
			ClientProto.SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
			if (room != null && room.roomInfo != null)
			{
				_roomId = room.roomInfo.roomId;
				ClientProto.RoomMember me = room.memberlist == null ? null : System.Array.Find(room.memberlist, m => m.id == MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id);
				_coins = me == null ? 0 : me.jetton;
			}
			m_RecordButton.onClick.AddListener(OpenRecordPage);
			m_BackButton.onClick.AddListener(ShowExitBox);
			ShowTexts();
		}

		private void ShowTexts()
		{
			m_CoinText.text = MoneyFormat.Format(_coins);
			m_BetText.text = MoneyFormat.Format(_bet);
			m_WinText.text = MoneyFormat.Format(_lastWin);
		}

		/// <summary>Each cell shows the art of the result's symbol, found by the symbol's letters as the record page finds it.</summary>
		private void ShowReels()
		{
			string[] symbols = MonoSingleton<LocManager>.GetInstance().GetTelriVexShorthands();
			for (int row = 0; row < _lastReels.Length; row++)
			{
				string[] names = _lastReels[row].Split('-');
				for (int reel = 0; reel < names.Length; reel++)
				{
					m_ScrollIconImgs[row * 5 + reel].sprite = m_ScorllIconSprites[System.Array.IndexOf(symbols, names[reel])];
				}
			}
		}

		/// <summary>The record button: the detail of the last round played at this table.</summary>
		private void OpenRecordPage()
		{
			GameObject page = UIManager.OpenPage(UIManager.UIGame18RecordPagePath);
			if (page != null)
			{
				page.GetComponent<UIGame18RecordPage>().CreateBeforeInitializeH(_roomId, _periode.ToString());
			}
		}

		/// <summary>The back button asks first; OK leaves the table for the lobby.</summary>
		private void ShowExitBox()
		{
			_exitBox = UIManager.OpenPage(UIManager.GetMessageBoxPagePath(), false);
			_exitBox.GetComponent<UIMessageBoxPage>().Init(MessageBoxType.enMessageBoxType_OK_CANCEL,
				MonoSingleton<LocManager>.GetInstance().GetText(EnCommonTextKey.KEY_NOTICE_TITLE),
				MonoSingleton<LocManager>.GetInstance().GetText(EnCommonTextKey.KEY_BACKPAGE_BACK_MAKESURE), OnExitBoxResult);
		}

		private void OnExitBoxResult(MessageBoxResult result)
		{
			UIManager.ClosePage(UIManager.GetMessageBoxPagePath());
			_exitBox = null;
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

		internal int GetLogicSeq() { return _logicSeq; }
		internal bool IsAuto() { return _auto; }
		internal long GetCoins() { return _coins; }
		internal long GetLastWin() { return _lastWin; }
		internal string[] GetLastReels() { return _lastReels; }
		internal int GetLastRefused() { return _lastRefused; }

		/// <summary>The spin button's tap: one spin, unless one is still unanswered.</summary>
		internal void Spin()
		{
			if (_waitResult)
			{
				return;
			}
			_waitResult = true;
			CS_SUBS_GAME_START req = new CS_SUBS_GAME_START();
			req.iBet = _bet;
			req.bIsAuto = _auto;
			UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, SubGameStart, JsonUtility.ToJson(req));
		}

		/// <summary>The spin button's long press: LongStatus turns auto spin on (and spins), SortStatus off.</summary>
		internal void SetAutoSpin(UIGame18SpinButton.EnClickStatus status)
		{
			_auto = status == UIGame18SpinButton.EnClickStatus.LongStatus;
			if (_auto)
			{
				Spin();
			}
		}

		private void OnGameMessage(int id, object data)
		{
			Game18Message msg = data as Game18Message;
			if (msg == null)
			{
				return;
			}
			_waitResult = false;
			if (msg.start != null)
			{
				_logicSeq = msg.start.logicSeq;
				_coins = msg.start.curJetton;
				_lastWin = msg.start.iTotalWinScore;
				_lastReels = msg.start.lb;
				ShowReels();
				_lastRefused = 0;
				_periode = msg.start.periode;
				ShowTexts();
				if (_auto)
				{
					Spin();
				}
			}
			else if (msg.fail != null)
			{
				_lastRefused = msg.fail.result;
				_coins = msg.fail.curJetton;
				_auto = false;
				ShowTexts();
				if (m_SpinButton != null)
				{
					m_SpinButton.SetClickStatus(UIGame18SpinButton.EnClickStatus.SortStatus);
				}
			}
		}
	}

	/// <summary>The event-9 payload of game 18.</summary>
	internal sealed class Game18Message
	{
		public int subCmd;
		public SC_SUBS_GAME_START start;
		public SC_SUBS_GAME_START_FAIL fail;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterGame18Reader()
		{
			LobbyManager.GameMessageReaders[UIGame18Root.GameId] = (sub, json) =>
			{
				if (sub == UIGame18Root.SubHistoryDetail)
				{
					SocketProtoParser detail = new SocketProtoParser();
					detail.nc = sub;
					detail.pl = JsonUtility.FromJson<SocketProtoParser_pl>(json);
					return detail;
				}
				if (sub == (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST)
				{
					return Game20.UIRoomSDDeluxePage.ReadRoomList(json);
				}
				Game18Message message = new Game18Message();
				message.subCmd = sub;
				if (sub == UIGame18Root.SubGameStart) message.start = JsonUtility.FromJson<SC_SUBS_GAME_START>(json);
				else if (sub == UIGame18Root.SubGameStartFail) message.fail = JsonUtility.FromJson<SC_SUBS_GAME_START_FAIL>(json);
				return message;
			};
		}
	}
}
