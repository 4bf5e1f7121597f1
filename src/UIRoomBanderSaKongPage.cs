/*
 * Bandar SaKong room list: each room in the base page's reply is read into a RoomInfo, first from
 * the private JSON and then from the shared room fields, and is given with its index to the row's
 * InitItem. A quick-seat button opens a seat page that is closed in OnDestroy.
 */
using System;
using ClientProto;
using UnityEngine;

/// <summary>
/// Bandar SaKong (game 11) 房间列表页面
/// </summary>
public class UIRoomBanderSaKongPage : UIRoomListPage
{
    /// <summary>The seat search: picks a table limit and size, then quick-seats (its page closes with the room page).</summary>
    [SerializeField]
    private UnityEngine.UI.Button mQuickSeatButton;

    private void Start()
    {
        // Game "11" is given as a literal.
        mQuickSeatButton.onClick.AddListener(() => UIManager.OpenPage(UIManager.SaKongSeat).GetComponent<UIBdSKSeatPage>().OpenQuickSeatPage("11"));
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIManager.ClosePage(UIManager.SaKongSeat);
    }

    [Serializable]
    public class RoomInfo
    {
        public string roomId;
        public int roomType;
        public int memberCount;
        public int maxMemberCount;
        public long bounder;
        public long minGold;
        public long maxGold;
    }

    public void PushBanderQRoomPage(string gameId)
    {
        QueryRoomList(gameId);
    }

    protected override void SetRoomItem(GameObject item, FixRoomInfo room, int index)
    {
        // bounder is the only field the JSON alone decides; when fixRoomPrivate is empty it stays
        // 0.
        RoomInfo info = ReadRoom<RoomInfo>(room);
        info.roomId = room.roomId;
        info.roomType = room.roomtype;
        info.memberCount = room.curmember;
        info.maxMemberCount = room.maxmember;
        info.minGold = room.minGold;
        info.maxGold = room.maxGold;
        item.GetComponent<UIRoomBanderSaKongPageItem>().InitItem(mGameID, info, index);
    }
}
