/*
 * Holds one Dragon symbol pool row as a protobuf-net message: an integer mReelID, a string
 * mSymbol, and ten integers split into mMainReel1 to 5 and mFreeReel1 to 5 under tags 3 to 12. All
 * members are optional with defaults of 0 or "", so default values are dropped on write and absent
 * fields read back as those defaults. The class does no validation or lookup, and rows are grouped
 * by Dragon_SymbolPool.mSzDataList.
 */
namespace FenbeNex;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract(Name = @"Dragon_SymbolPoolItem")]
public class Dragon_SymbolPoolItem : global::ProtoBuf.IExtensible
{
	/// <summary>
	/// Tag 1 as a varint; nothing here checks it against any other table.
	/// </summary>
	private int _mReelID;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mReelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mReelID
	{
		get { return _mReelID; }
		set { _mReelID = value; }
	}
	/// <summary>
	/// Tag 2 string, empty by default, stored without interpretation.
	/// </summary>
	private string _mSymbol = string.Empty;
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mSymbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mSymbol
	{
		get { return _mSymbol; }
		set { _mSymbol = value; }
	}
	/// <summary>
	/// Tags 3 to 7 are five separate ints rather than an array, so code that needs reel n must pick
	/// the property by name; a 0 is not written and cannot be told apart from an absent field.
	/// </summary>
	private int _mMainReel1;
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mMainReel1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mMainReel1
	{
		get { return _mMainReel1; }
		set { _mMainReel1 = value; }
	}
	private int _mMainReel2;
	[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mMainReel2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mMainReel2
	{
		get { return _mMainReel2; }
		set { _mMainReel2 = value; }
	}
	private int _mMainReel3;
	[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"mMainReel3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mMainReel3
	{
		get { return _mMainReel3; }
		set { _mMainReel3 = value; }
	}
	private int _mMainReel4;
	[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"mMainReel4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mMainReel4
	{
		get { return _mMainReel4; }
		set { _mMainReel4 = value; }
	}
	private int _mMainReel5;
	[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"mMainReel5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mMainReel5
	{
		get { return _mMainReel5; }
		set { _mMainReel5 = value; }
	}
	/// <summary>
	/// Tags 8 to 12 mirror the mMainReel fields one to one; for example, mFreeReel3 sits at tag 10
	/// just as mMainReel3 sits at tag 5. Changing either block's tags breaks data already written.
	/// </summary>
	private int _mFreeReel1;
	[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"mFreeReel1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mFreeReel1
	{
		get { return _mFreeReel1; }
		set { _mFreeReel1 = value; }
	}
	private int _mFreeReel2;
	[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"mFreeReel2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mFreeReel2
	{
		get { return _mFreeReel2; }
		set { _mFreeReel2 = value; }
	}
	private int _mFreeReel3;
	[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"mFreeReel3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mFreeReel3
	{
		get { return _mFreeReel3; }
		set { _mFreeReel3 = value; }
	}
	private int _mFreeReel4;
	[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"mFreeReel4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mFreeReel4
	{
		get { return _mFreeReel4; }
		set { _mFreeReel4 = value; }
	}
	private int _mFreeReel5;
	[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"mFreeReel5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mFreeReel5
	{
		get { return _mFreeReel5; }
		set { _mFreeReel5 = value; }
	}
	/// <summary>
	/// Unknown-field store, created on demand by GetExtensionObject.
	/// </summary>
	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
