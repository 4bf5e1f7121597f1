/*
 * Defines protobuf-net message types for row-based tables, held in four wrappers:
 * Language_SUPERDRAGON, Localization, TelriVex_ReelProbability and TelriVex_SymbolPool. Each
 * wrapper carries a single repeated field at tag 1, whose elements are the matching Item class. On
 * read, the serializer appends each decoded row to the wrapper's read-only list. On write, it
 * emits every row in list order. Every scalar field is optional, with a declared default equal to
 * its backing field's initializer, so a value equal to the default is left off the wire and still
 * comes back the same. Every class implements IExtensible, so fields with tags it does not declare
 * are kept for the next write.
 */
namespace FenbeNex
{
	using global::System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;

	/// <summary>
	/// One row of the Language_SUPERDRAGON table: an integer key at tag 1 and five string columns
	/// at tags 2 to 6. Tag numbers, not property or contract names, identify fields in the binary
	/// form. Renaming a property leaves existing encoded data readable, but renumbering or reusing
	/// a tag makes old data land in the wrong property or in the extension store.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Language_SUPERDRAGONItem")]
	public class Language_SUPERDRAGONItem : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The serializer calls the parameterless constructor to create each row before filling it,
		/// and field initializers run here. A field absent from the data therefore keeps its
		/// initializer value.
		/// </summary>
		public Language_SUPERDRAGONItem()
		{
		}

		/// <summary>
		/// TwosComplement writes the int as a plain varint: 300 takes 2 bytes, but a negative value
		/// such as -1 takes 10, because it is sign-extended to 64 bits. Switching this to ZigZag
		/// would change the encoding of every stored row.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mID
		{
			get
			{
				return this._mID;
			}
			set
			{
				this._mID = value;
			}
		}

