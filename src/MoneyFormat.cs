using System;
using System.Globalization;

/// <summary>
/// Money text: thousands separated by commas (1234567 gives "1,234,567").
/// </summary>
public static class MoneyFormat
{
	public static string Format(long money)
	{
		return money.ToString("N0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Short money text of the room labels: thousands as K, millions as M, billions as B, cut to
	/// the given decimals (1500 with 1 gives "1.5K", 999 gives "999").
	/// </summary>
	public static string Format(long money, int decimals)
	{
		string[] units = { "", "K", "M", "B" };
		decimal value = money;
		int unit = 0;
		while (Math.Abs(value) >= 1000 && unit < units.Length - 1)
		{
			value /= 1000;
			unit++;
		}
		decimal scale = (decimal)Math.Pow(10, decimals);
		value = Math.Truncate(value * scale) / scale;
		return value.ToString(decimals > 0 ? "0." + new string('#', decimals) : "0", CultureInfo.InvariantCulture) + units[unit];
	}
}
