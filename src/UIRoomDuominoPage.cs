/*
 * Domino room list: each room in the reply becomes a row's FixRoomInfo, taking counts and limits
 * from the proto room, and blind and isFast from its private JSON.
 */
using System;
using ClientProto;
using UnityEngine;

/// <summary>
/// 骨牌 (game 5) 房间列表页面
/// </summary>
public class UIRoomDuominoPage : UIRoomListPage
{
    /// <summary>
    /// This nested name hides ClientProto.FixRoomInfo inside the class, so the override spells out
    /// the proto type in full.
    /// </summary>
    [Serializable]
    public class FixRoomInfo
    {
        public string roomId;
        public int roomType;
        public int curPerson;
        public int maxPerson;
        public long blind;
        public long minCoin;
        public long maxBet;
        public bool isFast;
    }

    public void PushRoomPage(string gameId)
    {
        QueryRoomList(gameId);
    }

    protected override void SetRoomItem(GameObject item, ClientProto.FixRoomInfo room, int index)
    {
        // The same JSON is read a second time below, into the Domino table type, for the blind.
        FixRoomInfo info = ReadRoom<FixRoomInfo>(room);
        info.roomId = room.roomId;
        info.roomType = room.roomtype;
        info.curPerson = room.curmember;
        info.maxPerson = room.maxmember;
        info.minCoin = room.minGold;
        info.maxBet = room.maxGold;
        // the blind stands in the room's Domino table info
        info.blind = ReadRoom<DominoProto.FixRoomTexasInfo>(room).smallBlind;
        item.GetComponent<UIRoomDuominoPageItem>().SetItemInfo(mGameID, info);
    }
}
