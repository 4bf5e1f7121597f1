/*
 * Holds the five tables of the new five-dragon game (language, sound, symbols, symbol pool and
 * reel probabilities) and answers lookups on them for the localization manager. Init or LoadTables
 * must run first: each loads a table through the GameRes singleton and keeps the list it returns.
 * Until then every list is empty, so lookups return their not-found results. Text is found by
 * matching mID and picking the language column; sounds, symbols and reel rows are indexed by
 * position.
 */
using System.Collections.Generic;
using FenbeNex;
internal class LMDataGameNew5Dragon : LocManagerBase
{
	List<Language_FIVEDRAGONNEWItem> language_fivedragonnewItems = new List<Language_FIVEDRAGONNEWItem>();

	List<Sound_FiveDragonNewItem> sound_fiveDragonNewItems = new List<Sound_FiveDragonNewItem>();

	List<Dragon_SymbolNewItem> symbolNewItems = new List<Dragon_SymbolNewItem>();

	List<Dragon_SymbolPoolNewItem> symbolPoolNewItems = new List<Dragon_SymbolPoolNewItem>();

	List<Dragon_ReelProbabilityNewItem> reelProbabilityNewItems = new List<Dragon_ReelProbabilityNewItem>();

	internal override SharedKeys.GameName GetGameName()
	{
		return SharedKeys.GameName.FiveDragonNew;
	}

	/// <summary>
	/// Loads each table by file name, then reads it back from GameRes into the matching field;
	/// LoadTables runs the same steps in the same order.
	/// </summary>
	internal override void Init()
	{
		GameRes gameRes = MonoSingleton<GameRes>.GetInstance();
		gameRes.LoadTable<Language_FIVEDRAGONNEW, Language_FIVEDRAGONNEWItem>("Language_fivedragonnew", false, false);
		language_fivedragonnewItems = gameRes.GetTable<Language_FIVEDRAGONNEWItem>();
		gameRes.LoadTable<Sound_FiveDragonNew, Sound_FiveDragonNewItem>("5DragonNewSound", false, false);
		sound_fiveDragonNewItems = gameRes.GetTable<Sound_FiveDragonNewItem>();
		gameRes.LoadTable<Dragon_SymbolNew, Dragon_SymbolNewItem>("DragonNewSymbols", false, false);
		symbolNewItems = gameRes.GetTable<Dragon_SymbolNewItem>();
		gameRes.LoadTable<Dragon_SymbolPoolNew, Dragon_SymbolPoolNewItem>("DragonNewSymbolPool", false, false);
		symbolPoolNewItems = gameRes.GetTable<Dragon_SymbolPoolNewItem>();
		gameRes.LoadTable<Dragon_ReelProbabilityNew, Dragon_ReelProbabilityNewItem>("DragonNewReelProbability", false, false);
		reelProbabilityNewItems = gameRes.GetTable<Dragon_ReelProbabilityNewItem>();
	}

	virtual internal void LoadTables()
	{
		MonoSingleton<GameRes>.GetInstance().LoadTable<Language_FIVEDRAGONNEW, Language_FIVEDRAGONNEWItem>("Language_fivedragonnew", false, false);
		language_fivedragonnewItems = MonoSingleton<GameRes>.GetInstance().GetTable<Language_FIVEDRAGONNEWItem>();
		MonoSingleton<GameRes>.GetInstance().LoadTable<Sound_FiveDragonNew, Sound_FiveDragonNewItem>("5DragonNewSound", false, false);
		sound_fiveDragonNewItems = MonoSingleton<GameRes>.GetInstance().GetTable<Sound_FiveDragonNewItem>();
		MonoSingleton<GameRes>.GetInstance().LoadTable<Dragon_SymbolNew, Dragon_SymbolNewItem>("DragonNewSymbols", false, false);
		symbolNewItems = MonoSingleton<GameRes>.GetInstance().GetTable<Dragon_SymbolNewItem>();
		MonoSingleton<GameRes>.GetInstance().LoadTable<Dragon_SymbolPoolNew, Dragon_SymbolPoolNewItem>("DragonNewSymbolPool", false, false);
		symbolPoolNewItems = MonoSingleton<GameRes>.GetInstance().GetTable<Dragon_SymbolPoolNewItem>();
		MonoSingleton<GameRes>.GetInstance().LoadTable<Dragon_ReelProbabilityNew, Dragon_ReelProbabilityNewItem>("DragonNewReelProbability", false, false);
		reelProbabilityNewItems = MonoSingleton<GameRes>.GetInstance().GetTable<Dragon_ReelProbabilityNewItem>();
	}

	internal override string GetSoundName(int soundId)
	{
		// Only the upper bound is checked: with 10 sound rows, ID 10 or above returns the marker
		// "xx".
		if (soundId >= this.sound_fiveDragonNewItems.Count)
		{
			return "xx";
		}
		return this.sound_fiveDragonNewItems[soundId].mSoundName;
	}

	/// <summary>
	/// Same result as GetSoundName, written with the test reversed.
	/// </summary>
	internal virtual string GetSoundNameAt(int a)
	{
		if (a < this.sound_fiveDragonNewItems.Count)
		{
			return this.sound_fiveDragonNewItems[a].mSoundName;
		}
		return "xx";
	}

