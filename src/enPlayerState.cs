/// <summary>
/// The state of the player at a slot game's table, as the server sends it (TableInfo.playerState).
/// </summary>
public enum enPlayerState
{
	enPlayerState_None = 0,
	enPlayerState_Init = 1,
	enPlayerState_Sit = 2,
	enPlayerState_Playing_CommonGame_Show = 3,
	enPlayerState_Playing_Small_Game_Show = 4,
	enPlayerState_TurnOver_Dragon = 5,
	enPlayerState_Gamble = 6,
	enPlayerState_OffLine = 7,
}
