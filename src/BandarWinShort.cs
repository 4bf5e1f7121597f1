/// <summary>
/// One cell of a Bandar table's short history: who won that round.
/// </summary>
public enum BandarWinShort
{
	enWinShort_notPlay = 0,
	enWinShort_bandarWin = 1,
	enWinShort_bandarPlayerWin = 2,
	enWinShort_PlayerWin = 3,
}
