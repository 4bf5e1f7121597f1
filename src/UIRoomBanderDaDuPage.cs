/*
 * Bandar DaDu room list: PushBanderQRoomPage asks the base page for the game's rooms, and each
 * room in the reply fills a RoomInfo for its row. The quick-seat button opens a seat page, which
 * is closed again when this page is destroyed.
 */
using System;
using ClientProto;
using UnityEngine;

/// <summary>
/// Bandar DaDu (game 8) 房间列表页面
/// </summary>
public class UIRoomBanderDaDuPage : UIRoomListPage
{
    /// <summary>The seat search: picks a table limit and size, then quick-seats (its page closes with the room page).</summary>
    [SerializeField]
    private UnityEngine.UI.Button mQuickSeatButton;

    private void Start()
    {
        // The seat search gets game "8" as a literal, not the pushed id.
        mQuickSeatButton.onClick.AddListener(() => UIManager.OpenPage(UIManager.BandarSeat).GetComponent<UIBdDaDuSeatPage>().OpenQuickSeatPage("8"));
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIManager.ClosePage(UIManager.BandarSeat);
    }

    [Serializable]
    public class RoomInfo
    {
        public string roomId;
        public int roomType;
        public int curPeople;
        public int totalPeople;
        public long reset2y;
        public long limitMin;
        public long limitMax;
    }

    public void PushBanderQRoomPage(string gameId)
    {
        QueryRoomList(gameId);
    }

    protected override void SetRoomItem(GameObject item, FixRoomInfo room, int index)
    {
        // reset2y is the only field left as the JSON set it; every other field is overwritten from
        // the room's common data.
        RoomInfo info = ReadRoom<RoomInfo>(room);
        info.roomId = room.roomId;
        info.roomType = room.roomtype;
        info.curPeople = room.curmember;
        info.totalPeople = room.maxmember;
        info.limitMin = room.minGold;
        info.limitMax = room.maxGold;
        item.GetComponent<UIRoomBanderDaDuPageItem>().Init(mGameID, info);
    }
}
