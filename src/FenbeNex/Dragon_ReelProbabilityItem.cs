/*
 * Describes one row of the Dragon reel probability table as a protobuf-net message: an integer
 * reel key, a string, three integer mFakeSymbol values and five floats. Every member is optional
 * and declares a DefaultValue, so protobuf-net leaves out any field equal to its default when
 * writing, and a missing field reads back as that default. Rows are collected through
 * Dragon_ReelProbability.mSzDataList.
 */
namespace FenbeNex;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract(Name = @"Dragon_ReelProbabilityItem")]
public class Dragon_ReelProbabilityItem : global::ProtoBuf.IExtensible
{
	/// <summary>
	/// Tag 1, written as a plain varint; because TwosComplement does not zigzag-encode, a negative
	/// ID takes ten bytes on the wire.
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
	/// Starts as empty rather than null, matching its DefaultValue of "", so an empty string is not
	/// written and an absent field reads back as empty.
	/// </summary>
	private string _mDES = string.Empty;
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mDES", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mDES
	{
		get { return _mDES; }
		set { _mDES = value; }
	}
	/// <summary>
	/// Tags 3 to 5 hold three separate integers; a value of 0 equals the default and is not
	/// written, so 0 and an absent field look the same after reading.
	/// </summary>
	private int _mFakeSymbol0;
	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mFakeSymbol0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mFakeSymbol0
	{
		get { return _mFakeSymbol0; }
		set { _mFakeSymbol0 = value; }
	}
	private int _mFakeSymbol1;
	[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mFakeSymbol1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mFakeSymbol1
	{
		get { return _mFakeSymbol1; }
		set { _mFakeSymbol1 = value; }
	}
	private int _mFakeSymbol2;
	[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"mFakeSymbol2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mFakeSymbol2
	{
		get { return _mFakeSymbol2; }
		set { _mFakeSymbol2 = value; }
	}
	/// <summary>
	/// Tags 6 to 10 are floats encoded as fixed 32-bit values; 0f is left out when writing, just
	/// like the integer fields.
	/// </summary>
	private float _mProbability0;
	[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"mProbability0", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
	[global::System.ComponentModel.DefaultValueAttribute(default(float))]
	public float mProbability0
	{
		get { return _mProbability0; }
		set { _mProbability0 = value; }
	}
	private float _mProbability1;
	[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"mProbability1", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
	[global::System.ComponentModel.DefaultValueAttribute(default(float))]
	public float mProbability1
	{
		get { return _mProbability1; }
		set { _mProbability1 = value; }
	}
	private float _mProbability2;
	[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"mProbability2", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
	[global::System.ComponentModel.DefaultValueAttribute(default(float))]
	public float mProbability2
	{
		get { return _mProbability2; }
		set { _mProbability2 = value; }
	}
	private float _mTwoSameSymbol;
	[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"mTwoSameSymbol", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
	[global::System.ComponentModel.DefaultValueAttribute(default(float))]
	public float mTwoSameSymbol
	{
		get { return _mTwoSameSymbol; }
		set { _mTwoSameSymbol = value; }
	}
	private float _mThreeSameSymbol;
	[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"mThreeSameSymbol", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
	[global::System.ComponentModel.DefaultValueAttribute(default(float))]
	public float mThreeSameSymbol
	{
		get { return _mThreeSameSymbol; }
		set { _mThreeSameSymbol = value; }
	}
	/// <summary>
	/// Same lazily created unknown-field store as the list message, letting tags this class does
	/// not declare pass through unchanged.
	/// </summary>
	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
