/// <summary>
/// The state of a slot game's table, as the server sends it (TableInfo.gameStatus): the common
/// game, the free (small) game, the gamble, the jackpot card turn and the dragon choice.
/// </summary>
public enum enGameState
{
	enGameState_Init = 0,
	enGameState_In_CommonGame = 1,
	enGameState_In_SmallGame = 2,
	enGameState_In_GAMBLE = 3,
	enGameState_In_TURNOVER_DRAGON = 4,
	enGameState_In_Select_Dragons = 5,
}
