/// <summary>
/// The timings of Five Dragon New (1017), in seconds, and the rounding of its shown amounts.
/// </summary>
internal static class Const17New
{
	/// <summary>The jackpot pool is asked for again this often; the hub's ticker rolls over the same time.</summary>
	internal static readonly float IntervalForUpdateJackPot = 5f;

	/// <summary>The pause before the next automatic spin.</summary>
	internal static readonly float AutoStartTimeInterval = 1f;

	/// <summary>How long a spin waits for the server's result before it is sent again.</summary>
	internal static readonly float IntervalTimeForReceiveScrollup = 5f;

	/// <summary>
	/// An amount already divided by the coin ratio, shown as a whole number of coins.
	/// </summary>
	internal static long GetAlignNum(long value)
	{
		return value;
	}
}
