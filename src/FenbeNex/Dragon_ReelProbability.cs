/*
 * Holds a protobuf-net message whose only data is a repeated field of Dragon_ReelProbabilityItem
 * rows under tag 1. It also has an extension store for fields it does not declare.
 */
namespace FenbeNex;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract(Name = @"Dragon_ReelProbability")]
public class Dragon_ReelProbability : global::ProtoBuf.IExtensible
{
	/// <summary>
	/// Readonly with no setter, so protobuf-net adds incoming rows to this existing list instead of
	/// replacing it; merging into an instance that already has rows keeps the old ones.
	/// </summary>
	private readonly global::System.Collections.Generic.List<FenbeNex.Dragon_ReelProbabilityItem> _mSzDataList = new global::System.Collections.Generic.List<FenbeNex.Dragon_ReelProbabilityItem>();
	[global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
	public global::System.Collections.Generic.List<FenbeNex.Dragon_ReelProbabilityItem> mSzDataList
	{
		get { return _mSzDataList; }
	}

	/// <summary>
	/// Filled lazily by GetExtensionObject only when createIfMissing is true; keeps unknown fields
	/// so they survive a read-then-write round trip.
	/// </summary>
	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
