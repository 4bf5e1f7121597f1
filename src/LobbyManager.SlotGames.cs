using System.Collections.Generic;

// The slot games' pieces of the lobby: the record of the rooms re-entered after a re-login, which a
// game clears when it starts.
public partial class LobbyManager
{
	private readonly List<string> mReLoginRecord = new List<string>();

	public List<string> GetReLoginRecord()
	{
		return this.mReLoginRecord;
	}
}

// The room list of a slot game with rooms (Birds Party): asked as the game's message
// SUBS_QUERY_ROOMLIST (21) for a stake tier; the answer comes back as that game's message.
public partial class LobbyManager
{
	public void RequestRoomList(string gameId, int roomType)
	{
		BirdsPartyProto.CS_SUBS_QUERY_ROOMLIST req = new BirdsPartyProto.CS_SUBS_QUERY_ROOMLIST();
		req.roomType = roomType;
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, gameId, (int)BirdsPartyProto.SUBS_COMMAND.SUBS_QUERY_ROOMLIST, UnityEngine.JsonUtility.ToJson(req));
	}
}

// The slot hub's game list: asked with cmd CS_CMD_SLOT_GAME_LIST.CMD; the answer is posted as
// event LazyLoadHotUpdateFinished with the games.
public partial class LobbyManager
{
	private bool mSlotGameListListening;

	public void RequestSlotGameList()
	{
		if (!this.mSlotGameListListening)
		{
			LMNetManager.AddEventListener((enMSGID)ClientProto.CS_CMD_SLOT_GAME_LIST.CMD, this.OnSlotGameList);
			this.mSlotGameListListening = true;
		}
		ClientProto.CS_CMD_SLOT_GAME_LIST req = new ClientProto.CS_CMD_SLOT_GAME_LIST();
		req.cmd = ClientProto.CS_CMD_SLOT_GAME_LIST.CMD;
		LMNetManager.SendRequest(UnityEngine.JsonUtility.ToJson(req), false);
	}

	private void OnSlotGameList(MNetMsg msg)
	{
		ClientProto.SC_CMD_SLOT_GAME_LIST answer = msg.Parse<ClientProto.SC_CMD_SLOT_GAME_LIST>();
		LazyLoadHotUpdateFinishedEventParam param = new LazyLoadHotUpdateFinishedEventParam();
		param.games = answer != null && answer.body != null ? answer.body.games : new System.Collections.Generic.List<ClientProto.SoltUnitInfo>();
		this.Post(GlobalEventNotify.GAME_EVENT_KEY.LazyLoadHotUpdateFinished, param);
	}
}

// The caches a slot game clears as it starts: the symbol images and the logic data kept for it
// by the lobby.
public partial class LobbyManager
{
	private readonly Dictionary<string, UnityEngine.Sprite> mSymbolImageCache = new Dictionary<string, UnityEngine.Sprite>();
	private readonly Dictionary<int, string> mLogicDataDictionary = new Dictionary<int, string>();

	public Dictionary<string, UnityEngine.Sprite> GetSymbolImageCache()
	{
		return this.mSymbolImageCache;
	}

	public Dictionary<int, string> GetLogicDataDictionary()
	{
		return this.mLogicDataDictionary;
	}
}
