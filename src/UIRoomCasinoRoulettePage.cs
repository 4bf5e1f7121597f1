using ClientProto;
using UnityEngine;

/// <summary>
/// 数字游戏房间列表页面: the tables of the number games, roulette (game 7) first, then sicbo (13),
/// whose leaving comes back to this page too, and the table of game 12; one table item a room, a
/// tap on a table enters its room
/// </summary>
public class UIRoomCasinoRoulettePage : UIRoomListPage
{
    public void PushYugiohRoomPage(string gameId)
    {
        QueryRoomList(gameId, "13", "12");
    }

    protected override void SetRoomItem(GameObject item, FixRoomInfo room, int index)
    {
        UIRoomCasinoRoulettePageItem table = item.GetComponent<UIRoomCasinoRoulettePageItem>();
        table.SetData(MoneyFormat.Format(room.minGold), room.curmember, null);
        string gameId = mGameID;
        table.onClick = type => MonoSingleton<LobbyManager>.GetInstance().EnterRoom(gameId, room.roomId, -1);
    }
}
