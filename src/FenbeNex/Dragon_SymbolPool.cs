/*
 * Protobuf-net list message holding Dragon_SymbolPoolItem rows under tag 1, together with an
 * unknown-field store.
 */
namespace FenbeNex;

[global::System.Serializable]
[global::ProtoBuf.ProtoContract(Name = @"Dragon_SymbolPool")]
public class Dragon_SymbolPool : global::ProtoBuf.IExtensible
{
	/// <summary>
	/// Has no setter, so protobuf-net fills this instance's list in place; clearing it is the only
	/// way to reset the rows.
	/// </summary>
	private readonly global::System.Collections.Generic.List<FenbeNex.Dragon_SymbolPoolItem> _mSzDataList = new global::System.Collections.Generic.List<FenbeNex.Dragon_SymbolPoolItem>();
	[global::ProtoBuf.ProtoMember(1, Name = @"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
	public global::System.Collections.Generic.List<FenbeNex.Dragon_SymbolPoolItem> mSzDataList
	{
		get { return _mSzDataList; }
	}

	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
