using System.Reflection;
using UnityEngine;

/// <summary>
/// 游戏状态: 按进入的房间 (LobbyManager.GetEnterRoomBody().gameid) 创建该游戏的根 (Prefabs/GameRoot/Game&lt;gameid&gt;)
/// 并调用根的启动方法. 五龙引导完成后, 大厅给的是新五龙 (1017), 其游戏17房间的根是 1017 页组的 RootPage (Game17Root)
/// </summary>
public class CStateGame : CStateBase
{
	public const string GameRootPath = "Prefabs/GameRoot/Game";

	/// <summary>
	/// 皮肤11的多米诺 (游戏5) 在点数游戏的3D桌上玩 (房间页 UIManager.GetDuominoRoomPagePath 也是点数游戏的)
	/// </summary>
	public const string PointGameRootPath = "Prefabs/GameRoot/PointGame";

	/// <summary>
	/// 各游戏根的启动方法名
	/// </summary>
	static readonly string[] StartMethods = { "MyStart", "SetupGame" };

	GameObject mGameRoot;

	public override void OnStateEnter()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body enter = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		if (enter == null)
		{
			StateMachineManager.ChangeState("CStateHome");
			return;
		}
		GameObject prefab = Resources.Load<GameObject>(LoginManager.IsSkin11 && enter.gameid == "5" ? PointGameRootPath : enter.gameid == UIRoomSlotMachine.GameDragonId && LobbySlotScrollView.FiveDragonGuideHasComplete ? UIManager.GetGamePagePathById((int)SharedKeys.GameName.FiveDragonNew, UIManager.PageKind.RootPage) : GameRootPath + enter.gameid);
		if (prefab == null)
		{
			Debug.LogError("no game root for game " + enter.gameid);
			StateMachineManager.ChangeState("CStateHome");
			return;
		}
		mGameRoot = Object.Instantiate(prefab);
		mGameRoot.name = prefab.name;
		GameObject uiRoot = GameObject.Find("DyUIRoot");
		if (uiRoot != null)
		{
			mGameRoot.transform.SetParent(uiRoot.transform, false);
		}
		foreach (MonoBehaviour behaviour in mGameRoot.GetComponents<MonoBehaviour>())
		{
			if (!behaviour.GetType().Name.Contains("Root"))
			{
				continue;
			}
			foreach (string name in StartMethods)
			{
				MethodInfo start = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
				if (start != null)
				{
					start.Invoke(behaviour, null);
					break;
				}
			}
		}
	}

	public override void OnStateExit()
	{
		if (mGameRoot != null)
		{
			Object.Destroy(mGameRoot);
			mGameRoot = null;
		}
		// the pages a table opened over itself close with it: the Bandar tables' low-chips tips and bet pages
		UIManager.ClosePage(UIManager.BandarTip);
		UIManager.ClosePage(UIManager.BandarQTip);
		UIManager.ClosePage(UIManager.BandarADuQTip);
		UIManager.ClosePage(UIManager.SaKongTip);
		UIManager.ClosePage(UIManager.BandarStakes);
		UIManager.ClosePage(UIManager.BandarQStakes);
		UIManager.ClosePage(UIManager.BandarADuQStakes);
		UIManager.ClosePage(UIManager.SaKongStakes);
		// the chat pages of Texas, Domino, Big Two and the point game
		UIManager.ClosePage(UIManager.GetGame4ChatPagePath());
		UIManager.ClosePage(UIManager.GetGame5ChatPagePath());
		UIManager.ClosePage(UIManager.Game14ChatPage);
		if (PointGame.UGUIHelper.GetInstanceWithoutCreate() != null) PointGame.UGUIHelper.ClosePage(PointGame.UGUIHelper.GetInstanceWithoutCreate().ChatPagePrefab);
		// the store or bank a table's bank button opened, as the lobby closes them over its room pages
		MonoSingleton<LobbyManager>.GetInstance().switchFullPage();
		// the lottery's shell holds the lottery's game, and goes with it, its other pages too: settings, bet slip,
		// bet history, transactions, winning numbers and a draw's categories and winners
		UIManager.ClosePage(UIManager.LotteryPage);
		UIManager.ClosePage(UIManager.SettingGame40Page);
		UIManager.ClosePage(UIManager.LotterySendBet);
		UIManager.ClosePage(UIManager.LotteryBetList);
		UIManager.ClosePage(UIManager.LotteryTransction);
		UIManager.ClosePage(UIManager.LotteryNumbar);
		UIManager.ClosePage(UIManager.LotteryNumbarData);
		UIManager.ClosePage(UIManager.LotteryNumbarDetails);
	}
}
