/*
 * Bandar ADuQ room list on UIRoomListPage: each room of the reply becomes a RoomInfo for its row,
 * read first from the room's private JSON and then from its common fields. A quick-seat button
 * opens a seat page that closes when this page is destroyed.
 */
using System;
using ClientProto;
using UnityEngine;

/// <summary>
/// Bandar ADuQ (game 10) 房间列表页面
/// </summary>
public class UIRoomBanderADQPage : UIRoomListPage
{
    /// <summary>The seat search: picks a table limit and size, then quick-seats (its page closes with the room page).</summary>
    [SerializeField]
    private UnityEngine.UI.Button mQuickSeatButton;

    private void Start()
    {
        // Game id "10" is a literal here, not taken from mGameID.
        mQuickSeatButton.onClick.AddListener(() => UIManager.OpenPage(UIManager.BandarADuQSeat).GetComponent<UIBdADQSeatPage>().OpenQuickSeatPage("10"));
    }

    protected override void OnDestroy()
    {
        // The base first unhooks the room-list reply.
        base.OnDestroy();
        UIManager.ClosePage(UIManager.BandarADuQSeat);
    }

    [Serializable]
    public class RoomInfo
    {
        public string roomId;
        public long banker;
        public long betMinLimit;
        public long betMaxLimit;
        public int currentPlayers;
        public int maxPlayers;
        public int tableType;
    }

    public void PushBanderQRoomPage(string gameId)
    {
        QueryRoomList(gameId);
    }

    protected override void SetRoomItem(GameObject item, FixRoomInfo room, int index)
    {
        // The common fields below overwrite what the JSON gave, so only banker keeps its JSON
        // value, and it stays 0 when fixRoomPrivate is empty.
        RoomInfo info = ReadRoom<RoomInfo>(room);
        info.roomId = room.roomId;
        info.tableType = room.roomtype;
        info.currentPlayers = room.curmember;
        info.maxPlayers = room.maxmember;
        info.betMinLimit = room.minGold;
        info.betMaxLimit = room.maxGold;
        item.GetComponent<UIRoomBanderADQPageItem>().Init(mGameID, info, index);
    }
}
