using System;
using ClientProto;
using Dragons5Proto;
using UnityEngine;

namespace Game17
{
	/// <summary>
	/// The Five Dragon (17) table: the free-game dragon choice, the 12-card jackpot turn and the
	/// broadcast tag. Game messages arrive as event 9 (GameNtfBean), the rest goes out through UIManager.SendGameMessage.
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
			UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, SubSelectDragon, JsonUtility.ToJson(req));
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
			UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, GameId, SubJackpotTurnOver, JsonUtility.ToJson(req));
			return true;
		}

		private void OnGameMessage(int id, object data)
		{
			GameNtfBean msg = data as GameNtfBean;
			if (msg == null)
			{
				return;
			}
			if (msg.jackpotMsg != null)
			{
				_logicSeq = msg.jackpotMsg.logicSeq;
				Array.Clear(_opened, 0, _opened.Length);
				_waitTurnOver = false;
				if (m_JackpotScp != null)
				{
					m_JackpotScp.gameObject.SetActive(true);
				}
			}
			if (msg.turnOverMsg != null)
			{
				_logicSeq = msg.turnOverMsg.logicSeq;
				_waitTurnOver = false;
				if (msg.turnOverMsg.posX >= 0 && msg.turnOverMsg.posX < _opened.Length)
				{
					_opened[msg.turnOverMsg.posX] = true;
				}
				if (m_JackpotScp != null)
				{
					m_JackpotScp.TurnCardAni(msg.turnOverMsg.posX, msg.turnOverMsg.dragonSeqIndex, Array.IndexOf(Game17Def.vFiveDragonTypes, msg.turnOverMsg.dragon));
				}
			}
			if (msg.selectDragonMsg != null)
			{
				_logicSeq = msg.selectDragonMsg.logicSeq;
				_selectedDragon = msg.selectDragonMsg.SelectWildName;
			}
		}
	}
}
