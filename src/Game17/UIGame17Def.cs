namespace Game17
{
	/// <summary>
	/// The timings of the Five Dragon (17) dragon choice, in seconds.
	/// </summary>
	internal static class UIGame17Def
	{
		/// <summary>The pause before the chosen dragon's fire is shown.</summary>
		internal static readonly float DragonShowDelayTime = 0.5f;

		/// <summary>How long the chosen dragon's animation plays.</summary>
		internal static readonly float DragonShowAniTimeLen = 2f;
	}
}
