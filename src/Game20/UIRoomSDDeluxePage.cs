using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
	/// <summary>
	/// The room list of Super Dragon Deluxe (20), which Birds Party's room page reuses: stake tiers
	/// (buttons) above a list of rooms, each showing its id and the player in it. The page asks
	/// for the list (doRefreshAction) and fills it from the answer (doRecvMessageRoomList, event 9,
	/// an EventParam1); a tap on a room enters it.
	/// </summary>
	internal class UIRoomSDDeluxePage : MonoBehaviour
	{
		/// <summary>One room of the list.</summary>
		public class RoomInfo
		{
			public int roomId;
			public string playName;
			public bool bIsCanPlay;
		}

		[SerializeField]
		protected UIRoomSDDeluxePageItem[] m_DataItems;

		[SerializeField]
		protected UIRoomSDDeluxePageItem[] m_DataItemsV;

		/// <summary>One button a stake tier, in the order of the tier list.</summary>
		[SerializeField]
		protected Button[] m_JettonTypeBtns;

		[SerializeField]
		protected Text m_CellBetText;

		[SerializeField]
		protected Button m_BackBtn;

		[SerializeField]
		protected Button m_RefreshBtn;

		/// <summary>The game of the rooms listed: Deluxe's, or Super Dragon's and TelriVex's, whose
		/// room pages are this one.</summary>
		[SerializeField]
		protected string m_GameId = GameId;

		protected int _iRoomTypeIndex;

		protected List<RoomInfo> _roomInfoShowLst;

		protected List<RoomInfo> _roomInfobothLst;

		protected List<UIRoomSDDeluxePageItem> _roomInfoItemLst;

		protected List<UIRoomSDDeluxePageItem> _roomInfoItemLstV;

		private int[] _jettonTypes;

		protected virtual void OnEnable()
		{
			GlobalEventNotify.GetInstance().AddEventListener(9, RecvRoomList);
			if (m_BackBtn != null)
			{
				m_BackBtn.onClick.AddListener(doBack);
			}
			if (m_RefreshBtn != null)
			{
				m_RefreshBtn.onClick.AddListener(doRefreshAction);
			}
			doRefreshAction();
			doGetGameInfo();
		}

		protected virtual void OnDisable()
		{
			if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
			{
				GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(9, RecvRoomList);
			}
			if (m_BackBtn != null)
			{
				m_BackBtn.onClick.RemoveListener(doBack);
			}
			if (m_RefreshBtn != null)
			{
				m_RefreshBtn.onClick.RemoveListener(doRefreshAction);
			}
		}

		public const string GameId = "20";

		/// <summary>Game 20's room list (sub-command SUBS_QUERY_ROOMLIST) is read as an EventParam1;
		/// its other messages stay as the lobby posts them.</summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterGame20Reader()
		{
			LobbyManager.GameMessageReaders[GameId] = (sub, json) =>
			{
				if (sub == (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST)
				{
					return ReadRoomList(json);
				}
				MNetMsg msg = new MNetMsg();
				msg.msgId = enMSGID.CMD_GAME_MESSAGE;
				msg.msgData = json;
				return msg;
			};
		}

		/// <summary>A room list answer (sub-command SUBS_QUERY_ROOMLIST) as the page reads it.</summary>
		internal static EventParam1 ReadRoomList(string json)
		{
			EventParam1 param = new EventParam1();
			param.msg = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_QUERY_ROOMLIST>(json);
			return param;
		}

		protected virtual void doBack()
		{
			UIManager.ClosePage(name);
		}

		protected virtual void OnClickUIItem(int iRoomIndex)
		{
			MonoSingleton<LobbyManager>.GetInstance().EnterRoom(m_GameId, iRoomIndex.ToString(), -1L);
		}

		protected virtual void doClickRoomItem(int iRoomIndex)
		{
			OnClickUIItem(iRoomIndex);
		}

		protected virtual void doGetGameInfo()
		{
		}

		protected virtual void doRefreshAction()
		{
			MonoSingleton<LobbyManager>.GetInstance().RequestRoomList(m_GameId, _iRoomTypeIndex);
		}

		protected virtual void doShowSubInfo()
		{
		}

		protected virtual void doRecvMessageBirdsParty(int event_id, object param1)
		{
		}

		/// <summary>Of the game messages (event 9), hands on a room list (EventParam1) only.</summary>
		private void RecvRoomList(int event_id, object param1)
		{
			if (param1 is EventParam1)
			{
				doRecvMessageRoomList(event_id, param1);
			}
		}

		/// <summary>Called with each room list (EventParam1) of the game messages (event 9).</summary>
		protected virtual void doRecvMessageRoomList(int event_id, object param1)
		{
			EventParam1 param = param1 as EventParam1;
			if (param == null || param.msg == null)
			{
				return;
			}
			BirdsPartyProto.SC_SUBS_QUERY_ROOMLIST data = param.msg;
			_RestInfo();
			_iRoomTypeIndex = data.roomType;
			if (data.roomTypeList != null)
			{
				_CreateBtnJettonTypes(data.roomTypeList);
			}
			_OnSelectBtnJettonType();
			_UpdateBtnJettonTypes(string.Empty);
			if (_roomInfoShowLst == null)
			{
				_roomInfoShowLst = new List<RoomInfo>();
			}
			if (_roomInfoItemLst == null)
			{
				_roomInfoItemLst = new List<UIRoomSDDeluxePageItem>(m_DataItems ?? new UIRoomSDDeluxePageItem[0]);
			}
			if (_roomInfoItemLstV == null)
			{
				_roomInfoItemLstV = new List<UIRoomSDDeluxePageItem>(m_DataItemsV ?? new UIRoomSDDeluxePageItem[0]);
			}
			for (int i = 0; data.roomList != null && i < data.roomList.Length; i++)
			{
				RoomInfo info = new RoomInfo();
				info.roomId = data.roomList[i].roomId;
				info.playName = data.roomList[i].playerName;
				info.bIsCanPlay = data.roomList[i].bIsCanPlay;
				_roomInfoShowLst.Add(info);
			}
			DOVirtualUpdateScroll();
			_UpdateCellBetList(data.showJetton);
		}

		/// <summary>Shows the rooms of _roomInfoShowLst on the rows, one a row; spare rows hide.</summary>
		protected void DOVirtualUpdateScroll()
		{
			ShowRooms(_roomInfoItemLst);
			ShowRooms(_roomInfoItemLstV);
		}

		private void ShowRooms(List<UIRoomSDDeluxePageItem> items)
		{
			if (items == null)
			{
				return;
			}
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i] == null)
				{
					continue;
				}
				if (_roomInfoShowLst != null && i < _roomInfoShowLst.Count)
				{
					items[i].SetInfo(_roomInfoShowLst[i], OnClickUIItem);
				}
				else
				{
					items[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>Empties the list before an answer fills it again.</summary>
		protected void _RestInfo()
		{
			if (_roomInfoShowLst != null)
			{
				_roomInfoShowLst.Clear();
			}
			DOVirtualUpdateScroll();
		}

		/// <summary>Labels the tier buttons with the tiers; a tap asks for that tier's rooms.</summary>
		protected void _CreateBtnJettonTypes(int[] types)
		{
			_jettonTypes = types;
			for (int i = 0; m_JettonTypeBtns != null && i < m_JettonTypeBtns.Length; i++)
			{
				Button btn = m_JettonTypeBtns[i];
				bool show = types != null && i < types.Length;
				btn.gameObject.SetActive(show);
				btn.onClick.RemoveAllListeners();
				if (show)
				{
					int type = types[i];
					btn.onClick.AddListener(() =>
					{
						_iRoomTypeIndex = type;
						doRefreshAction();
					});
				}
			}
		}

		/// <summary>Only the button of the current tier can't be tapped again.</summary>
		protected void _OnSelectBtnJettonType()
		{
			for (int i = 0; m_JettonTypeBtns != null && _jettonTypes != null && i < m_JettonTypeBtns.Length && i < _jettonTypes.Length; i++)
			{
				m_JettonTypeBtns[i].interactable = _jettonTypes[i] != _iRoomTypeIndex;
			}
		}

		/// <summary>Writes each tier on its button, after the prefix given.</summary>
		protected void _UpdateBtnJettonTypes(string prefix)
		{
			for (int i = 0; m_JettonTypeBtns != null && _jettonTypes != null && i < m_JettonTypeBtns.Length && i < _jettonTypes.Length; i++)
			{
				Text text = m_JettonTypeBtns[i].GetComponentInChildren<Text>();
				if (text != null)
				{
					text.text = prefix + _jettonTypes[i].ToString();
				}
			}
		}

		/// <summary>Shows the stake of the rooms listed.</summary>
		protected void _UpdateCellBetList(string showJetton)
		{
			if (m_CellBetText != null)
			{
				m_CellBetText.text = showJetton;
			}
		}
	}
}
