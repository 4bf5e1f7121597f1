namespace FenbeNex;

/// <summary>
/// One row of the quick chat table: its ID and the text ID of the message.
/// </summary>
[global::System.Serializable]
[global::ProtoBuf.ProtoContract(Name = @"ChatCommonItem")]
public class ChatCommonItem : global::ProtoBuf.IExtensible
{
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int mID { get; set; }

	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mLocID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int mLocID { get; set; }

	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
