// The text and sound tables LocManager.Init loads through GameRes (protobuf-net, data files in
// Resources/Tables). A text row holds one string per language under the tags of the other
// language tables; a sound row holds the clip name.
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	/// <summary>
	/// Tag 1 is the row id, and tags 2 to 6 run cnValue, enValue, viValue, thValue, inValue. Every
	/// other language item class below copies these tags one for one, so their data files share a
	/// single layout.
	/// </summary>
	[ProtoContract(Name = "LanguageItem")]
	public class LanguageItem
	{
		/// <summary>
		/// protobuf-net by default leaves a zero int off the wire, so a row whose id is 0 and a row
		/// with no id both read back as 0.
		/// </summary>
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		/// <summary>
		/// protobuf-net runs the constructor before reading, so this initializer stands whenever
		/// the row lacks the field. A missing translation then reads as an empty string, not null.
		/// </summary>
		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		/// <summary>
		/// Fields are matched by tag number, not by property name. Moving viValue to another tag
		/// would make existing files fill the wrong language, while a rename is harmless.
		/// </summary>
		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		/// <summary>
		/// An added language needs a tag above 6, because reusing 2 to 6 would change the meaning
		/// of strings already stored in the files.
		/// </summary>
		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	/// <summary>
	/// A whole data file deserializes into this wrapper, and its one repeated tag 1 holds every
	/// row.
	/// </summary>
	[ProtoContract(Name = "Language")]
	public class Language
	{
		/// <summary>
		/// With no setter, protobuf-net appends into the list the initializer created, in file
		/// order. Two rows with the same mID both stay, since nothing here keys by id.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<LanguageItem> mSzDataList { get; } = new List<LanguageItem>();
	}

	/// <summary>
	/// Uses the same tags as LanguageItem. The protobuf wire carries no type names, so bytes meant
	/// for one language table read into another type without any error.
	/// </summary>
	[ProtoContract(Name = "Language_DominoItem")]
	public class Language_DominoItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	/// <summary>
	/// An empty file, or one without tag 1, gives an empty list rather than null, because the
	/// initializer builds the list before reading.
	/// </summary>
	[ProtoContract(Name = "Language_Domino")]
	public class Language_Domino
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_DominoItem> mSzDataList { get; } = new List<Language_DominoItem>();
	}

	/// <summary>
	/// Sound rows have just two fields: tag 1 is the id and tag 2 the clip name. Every sound item
	/// class below uses these same tags.
	/// </summary>
	[ProtoContract(Name = "DominoSoundItem")]
	public class DominoSoundItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		/// <summary>
		/// Stays string.Empty when the row has no tag 2, so a lookup finds a blank name instead of
		/// null.
		/// </summary>
		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "DominoSound")]
	public class DominoSound
	{
		/// <summary>
		/// Reading a second stream into the same instance appends its rows after the first ones,
		/// because repeated fields concatenate rather than replace.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<DominoSoundItem> mSzDataList { get; } = new List<DominoSoundItem>();
	}

	/// <summary>
	/// Copies the LanguageItem layout under its own contract name. protobuf-net uses that name only
	/// when it writes a schema, never on the wire.
	/// </summary>
	[ProtoContract(Name = "Language_7PokerItem")]
	public class Language_7PokerItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		/// <summary>
		/// A string field is stored as length-prefixed UTF-8, so text in any script round-trips
		/// unchanged.
		/// </summary>
		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_7Poker")]
	public class Language_7Poker
	{
		/// <summary>
		/// Rows keep their data-file order. A caller that wants lookup by mID has to build its own
		/// index.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_7PokerItem> mSzDataList { get; } = new List<Language_7PokerItem>();
	}

	/// <summary>
	/// Its contract spells SevenPoker while the matching text class spells 7Poker. Names never
	/// reach the wire, so only tags 1 and 2 must agree with the file.
	/// </summary>
	[ProtoContract(Name = "Sound_SevenPokerItem")]
	public class Sound_SevenPokerItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_SevenPoker")]
	public class Sound_SevenPoker
	{
		/// <summary>
		/// Get-only like every wrapper here, so the list is filled but never replaced, and the same
		/// list object lasts as long as the table instance.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_SevenPokerItem> mSzDataList { get; } = new List<Sound_SevenPokerItem>();
	}

	/// <summary>
	/// Uses the shared five-language row layout. mID is the only key, and repeated ids are not
	/// rejected.
	/// </summary>
	[ProtoContract(Name = "Language_CasinoRouletteItem")]
	public class Language_CasinoRouletteItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_CasinoRoulette")]
	public class Language_CasinoRoulette
	{
		/// <summary>
		/// Rows come out exactly as stored; this type does no sorting and no removal of duplicates.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_CasinoRouletteItem> mSzDataList { get; } = new List<Language_CasinoRouletteItem>();
	}

	/// <summary>
	/// Tag 2 is read as a plain string, and nothing here checks that a clip by that name exists.
	/// </summary>
	[ProtoContract(Name = "Sound_RouletteItem")]
	public class Sound_RouletteItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_Roulette")]
	public class Sound_Roulette
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_RouletteItem> mSzDataList { get; } = new List<Sound_RouletteItem>();
	}

	/// <summary>
	/// Each of tags 2 to 6 is optional on the wire, so a row may carry only some languages, and the
	/// rest stay empty strings.
	/// </summary>
	[ProtoContract(Name = "Language_OGLOKItem")]
	public class Language_OGLOKItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_OGLOK")]
	public class Language_OGLOK
	{
		/// <summary>
		/// An empty stream still produces a usable table with zero rows, because the list exists
		/// before any data is read.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_OGLOKItem> mSzDataList { get; } = new List<Language_OGLOKItem>();
	}

	/// <summary>
	/// protobuf-net skips tags it does not know, so a data file whose rows carry extra fields still
	/// loads into this two-field row.
	/// </summary>
	[ProtoContract(Name = "Sound_OGLOKItem")]
	public class Sound_OGLOKItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_OGLOK")]
	public class Sound_OGLOK
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_OGLOKItem> mSzDataList { get; } = new List<Sound_OGLOKItem>();
	}

	/// <summary>
	/// If one field appears twice in a row, the last value read wins, which is the protobuf rule
	/// for non-repeated fields.
	/// </summary>
	[ProtoContract(Name = "Language_SICBOItem")]
	public class Language_SICBOItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_SICBO")]
	public class Language_SICBO
	{
		/// <summary>
		/// Holds the SICBO text rows in file order. An mID that repeats yields two entries, and
		/// which one a lookup finds depends on how the caller searches.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_SICBOItem> mSzDataList { get; } = new List<Language_SICBOItem>();
	}

	/// <summary>
	/// Field order in the stream does not matter: tag 2 may come before tag 1 and the row still
	/// reads the same.
	/// </summary>
	[ProtoContract(Name = "Sound_SICBOItem")]
	public class Sound_SICBOItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_SICBO")]
	public class Sound_SICBO
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_SICBOItem> mSzDataList { get; } = new List<Sound_SICBOItem>();
	}

	/// <summary>
	/// Each table keeps its own rows, so the same mID can appear here and in another language table
	/// with different text.
	/// </summary>
	[ProtoContract(Name = "Language_BanderDaDuItem")]
	public class Language_BanderDaDuItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_BanderDaDu")]
	public class Language_BanderDaDu
	{
		/// <summary>
		/// protobuf-net reads tag 1 as repeated rows of Language_BanderDaDuItem; a different tag at
		/// this level would be skipped and leave the list empty.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_BanderDaDuItem> mSzDataList { get; } = new List<Language_BanderDaDuItem>();
	}

	/// <summary>
	/// Sound rows for this table keep the two-tag layout, so they are byte-compatible with every
	/// other sound item type in this namespace.
	/// </summary>
	[ProtoContract(Name = "Sound_BanderDaDuItem")]
	public class Sound_BanderDaDuItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_BanderDaDu")]
	public class Sound_BanderDaDu
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_BanderDaDuItem> mSzDataList { get; } = new List<Sound_BanderDaDuItem>();
	}

	/// <summary>
	/// Follows the shared text layout. A row written with only enValue reads back with the other
	/// four strings empty.
	/// </summary>
	[ProtoContract(Name = "Language_BanderQItem")]
	public class Language_BanderQItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_BanderQ")]
	public class Language_BanderQ
	{
		/// <summary>
		/// Filled in place during deserialization. Assigning a new list is impossible, so callers
		/// change rows only through this instance.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_BanderQItem> mSzDataList { get; } = new List<Language_BanderQItem>();
	}

	/// <summary>
	/// A zero mID is not written by default, so after a round trip an id of 0 cannot be told apart
	/// from a row that had none.
	/// </summary>
	[ProtoContract(Name = "Sound_BanderQItem")]
	public class Sound_BanderQItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_BanderQ")]
	public class Sound_BanderQ
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_BanderQItem> mSzDataList { get; } = new List<Sound_BanderQItem>();
	}

	/// <summary>
	/// Text rows on the same tags 1 to 6. Changing any tag here would break only this table's
	/// files, since each type is read on its own.
	/// </summary>
	[ProtoContract(Name = "Language_BanderADuQItem")]
	public class Language_BanderADuQItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_BanderADuQ")]
	public class Language_BanderADuQ
	{
		/// <summary>
		/// The repeated rows arrive in one list in stream order, with no limit on their count
		/// beyond what the stream holds.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_BanderADuQItem> mSzDataList { get; } = new List<Language_BanderADuQItem>();
	}

	/// <summary>
	/// Contract and class names match. Only the tag numbers, 1 and 2, tie this class to the stored
	/// bytes.
	/// </summary>
	[ProtoContract(Name = "Sound_BanderADuQItem")]
	public class Sound_BanderADuQItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_BanderADuQ")]
	public class Sound_BanderADuQ
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_BanderADuQItem> mSzDataList { get; } = new List<Sound_BanderADuQItem>();
	}

	/// <summary>
	/// Uses the shared language layout. Strings default to empty, so code reading them needs no
	/// null check for rows that came from a file.
	/// </summary>
	[ProtoContract(Name = "Language_BanderSKItem")]
	public class Language_BanderSKItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_BanderSK")]
	public class Language_BanderSK
	{
		/// <summary>
		/// Appends in file order, and duplicates of an mID are kept side by side.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_BanderSKItem> mSzDataList { get; } = new List<Language_BanderSKItem>();
	}

	/// <summary>
	/// Id and clip name only. The clip name is stored as given, with no path or extension added
	/// here.
	/// </summary>
	[ProtoContract(Name = "Sound_BanderSKItem")]
	public class Sound_BanderSKItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_BanderSK")]
	public class Sound_BanderSK
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_BanderSKItem> mSzDataList { get; } = new List<Sound_BanderSKItem>();
	}

	/// <summary>
	/// Uses the standard five-language row, read with tag 1 as the id.
	/// </summary>
	[ProtoContract(Name = "Language_Big2Item")]
	public class Language_Big2Item
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_Big2")]
	public class Language_Big2
	{
		/// <summary>
		/// Initialized at construction, so the Big2 table is never null even before any data is
		/// read into it.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_Big2Item> mSzDataList { get; } = new List<Language_Big2Item>();
	}

	/// <summary>
	/// Contract name Sound_BigTwoItem differs from the Big2 spelling of the text class. The wire
	/// ignores names, so the files still line up by tags.
	/// </summary>
	[ProtoContract(Name = "Sound_BigTwoItem")]
	public class Sound_BigTwoItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_BigTwo")]
	public class Sound_BigTwo
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_BigTwoItem> mSzDataList { get; } = new List<Sound_BigTwoItem>();
	}

	/// <summary>
	/// Two-field sound row, id and clip name. A missing clip name stays an empty string.
	/// </summary>
	[ProtoContract(Name = "Sound_FiveDragonItem")]
	public class Sound_FiveDragonItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_FiveDragon")]
	public class Sound_FiveDragon
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_FiveDragonItem> mSzDataList { get; } = new List<Sound_FiveDragonItem>();
	}

	/// <summary>
	/// Text rows for this table use the same tags 1 to 6 as LanguageItem, so one reader routine
	/// could in principle handle any of them.
	/// </summary>
	[ProtoContract(Name = "Language_FIVEDRAGONItem")]
	public class Language_FIVEDRAGONItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_FIVEDRAGON")]
	public class Language_FIVEDRAGON
	{
		/// <summary>
		/// The repeated tag 1 collects all rows. An absent tag 1 leaves the list empty rather than
		/// null.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_FIVEDRAGONItem> mSzDataList { get; } = new List<Language_FIVEDRAGONItem>();
	}

	/// <summary>
	/// Uses the standard text layout. Its contract name is all capitals while the sound class is
	/// mixed case, which does not affect reading.
	/// </summary>
	[ProtoContract(Name = "Language_TELRIVEXItem")]
	public class Language_TELRIVEXItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_TELRIVEX")]
	public class Language_TELRIVEX
	{
		/// <summary>
		/// Rows appear in stream order; a repeated mID yields two entries.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_TELRIVEXItem> mSzDataList { get; } = new List<Language_TELRIVEXItem>();
	}

	/// <summary>
	/// Shares the two-tag sound layout. Fields beyond tag 2 in the data are skipped when read.
	/// </summary>
	[ProtoContract(Name = "Sound_TelriVexItem")]
	public class Sound_TelriVexItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_TelriVex")]
	public class Sound_TelriVex
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_TelriVexItem> mSzDataList { get; } = new List<Sound_TelriVexItem>();
	}

	/// <summary>
	/// Text rows on tags 1 to 6. An empty translation in a row is indistinguishable from one that
	/// was never written.
	/// </summary>
	[ProtoContract(Name = "Language_SDDELUXEItem")]
	public class Language_SDDELUXEItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_SDDELUXE")]
	public class Language_SDDELUXE
	{
		/// <summary>
		/// Created by the initializer and filled during deserialization, never swapped for another
		/// list.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_SDDELUXEItem> mSzDataList { get; } = new List<Language_SDDELUXEItem>();
	}

	/// <summary>
	/// Sound row with id and clip name, each on its fixed tag.
	/// </summary>
	[ProtoContract(Name = "Sound_SDDeluxeItem")]
	public class Sound_SDDeluxeItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_SDDeluxe")]
	public class Sound_SDDeluxe
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_SDDeluxeItem> mSzDataList { get; } = new List<Sound_SDDeluxeItem>();
	}

	/// <summary>
	/// Another two-field sound row. Its contract name must not be relied on to select data, since
	/// only the tags reach the bytes.
	/// </summary>
	[ProtoContract(Name = "Sound_SuperDragonItem")]
	public class Sound_SuperDragonItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_SuperDragon")]
	public class Sound_SuperDragon
	{
		/// <summary>
		/// Holds the sound rows in file order, keeping every duplicate id.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_SuperDragonItem> mSzDataList { get; } = new List<Sound_SuperDragonItem>();
	}

	/// <summary>
	/// Sound rows use tags 1 and 2 like the other sound items. A negative mID is still a valid
	/// varint, just a longer one.
	/// </summary>
	[ProtoContract(Name = "Sound_BirdsPartyItem")]
	public class Sound_BirdsPartyItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_BirdsParty")]
	public class Sound_BirdsParty
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_BirdsPartyItem> mSzDataList { get; } = new List<Sound_BirdsPartyItem>();
	}

	/// <summary>
	/// Uses the shared language layout, so a BirdsParty text file has the same bytes per row as any
	/// other language table.
	/// </summary>
	[ProtoContract(Name = "Language_BirdsPartyItem")]
	public class Language_BirdsPartyItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_BirdsParty")]
	public class Language_BirdsParty
	{
		/// <summary>
		/// An empty list after reading means the file held no rows, not that reading failed.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_BirdsPartyItem> mSzDataList { get; } = new List<Language_BirdsPartyItem>();
	}

	/// <summary>
	/// Two-tag sound row: the id, then the clip name, which is empty when absent.
	/// </summary>
	[ProtoContract(Name = "Sound_FivePokerItem")]
	public class Sound_FivePokerItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_FivePoker")]
	public class Sound_FivePoker
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_FivePokerItem> mSzDataList { get; } = new List<Sound_FivePokerItem>();
	}

	/// <summary>
	/// Text rows on tags 1 to 6, with empty strings for any language the row leaves out.
	/// </summary>
	[ProtoContract(Name = "Language_5PokerItem")]
	public class Language_5PokerItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_5Poker")]
	public class Language_5Poker
	{
		/// <summary>
		/// Appends rows in stream order and keeps repeated ids.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_5PokerItem> mSzDataList { get; } = new List<Language_5PokerItem>();
	}

	/// <summary>
	/// Uses the standard five-language row, keyed only by mID with no uniqueness check.
	/// </summary>
	[ProtoContract(Name = "Language_LotteryItem")]
	public class Language_LotteryItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_Lottery")]
	public class Language_Lottery
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_LotteryItem> mSzDataList { get; } = new List<Language_LotteryItem>();
	}

	/// <summary>
	/// Sound row, id on tag 1 and clip name on tag 2.
	/// </summary>
	[ProtoContract(Name = "Sound_LotteryItem")]
	public class Sound_LotteryItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_Lottery")]
	public class Sound_Lottery
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_LotteryItem> mSzDataList { get; } = new List<Sound_LotteryItem>();
	}

	/// <summary>
	/// Wraps rows of NostrumGems_ReelProbabilityItem under tag 1, the same single repeated-field
	/// shape as the text and sound wrappers.
	/// </summary>
	[ProtoContract(Name = "NostrumGems_ReelProbability")]
	public class NostrumGems_ReelProbability
	{
		/// <summary>
		/// Starts empty, and protobuf-net appends each row it reads in stream order.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<NostrumGems_ReelProbabilityItem> mSzDataList { get; } = new List<NostrumGems_ReelProbabilityItem>();
	}

	/// <summary>
	/// Keeps tags 1 and 2 so that existing sound files still load; renumbering either would leave
	/// rows blank.
	/// </summary>
	[ProtoContract(Name = "Sound_NostrumGemsItem")]
	public class Sound_NostrumGemsItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_NostrumGems")]
	public class Sound_NostrumGems
	{
		/// <summary>
		/// Holds the sound rows in file order, and an id may appear more than once.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_NostrumGemsItem> mSzDataList { get; } = new List<Sound_NostrumGemsItem>();
	}

}
