/*
 * Loads a set of data tables through GameRes into per-game lists, then answers lookups on them:
 * localized strings, sound names, slot symbol data and reel probabilities. Lookups only find data
 * after Init or LoadTables has run. Before that, each list is the empty list from its field
 * initializer, so text lookups give null, sound lookups give "xx" for non-negative ids, and counts
 * give 0. Text lookups match a row's mID against the requested id and pick enValue, thValue or
 * inValue by GetLanguageKey, while sound, symbol and probability lookups use the enum value as a
 * row position. A second store, managers, holds LocManagerBase instances that are created on
 * demand by type name and asked for game text and sound names.
 */
using System;
using System.Collections.Generic;
using FenbeNex;
using Games;
using UnityEngine;

public partial class LocManager : MonoSingleton<LocManager>
{
	/// <summary>
	/// Keyed by each Localization row's mID cast to KEY_LANGUAGE, so row ids are treated as
	/// language keys. It is filled only at the very end of Init.
	/// </summary>
	private Dictionary<KEY_LANGUAGE, LocalizationItem> localizations = new Dictionary<KEY_LANGUAGE, LocalizationItem>();

	/// <summary>
	/// Rows of the general "language" table. GetText(LanguageId) and FindText(LanguageId) scan it
	/// for the first row whose mID equals the requested id.
	/// </summary>
	private List<LanguageItem> languageItems = new List<LanguageItem>();

	/// <summary>
	/// Per-game text lists like this one are searched by mID, so row order does not matter for
	/// them. Each row supplies enValue, thValue and inValue.
	/// </summary>
	private List<Language_DominoItem> dominoTexts = new List<Language_DominoItem>();

	/// <summary>
	/// Per-game sound lists like this one are indexed by position: sound id value n reads row n, so
	/// the table's row order must line up with its sound enum.
	/// </summary>
	private List<DominoSoundItem> dominoSounds = new List<DominoSoundItem>();

	private List<Language_7PokerItem> sevenPokerTexts = new List<Language_7PokerItem>();

	private List<Sound_SevenPokerItem> sevenPokerSounds = new List<Sound_SevenPokerItem>();

	private List<Language_CasinoRouletteItem> rouletteTexts = new List<Language_CasinoRouletteItem>();

	private List<Sound_RouletteItem> rouletteSounds = new List<Sound_RouletteItem>();

	private List<Language_OGLOKItem> oglokTexts = new List<Language_OGLOKItem>();

	private List<Sound_OGLOKItem> oglokSounds = new List<Sound_OGLOKItem>();

	private List<Language_SICBOItem> sicboTexts = new List<Language_SICBOItem>();

	private List<Sound_SICBOItem> sicboSounds = new List<Sound_SICBOItem>();

	private List<Language_BanderDaDuItem> banderDaDuTexts = new List<Language_BanderDaDuItem>();

	private List<Sound_BanderDaDuItem> banderDaDuSounds = new List<Sound_BanderDaDuItem>();

	private List<Language_BanderQItem> banderQTexts = new List<Language_BanderQItem>();

	private List<Sound_BanderQItem> banderQSounds = new List<Sound_BanderQItem>();

	private List<Language_BanderADuQItem> banderADuQTexts = new List<Language_BanderADuQItem>();

	private List<Sound_BanderADuQItem> banderADuQSounds = new List<Sound_BanderADuQItem>();

	private List<Language_BanderSKItem> banderSKTexts = new List<Language_BanderSKItem>();

	private List<Sound_BanderSKItem> banderSKSounds = new List<Sound_BanderSKItem>();

	private List<Language_Big2Item> bigTwoTexts = new List<Language_Big2Item>();

	private List<Sound_BigTwoItem> bigTwoSounds = new List<Sound_BigTwoItem>();

	private List<Language_5PokerItem> fivePokerTexts = new List<Language_5PokerItem>();

	private List<Sound_FivePokerItem> fivePokerSounds = new List<Sound_FivePokerItem>();

	private List<Language_LotteryItem> lotteryTexts = new List<Language_LotteryItem>();

	private List<Sound_LotteryItem> lotterySounds = new List<Sound_LotteryItem>();

	/// <summary>
	/// Symbol rows read by position, where DragonSymbol value n is row n, by GetDragonSymbolInfo
	/// and GetDragonShorthands.
	/// </summary>
	private List<Dragon_SymbolItem> dragonSymbols = new List<Dragon_SymbolItem>();

	/// <summary>
	/// One row per reel, indexed by the DragonReel value rather than by any id column.
	/// </summary>
	private List<Dragon_ReelProbabilityItem> dragonReelProbabilities = new List<Dragon_ReelProbabilityItem>();

	/// <summary>
	/// Handed out whole, as a fresh array, by GetDragonSymbolPool and FindDragonSymbolPool.
	/// </summary>
	private List<Dragon_SymbolPoolItem> dragonSymbolPool = new List<Dragon_SymbolPoolItem>();

	private List<Sound_FiveDragonItem> fiveDragonSounds = new List<Sound_FiveDragonItem>();

	private List<Language_FIVEDRAGONItem> fiveDragonTexts = new List<Language_FIVEDRAGONItem>();

	/// <summary>
	/// Symbol rows indexed by TelriVexSymbol value, in the same positional way as dragonSymbols.
	/// </summary>
	private List<Telrivex_SymbolItem> telriVexSymbols = new List<Telrivex_SymbolItem>();

	private List<TelriVex_ReelProbabilityItem> telriVexReelProbabilities = new List<TelriVex_ReelProbabilityItem>();

	private List<TelriVex_SymbolPoolItem> telriVexSymbolPool = new List<TelriVex_SymbolPoolItem>();

	private List<Sound_TelriVexItem> telriVexSounds = new List<Sound_TelriVexItem>();

	private List<Language_TELRIVEXItem> telriVexTexts = new List<Language_TELRIVEXItem>();

	private List<Sound_SuperDragonItem> superDragonSounds = new List<Sound_SuperDragonItem>();

	private List<Language_SUPERDRAGONItem> superDragonTexts = new List<Language_SUPERDRAGONItem>();

	private List<Sound_SDDeluxeItem> sdDeluxeSounds = new List<Sound_SDDeluxeItem>();

	private List<Language_SDDELUXEItem> sdDeluxeTexts = new List<Language_SDDELUXEItem>();

	private List<Sound_BirdsPartyItem> birdsPartySounds = new List<Sound_BirdsPartyItem>();

	private List<Language_BirdsPartyItem> birdsPartyTexts = new List<Language_BirdsPartyItem>();

	private List<Sound_NostrumGemsItem> nostrumGemsSounds = new List<Sound_NostrumGemsItem>();

