namespace Game17
{
	/// <summary>The five dragons of the free game, in the order the choice pages' buttons use.</summary>
	public static class Game17Def
	{
		public static readonly string[] vFiveDragonTypes = new string[] { "White", "Red", "Black", "Blue", "Yellow" };
	}
}
