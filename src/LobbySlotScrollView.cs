using UnityEngine;

/// <summary>
/// The slot hub's pages: the room page of each slot game (UIManager's page names), the bundle the
/// five-dragon and Nostrum Gems pages come from, and whether the player has finished the guide of
/// Five Dragon and TelriVex (PlayerPrefs; then the hub opens their new versions, 1017 and 1018).
/// </summary>
public static class LobbySlotScrollView
{
	public static readonly string SlotMachinePage = UIManager.UIRoomSlotMachineInLobby;
	public static readonly string FiveDragonPage = UIManager.UIRoomFiveDragonForVertical;
	public static readonly string TelriVexPage = UIManager.UIRoomTelriVexForVertical;
	public static readonly string SuperDragonPage = UIManager.UIRoomSuperDragonForVertical;
	public static readonly string SuperDragonDeluxePage = UIManager.UIRoomSuperDragonDeluxeForVertical;
	public static readonly string BirdsPartyPage = UIManager.UIRoomBirdsPartyForVertical;
	public static readonly string NostrumGemsPage = UIManager.Game25Page;

	public static readonly string FiveDragonName = "fivedragon";
	public static readonly string NostrumGemsName = "nostrumgems";

	public static readonly string FiveDragonGuideKey = "FiveDragonGuideHasComplete";
	public static readonly string TelriVexGuideKey = "TelriVexGuideHasComplete";

	public static bool FiveDragonGuideHasComplete
	{
		get { return PlayerPrefs.GetInt(FiveDragonGuideKey, 0) == 1; }
	}

	public static bool TelriVexGuideHasComplete
	{
		get { return PlayerPrefs.GetInt(TelriVexGuideKey, 0) == 1; }
	}
}
