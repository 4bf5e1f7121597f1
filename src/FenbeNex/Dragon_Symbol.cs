/*
 * Wraps a repeated list of Dragon_SymbolItem rows under tag 1 as a protobuf-net message, with the
 * same getter-only list and lazy extension store as Dragon_ReelProbability.
 */
namespace FenbeNex;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract(Name = @"Dragon_Symbol")]
public class Dragon_Symbol : global::ProtoBuf.IExtensible
{
	/// <summary>
	/// Never null; deserialization appends rows to it in stream order.
	/// </summary>
	private readonly global::System.Collections.Generic.List<FenbeNex.Dragon_SymbolItem> _mSzDataList = new global::System.Collections.Generic.List<FenbeNex.Dragon_SymbolItem>();
	[global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
	public global::System.Collections.Generic.List<FenbeNex.Dragon_SymbolItem> mSzDataList
	{
		get { return _mSzDataList; }
	}

	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
