namespace PointGame
{
	/// <summary>
	/// The bet a point-game seat shows beside its chips; the value indexes the seat's chip icons and
	/// their colours (blinds, call and check green, big blind and raise yellow, fold red).
	/// </summary>
	public enum PointPokerType
	{
		MIN_BLIND = 0,
		SMALL_BLIND = 0,
		BIG_BLIND = 1,
		CALL = 2,
		FOLD = 3,
		CHECK = 4,
		RIASE = 5,
		ALLIN = 6,
		NONE = 7
	}
}
