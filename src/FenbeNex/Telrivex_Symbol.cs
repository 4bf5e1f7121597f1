/*
 * Protobuf-net message holding a list of Telrivex_SymbolItem records as repeated field 1, with an
 * extension slot for undeclared fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace FenbeNex {
  // === Messages ===

  [global::ProtoBuf.ProtoContract(Name=@"Telrivex_Symbol")]
  [global::System.Serializable]
  public partial class Telrivex_Symbol : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The list exists from construction, so reading mSzDataList never gives null, even when the
    /// payload contained no items.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::FenbeNex.Telrivex_SymbolItem> _mSzDataList = new global::System.Collections.Generic.List<global::FenbeNex.Telrivex_SymbolItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"mSzDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::FenbeNex.Telrivex_SymbolItem> mSzDataList {
      get { return _mSzDataList; }
    }

    /// <summary>
    /// Stays null until GetExtensionObject is asked to create it.
    /// </summary>
    ProtoBuf.IExtension extensionObject = null;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a); }
  }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
