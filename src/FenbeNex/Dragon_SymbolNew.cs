/*
 * Protobuf-net message whose only data is a list of Dragon_SymbolNewItem records, written as
 * repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace FenbeNex {
  // === Messages ===

  [global::ProtoBuf.ProtoContract(Name=@"Dragon_SymbolNew")]
  [global::System.Serializable]
  public partial class Dragon_SymbolNew : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The list is never reassigned, so callers add or clear entries on the returned list itself.
    /// An empty list writes no bytes for field 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::FenbeNex.Dragon_SymbolNewItem> _mSzDataList = new global::System.Collections.Generic.List<global::FenbeNex.Dragon_SymbolNewItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::FenbeNex.Dragon_SymbolNewItem> mSzDataList {
      get { return _mSzDataList; }
    }

    ProtoBuf.IExtension extensionObject = null;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a); }
  }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
