/*
 * Wraps a list of Dragon_ReelProbabilityNewItem records in a protobuf-net message, written as
 * repeated field 1. Wire fields the contract does not declare are kept in an extension object that
 * is created only when needed.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace FenbeNex {
  // === Messages ===

  [global::ProtoBuf.ProtoContract(Name=@"Dragon_ReelProbabilityNew")]
  [global::System.Serializable]
  public partial class Dragon_ReelProbabilityNew : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The list is readonly and has only a getter, so protobuf-net fills this same list when
    /// reading. Deserializing into an instance that already holds items adds the decoded items
    /// after the existing ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::FenbeNex.Dragon_ReelProbabilityNewItem> _mSzDataList = new global::System.Collections.Generic.List<global::FenbeNex.Dragon_ReelProbabilityNewItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::FenbeNex.Dragon_ReelProbabilityNewItem> mSzDataList {
      get { return _mSzDataList; }
    }

    ProtoBuf.IExtension extensionObject = null;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a); }
  }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
