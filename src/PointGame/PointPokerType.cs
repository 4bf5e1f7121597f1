namespace PointGame
{
	/// <summary>
	/// The bet a point-game seat shows beside its chips. The values are the betType ints of the
	/// game messages (the tables cast betType to it): 1 fold, 2 check, 3 bet, 4 call, 5 raise, 6 big blind,
	/// 7 small blind, 8 all-in; the seat's chip icons are indexed by it.
	/// </summary>
	public enum PointPokerType
	{
		NONE = 0,
		FOLD = 1,
		CHECK = 2,
		BET = 3,
		CALL = 4,
		RIASE = 5,
		BIG_BLIND = 6,
		MIN_BLIND = 7,
		SMALL_BLIND = 7,
		ALLIN = 8
	}
}
