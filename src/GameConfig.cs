/// <summary>
/// The timings the slot games' buttons and rounds share (seconds).
/// </summary>
internal static class GameConfig
{
	/// <summary>A press held this long is a long press (auto spin) instead of a click.</summary>
	internal static readonly float LongPressTime = 1f;

	/// <summary>How long a request waits for its answer before it is sent again.</summary>
	internal static readonly float ResendWaitTime = 5f;

	/// <summary>The pause between two automatic spins.</summary>
	internal static readonly float AutoNextDelay = 1f;

	/// <summary>Whether the bottom bar of game buttons is hidden (a display setting, off by default).</summary>
	internal static bool HideButtons = false;

	internal static bool IsHideButtons()
	{
		return HideButtons;
	}

	/// <summary>A coin amount as the money text shows it; the fraction is dropped.</summary>
	internal static string FormatCoin(double coins)
	{
		return MoneyFormat.Format((long)coins);
	}
}
