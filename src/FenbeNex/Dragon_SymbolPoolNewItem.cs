/*
 * Declares one Dragon_SymbolPoolNewItem record as a protobuf-net contract: an int mReelID, a
 * string mSymbol, then ten int fields, mMainReel1 to mMainReel5 and mFreeReel1 to mFreeReel5, at
 * wire numbers 3 through 12. Each field is optional with a default of 0 or an empty string, and a
 * value equal to its default is skipped when writing. The properties only store and return values;
 * nothing here relates the numbered fields to each other.
 */
using System;
using ProtoBuf;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace FenbeNex {
  // === Messages ===

  [global::ProtoBuf.ProtoContract(Name=@"Dragon_SymbolPoolNewItem")]
  [global::System.Serializable]
  public partial class Dragon_SymbolPoolNewItem : global::ProtoBuf.IExtensible {
    private int _mReelID;
    /// <summary>
    /// The wire number 1 and the int encoding must stay fixed for existing data to load. Switching
    /// TwosComplement to ZigZag would reinterpret stored values; for example, a stored 4 would read
    /// back as 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mReelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mReelID {
      get { return _mReelID; }
      set { _mReelID = value; }
    }
    private string _mSymbol = string.Empty;
    /// <summary>
    /// Defaults to string.Empty, and "" is the declared default, so an empty mSymbol is left out of
    /// the output. An empty and an absent mSymbol therefore look the same after a round trip.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mSymbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mSymbol {
      get { return _mSymbol; }
      set { _mSymbol = value; }
    }
    private int _mMainReel1;
    /// <summary>
    /// mMainReel1 through mMainReel5 take wire numbers 3 to 7 in order. As plain varints, values
    /// under 128 take one byte each, while a negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mMainReel1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mMainReel1 {
      get { return _mMainReel1; }
      set { _mMainReel1 = value; }
    }
    private int _mMainReel2;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mMainReel2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mMainReel2 {
      get { return _mMainReel2; }
      set { _mMainReel2 = value; }
    }
    private int _mMainReel3;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mMainReel3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mMainReel3 {
      get { return _mMainReel3; }
      set { _mMainReel3 = value; }
    }
    private int _mMainReel4;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"mMainReel4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mMainReel4 {
      get { return _mMainReel4; }
      set { _mMainReel4 = value; }
    }
    private int _mMainReel5;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mMainReel5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mMainReel5 {
      get { return _mMainReel5; }
      set { _mMainReel5 = value; }
    }
    private int _mFreeReel1;
    /// <summary>
    /// mFreeReel1 through mFreeReel5 continue at numbers 8 to 12, so free reel field n is wire
    /// number n + 7; for example, mFreeReel3 is field 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"mFreeReel1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mFreeReel1 {
      get { return _mFreeReel1; }
      set { _mFreeReel1 = value; }
    }
    private int _mFreeReel2;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"mFreeReel2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mFreeReel2 {
      get { return _mFreeReel2; }
      set { _mFreeReel2 = value; }
    }
    private int _mFreeReel3;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"mFreeReel3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mFreeReel3 {
      get { return _mFreeReel3; }
      set { _mFreeReel3 = value; }
    }
    private int _mFreeReel4;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"mFreeReel4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mFreeReel4 {
      get { return _mFreeReel4; }
      set { _mFreeReel4 = value; }
    }
    private int _mFreeReel5;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"mFreeReel5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mFreeReel5 {
      get { return _mFreeReel5; }
      set { _mFreeReel5 = value; }
    }

    /// <summary>
    /// Keeps fields read from the wire that have no matching ProtoMember here, so a payload with
    /// extra fields keeps them when this object is serialized again.
    /// </summary>
    ProtoBuf.IExtension extensionObject = null;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a); }
  }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
