/// <summary>
/// Super Dragon's (19) win-number timing: the win text counts up over WinCountUpSeconds seconds.
/// </summary>
internal static class Game19Const
{
	internal static readonly float WinCountUpSeconds = 1f;
}
