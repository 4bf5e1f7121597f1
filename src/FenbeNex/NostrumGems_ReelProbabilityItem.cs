/*
 * Represents one NostrumGems reel probability row as a protobuf-net message with the same tags 1
 * to 8 and types as Dragon_ReelProbabilityItem, but without that class's tags 9 and 10. Bytes
 * written by either class can be read by the other for the shared tags, and fields 9 and 10 land
 * in the extension store when read here.
 */
namespace FenbeNex;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract(Name = @"NostrumGems_ReelProbabilityItem")]
public class NostrumGems_ReelProbabilityItem : global::ProtoBuf.IExtensible
{
	/// <summary>
	/// Varint tag 1; 0 is the default and is omitted.
	/// </summary>
	private int _mReelID;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mReelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	[global::System.ComponentModel.DefaultValueAttribute(default(int))]
	public int mReelID
	{
		get { return _mReelID; }
		set { _mReelID = value; }
	}
	private string _mDES = string.Empty;
	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mDES", DataFormat = global::ProtoBuf.DataFormat.Default)]
	[global::System.ComponentModel.DefaultValueAttribute("")]
	public string mDES
	{
		get { return _mDES; }
		set { _mDES = value; }
	}
	/// <summary>
	/// Tags 3 to 5 are varint ints and tags 6 to 8 are fixed 32-bit floats; for each of them the
	/// default 0 is never written.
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
	/// <summary>
	/// Created lazily; holds any undeclared tags, such as 9 or 10 from a Dragon row, so that they
	/// are written back out unchanged.
	/// </summary>
	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
