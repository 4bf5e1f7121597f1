namespace Game17New
{
	/// <summary>
	/// A Five Dragon New gamble guess: one of the four suits (pays 4 times) or a colour (pays 2
	/// times); the server's answer names the card's suit the same way.
	/// </summary>
	public enum enCardSuit
	{
		Spade = 0,
		Heart = 1,
		Club = 2,
		Diamond = 3,
		Red = 4,
		Black = 5,
	}
}
