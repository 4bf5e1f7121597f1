/// <summary>
/// App ids (bej, bgo) and the games each offers (bgi, by index). When no id matches,
/// GameManager uses bgi[0], which lists every game this program holds.
/// </summary>
public static class nd
{
	public static string[] bej = new string[0];

	public static string[] bgo = new string[0];

	public static string[][] bgi = new string[][]
	{
		new string[] { "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "17", "18", "19", "20", "21", "25", "30", "40", "1017" },
	};
}
