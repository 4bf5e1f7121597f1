using System;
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

    /// <summary>The game of the rows being made (of the list that came last).</summary>
    protected string mGameID = string.Empty;
    string[] mGameIDs = new string[0];
    readonly List<KeyValuePair<string, GameObject>> mRoomItems = new List<KeyValuePair<string, GameObject>>();

    /// <summary>Asks for the rooms of one game, or of several shown on one page, each list after the other's rows.</summary>
    protected void QueryRoomList(params string[] gameIds)
    {
        mGameIDs = gameIds;
        mGameID = gameIds[0];
        mRoomItem.SetActive(false);
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomList);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomList);
        foreach (string gameId in gameIds)
        {
            MonoSingleton<LobbyManager>.GetInstance().GetRoomInfo(gameId, 0);
        }
    }

    void OnRoomList(int eventId, object data)
    {
        SC_CMD_QUERY_ROOMLIST list = ((MNetMsg)data).Parse<SC_CMD_QUERY_ROOMLIST>();
        if (list.body == null || Array.IndexOf(mGameIDs, list.body.gameid) < 0 || list.body.roomList == null)
        {
            return;
        }
        // a game's list replaces its own rows; the rows of a page's later games are named "<gameid>_<roomid>"
        mGameID = list.body.gameid;
        foreach (KeyValuePair<string, GameObject> row in mRoomItems.FindAll(x => x.Key == mGameID))
        {
            mRoomItems.Remove(row);
            Destroy(row.Value);
        }
        for (int i = 0; i < list.body.roomList.Length; i++)
        {
            GameObject item = Instantiate(mRoomItem, mRoomItemParent);
            item.name = (mGameID == mGameIDs[0] ? string.Empty : mGameID + "_") + list.body.roomList[i].roomId;
            item.SetActive(true);
            mRoomItems.Add(new KeyValuePair<string, GameObject>(mGameID, item));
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
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GlobalEventNotify.GAME_EVENT_KEY.ROOMSVR_OP_QUERY_ROOMLIST, OnRoomList);
    }
}
