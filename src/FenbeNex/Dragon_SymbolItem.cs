/*
 * Carries one Dragon symbol row as a protobuf-net message: an integer mSymbolID under tag 1 and
 * ten string fields under tags 2 to 11. Every string starts as string.Empty and declares "" as its
 * default, so empty strings are skipped on write and absent fields read back as empty, not null,
 * unless null is assigned through a setter. Rows are collected by Dragon_Symbol.mSzDataList.
 */
namespace FenbeNex;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract(Name = @"Dragon_SymbolItem")]
public class Dragon_SymbolItem : global::ProtoBuf.IExtensible
{
	/// <summary>
	/// Written as a varint; 0 equals the default and is left out of the stream.
	/// </summary>
	private int _mSymbolID;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mSymbolID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mSymbolID
	{
		get { return _mSymbolID; }
		set { _mSymbolID = value; }
	}
	/// <summary>
	/// Tags 2 to 6 are plain strings that the class stores as given, without parsing or checking
	/// their content.
	/// </summary>
	private string _mShorthand = string.Empty;
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mShorthand", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mShorthand
	{
		get { return _mShorthand; }
		set { _mShorthand = value; }
	}
	private string _mSymbols = string.Empty;
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mSymbols", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mSymbols
	{
		get { return _mSymbols; }
		set { _mSymbols = value; }
	}
	/// <summary>
	/// On the binary wire only the tag 4 identifies this field, so the lowercase property could be
	/// renamed without breaking stored data as long as the tag stays 4.
	/// </summary>
	private string _micon = string.Empty;
	[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"micon", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string micon
	{
		get { return _micon; }
		set { _micon = value; }
	}
	private string _mIconSprite = string.Empty;
	[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"mIconSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mIconSprite
	{
		get { return _mIconSprite; }
		set { _mIconSprite = value; }
	}
	private string _mIconJackpot = string.Empty;
	[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"mIconJackpot", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mIconJackpot
	{
		get { return _mIconJackpot; }
		set { _mIconJackpot = value; }
	}
	/// <summary>
	/// Tags 7 to 11 repeat the same string pattern under the five mDragon names; each is
	/// independent and any of them may be empty.
	/// </summary>
	private string _mDragonWhite = string.Empty;
	[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"mDragonWhite", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mDragonWhite
	{
		get { return _mDragonWhite; }
		set { _mDragonWhite = value; }
	}
	private string _mDragonRed = string.Empty;
	[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"mDragonRed", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mDragonRed
	{
		get { return _mDragonRed; }
		set { _mDragonRed = value; }
	}
	private string _mDragonBlack = string.Empty;
	[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"mDragonBlack", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mDragonBlack
	{
		get { return _mDragonBlack; }
		set { _mDragonBlack = value; }
	}
	private string _mDragonBlue = string.Empty;
	[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"mDragonBlue", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mDragonBlue
	{
		get { return _mDragonBlue; }
		set { _mDragonBlue = value; }
	}
	private string _mDragonYellow = string.Empty;
	[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"mDragonYellow", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mDragonYellow
	{
		get { return _mDragonYellow; }
		set { _mDragonYellow = value; }
	}
	/// <summary>
	/// Keeps unknown fields read from the stream so that writing the object again emits them too;
	/// it is allocated only when GetExtensionObject is called with createIfMissing true.
	/// </summary>
	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
