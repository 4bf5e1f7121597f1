using System.Collections.Generic;
using ClientProto;

public partial class LobbyManager
{
	// Game messages held for a game root that has not started: each message is posted on event 9
	// as it comes, so a root entering the game clears a list that nothing has filled.
	private List<object> mCacheMsgList = new List<object>();

	public List<object> GetCacheMsgList()
	{
		return this.mCacheMsgList;
	}

	/// <summary>
	/// The Seven Poker history reply goes to the history page as event RECV_GAMEHISTORY_POKER7.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterPoker7History()
	{
		LMNetManager.AddEventListener(enMSGID.CMD_QUERY_GAMEHISTORY_POKER7, (MNetMsg msg) => MonoSingleton<LobbyManager>.GetInstance().Post(GlobalEventNotify.GAME_EVENT_KEY.RECV_GAMEHISTORY_POKER7, msg.Parse<SC_CMD_QUERY_GAMEHISTORY>()));
	}
}
