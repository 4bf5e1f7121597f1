using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大老二 (game 14) 房间列表页面: a row shows the room and its players; a tap enters it
/// </summary>
public class UIBig2RoomPage : UIRoomListPage
{
    public void PushBig2RoomPage(string gameId, int index)
    {
        QueryRoomList(gameId);
    }

    protected override void SetRoomItem(GameObject item, FixRoomInfo room, int index)
    {
        item.GetComponentInChildren<Text>().text = room.roomId + "  " + room.curmember + "/" + room.maxmember + "  " + MoneyFormat.Format(room.minGold) + "/" + MoneyFormat.Format(room.maxGold);
        item.GetComponent<Button>().onClick.AddListener(() => MonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameID, room.roomId, -1));
    }
}
