using ClientProto;
using UnityEngine;

/// <summary>
/// 数字游戏 (game 7) 房间列表页面: one table item a room; a tap on a table enters its room
/// </summary>
public class UIRoomCasinoRoulettePage : UIRoomListPage
{
    public void PushYugiohRoomPage(string gameId)
    {
        QueryRoomList(gameId);
    }

    protected override void SetRoomItem(GameObject item, FixRoomInfo room, int index)
    {
        UIRoomCasinoRoulettePageItem table = item.GetComponent<UIRoomCasinoRoulettePageItem>();
        table.SetData(mp.bds(room.minGold), room.curmember, null);
        table.onClick = type => RenteZo<LobbyManager>.GetInstance().EnterRoom(mGameID, room.roomId, -1);
    }
}
