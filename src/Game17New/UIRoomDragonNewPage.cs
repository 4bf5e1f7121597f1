using System;
using UnityEngine;

namespace Game17New
{
    /// <summary>
    /// The Five Dragon New room list (page UIRoomFiveDragonNewForVertical, opened by the slot hub
    /// for 1017); each row (UIRoomDragonNewPageItem) shows one room of game 17 and enters it.
    /// </summary>
    internal sealed class UIRoomDragonNewPage : MonoBehaviour
    {
        /// <summary>One room of the list: its id, the name of the player in it (empty when
        /// free) and its minor and mini jackpots.</summary>
        [Serializable]
        internal class a
        {
            public int roomId;
            public string bzg;
            public long bzh;
            public long bzi;
        }

        [SerializeField]
        private UIRoomDragonNewPageItem[] m_RoomItems;

        private void OnEnable()
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomList);
            MonoSingleton<LobbyManager>.GetInstance().GetRoomInfo(UIRoomSlotMachine.GameDragonId, 0);
        }

        private void OnDisable()
        {
            MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomList);
        }

        /// <summary>The server's rooms of game 17 fill the rows in order (player and jackpots from each
        /// room's own data); rows beyond them hide.</summary>
        private void OnRoomList(int eventId, object data)
        {
            ClientProto.SC_CMD_QUERY_ROOMLIST list = data is MNetMsg msg ? msg.Parse<ClientProto.SC_CMD_QUERY_ROOMLIST>() : null;
            if (list == null || list.body == null || list.body.gameid != UIRoomSlotMachine.GameDragonId || list.body.roomList == null)
            {
                return;
            }
            for (int i = 0; i < m_RoomItems.Length; i++)
            {
                if (i >= list.body.roomList.Length)
                {
                    m_RoomItems[i].gameObject.SetActive(false);
                    continue;
                }
                a room = JsonUtility.FromJson<a>(list.body.roomList[i].fixRoomPrivate) ?? new a();
                room.roomId = int.Parse(list.body.roomList[i].roomId);
                m_RoomItems[i].SetItem(i, room);
            }
        }
    }
}
