/// <summary>
/// Bandar table state (games 8-11), as the server numbers it: 0 waiting, 1 betting, 2 dealing,
/// 3 reveal, 4 settlement.
/// </summary>
public enum BandarGameState
{
	enGameState_noStart = 0,
	enGameState_bet = 1,
	enGameState_dealing = 2,
	enGameState_CompareCard = 3,
	enGameState_result = 4,
}
