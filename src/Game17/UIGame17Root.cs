using System;
using ClientProto;
using Dragons5Proto;
using UnityEngine;

namespace Game17
{
	/// <summary>
	/// The Five Dragon (17) table: the free-game dragon choice, the 12-card jackpot turn and the
	/// broadcast tag. Game messages arrive as event 9 (Game17Message), the rest goes out through mn.bbb.
	/// </summary>
	public sealed class UIGame17Root : MonoBehaviour
	{
		public const string GameId = "17";
		public const int SubSelectDragon = 3;
		public const int SubJackpotTurnOver = 5;

		private static UIGame17Root s_instance;

		[SerializeField]
		private UIGame17Jackpot m_JackpotScp;

		[SerializeField]
		private UIGame17ChoiceDragonPage m_ChoiceDragonPage;

		private int _logicSeq;
		private string _broadcastTag = string.Empty;
		private string _selectedDragon = string.Empty;
		private bool _waitTurnOver;
		private readonly bool[] _opened = new bool[12];

		public static UIGame17Root GetInstance()
		{
			return s_instance;
		}

		private void Awake()
		{
			s_instance = this;
		}

		private void OnEnable()
		{
			RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, OnGameMessage);
		}

		private void OnDisable()
		{
			RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.GAME_MESSAGE, OnGameMessage);
		}

		private void OnDestroy()
		{
			if (s_instance == this)
			{
				s_instance = null;
			}
		}

		public int GetLogicSeq()
		{
			return _logicSeq;
		}

		public string GetBroadcastTag()
		{
			return _broadcastTag;
		}

		public string GetSelectedDragon()
		{
			return _selectedDragon;
		}

		/// <summary>The text before the separator of a game-17 broadcast (UIBroadcast).</summary>
		public void ShowBroadcastTag(string tag)
		{
			_broadcastTag = tag ?? string.Empty;
		}

		/// <summary>UIBroadcastForVertical's name for ShowBroadcastTag.</summary>
		public void OnBroadcast(string tag)
		{
			ShowBroadcastTag(tag);
		}

		/// <summary>Starts the free game with the chosen dragon (UIGame17ChoiceDragonPage).</summary>
		public void StartGame(string dragonType)
		{
			_selectedDragon = dragonType;
			CS_SUBS_SELECT_DRAGON req = new CS_SUBS_SELECT_DRAGON();
			req.dragon = dragonType;
			mn.bbb(enMSGID.CMD_GAME_MESSAGE, GameId, SubSelectDragon, JsonUtility.ToJson(req));
		}

		/// <summary>
		/// Asks the server to turn jackpot card cardIndex as the turnedCount-th card; false while a turn
		/// is still unanswered, for a card already turned, or past the twelfth.
		/// </summary>
		public bool CanBeOpen(int turnedCount, int cardIndex)
		{
			if (_waitTurnOver || cardIndex < 0 || cardIndex >= _opened.Length || _opened[cardIndex] || turnedCount > _opened.Length)
			{
				return false;
			}
			_waitTurnOver = true;
			CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON req = new CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON();
			req.dragonSeqIndex = turnedCount;
			req.posX = cardIndex;
			mn.bbb(enMSGID.CMD_GAME_MESSAGE, GameId, SubJackpotTurnOver, JsonUtility.ToJson(req));
			return true;
		}

		private void OnGameMessage(int id, object data)
		{
			Game17Message msg = data as Game17Message;
			if (msg == null)
			{
				return;
			}
			if (msg.jackpotStart != null)
			{
				_logicSeq = msg.jackpotStart.logicSeq;
				Array.Clear(_opened, 0, _opened.Length);
				_waitTurnOver = false;
				if (m_JackpotScp != null)
				{
					m_JackpotScp.gameObject.SetActive(true);
				}
			}
			if (msg.turnOver != null)
			{
				_logicSeq = msg.turnOver.logicSeq;
				_waitTurnOver = false;
				if (msg.turnOver.posX >= 0 && msg.turnOver.posX < _opened.Length)
				{
					_opened[msg.turnOver.posX] = true;
				}
				if (m_JackpotScp != null)
				{
					m_JackpotScp.TurnCardAni(msg.turnOver.posX, msg.turnOver.dragonSeqIndex, Array.IndexOf(Game17Def.vFiveDragonTypes, msg.turnOver.dragon));
				}
			}
			if (msg.selectDragon != null)
			{
				_logicSeq = msg.selectDragon.logicSeq;
				_selectedDragon = msg.selectDragon.SelectWildName;
			}
		}
	}

	/// <summary>The event-9 payload of game 17: the message of its sub command.</summary>
	public sealed class Game17Message
	{
		public int subCmd;
		public SC_SUBS_GAME_START_JACKPOT jackpotStart;
		public SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnOver;
		public SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON selectDragon;

		public static object Read(int sub, string json)
		{
			Game17Message message = new Game17Message();
			message.subCmd = sub;
			switch (sub)
			{
				case UIGame17Root.SubSelectDragon: message.selectDragon = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(json); break;
				case 4: message.jackpotStart = JsonUtility.FromJson<SC_SUBS_GAME_START_JACKPOT>(json); break;
				case UIGame17Root.SubJackpotTurnOver: message.turnOver = JsonUtility.FromJson<SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(json); break;
			}
			return message;
		}

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterGame17Reader()
		{
			LobbyManager.GameMessageReaders[UIGame17Root.GameId] = (sub, json) => Read(sub, json);
		}
	}
}