	/// <summary>
	/// Indexed by a plain int rather than an enum, through GetNostrumGemsReelProbability.
	/// </summary>
	private List<NostrumGems_ReelProbabilityItem> nostrumGemsReelProbabilities = new List<NostrumGems_ReelProbabilityItem>();

	/// <summary>
	/// Sub-managers keyed by the simple name of their class (typeof(T).Name, with no namespace), so
	/// two LocManagerBase subclasses with the same name in different namespaces would share one
	/// slot.
	/// </summary>
	private Dictionary<string, LocManagerBase> managers = new Dictionary<string, LocManagerBase>();

	/// <summary>
	/// Loads each table and then fetches it with GetTable, so each field holds whatever GetTable
	/// returns for that row type after its load. Calling Init again reassigns every list and
	/// overwrites dictionary entries with matching keys. Entries whose key no longer appears stay
	/// in localizations, because the dictionary is never cleared.
	/// </summary>
	public void Init()
	{
		// One GameRes instance serves every load below, and each table is read from it right after
		// its own load call.
		GameRes gameRes = MonoSingleton<GameRes>.GetInstance();
		// Localization is loaded first but read only at the end, after all the other tables are in
		// place; no field holds it until then.
		gameRes.LoadTable<Localization, LocalizationItem>("Localization", false, false);
		gameRes.LoadTable<Language, LanguageItem>("language", false, false);
		this.languageItems = gameRes.GetTable<LanguageItem>();
		gameRes.LoadTable<Language_Domino, Language_DominoItem>("language_domino", false, false);
		this.dominoTexts = gameRes.GetTable<Language_DominoItem>();
		gameRes.LoadTable<DominoSound, DominoSoundItem>("Domino99Sound", false, false);
		this.dominoSounds = gameRes.GetTable<DominoSoundItem>();
		gameRes.LoadTable<Language_7Poker, Language_7PokerItem>("language_7poker", false, false);
		this.sevenPokerTexts = gameRes.GetTable<Language_7PokerItem>();
		gameRes.LoadTable<Sound_SevenPoker, Sound_SevenPokerItem>("7pokerSound", false, false);
		this.sevenPokerSounds = gameRes.GetTable<Sound_SevenPokerItem>();
		gameRes.LoadTable<Language_CasinoRoulette, Language_CasinoRouletteItem>("Language_casinoroulette", false, false);
		this.rouletteTexts = gameRes.GetTable<Language_CasinoRouletteItem>();
		gameRes.LoadTable<Sound_Roulette, Sound_RouletteItem>("RouletteSound", false, false);
		this.rouletteSounds = gameRes.GetTable<Sound_RouletteItem>();
		gameRes.LoadTable<Language_OGLOK, Language_OGLOKItem>("Language_oglok", false, false);
		this.oglokTexts = gameRes.GetTable<Language_OGLOKItem>();
		gameRes.LoadTable<Sound_OGLOK, Sound_OGLOKItem>("OGLOKSound", false, false);
		this.oglokSounds = gameRes.GetTable<Sound_OGLOKItem>();
		gameRes.LoadTable<Language_SICBO, Language_SICBOItem>("Language_sicbo", false, false);
		this.sicboTexts = gameRes.GetTable<Language_SICBOItem>();
		gameRes.LoadTable<Sound_SICBO, Sound_SICBOItem>("SICBOSound", false, false);
		this.sicboSounds = gameRes.GetTable<Sound_SICBOItem>();
		gameRes.LoadTable<Language_BanderDaDu, Language_BanderDaDuItem>("Language_BanderDaDu", false, false);
		this.banderDaDuTexts = gameRes.GetTable<Language_BanderDaDuItem>();
		gameRes.LoadTable<Sound_BanderDaDu, Sound_BanderDaDuItem>("BanderDaDuSound", false, false);
		this.banderDaDuSounds = gameRes.GetTable<Sound_BanderDaDuItem>();
		gameRes.LoadTable<Language_BanderQ, Language_BanderQItem>("Language_BanderQ", false, false);
		this.banderQTexts = gameRes.GetTable<Language_BanderQItem>();
		gameRes.LoadTable<Sound_BanderQ, Sound_BanderQItem>("BanderQSound", false, false);
		this.banderQSounds = gameRes.GetTable<Sound_BanderQItem>();
		gameRes.LoadTable<Language_BanderADuQ, Language_BanderADuQItem>("Language_BanderADuQ", false, false);
		this.banderADuQTexts = gameRes.GetTable<Language_BanderADuQItem>();
		gameRes.LoadTable<Sound_BanderADuQ, Sound_BanderADuQItem>("BanderADuQSound", false, false);
		this.banderADuQSounds = gameRes.GetTable<Sound_BanderADuQItem>();
		gameRes.LoadTable<Language_BanderSK, Language_BanderSKItem>("Language_BanderSK", false, false);
		this.banderSKTexts = gameRes.GetTable<Language_BanderSKItem>();
		gameRes.LoadTable<Sound_BanderSK, Sound_BanderSKItem>("BanderSKSound", false, false);
		this.banderSKSounds = gameRes.GetTable<Sound_BanderSKItem>();
		gameRes.LoadTable<Language_Big2, Language_Big2Item>("Language_Big2", false, false);
		this.bigTwoTexts = gameRes.GetTable<Language_Big2Item>();
		gameRes.LoadTable<Sound_BigTwo, Sound_BigTwoItem>("BigTwoSound", false, false);
		this.bigTwoSounds = gameRes.GetTable<Sound_BigTwoItem>();
		gameRes.LoadTable<Dragon_Symbol, Dragon_SymbolItem>("DragonSymbols", false, false);
		this.dragonSymbols = gameRes.GetTable<Dragon_SymbolItem>();
		gameRes.LoadTable<Dragon_ReelProbability, Dragon_ReelProbabilityItem>("DragonReelProbability", false, false);
		this.dragonReelProbabilities = gameRes.GetTable<Dragon_ReelProbabilityItem>();
		gameRes.LoadTable<Dragon_SymbolPool, Dragon_SymbolPoolItem>("DragonSymbolPool", false, false);
		this.dragonSymbolPool = gameRes.GetTable<Dragon_SymbolPoolItem>();
		gameRes.LoadTable<Sound_FiveDragon, Sound_FiveDragonItem>("5DragonSound", false, false);
		this.fiveDragonSounds = gameRes.GetTable<Sound_FiveDragonItem>();
		gameRes.LoadTable<Language_FIVEDRAGON, Language_FIVEDRAGONItem>("Language_fivedragon", false, false);
		this.fiveDragonTexts = gameRes.GetTable<Language_FIVEDRAGONItem>();
		gameRes.LoadTable<Telrivex_Symbol, Telrivex_SymbolItem>("TelriVexSymbols", false, false);
		this.telriVexSymbols = gameRes.GetTable<Telrivex_SymbolItem>();
		gameRes.LoadTable<TelriVex_ReelProbability, TelriVex_ReelProbabilityItem>("TelriVexReelProbability", false, false);
		this.telriVexReelProbabilities = gameRes.GetTable<TelriVex_ReelProbabilityItem>();
		gameRes.LoadTable<TelriVex_SymbolPool, TelriVex_SymbolPoolItem>("TelriVexSymbolPool", false, false);
		this.telriVexSymbolPool = gameRes.GetTable<TelriVex_SymbolPoolItem>();
		gameRes.LoadTable<Language_TELRIVEX, Language_TELRIVEXItem>("Language_telrivex", false, false);
		this.telriVexTexts = gameRes.GetTable<Language_TELRIVEXItem>();
		gameRes.LoadTable<Sound_TelriVex, Sound_TelriVexItem>("TelriVexSound", false, false);
		this.telriVexSounds = gameRes.GetTable<Sound_TelriVexItem>();
		gameRes.LoadTable<Language_SDDELUXE, Language_SDDELUXEItem>("Language_sddeluxe", false, false);
		this.sdDeluxeTexts = gameRes.GetTable<Language_SDDELUXEItem>();
		gameRes.LoadTable<Sound_SDDeluxe, Sound_SDDeluxeItem>("SDDeluxeSound", false, false);
		this.sdDeluxeSounds = gameRes.GetTable<Sound_SDDeluxeItem>();
		gameRes.LoadTable<Language_SUPERDRAGON, Language_SUPERDRAGONItem>("Language_superdragon", false, false);
		this.superDragonTexts = gameRes.GetTable<Language_SUPERDRAGONItem>();
		gameRes.LoadTable<Sound_SuperDragon, Sound_SuperDragonItem>("SuperDragonSound", false, false);
		this.superDragonSounds = gameRes.GetTable<Sound_SuperDragonItem>();
		gameRes.LoadTable<Sound_BirdsParty, Sound_BirdsPartyItem>("BirdsPartySound", false, false);
		this.birdsPartySounds = gameRes.GetTable<Sound_BirdsPartyItem>();
		gameRes.LoadTable<Language_BirdsParty, Language_BirdsPartyItem>("Language_birdsparty", false, false);
		this.birdsPartyTexts = gameRes.GetTable<Language_BirdsPartyItem>();
		gameRes.LoadTable<Sound_FivePoker, Sound_FivePokerItem>("5pokerSound", false, false);
		this.fivePokerSounds = gameRes.GetTable<Sound_FivePokerItem>();
		gameRes.LoadTable<Language_5Poker, Language_5PokerItem>("Language_5Poker", false, false);
		this.fivePokerTexts = gameRes.GetTable<Language_5PokerItem>();
		gameRes.LoadTable<Language_Lottery, Language_LotteryItem>("Language_Lottery", false, false);
		this.lotteryTexts = gameRes.GetTable<Language_LotteryItem>();
		gameRes.LoadTable<Sound_Lottery, Sound_LotteryItem>("LotterySound", false, false);
		this.lotterySounds = gameRes.GetTable<Sound_LotteryItem>();
		gameRes.LoadTable<NostrumGems_ReelProbability, NostrumGems_ReelProbabilityItem>("NostrumGemsProbability", false, false);
		this.nostrumGemsReelProbabilities = gameRes.GetTable<NostrumGems_ReelProbabilityItem>();
		gameRes.LoadTable<Sound_NostrumGems, Sound_NostrumGemsItem>("NostrumGemsSound", false, false);
		this.nostrumGemsSounds = gameRes.GetTable<Sound_NostrumGemsItem>();
		// Fetched last so that localizations is rebuilt from the loaded Localization rows.
		List<LocalizationItem> items = gameRes.GetTable<LocalizationItem>();
		// A null result leaves localizations as it was, so a failed fetch keeps any entries from
		// an earlier Init.
		if (items != null)
		{
			for (int i = 0; i < items.Count; i++)
			{
				// Uses indexer assignment rather than Add, so a duplicate mID replaces the earlier
				// row instead of throwing. For example, rows with mID 1, 2, 1 leave two entries,
				// and the entry for 1 is the third row.
				this.localizations[(KEY_LANGUAGE)items[i].mID] = items[i];
			}
		}
	}

