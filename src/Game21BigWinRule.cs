/// <summary>
/// Birds Party's (21) big-win rule: a round paying MinBetTimes times the bet or more shows the big win.
/// </summary>
internal static class Game21BigWinRule
{
	internal static readonly long MinBetTimes = 10L;
}
