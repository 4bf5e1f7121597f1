using System.Globalization;

/// <summary>
/// Money text: thousands separated by commas (1234567 gives "1,234,567").
/// </summary>
public static class mp
{
	public static string bds(long money)
	{
		return money.ToString("N0", CultureInfo.InvariantCulture);
	}
}
