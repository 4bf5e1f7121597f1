namespace Game21
{
	/// <summary>
	/// Birds Party's animation timings (seconds) and the index of the free-game background.
	/// </summary>
	internal static class Game21Helper
	{
		internal static readonly float ANI_BG_SHOW_HIDE_TIME = 0.5f;

		internal static readonly float ANI_LIGHT_HOLD_TIME = 0.5f;

		internal static readonly float ANI_LIGHT_SHOW_HIDE_TIME = 0.3f;

		/// <summary>The stage backgrounds are indexed stage - 1; the free game's comes after the last stage.</summary>
		internal static readonly int FREE_GAME_LEVEL_INDEX = Game21Const.MaxLevel;

		internal static readonly float WIN_TEXT_JUMP_TIME = 1f;
	}
}
