namespace Game21
{
	/// <summary>
	/// Birds Party's stages and timings (seconds). Stages run 1..MaxLevel; MaxLevel + 1 stands for
	/// the free-game scene.
	/// </summary>
	internal static class Game21Const
	{
		internal static readonly int MaxLevel = 4;

		/// <summary>The pause after a drop before the next step of the round is shown.</summary>
		internal static readonly float FollowUserActionTime = 0.5f;

		/// <summary>The pause between two automatic spins.</summary>
		internal static readonly float AutoNextIntervalTime = 1f;
	}
}
