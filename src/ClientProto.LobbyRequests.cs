using System;

// The lobby requests and replies only LobbyManager sends and reads.
namespace ClientProto
{
	[Serializable] public partial class CS_CMD_ROOM_ADD_CHIPS { public int cmd; public string gameid; public long chips; }
	[Serializable] public partial class CS_CMD_QUERY_JACKPOT { public int cmd; }
	[Serializable] public partial class CS_CMD_QUERY_PLAYER_BASICINFO { public int cmd; }
	[Serializable] public partial class CS_CMD_QUICKSEAT_INFO { public int cmd; public string gameid; }
	[Serializable] public partial class SC_CMD_QUICKSEAT_INFO { public int cmd; public SC_CMD_QUICKSEAT_INFO_body body; }
	[Serializable] public partial class CS_CMD_QUICK_START { public int cmd; public string gameid; public int roomType; public int maxPlayer; public int isFast; }
	[Serializable] public partial class CS_CMD_RENAME { public int cmd; public string name; }
	[Serializable] public partial class CS_CMD_CHANGE_ICON { public int cmd; public string icon; }
	[Serializable] public partial class SC_CMD_ACCOUNT_CHANGE { public int cmd; public SC_CMD_ACCOUNT_CHANGE_body body; }
	[Serializable] public partial class SC_CMD_ACCOUNT_CHANGE_body { public bool result; public string errmsg; public AccountBaseInfo data; }
	[Serializable] public partial class CS_CMD_LOGOUT { public int cmd; }
}