	internal override string GetText(int textId, KEY_LANGUAGE language)
	{
		// FindIndex returns the first row whose mID matches, so with duplicate IDs the earlier row
		// wins; -1 means no match and gives an empty string.
		int index = this.language_fivedragonnewItems.FindIndex(item => item.mID == textId);
		if (index == -1)
		{
			return string.Empty;
		}
		Language_FIVEDRAGONNEWItem entry = this.language_fivedragonnewItems[index];
		// KEY_EN, KEY_TH and KEY_IN map to enValue, thValue and inValue; any other language
		// returns an empty string.
		switch (language)
		{
			case KEY_LANGUAGE.KEY_EN:
				return entry.enValue;
			case KEY_LANGUAGE.KEY_TH:
				return entry.thValue;
			case KEY_LANGUAGE.KEY_IN:
				return entry.inValue;
		}
		return string.Empty;
	}

	/// <summary>
	/// Same lookup and language mapping as GetText.
	/// </summary>
	internal virtual string GetTextByType(int type, KEY_LANGUAGE language)
	{
		int i = this.language_fivedragonnewItems.FindIndex(item => item.mID == type);
		if (i != -1)
		{
			switch (language)
			{
				case KEY_LANGUAGE.KEY_EN:
					return this.language_fivedragonnewItems[i].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.language_fivedragonnewItems[i].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.language_fivedragonnewItems[i].inValue;
				default:
					break;
			}
		}
		return string.Empty;
	}

	internal virtual SharedKeys.GameName GetGameType()
	{
		return SharedKeys.GameName.FiveDragonNew;
	}

	/// <summary>
	/// Returns the mShorthand of each symbol row in table order, so array index equals row index;
	/// GetShorthands returns the same.
	/// </summary>
	public string[] GetSymbolShorthands()
	{
		string[] array = new string[this.symbolNewItems.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.symbolNewItems[i].mShorthand;
		}
		return array;
	}

	public string[] GetShorthands()
	{
		int count = this.symbolNewItems.Count;
		string[] shorthands = new string[count];
		for (int index = 0; index < count; index++)
		{
			shorthands[index] = this.symbolNewItems[index].mShorthand;
		}
		return shorthands;
	}

	/// <summary>
	/// Each call builds a new array from the list, so changing the returned array leaves the stored
	/// list as it was; GetSymbolPool is identical.
	/// </summary>
	public Dragon_SymbolPoolNewItem[] GetSymbolPoolItems()
	{
		return this.symbolPoolNewItems.ToArray();
	}

	public Dragon_SymbolPoolNewItem[] GetSymbolPool()
	{
		return this.symbolPoolNewItems.ToArray();
	}

	public int CountSymbols()
	{
		return this.symbolNewItems.Count;
	}

	public int GetSymbolCount()
	{
		return this.symbolNewItems.Count;
	}

	/// <summary>
	/// Returns nine strings for the row at the enum's numeric value. The order is the shorthand,
	/// the icon sprite, the jackpot icon, the five dragon-colour fields, then mSymbols. A value at
	/// or past the row count returns null.
	/// </summary>
	public string[] GetSymbolInfo(DragonSymbol column)
	{
		DragonSymbol t_pColum = column;
		int val = (int)t_pColum;
		if (val >= symbolNewItems.Count)
		{
			return null;
		}

		string[] result = new string[9];
		result[0] = this.symbolNewItems[(int)column].mShorthand;
		result[1] = this.symbolNewItems[(int)column].mIconSprite;
		result[2] = this.symbolNewItems[(int)column].mIconJackpot;
		result[3] = this.symbolNewItems[(int)column].mDragonWhite;
		result[4] = this.symbolNewItems[(int)column].mDragonRed;
		result[5] = this.symbolNewItems[(int)column].mDragonBlack;
		result[6] = this.symbolNewItems[(int)column].mDragonBlue;
		result[7] = this.symbolNewItems[(int)column].mDragonYellow;
		result[8] = this.symbolNewItems[(int)column].mSymbols;
		return result;
	}

	/// <summary>
	/// Same nine strings in the same order as GetSymbolInfo, read once from the row.
	/// </summary>
	public string[] GetSymbolNames(DragonSymbol column)
	{
		int index = (int)column;
		if (index >= this.symbolNewItems.Count)
		{
			return null;
		}
		Dragon_SymbolNewItem item = this.symbolNewItems[index];
		return new string[]
		{
			item.mShorthand,
			item.mIconSprite,
			item.mIconJackpot,
			item.mDragonWhite,
			item.mDragonRed,
			item.mDragonBlack,
			item.mDragonBlue,
			item.mDragonYellow,
			item.mSymbols
		};
	}

	/// <summary>
	/// The reel enum value is the row index: with 5 rows, reel value 5 or higher returns null;
	/// GetReelProbability behaves the same.
	/// </summary>
	public Dragon_ReelProbabilityNewItem FindReelProbability(DragonReel reel)
	{
		if ((int)reel < this.reelProbabilityNewItems.Count)
		{
			return this.reelProbabilityNewItems[(int)reel];
		}
		return null;
	}

	public Dragon_ReelProbabilityNewItem GetReelProbability(DragonReel reel)
	{
		int index = (int)reel;
		return index < this.reelProbabilityNewItems.Count ? this.reelProbabilityNewItems[index] : null;
	}
}
