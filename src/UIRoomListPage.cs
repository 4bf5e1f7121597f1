using System.Collections.Generic;
using ClientProto;
using UnityEngine;

/// <summary>
/// 房间列表页面: asks the server for a game's rooms (LobbyManager.GetRoomInfo) and shows one row
/// per room, made from the page's row template (mRoomItem) under mRoomItemParent. Each game's room
/// page fills its own row script; the row's tap enters the room.
/// </summary>
public abstract class UIRoomListPage : MonoBehaviour
{
    [SerializeField]
    protected Transform mRoomItemParent;
    [SerializeField]
    protected GameObject mRoomItem;

    protected string mGameID = string.Empty;
    readonly List<GameObject> mRoomItems = new List<GameObject>();

    protected void QueryRoomList(string gameId)
    {
        mGameID = gameId;
        mRoomItem.SetActive(false);
        RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomList);
        RenteZo<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomList);
        RenteZo<LobbyManager>.GetInstance().GetRoomInfo(gameId, 0);
    }

    void OnRoomList(int eventId, object data)
    {
        SC_CMD_QUERY_ROOMLIST list = ((MNetMsg)data).Parse<SC_CMD_QUERY_ROOMLIST>();
        if (list.body == null || list.body.gameid != mGameID || list.body.roomList == null)
        {
            return;
        }
        foreach (GameObject item in mRoomItems)
        {
            Destroy(item);
        }
        mRoomItems.Clear();
        for (int i = 0; i < list.body.roomList.Length; i++)
        {
            GameObject item = Instantiate(mRoomItem, mRoomItemParent);
            item.name = list.body.roomList[i].roomId;
            item.SetActive(true);
            mRoomItems.Add(item);
            SetRoomItem(item, list.body.roomList[i], i);
        }
    }

    /// <summary>Shows one room on its row.</summary>
    protected abstract void SetRoomItem(GameObject item, FixRoomInfo room, int index);

    /// <summary>The room's game fields (the JSON in fixRoomPrivate) as the page's row data.</summary>
    protected static T ReadRoom<T>(FixRoomInfo room) where T : new()
    {
        T info = new T();
        if (!string.IsNullOrEmpty(room.fixRoomPrivate))
        {
            JsonUtility.FromJsonOverwrite(room.fixRoomPrivate, info);
        }
        return info;
    }

    protected virtual void OnDestroy()
    {
        RenteZo<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomList);
    }
}