	/// <summary>
	/// Same effect as Init; it adds nothing of its own.
	/// </summary>
	public void LoadTables()
	{
		this.Init();
	}

	/// <summary>
	/// Scans languageItems in order and returns the column for the current language from the first
	/// row whose mID equals the enum value. It returns null when the list is null or empty or no
	/// row matches. GetLanguageKey yields only KEY_EN, KEY_TH or KEY_IN, so a match always selects
	/// one of the three columns.
	/// </summary>
	public string GetText(LanguageId type)
	{
		string result = null;
		// The language is read once per call, before the scan, so a change in the system language
		// takes effect on the next lookup without reloading any table.
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.languageItems != null)
		{
			for (int i = 0; i < this.languageItems.Count; i++)
			{
				if (this.languageItems[i].mID == (int)type)
				{
					if (key_LANGUAGE == KEY_LANGUAGE.KEY_EN)
					{
						result = this.languageItems[i].enValue;
					}
					else if (key_LANGUAGE == KEY_LANGUAGE.KEY_TH)
					{
						result = this.languageItems[i].thValue;
					}
					else if (key_LANGUAGE == KEY_LANGUAGE.KEY_IN)
					{
						result = this.languageItems[i].inValue;
					}
					// Stops at the first match, so with duplicate ids the earliest row in the
					// table wins.
					break;
				}
			}
		}
		// Null here means either no matching row or a null value in the chosen column; callers
		// cannot tell these apart.
		return result;
	}

	/// <summary>
	/// Finds the first row whose mID equals the enum value using List.FindIndex, then returns the
	/// column for the current language. Example: FivePokerTextId value 5 with a "TH" system
	/// language returns thValue of the first row whose mID is 5. A null or empty table, or an id
	/// with no row, gives null.
	/// </summary>
	public string GetText(FivePokerTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		// The Count check is only a shortcut, since FindIndex on an empty list would also give -1.
		if (this.fivePokerTexts != null && this.fivePokerTexts.Count != 0)
		{
			// The lambda captures type and matches on mID rather than position, so rows may appear
			// in any order.
			int num = this.fivePokerTexts.FindIndex((Language_5PokerItem a) => a.mID == (int)type);
			if (num != -1)
			{
				// There is no default case; any other key falls through to the final return null.
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.fivePokerTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.fivePokerTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.fivePokerTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup and language choice as the FivePokerTextId overload, over sevenPokerTexts.
	/// </summary>
	public string GetText(SevenPokerTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.sevenPokerTexts != null && this.sevenPokerTexts.Count != 0)
		{
			int num = this.sevenPokerTexts.FindIndex((Language_7PokerItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.sevenPokerTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.sevenPokerTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.sevenPokerTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over banderADuQTexts, returning null for a missing id.
	/// </summary>
	public string GetText(BanderADuQTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.banderADuQTexts != null && this.banderADuQTexts.Count != 0)
		{
			int num = this.banderADuQTexts.FindIndex((Language_BanderADuQItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.banderADuQTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.banderADuQTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.banderADuQTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over banderDaDuTexts.
	/// </summary>
	public string GetText(BanderDaDuTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.banderDaDuTexts != null && this.banderDaDuTexts.Count != 0)
		{
			int num = this.banderDaDuTexts.FindIndex((Language_BanderDaDuItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.banderDaDuTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.banderDaDuTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.banderDaDuTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over banderQTexts.
	/// </summary>
	public string GetText(BanderQTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.banderQTexts != null && this.banderQTexts.Count != 0)
		{
			int num = this.banderQTexts.FindIndex((Language_BanderQItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.banderQTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.banderQTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.banderQTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over banderSKTexts.
	/// </summary>
	public string GetText(BanderSKTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.banderSKTexts != null && this.banderSKTexts.Count != 0)
		{
			int num = this.banderSKTexts.FindIndex((Language_BanderSKItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.banderSKTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.banderSKTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.banderSKTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over bigTwoTexts.
	/// </summary>
	public string GetText(BigTwoTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.bigTwoTexts != null && this.bigTwoTexts.Count != 0)
		{
			int num = this.bigTwoTexts.FindIndex((Language_Big2Item a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.bigTwoTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.bigTwoTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.bigTwoTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over birdsPartyTexts.
	/// </summary>
	public string GetText(BirdsPartyTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.birdsPartyTexts != null && this.birdsPartyTexts.Count != 0)
		{
			int num = this.birdsPartyTexts.FindIndex((Language_BirdsPartyItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.birdsPartyTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.birdsPartyTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.birdsPartyTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over telriVexTexts.
	/// </summary>
	public string GetText(TelriVexTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.telriVexTexts != null && this.telriVexTexts.Count != 0)
		{
			int num = this.telriVexTexts.FindIndex((Language_TELRIVEXItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.telriVexTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.telriVexTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.telriVexTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over rouletteTexts.
	/// </summary>
	public string GetText(RouletteTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.rouletteTexts != null && this.rouletteTexts.Count != 0)
		{
			int num = this.rouletteTexts.FindIndex((Language_CasinoRouletteItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.rouletteTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.rouletteTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.rouletteTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over dominoTexts.
	/// </summary>
	public string GetText(DominoTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.dominoTexts != null && this.dominoTexts.Count != 0)
		{
			int num = this.dominoTexts.FindIndex((Language_DominoItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.dominoTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.dominoTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.dominoTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over fiveDragonTexts.
	/// </summary>
	public string GetText(FiveDragonTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.fiveDragonTexts != null && this.fiveDragonTexts.Count != 0)
		{
			int num = this.fiveDragonTexts.FindIndex((Language_FIVEDRAGONItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.fiveDragonTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.fiveDragonTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.fiveDragonTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over lotteryTexts.
	/// </summary>
	public string GetText(LotteryTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.lotteryTexts != null && this.lotteryTexts.Count != 0)
		{
			int num = this.lotteryTexts.FindIndex((Language_LotteryItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.lotteryTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.lotteryTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.lotteryTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over oglokTexts.
	/// </summary>
	public string GetText(OglokTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.oglokTexts != null && this.oglokTexts.Count != 0)
		{
			int num = this.oglokTexts.FindIndex((Language_OGLOKItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.oglokTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.oglokTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.oglokTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over sdDeluxeTexts.
	/// </summary>
	public string GetText(SDDeluxeTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.sdDeluxeTexts != null && this.sdDeluxeTexts.Count != 0)
		{
			int num = this.sdDeluxeTexts.FindIndex((Language_SDDELUXEItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.sdDeluxeTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.sdDeluxeTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.sdDeluxeTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over sicboTexts.
	/// </summary>
	public string GetText(SicboTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.sicboTexts != null && this.sicboTexts.Count != 0)
		{
			int num = this.sicboTexts.FindIndex((Language_SICBOItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.sicboTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.sicboTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.sicboTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same mID lookup over superDragonTexts.
	/// </summary>
	public string GetText(SuperDragonTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.superDragonTexts != null && this.superDragonTexts.Count != 0)
		{
			int num = this.superDragonTexts.FindIndex((Language_SUPERDRAGONItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.superDragonTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.superDragonTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.superDragonTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Builds a new list from the dictionary's values on each call, so the caller may change it
	/// without touching localizations. Its order follows Dictionary enumeration, which is not
	/// guaranteed to match table order. The list is empty until Init has run.
	/// </summary>
	public List<LocalizationItem> GetLocalizationItems()
	{
		List<LocalizationItem> list = new List<LocalizationItem>(this.localizations.Values);
		return list;
	}

	/// <summary>
	/// Identical body to GetLocalizationItems, and it also returns a fresh copy.
	/// </summary>
	public List<LocalizationItem> FindLocalizationItems()
	{
		List<LocalizationItem> list = new List<LocalizationItem>(this.localizations.Values);
		return list;
	}

	/// <summary>
	/// The count is 0 until Init has loaded TelriVexSymbols, because the field starts as an empty
	/// list. If GetTable ever returned null, this would throw.
	/// </summary>
	public int GetTelriVexSymbolCount()
	{
		return this.telriVexSymbols.Count;
	}

	/// <summary>
	/// Identical body to GetTelriVexSymbolCount.
	/// </summary>
	public int FindTelriVexSymbolCount()
	{
		return this.telriVexSymbols.Count;
	}

	/// <summary>
	/// Row count of dragonSymbols, which is 0 before Init. DragonSymbol values must be below this
	/// count for GetDragonSymbolInfo to return data.
	/// </summary>
	public int GetDragonSymbolCount()
	{
		return this.dragonSymbols.Count;
	}

	/// <summary>
	/// Identical body to GetDragonSymbolCount.
	/// </summary>
	public int FindDragonSymbolCount()
	{
		return this.dragonSymbols.Count;
	}

	/// <summary>
	/// Uses the DragonReel value as the row index. A value at or above Count gives null; for
	/// example, value 5 with five rows (indices 0 to 4) returns null. A negative value passes the
	/// check, and the List indexer then throws ArgumentOutOfRangeException.
	/// </summary>
	public Dragon_ReelProbabilityItem GetDragonReelProbability(DragonReel type)
	{
		if ((int)type < this.dragonReelProbabilities.Count)
		{
			return this.dragonReelProbabilities[(int)type];
		}
		return null;
	}

	/// <summary>
	/// Identical body to GetDragonReelProbability.
	/// </summary>
	public Dragon_ReelProbabilityItem FindDragonReelProbability(DragonReel type)
	{
		if ((int)type < this.dragonReelProbabilities.Count)
		{
			return this.dragonReelProbabilities[(int)type];
		}
		return null;
	}

	/// <summary>
	/// Uses the TelriVexReel value as the row index, with the same null result past the end.
	/// </summary>
	public TelriVex_ReelProbabilityItem GetTelriVexReelProbability(TelriVexReel type)
	{
		if ((int)type < this.telriVexReelProbabilities.Count)
		{
			return this.telriVexReelProbabilities[(int)type];
		}
		return null;
	}

	/// <summary>
	/// Identical body to GetTelriVexReelProbability.
	/// </summary>
	public TelriVex_ReelProbabilityItem FindTelriVexReelProbability(TelriVexReel type)
	{
		if ((int)type < this.telriVexReelProbabilities.Count)
		{
			return this.telriVexReelProbabilities[(int)type];
		}
		return null;
	}

	/// <summary>
	/// Same bounds rule with a raw int: index 0 reads the first row, an index of Count or more
	/// gives null, and a negative index throws from the List indexer.
	/// </summary>
	public NostrumGems_ReelProbabilityItem GetNostrumGemsReelProbability(int index)
	{
		if (index < this.nostrumGemsReelProbabilities.Count)
		{
			return this.nostrumGemsReelProbabilities[index];
		}
		return null;
	}

	/// <summary>
	/// Identical body to GetNostrumGemsReelProbability.
	/// </summary>
	public NostrumGems_ReelProbabilityItem FindNostrumGemsReelProbability(int index)
	{
		if (index < this.nostrumGemsReelProbabilities.Count)
		{
			return this.nostrumGemsReelProbabilities[index];
		}
		return null;
	}

	/// <summary>
	/// List.ToArray copies the list into a new array on each call, so reordering or replacing slots
	/// in the result leaves dragonSymbolPool unchanged. An empty list gives a zero-length array.
	/// </summary>
	public Dragon_SymbolPoolItem[] GetDragonSymbolPool()
	{
		return this.dragonSymbolPool.ToArray();
	}

	/// <summary>
	/// Identical body to GetDragonSymbolPool.
	/// </summary>
	public Dragon_SymbolPoolItem[] FindDragonSymbolPool()
	{
		return this.dragonSymbolPool.ToArray();
	}

	/// <summary>
	/// Packs one symbol row into a nine-element array with a fixed layout. mShorthand is at 0,
	/// mIconSprite at 1 and mIconJackpot at 2. The five dragon colour fields, mDragonWhite through
	/// mDragonYellow, are at 3 to 7, and mSymbols is at 8. Callers depend on these positions, so
	/// adding or moving a field shifts every later index. It returns null when the DragonSymbol
	/// value is not below dragonSymbols.Count.
	/// </summary>
	public string[] GetDragonSymbolInfo(DragonSymbol type)
	{
		if ((int)type < this.dragonSymbols.Count)
		{
			// All nine reads use the same row index, and nothing between them changes the list, so
			// the array describes a single row.
			return new string[]
			{
				this.dragonSymbols[(int)type].mShorthand,
				this.dragonSymbols[(int)type].mIconSprite,
				this.dragonSymbols[(int)type].mIconJackpot,
				this.dragonSymbols[(int)type].mDragonWhite,
				this.dragonSymbols[(int)type].mDragonRed,
				this.dragonSymbols[(int)type].mDragonBlack,
				this.dragonSymbols[(int)type].mDragonBlue,
				this.dragonSymbols[(int)type].mDragonYellow,
				this.dragonSymbols[(int)type].mSymbols
			};
		}
		return null;
	}

	/// <summary>
	/// Same nine-slot layout and bounds rule as GetDragonSymbolInfo.
	/// </summary>
	public string[] FindDragonSymbolInfo(DragonSymbol type)
	{
		if ((int)type < this.dragonSymbols.Count)
		{
			return new string[]
			{
				this.dragonSymbols[(int)type].mShorthand,
				this.dragonSymbols[(int)type].mIconSprite,
				this.dragonSymbols[(int)type].mIconJackpot,
				this.dragonSymbols[(int)type].mDragonWhite,
				this.dragonSymbols[(int)type].mDragonRed,
				this.dragonSymbols[(int)type].mDragonBlack,
				this.dragonSymbols[(int)type].mDragonBlue,
				this.dragonSymbols[(int)type].mDragonYellow,
				this.dragonSymbols[(int)type].mSymbols
			};
		}
		return null;
	}

	/// <summary>
	/// Builds one entry per row in table order, so entry i is the shorthand for DragonSymbol value
	/// i. An empty table yields a zero-length array rather than null.
	/// </summary>
	public string[] GetDragonShorthands()
	{
		string[] array = new string[this.dragonSymbols.Count];
		// The loop bound is array.Length, which was taken from Count, so the index stays inside
		// the list.
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.dragonSymbols[i].mShorthand;
		}
		return array;
	}

	/// <summary>
	/// Identical body to GetDragonShorthands.
	/// </summary>
	public string[] FindDragonShorthands()
	{
		string[] array = new string[this.dragonSymbols.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.dragonSymbols[i].mShorthand;
		}
		return array;
	}

	/// <summary>
	/// Three-slot form of the symbol info: mShorthand at 0, mIconSprite at 1 and mSymbols at 2. It
	/// returns null when the TelriVexSymbol value is not below the row count.
	/// </summary>
	public string[] GetTelriVexSymbolInfo(TelriVexSymbol type)
	{
		if ((int)type < this.telriVexSymbols.Count)
		{
			return new string[]
			{
				this.telriVexSymbols[(int)type].mShorthand,
				this.telriVexSymbols[(int)type].mIconSprite,
				this.telriVexSymbols[(int)type].mSymbols
			};
		}
		return null;
	}

	/// <summary>
	/// Same three-slot layout and bounds rule as GetTelriVexSymbolInfo.
	/// </summary>
	public string[] FindTelriVexSymbolInfo(TelriVexSymbol type)
	{
		if ((int)type < this.telriVexSymbols.Count)
		{
			return new string[]
			{
				this.telriVexSymbols[(int)type].mShorthand,
				this.telriVexSymbols[(int)type].mIconSprite,
				this.telriVexSymbols[(int)type].mSymbols
			};
		}
		return null;
	}

	/// <summary>
	/// Shorthands in table order, with position i matching TelriVexSymbol value i. An empty table
	/// yields a zero-length array.
	/// </summary>
	public string[] GetTelriVexShorthands()
	{
		string[] array = new string[this.telriVexSymbols.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.telriVexSymbols[i].mShorthand;
		}
		return array;
	}

	/// <summary>
	/// Identical body to GetTelriVexShorthands.
	/// </summary>
	public string[] FindTelriVexShorthands()
	{
		string[] array = new string[this.telriVexSymbols.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.telriVexSymbols[i].mShorthand;
		}
		return array;
	}

	/// <summary>
	/// Same scan as GetText(LanguageId): the first row whose mID matches wins, and the result is
	/// null when there is no match.
	/// </summary>
	public string FindText(LanguageId type)
	{
		string result = null;
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.languageItems != null)
		{
			for (int i = 0; i < this.languageItems.Count; i++)
			{
				if (this.languageItems[i].mID == (int)type)
				{
					if (key_LANGUAGE == KEY_LANGUAGE.KEY_EN)
					{
						result = this.languageItems[i].enValue;
					}
					else if (key_LANGUAGE == KEY_LANGUAGE.KEY_TH)
					{
						result = this.languageItems[i].thValue;
					}
					else if (key_LANGUAGE == KEY_LANGUAGE.KEY_IN)
					{
						result = this.languageItems[i].inValue;
					}
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// This and the FindText overloads below repeat the matching GetText overloads line for line.
	/// They search the same lists by mID and return null on a miss.
	/// </summary>
	public string FindText(FivePokerTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.fivePokerTexts != null && this.fivePokerTexts.Count != 0)
		{
			int num = this.fivePokerTexts.FindIndex((Language_5PokerItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.fivePokerTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.fivePokerTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.fivePokerTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(SevenPokerTextId).
	/// </summary>
	public string FindText(SevenPokerTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.sevenPokerTexts != null && this.sevenPokerTexts.Count != 0)
		{
			int num = this.sevenPokerTexts.FindIndex((Language_7PokerItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.sevenPokerTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.sevenPokerTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.sevenPokerTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(BanderADuQTextId).
	/// </summary>
	public string FindText(BanderADuQTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.banderADuQTexts != null && this.banderADuQTexts.Count != 0)
		{
			int num = this.banderADuQTexts.FindIndex((Language_BanderADuQItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.banderADuQTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.banderADuQTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.banderADuQTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(BanderDaDuTextId).
	/// </summary>
	public string FindText(BanderDaDuTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.banderDaDuTexts != null && this.banderDaDuTexts.Count != 0)
		{
			int num = this.banderDaDuTexts.FindIndex((Language_BanderDaDuItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.banderDaDuTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.banderDaDuTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.banderDaDuTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(BanderQTextId).
	/// </summary>
	public string FindText(BanderQTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.banderQTexts != null && this.banderQTexts.Count != 0)
		{
			int num = this.banderQTexts.FindIndex((Language_BanderQItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.banderQTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.banderQTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.banderQTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(BanderSKTextId).
	/// </summary>
	public string FindText(BanderSKTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.banderSKTexts != null && this.banderSKTexts.Count != 0)
		{
			int num = this.banderSKTexts.FindIndex((Language_BanderSKItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.banderSKTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.banderSKTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.banderSKTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(BigTwoTextId).
	/// </summary>
	public string FindText(BigTwoTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.bigTwoTexts != null && this.bigTwoTexts.Count != 0)
		{
			int num = this.bigTwoTexts.FindIndex((Language_Big2Item a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.bigTwoTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.bigTwoTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.bigTwoTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(BirdsPartyTextId).
	/// </summary>
	public string FindText(BirdsPartyTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.birdsPartyTexts != null && this.birdsPartyTexts.Count != 0)
		{
			int num = this.birdsPartyTexts.FindIndex((Language_BirdsPartyItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.birdsPartyTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.birdsPartyTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.birdsPartyTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(TelriVexTextId).
	/// </summary>
	public string FindText(TelriVexTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.telriVexTexts != null && this.telriVexTexts.Count != 0)
		{
			int num = this.telriVexTexts.FindIndex((Language_TELRIVEXItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.telriVexTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.telriVexTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.telriVexTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(RouletteTextId).
	/// </summary>
	public string FindText(RouletteTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.rouletteTexts != null && this.rouletteTexts.Count != 0)
		{
			int num = this.rouletteTexts.FindIndex((Language_CasinoRouletteItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.rouletteTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.rouletteTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.rouletteTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(DominoTextId).
	/// </summary>
	public string FindText(DominoTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.dominoTexts != null && this.dominoTexts.Count != 0)
		{
			int num = this.dominoTexts.FindIndex((Language_DominoItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.dominoTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.dominoTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.dominoTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(FiveDragonTextId).
	/// </summary>
	public string FindText(FiveDragonTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.fiveDragonTexts != null && this.fiveDragonTexts.Count != 0)
		{
			int num = this.fiveDragonTexts.FindIndex((Language_FIVEDRAGONItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.fiveDragonTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.fiveDragonTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.fiveDragonTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(LotteryTextId).
	/// </summary>
	public string FindText(LotteryTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.lotteryTexts != null && this.lotteryTexts.Count != 0)
		{
			int num = this.lotteryTexts.FindIndex((Language_LotteryItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.lotteryTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.lotteryTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.lotteryTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(OglokTextId).
	/// </summary>
	public string FindText(OglokTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.oglokTexts != null && this.oglokTexts.Count != 0)
		{
			int num = this.oglokTexts.FindIndex((Language_OGLOKItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.oglokTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.oglokTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.oglokTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(SDDeluxeTextId).
	/// </summary>
	public string FindText(SDDeluxeTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.sdDeluxeTexts != null && this.sdDeluxeTexts.Count != 0)
		{
			int num = this.sdDeluxeTexts.FindIndex((Language_SDDELUXEItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.sdDeluxeTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.sdDeluxeTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.sdDeluxeTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(SicboTextId).
	/// </summary>
	public string FindText(SicboTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.sicboTexts != null && this.sicboTexts.Count != 0)
		{
			int num = this.sicboTexts.FindIndex((Language_SICBOItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.sicboTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.sicboTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.sicboTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetText(SuperDragonTextId).
	/// </summary>
	public string FindText(SuperDragonTextId type)
	{
		KEY_LANGUAGE key_LANGUAGE = this.GetLanguageKey();
		if (this.superDragonTexts != null && this.superDragonTexts.Count != 0)
		{
			int num = this.superDragonTexts.FindIndex((Language_SUPERDRAGONItem a) => a.mID == (int)type);
			if (num != -1)
			{
				switch (key_LANGUAGE)
				{
				case KEY_LANGUAGE.KEY_EN:
					return this.superDragonTexts[num].enValue;
				case KEY_LANGUAGE.KEY_TH:
					return this.superDragonTexts[num].thValue;
				case KEY_LANGUAGE.KEY_IN:
					return this.superDragonTexts[num].inValue;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Maps the string from UIDropDown.GetSytemLanguage to a language key. String.Equals here is
	/// ordinal and case-sensitive, so only exactly "TH" and "IN" select KEY_TH and KEY_IN. Any
	/// other value, such as "th" or "EN", gives KEY_EN. Every GetText and FindText overload and
	/// GetGameText call this method, so it alone decides which column a text lookup reads.
	/// </summary>
	public KEY_LANGUAGE GetLanguageKey()
	{
		// Each branch below overwrites this initial value, so the default comes from the final
		// else.
		KEY_LANGUAGE result = KEY_LANGUAGE.KEY_EN;
		string text = UIDropDown.GetSytemLanguage();
		// Equals is called on the returned string instance, so a null return would throw
		// NullReferenceException here.
		if (text.Equals("TH"))
		{
			result = KEY_LANGUAGE.KEY_TH;
		}
		else if (text.Equals("IN"))
		{
			result = KEY_LANGUAGE.KEY_IN;
		}
		else
		{
			result = KEY_LANGUAGE.KEY_EN;
		}
		return result;
	}

	/// <summary>
	/// Same body as GetLanguageKey. Both read the system language afresh on each call instead of
	/// caching it.
	/// </summary>
	public KEY_LANGUAGE GetCurrentLanguageKey()
	{
		KEY_LANGUAGE result = KEY_LANGUAGE.KEY_EN;
		string text = UIDropDown.GetSytemLanguage();
		if (text.Equals("TH"))
		{
			result = KEY_LANGUAGE.KEY_TH;
		}
		else if (text.Equals("IN"))
		{
			result = KEY_LANGUAGE.KEY_IN;
		}
		else
		{
			result = KEY_LANGUAGE.KEY_EN;
		}
		return result;
	}

	/// <summary>
	/// Uses FiveDragonSoundId value n to read mSoundName of row n. A value not below the row count
	/// returns the string "xx" instead of null, so callers always receive a non-null name. Example:
	/// with 10 rows, value 9 reads the last row and value 10 returns "xx".
	/// </summary>
	internal string GetSoundName(FiveDragonSoundId type)
	{
		if ((int)type < this.fiveDragonSounds.Count)
		{
			return this.fiveDragonSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Identical body to GetSoundName(FiveDragonSoundId).
	/// </summary>
	internal string FindSoundName(FiveDragonSoundId type)
	{
		if ((int)type < this.fiveDragonSounds.Count)
		{
			return this.fiveDragonSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over fivePokerSounds, with "xx" past the end.
	/// </summary>
	public string GetSoundName(FivePokerSoundId type)
	{
		if ((int)type < this.fivePokerSounds.Count)
		{
			return this.fivePokerSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(FivePokerSoundId type)
	{
		if ((int)type < this.fivePokerSounds.Count)
		{
			return this.fivePokerSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over sevenPokerSounds.
	/// </summary>
	public string GetSoundName(SevenPokerSoundId type)
	{
		if ((int)type < this.sevenPokerSounds.Count)
		{
			return this.sevenPokerSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(SevenPokerSoundId type)
	{
		if ((int)type < this.sevenPokerSounds.Count)
		{
			return this.sevenPokerSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over banderADuQSounds.
	/// </summary>
	public string GetSoundName(BanderADuQSoundId type)
	{
		if ((int)type < this.banderADuQSounds.Count)
		{
			return this.banderADuQSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(BanderADuQSoundId type)
	{
		if ((int)type < this.banderADuQSounds.Count)
		{
			return this.banderADuQSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over banderDaDuSounds.
	/// </summary>
	public string GetSoundName(BanderDaDuSoundId type)
	{
		if ((int)type < this.banderDaDuSounds.Count)
		{
			return this.banderDaDuSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(BanderDaDuSoundId type)
	{
		if ((int)type < this.banderDaDuSounds.Count)
		{
			return this.banderDaDuSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over banderQSounds.
	/// </summary>
	public string GetSoundName(BanderQSoundId type)
	{
		if ((int)type < this.banderQSounds.Count)
		{
			return this.banderQSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(BanderQSoundId type)
	{
		if ((int)type < this.banderQSounds.Count)
		{
			return this.banderQSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over banderSKSounds.
	/// </summary>
	public string GetSoundName(BanderSKSoundId type)
	{
		if ((int)type < this.banderSKSounds.Count)
		{
			return this.banderSKSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(BanderSKSoundId type)
	{
		if ((int)type < this.banderSKSounds.Count)
		{
			return this.banderSKSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over bigTwoSounds.
	/// </summary>
	public string GetSoundName(BigTwoSoundId type)
	{
		if ((int)type < this.bigTwoSounds.Count)
		{
			return this.bigTwoSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(BigTwoSoundId type)
	{
		if ((int)type < this.bigTwoSounds.Count)
		{
			return this.bigTwoSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Internal rather than public like the poker overloads, but it follows the same positional
	/// rule over birdsPartySounds.
	/// </summary>
	internal string GetSoundName(BirdsPartySoundId type)
	{
		if ((int)type < this.birdsPartySounds.Count)
		{
			return this.birdsPartySounds[(int)type].mSoundName;
		}
		return "xx";
	}

	internal string FindSoundName(BirdsPartySoundId type)
	{
		if ((int)type < this.birdsPartySounds.Count)
		{
			return this.birdsPartySounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over telriVexSounds.
	/// </summary>
	internal string GetSoundName(TelriVexSoundId type)
	{
		if ((int)type < this.telriVexSounds.Count)
		{
			return this.telriVexSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	internal string FindSoundName(TelriVexSoundId type)
	{
		if ((int)type < this.telriVexSounds.Count)
		{
			return this.telriVexSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over dominoSounds.
	/// </summary>
	public string GetSoundName(DominoSoundId type)
	{
		if ((int)type < this.dominoSounds.Count)
		{
			return this.dominoSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(DominoSoundId type)
	{
		if ((int)type < this.dominoSounds.Count)
		{
			return this.dominoSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over lotterySounds.
	/// </summary>
	public string GetSoundName(LotterySoundId type)
	{
		if ((int)type < this.lotterySounds.Count)
		{
			return this.lotterySounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(LotterySoundId type)
	{
		if ((int)type < this.lotterySounds.Count)
		{
			return this.lotterySounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over nostrumGemsSounds.
	/// </summary>
	public string GetSoundName(NostrumGemsSoundId type)
	{
		if ((int)type < this.nostrumGemsSounds.Count)
		{
			return this.nostrumGemsSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(NostrumGemsSoundId type)
	{
		if ((int)type < this.nostrumGemsSounds.Count)
		{
			return this.nostrumGemsSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over oglokSounds, with a Debug.Log on both paths: a hit logs the sound
	/// name and a miss logs the enum's ToString().
	/// </summary>
	public string GetSoundName(OglokSoundId type)
	{
		if ((int)type < this.oglokSounds.Count)
		{
			// The row is read twice, once for the log message and once for the return value.
			Debug.Log("oglo sound name is " + this.oglokSounds[(int)type].mSoundName);
			return this.oglokSounds[(int)type].mSoundName;
		}
		// The miss message names the enum member, which is not a table row, before "xx" is
		// returned.
		Debug.Log("oglo sound name is have no" + type.ToString());
		return "xx";
	}

	/// <summary>
	/// Identical body to GetSoundName(OglokSoundId), logging included.
	/// </summary>
	public string FindSoundName(OglokSoundId type)
	{
		if ((int)type < this.oglokSounds.Count)
		{
			Debug.Log("oglo sound name is " + this.oglokSounds[(int)type].mSoundName);
			return this.oglokSounds[(int)type].mSoundName;
		}
		Debug.Log("oglo sound name is have no" + type.ToString());
		return "xx";
	}

	/// <summary>
	/// Same positional read over rouletteSounds.
	/// </summary>
	public string GetSoundName(RouletteSoundId type)
	{
		if ((int)type < this.rouletteSounds.Count)
		{
			return this.rouletteSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(RouletteSoundId type)
	{
		if ((int)type < this.rouletteSounds.Count)
		{
			return this.rouletteSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over sdDeluxeSounds.
	/// </summary>
	internal string GetSoundName(SDDeluxeSoundId type)
	{
		if ((int)type < this.sdDeluxeSounds.Count)
		{
			return this.sdDeluxeSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	internal string FindSoundName(SDDeluxeSoundId type)
	{
		if ((int)type < this.sdDeluxeSounds.Count)
		{
			return this.sdDeluxeSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Logs only on a hit; unlike the Oglok overload, a miss returns "xx" without logging.
	/// </summary>
	public string GetSoundName(SicboSoundId type)
	{
		if ((int)type < this.sicboSounds.Count)
		{
			Debug.Log("sicbo sound name is " + this.sicboSounds[(int)type].mSoundName);
			return this.sicboSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	public string FindSoundName(SicboSoundId type)
	{
		if ((int)type < this.sicboSounds.Count)
		{
			Debug.Log("sicbo sound name is " + this.sicboSounds[(int)type].mSoundName);
			return this.sicboSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Same positional read over superDragonSounds.
	/// </summary>
	internal string GetSoundName(SuperDragonSoundId type)
	{
		if ((int)type < this.superDragonSounds.Count)
		{
			return this.superDragonSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	internal string FindSoundName(SuperDragonSoundId type)
	{
		if ((int)type < this.superDragonSounds.Count)
		{
			return this.superDragonSounds[(int)type].mSoundName;
		}
		return "xx";
	}

	/// <summary>
	/// Walks managers and asks each one for its game name, then returns GetSoundName(id) from the
	/// first match. Dictionary enumeration order is not guaranteed, so if two registered managers
	/// report the same game, which one answers is not defined. It returns "xx" when no registered
	/// manager matches, like the enum-based overloads.
	/// </summary>
	internal string GetSoundName(SharedKeys.GameName game, int id)
	{
		foreach (KeyValuePair<string, LocManagerBase> keyValuePair in this.managers)
		{
			if (keyValuePair.Value.GetGameName() == game)
			{
				return keyValuePair.Value.GetSoundName(id);
			}
		}
		return "xx";
	}

	/// <summary>
	/// Identical body to GetSoundName(SharedKeys.GameName, int).
	/// </summary>
	internal string FindSoundName(SharedKeys.GameName game, int id)
	{
		foreach (KeyValuePair<string, LocManagerBase> keyValuePair in this.managers)
		{
			if (keyValuePair.Value.GetGameName() == game)
			{
				return keyValuePair.Value.GetSoundName(id);
			}
		}
		return "xx";
	}

	/// <summary>
	/// Registers T lazily: the first call creates and initializes an instance through
	/// Init&lt;T&gt;, and later calls return the stored one. If a different type with the same
	/// simple name registered first, the cast to T throws InvalidCastException.
	/// </summary>
	internal T GetManager<T>() where T : LocManagerBase
	{
		// The simple type name is the key shared by GetManager, GetGameText, GetGameSoundName,
		// RemoveManager and Init<T>.
		string name = typeof(T).Name;
		if (!this.managers.ContainsKey(name))
		{
			this.Init<T>();
		}
		return (T)this.managers[name];
	}

	/// <summary>
	/// Unlike GetManager, this does not create the manager. When T is not registered it returns
	/// string.Empty, which differs from the null of GetText and the "xx" of the sound lookups.
	/// </summary>
	internal string GetGameText<T>(int id) where T : LocManagerBase
	{
		string name = typeof(T).Name;
		if (this.managers.ContainsKey(name))
		{
			// Passes the current language key so the sub-manager chooses the column itself.
			return this.managers[name].GetText(id, this.GetLanguageKey());
		}
		return string.Empty;
	}

	/// <summary>
	/// Also does not register T. It returns string.Empty, not "xx", when T is absent.
	/// </summary>
	internal string GetGameSoundName<T>(int id) where T : LocManagerBase
	{
		string name = typeof(T).Name;
		if (this.managers.ContainsKey(name))
		{
			return this.managers[name].GetSoundName(id);
		}
		return string.Empty;
	}

	/// <summary>
	/// After removal, the next GetManager&lt;T&gt; builds a fresh instance and runs its Init again,
	/// so state held by the old instance is dropped. Removing a type that is not registered does
	/// nothing.
	/// </summary>
	internal void RemoveManager<T>() where T : LocManagerBase
	{
		string name = typeof(T).Name;
		if (this.managers.ContainsKey(name))
		{
			this.managers.Remove(name);
		}
	}

	/// <summary>
	/// Activator.CreateInstance&lt;T&gt; needs a public parameterless constructor. The generic
	/// constraint does not require new(), so a subclass without one fails only at run time. Calling
	/// this for a type that is already registered does nothing.
	/// </summary>
	internal void Init<T>() where T : LocManagerBase
	{
		string name = typeof(T).Name;
		if (!this.managers.ContainsKey(name))
		{
			LocManagerBase locManagerBase = Activator.CreateInstance<T>();
			// Init on the new instance runs before Add, so if it throws, nothing is stored and a
			// later call tries again from scratch.
			locManagerBase.Init();
			this.managers.Add(name, locManagerBase);
		}
	}
}
