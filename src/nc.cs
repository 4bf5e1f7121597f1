/// <summary>
/// App ids of the builds that offer their own game lists: bej and bgl hold the ids, bgi the games
/// of each id by index. This program is no such build, so the lists are empty.
/// </summary>
public static class nc
{
	public static string[] bej = new string[0];

	public static string[] bgl = new string[0];

	public static string[][] bgi = new string[0][];
}
