using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
	/// <summary>
	/// One row of the Super Dragon Deluxe / Birds Party room list: the room's id and its player; the
	/// button enters the room (PLAY when it is free, VIEW when someone plays in it).
	/// </summary>
	internal class UIRoomSDDeluxePageItem : MonoBehaviour
	{
		[SerializeField]
		private Text m_RoomIdText;

		[SerializeField]
		private Text m_PlayerText;

		[SerializeField]
		private Button m_EnterBtn;

		[SerializeField]
		private Text m_EnterText;

		private int _roomId;

		private Action<int> _onClick;

		internal int RoomId
		{
			get { return _roomId; }
		}

		internal void SetInfo(UIRoomSDDeluxePage.RoomInfo info, Action<int> onClick)
		{
			gameObject.SetActive(true);
			_roomId = info.roomId;
			_onClick = onClick;
			if (m_RoomIdText != null)
			{
				m_RoomIdText.text = info.roomId.ToString();
			}
			if (m_PlayerText != null)
			{
				m_PlayerText.text = info.playName;
			}
			if (m_EnterText != null)
			{
				m_EnterText.text = info.bIsCanPlay ? "PLAY" : "VIEW";
			}
			if (m_EnterBtn != null)
			{
				m_EnterBtn.onClick.RemoveAllListeners();
				m_EnterBtn.onClick.AddListener(OnClickEnter);
			}
		}

		private void OnClickEnter()
		{
			if (_onClick != null)
			{
				_onClick(_roomId);
			}
		}
	}
}
