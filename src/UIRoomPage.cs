using System;
using ClientProto;
using UnityEngine;

/// <summary>
/// 德州扑克 (game 4) 房间列表页面
/// </summary>
public class UIRoomPage : UIRoomListPage
{
    [Serializable]
    public class RoomInfo
    {
        public string roomId;
        public int roomLvType;
        public int curNumbers;
        public int maxNumbers;
        public long baseBetValue;
        public long raiseBetValue;
        public long minCoin;
        public long maxCoin;
        public bool isRapid;
    }

    /// <summary>Opens the room list of the game; index is the lobby's room-type choice (unused by the list).</summary>
    public void PushRoomPage(string gameId, int index)
    {
        QueryRoomList(gameId);
    }

    protected override void SetRoomItem(GameObject item, FixRoomInfo room, int index)
    {
        RoomInfo info = ReadRoom<RoomInfo>(room);
        info.roomId = room.roomId;
        info.roomLvType = room.roomtype;
        info.curNumbers = room.curmember;
        info.maxNumbers = room.maxmember;
        info.minCoin = room.minGold;
        info.maxCoin = room.maxGold;
        // the blinds stand in the room's Texas table info
        TexaspokerProto.FixRoomTexasInfo fix = ReadRoom<TexaspokerProto.FixRoomTexasInfo>(room);
        info.baseBetValue = fix.smallBlind;
        info.raiseBetValue = fix.bigBlind;
        item.GetComponent<UIRoomPageItem>().SetRoomItemInfo(mGameID, info);
    }
}
