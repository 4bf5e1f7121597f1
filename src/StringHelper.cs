/// <summary>
/// Text helpers of the round records.
/// </summary>
internal static class StringHelper
{
	/// <summary>
	/// A round id shown in groups of four characters joined by dashes, e.g. "123456789" gives
	/// "1234-5678-9".
	/// </summary>
	internal static string ParseGRID(string id)
	{
		if (string.IsNullOrEmpty(id))
		{
			return id;
		}
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		for (int i = 0; i < id.Length; i++)
		{
			if (i > 0 && i % 4 == 0)
			{
				builder.Append('-');
			}
			builder.Append(id[i]);
		}
		return builder.ToString();
	}
}
