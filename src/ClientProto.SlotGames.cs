// The lobby messages only the slot games use (JSON, JsonUtility public fields).
using System;
using System.Collections.Generic;

namespace ClientProto
{
	/// <summary>A slot game's message sent through the lobby (cmd 302): the game id, its sub-message id and that message's JSON.</summary>
	public partial class CS_CMD_SINGLG_GAME_GLOBAL_MSG_body { public string gameId; public int subMsgId; public string subMsg; }

	/// <summary>One slot game of the hub: its id, players now in it and its own JSON (Dragon5SoltInfo for 17/1017).</summary>
	[Serializable] public partial class SoltUnitInfo { public string gameId; public int playerCnt; public string privateData; }

	/// <summary>The five-dragon jackpots the hub's ticker shows.</summary>
	[Serializable] public partial class Dragon5SoltInfo { public long grandJackpot; public long majorJackPot; }

	/// <summary>The slot game list request (cmd CMD) and its answer.</summary>
	[Serializable] public partial class CS_CMD_SLOT_GAME_LIST { public const int CMD = 110; public int cmd; }
	[Serializable] public partial class SC_CMD_SLOT_GAME_LIST { public int cmd; public SC_CMD_SLOT_GAME_LIST_body body; }
	[Serializable] public partial class SC_CMD_SLOT_GAME_LIST_body { public List<SoltUnitInfo> games; }
}
