/*
 * Declares one Dragon_SymbolNewItem record for protobuf-net: an int mSymbolID at field 1 followed
 * by ten optional string fields numbered 2 through 11. Every string starts as string.Empty and
 * carries DefaultValue(""), so an empty string is not written and a missing field reads back as
 * empty. The properties store and return values directly, with no validation or normalisation of
 * the text.
 */
using System;
using ProtoBuf;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace FenbeNex {
  // === Messages ===

  [global::ProtoBuf.ProtoContract(Name=@"Dragon_SymbolNewItem")]
  [global::System.Serializable]
  public partial class Dragon_SymbolNewItem : global::ProtoBuf.IExtensible {
    private int _mSymbolID;
    /// <summary>
    /// A zero mSymbolID matches the default and is left off the wire, so a reader cannot tell an
    /// explicit 0 from an absent value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mSymbolID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mSymbolID {
      get { return _mSymbolID; }
      set { _mSymbolID = value; }
    }
    private string _mShorthand = string.Empty;
    /// <summary>
    /// Strings are written as length-prefixed UTF-8 under their field number. Because an empty
    /// mShorthand equals the declared default, it costs nothing on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mShorthand", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mShorthand {
      get { return _mShorthand; }
      set { _mShorthand = value; }
    }
    /// <summary>
    /// mSymbols, micon and mIconSprite follow the same optional-string pattern, each under its own
    /// field number from 3 to 5.
    /// </summary>
    private string _mSymbols = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mSymbols", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mSymbols {
      get { return _mSymbols; }
      set { _mSymbols = value; }
    }
    private string _micon = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"micon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string micon {
      get { return _micon; }
      set { _micon = value; }
    }
    private string _mIconSprite = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mIconSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mIconSprite {
      get { return _mIconSprite; }
      set { _mIconSprite = value; }
    }
    private string _mIconJackpot = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"mIconJackpot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mIconJackpot {
      get { return _mIconJackpot; }
      set { _mIconJackpot = value; }
    }
    /// <summary>
    /// Fields 7 to 11 are five independent strings with no shared logic. A new string field needs a
    /// number above 11 so that existing payloads still map to the right properties.
    /// </summary>
    private string _mDragonWhite = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mDragonWhite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mDragonWhite {
      get { return _mDragonWhite; }
      set { _mDragonWhite = value; }
    }
    private string _mDragonRed = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"mDragonRed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mDragonRed {
      get { return _mDragonRed; }
      set { _mDragonRed = value; }
    }
    private string _mDragonBlack = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"mDragonBlack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mDragonBlack {
      get { return _mDragonBlack; }
      set { _mDragonBlack = value; }
    }
    private string _mDragonBlue = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"mDragonBlue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mDragonBlue {
      get { return _mDragonBlue; }
      set { _mDragonBlue = value; }
    }
    private string _mDragonYellow = string.Empty;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"mDragonYellow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mDragonYellow {
      get { return _mDragonYellow; }
      set { _mDragonYellow = value; }
    }

    /// <summary>
    /// Store for fields outside this contract, created lazily. GetExtensionObject passes its bool
    /// through and creates the store only when that bool is true.
    /// </summary>
    ProtoBuf.IExtension extensionObject = null;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a); }
  }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
