/*
 * BandarQ room list: the rooms that the base page fetches for PushBanderQRoomPage's game id each
 * become a RoomInfo, which goes with its index to a UIRoomBanderQPageItem row. The quick-seat
 * button opens the BandarQ seat page, which closes with this page.
 */
using System;
using ClientProto;
using UnityEngine;

/// <summary>
/// BandarQ (game 9) 房间列表页面
/// </summary>
public class UIRoomBanderQPage : UIRoomListPage
{
    /// <summary>The seat search: picks a table limit and size, then quick-seats (its page closes with the room page).</summary>
    [SerializeField]
    private UnityEngine.UI.Button mQuickSeatButton;

    private void Start()
    {
        // Passes game "9" as a literal.
        mQuickSeatButton.onClick.AddListener(() => UIManager.OpenPage(UIManager.BandarQSeat).GetComponent<UIBdQSeatPage>().OpenQuickSeatPage("9"));
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIManager.ClosePage(UIManager.BandarQSeat);
    }

    [Serializable]
    public class RoomInfo
    {
        public string roomId;
        public int playerCount;
        public int playerLimit;
        public long topCoin;
        public long lowerLimit;
        public long toppestLimit;
        public int gameCoinType;
    }

    public void PushBanderQRoomPage(string gameId)
    {
        QueryRoomList(gameId);
    }

    protected override void SetRoomItem(GameObject item, FixRoomInfo room, int index)
    {
        // Only topCoin keeps its JSON value; roomtype lands in gameCoinType, and the counts and
        // limits overwrite the rest.
        RoomInfo info = ReadRoom<RoomInfo>(room);
        info.roomId = room.roomId;
        info.gameCoinType = room.roomtype;
        info.playerCount = room.curmember;
        info.playerLimit = room.maxmember;
        info.lowerLimit = room.minGold;
        info.toppestLimit = room.maxGold;
        item.GetComponent<UIRoomBanderQPageItem>().Init(mGameID, info, index);
    }
}
