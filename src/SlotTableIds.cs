// The row indexes of the slot symbol and reel tables (FenbeNex Dragon_*, TelriVex_*): a value is
// the row's position in its table, so LocManager and LMDataGameNew5Dragon index rows by casting.

/// <summary>A symbol row of the five-dragon symbol tables.</summary>
public enum DragonSymbol
{
	KEY_Wild = 0,
}

/// <summary>A reel row (left to right) of the five-dragon reel tables.</summary>
public enum DragonReel
{
}

/// <summary>A symbol row of the TelriVex symbol table.</summary>
public enum TelriVexSymbol
{
}

/// <summary>A reel row (left to right) of the TelriVex reel table.</summary>
public enum TelriVexReel
{
}
