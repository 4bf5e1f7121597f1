/*
 * Serializable protobuf-net container whose only member is repeated field 1, holding
 * Dragon_SymbolPoolNewItem entries. Items are written and read in list order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace FenbeNex {
  // === Messages ===

  [global::ProtoBuf.ProtoContract(Name=@"Dragon_SymbolPoolNew")]
  [global::System.Serializable]
  public partial class Dragon_SymbolPoolNew : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Created along with the object and exposed only as a reference, so the list itself cannot be
    /// swapped out; only its contents can change.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::FenbeNex.Dragon_SymbolPoolNewItem> _mSzDataList = new global::System.Collections.Generic.List<global::FenbeNex.Dragon_SymbolPoolNewItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::FenbeNex.Dragon_SymbolPoolNewItem> mSzDataList {
      get { return _mSzDataList; }
    }

    ProtoBuf.IExtension extensionObject = null;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a); }
  }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
