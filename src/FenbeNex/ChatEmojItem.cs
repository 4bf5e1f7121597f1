namespace FenbeNex;

/// <summary>
/// One row of the chat emoji table: its ID and the sprite name of the emoji.
/// </summary>
[global::System.Serializable]
[global::ProtoBuf.ProtoContract(Name = @"ChatEmojItem")]
public class ChatEmojItem : global::ProtoBuf.IExtensible
{
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int mID { get; set; }

	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mEmojName", DataFormat = global::ProtoBuf.DataFormat.Default)]
	public string mEmojName { get; set; } = string.Empty;

	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
