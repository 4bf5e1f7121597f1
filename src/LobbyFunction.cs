/// <summary>
/// The lobby window a flow returns to (GameManager.SetLobbyFunction/GetLobbyFunction). The lobby compares these with &lt; and
/// &gt;, so the order is part of the meaning: the slot windows stand together from SlotMachine to
/// NostrumGems.
/// </summary>
public enum LobbyFunction
{
	enFunc_Default,
	enFunc_RoomPage,
	enFunc_DominoPage,
	enFunc_SevenPage,
	enFunc_NumbergamePage,
	enFunc_BanderDaDu,
	enFunc_BanderQ,
	enFunc_BanderADuQ,
	enFunc_BanderSK,
	enFunc_Big2,
	enFunc_SlotMachine,
	enFunc_FiveDragon,
	enFunc_TelriVex,
	enFunc_SDDeluxe,
	enFunc_SuperDragon,
	enFunc_BirdParty,
	enFunc_NostrumGems,
	enFunc_5Joker,
	enFunc_Lottery,
	enFunc_FiveDragonNew,
}