		/// <summary>
		/// Strings use the default length-prefixed UTF-8 encoding. A value equal to the
		/// empty-string DefaultValue is not written, and neither is null, so a null set here reads
		/// back into a fresh instance as string.Empty.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "cnValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string cnValue
		{
			get
			{
				return this._cnValue;
			}
			set
			{
				this._cnValue = value;
			}
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "enValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enValue
		{
			get
			{
				return this._enValue;
			}
			set
			{
				this._enValue = value;
			}
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "viValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string viValue
		{
			get
			{
				return this._viValue;
			}
			set
			{
				this._viValue = value;
			}
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "thValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string thValue
		{
			get
			{
				return this._thValue;
			}
			set
			{
				this._thValue = value;
			}
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "inValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string inValue
		{
			get
			{
				return this._inValue;
			}
			set
			{
				this._inValue = value;
			}
		}

		/// <summary>
		/// Gives the serializer the store for fields this class does not declare. Passing the field
		/// by ref lets the helper create and assign the store on first use when createIfMissing is
		/// true. With false, it returns the current store, which stays null until something creates
		/// it.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		private int _mID;

		/// <summary>
		/// Each string initializer must equal its property's DefaultValue, because omitted fields
		/// are never assigned on read. If this one started as anything other than an empty string,
		/// an empty cnValue would be skipped on write and read back as that initializer instead.
		/// </summary>
		private string _cnValue = string.Empty;

		private string _enValue = string.Empty;

		private string _viValue = string.Empty;

		private string _thValue = string.Empty;

		private string _inValue = string.Empty;

		/// <summary>
		/// Holds unknown-field data between a read and a later write, so tags unknown to this class
		/// survive a round trip through it.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
	}

	/// <summary>
	/// Table root for Language_SUPERDRAGONItem rows. The whole table is one message whose only
	/// declared content is the repeated tag 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Language_SUPERDRAGON")]
	public class Language_SUPERDRAGON : global::ProtoBuf.IExtensible
	{
		public Language_SUPERDRAGON()
		{
		}

		/// <summary>
		/// There is no setter: the serializer fetches this list and adds each decoded row to it.
		/// Reading into an existing instance therefore appends to the rows already there rather
		/// than replacing them. Each row is written as a length-prefixed sub-message under tag 1,
		/// and an empty list writes nothing and reads back empty.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = "mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Language_SUPERDRAGONItem> mSzDataList
		{
			get
			{
				return this._mSzDataList;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		/// <summary>
		/// Because the field is readonly and created with the object, the getter never returns null
		/// and every caller shares this one list. Clearing it or adding to it changes what the next
		/// serialize writes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Language_SUPERDRAGONItem> _mSzDataList = new global::System.Collections.Generic.List<Language_SUPERDRAGONItem>();

		private global::ProtoBuf.IExtension extensionObject;
	}

	/// <summary>
	/// One row of the Localization table: an integer key at tag 1, two strings at tags 2 and 3, and
	/// an integer at tag 4. mCanUse is stored as a full int, so any value round-trips, not just 0
	/// and 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "LocalizationItem")]
	public class LocalizationItem : global::ProtoBuf.IExtensible
	{
		public LocalizationItem()
		{
		}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mID
		{
			get
			{
				return this._mID;
			}
			set
			{
				this._mID = value;
			}
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "mLanguage", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mLanguage
		{
			get
			{
				return this._mLanguage;
			}
			set
			{
				this._mLanguage = value;
			}
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "mLanguageDes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mLanguageDes
		{
			get
			{
				return this._mLanguageDes;
			}
			set
			{
				this._mLanguageDes = value;
			}
		}

		/// <summary>
		/// With a default of 0, a row whose mCanUse is 0 carries no tag 4 bytes at all, and a row
		/// read without tag 4 shows 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "mCanUse", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mCanUse
		{
			get
			{
				return this._mCanUse;
			}
			set
			{
				this._mCanUse = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		private int _mID;

		private string _mLanguage = string.Empty;

		private string _mLanguageDes = string.Empty;

		private int _mCanUse;

		private global::ProtoBuf.IExtension extensionObject;
	}

	/// <summary>
	/// Table root for LocalizationItem rows, built like the other wrappers here: a single repeated
	/// tag 1 and nothing else declared.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Localization")]
	public class Localization : global::ProtoBuf.IExtensible
	{
		public Localization()
		{
		}

		/// <summary>
		/// Nothing here enforces unique mID values: two rows with the same key are both kept, in
		/// the order they appear on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = "mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<LocalizationItem> mSzDataList
		{
			get
			{
				return this._mSzDataList;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		private readonly global::System.Collections.Generic.List<LocalizationItem> _mSzDataList = new global::System.Collections.Generic.List<LocalizationItem>();

		private global::ProtoBuf.IExtension extensionObject;
	}

	/// <summary>
	/// One row keyed by mReelID, holding a string at tag 2, three ints at tags 3 to 5 and six
	/// floats at tags 6 to 11. The numbered groups are separate scalar fields rather than arrays,
	/// so each index has its own tag and its own default.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "TelriVex_ReelProbabilityItem")]
	public class TelriVex_ReelProbabilityItem : global::ProtoBuf.IExtensible
	{
		public TelriVex_ReelProbabilityItem()
		{
		}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "mReelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mReelID
		{
			get
			{
				return this._mReelID;
			}
			set
			{
				this._mReelID = value;
			}
		}

		/// <summary>
		/// The order of attributes on a property has no effect. The tag and format come from
		/// ProtoMember wherever it sits, as with the other swapped pairs in this file.
		/// </summary>
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "mDES", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string mDES
		{
			get
			{
				return this._mDES;
			}
			set
			{
				this._mDES = value;
			}
		}

		/// <summary>
		/// The three mFakeSymbol ints use the same varint rule as mReelID, so a negative value here
		/// costs 10 bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "mFakeSymbol0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mFakeSymbol0
		{
			get
			{
				return this._mFakeSymbol0;
			}
			set
			{
				this._mFakeSymbol0 = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0)]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "mFakeSymbol1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mFakeSymbol1
		{
			get
			{
				return this._mFakeSymbol1;
			}
			set
			{
				this._mFakeSymbol1 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "mFakeSymbol2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mFakeSymbol2
		{
			get
			{
				return this._mFakeSymbol2;
			}
			set
			{
				this._mFakeSymbol2 = value;
			}
		}

		/// <summary>
		/// FixedSize writes each float as a 4-byte fixed32 value. A value of 0f equals the
		/// DefaultValue and is skipped, so only non-zero entries take space, each costing one tag
		/// byte plus 4.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "mProbability0", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float mProbability0
		{
			get
			{
				return this._mProbability0;
			}
			set
			{
				this._mProbability0 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "mProbability1", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float mProbability1
		{
			get
			{
				return this._mProbability1;
			}
			set
			{
				this._mProbability1 = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0f)]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "mProbability2", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float mProbability2
		{
			get
			{
				return this._mProbability2;
			}
			set
			{
				this._mProbability2 = value;
			}
		}

		/// <summary>
		/// The three float fields at tags 9 to 11 follow the same fixed32 encoding and
		/// zero-skipping as mProbability0 to 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "mTwoSameSymbol", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float mTwoSameSymbol
		{
			get
			{
				return this._mTwoSameSymbol;
			}
			set
			{
				this._mTwoSameSymbol = value;
			}
		}

		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "mThreeSameSymbol", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float mThreeSameSymbol
		{
			get
			{
				return this._mThreeSameSymbol;
			}
			set
			{
				this._mThreeSameSymbol = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0f)]
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "mFourSameSymbol", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float mFourSameSymbol
		{
			get
			{
				return this._mFourSameSymbol;
			}
			set
			{
				this._mFourSameSymbol = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		/// <summary>
		/// Numeric backing fields start at their type's default, 0 or 0f, which matches the
		/// DefaultValue attributes. Zero values therefore stay consistent between a fresh object
		/// and a decoded one.
		/// </summary>
		private int _mReelID;

		private string _mDES = string.Empty;

		private int _mFakeSymbol0;

		private int _mFakeSymbol1;

		private int _mFakeSymbol2;

		private float _mProbability0;

		private float _mProbability1;

		private float _mProbability2;

		private float _mTwoSameSymbol;

		private float _mThreeSameSymbol;

		private float _mFourSameSymbol;

		private global::ProtoBuf.IExtension extensionObject;
	}

	/// <summary>
	/// Table root for TelriVex_ReelProbabilityItem rows, with one repeated field at tag 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "TelriVex_ReelProbability")]
	public class TelriVex_ReelProbability : global::ProtoBuf.IExtensible
	{
		public TelriVex_ReelProbability()
		{
		}

		/// <summary>
		/// Duplicate mReelID rows are kept as separate entries in read order. Any lookup by reel
		/// has to decide itself which one wins.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = "mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TelriVex_ReelProbabilityItem> mSzDataList
		{
			get
			{
				return this._mSzDataList;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		private readonly global::System.Collections.Generic.List<TelriVex_ReelProbabilityItem> _mSzDataList = new global::System.Collections.Generic.List<TelriVex_ReelProbabilityItem>();

		private global::ProtoBuf.IExtension extensionObject;
	}

	/// <summary>
	/// One row keyed by mReelID, holding a string mSymbol at tag 2 and ten ints in two groups of
	/// five: mMainReel1 to 5 at tags 3 to 7, and mFreeReel1 to 5 at tags 8 to 12.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "TelriVex_SymbolPoolItem")]
	public class TelriVex_SymbolPoolItem : global::ProtoBuf.IExtensible
	{
		public TelriVex_SymbolPoolItem()
		{
		}

		[global::System.ComponentModel.DefaultValue(0)]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "mReelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mReelID
		{
			get
			{
				return this._mReelID;
			}
			set
			{
				this._mReelID = value;
			}
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "mSymbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mSymbol
		{
			get
			{
				return this._mSymbol;
			}
			set
			{
				this._mSymbol = value;
			}
		}

		/// <summary>
		/// Name suffixes count from 1 while tags count from 3, so mMainReelN is tag N+2 and
		/// mFreeReelN is tag N+7. For example, mMainReel3 is tag 5 and mFreeReel3 is tag 10.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "mMainReel1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mMainReel1
		{
			get
			{
				return this._mMainReel1;
			}
			set
			{
				this._mMainReel1 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "mMainReel2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mMainReel2
		{
			get
			{
				return this._mMainReel2;
			}
			set
			{
				this._mMainReel2 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "mMainReel3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mMainReel3
		{
			get
			{
				return this._mMainReel3;
			}
			set
			{
				this._mMainReel3 = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0)]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "mMainReel4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mMainReel4
		{
			get
			{
				return this._mMainReel4;
			}
			set
			{
				this._mMainReel4 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "mMainReel5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mMainReel5
		{
			get
			{
				return this._mMainReel5;
			}
			set
			{
				this._mMainReel5 = value;
			}
		}

		/// <summary>
		/// The free group continues the tag numbering straight after mMainReel5's tag 7. Adding a
		/// member to either group therefore needs a new tag above 12, not a shift of these.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "mFreeReel1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mFreeReel1
		{
			get
			{
				return this._mFreeReel1;
			}
			set
			{
				this._mFreeReel1 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "mFreeReel2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mFreeReel2
		{
			get
			{
				return this._mFreeReel2;
			}
			set
			{
				this._mFreeReel2 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "mFreeReel3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mFreeReel3
		{
			get
			{
				return this._mFreeReel3;
			}
			set
			{
				this._mFreeReel3 = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0)]
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "mFreeReel4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mFreeReel4
		{
			get
			{
				return this._mFreeReel4;
			}
			set
			{
				this._mFreeReel4 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = "mFreeReel5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mFreeReel5
		{
			get
			{
				return this._mFreeReel5;
			}
			set
			{
				this._mFreeReel5 = value;
			}
		}

		/// <summary>
		/// Same lazily created unknown-field store as in the other classes. This one belongs to a
		/// single symbol pool row.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		private int _mReelID;

		private string _mSymbol = string.Empty;

		private int _mMainReel1;

		private int _mMainReel2;

		private int _mMainReel3;

		private int _mMainReel4;

		private int _mMainReel5;

		private int _mFreeReel1;

		private int _mFreeReel2;

		private int _mFreeReel3;

		private int _mFreeReel4;

		private int _mFreeReel5;

		private global::ProtoBuf.IExtension extensionObject;
	}

	/// <summary>
	/// Table root for TelriVex_SymbolPoolItem rows, with one repeated field at tag 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "TelriVex_SymbolPool")]
	public class TelriVex_SymbolPool : global::ProtoBuf.IExtensible
	{
		public TelriVex_SymbolPool()
		{
		}

		/// <summary>
		/// Rows are read by appending, as in the other wrappers, so deserializing twice into one
		/// instance doubles the rows.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = "mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TelriVex_SymbolPoolItem> mSzDataList
		{
			get
			{
				return this._mSzDataList;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		private readonly global::System.Collections.Generic.List<TelriVex_SymbolPoolItem> _mSzDataList = new global::System.Collections.Generic.List<TelriVex_SymbolPoolItem>();

		private global::ProtoBuf.IExtension extensionObject;
	}

	/// <summary>
	/// One symbol's display data. Note the lower case c in the contract name "Telrivex". The name
	/// is only used for schema output, but it should be kept as is so that it matches.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Telrivex_SymbolItem")]
	public class Telrivex_SymbolItem : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Every string here starts at string.Empty. A freshly created symbol item, or one read
		/// from data lacking tags 2 to 5, therefore reports empty text rather than null.
		/// </summary>
		public Telrivex_SymbolItem()
		{
		}

		/// <summary>
		/// mSymbolID at tag 1 is a plain varint int, like the other keys in this file.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "mSymbolID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int mSymbolID
		{
			get
			{
				return this._mSymbolID;
			}
			set
			{
				this._mSymbolID = value;
			}
		}

		/// <summary>
		/// mShorthand and mSymbols are independent fields at tags 2 and 3, with no link between
		/// their values.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "mShorthand", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mShorthand
		{
			get
			{
				return this._mShorthand;
			}
			set
			{
				this._mShorthand = value;
			}
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "mSymbols", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mSymbols
		{
			get
			{
				return this._mSymbols;
			}
			set
			{
				this._mSymbols = value;
			}
		}

		/// <summary>
		/// The contract name and property name both keep the lower-case i. Only tag 4 identifies
		/// this field in the binary form.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "micon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string micon
		{
			get
			{
				return this._micon;
			}
			set
			{
				this._micon = value;
			}
		}

		/// <summary>
		/// mIconSprite at tag 5 is the last declared tag. Data carrying higher tags is kept in
		/// extensionObject rather than rejected.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "mIconSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mIconSprite
		{
			get
			{
				return this._mIconSprite;
			}
			set
			{
				this._mIconSprite = value;
			}
		}

		/// <summary>
		/// The ref parameter lets the helper store a newly created extension object back into this
		/// row's field.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		private int _mSymbolID;

		private string _mShorthand = string.Empty;

		private string _mSymbols = string.Empty;

		private string _micon = string.Empty;

		private string _mIconSprite = string.Empty;

		private global::ProtoBuf.IExtension extensionObject;
	}
}
