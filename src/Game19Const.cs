/// <summary>
/// Super Dragon's (19) win-number timing: the win text counts up over bwr seconds.
/// </summary>
internal static class Game19Const
{
	internal static readonly float bwr = 1f;
}
