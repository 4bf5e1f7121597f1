/*
 * Declares one record of the Dragon_ReelProbabilityNew list as a protobuf-net contract: an int
 * mReelID, a string mDES, three int mFakeSymbol fields and five float fields, numbered 1 to 10 on
 * the wire. Every field is optional and has a DefaultValue, so a field holding zero or an empty
 * string is left out when written and reads back as that default. The properties are plain get/set
 * wrappers over private backing fields and do no checks.
 */
using System;
using ProtoBuf;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace FenbeNex {
  // === Messages ===

  [global::ProtoBuf.ProtoContract(Name=@"Dragon_ReelProbabilityNewItem")]
  [global::System.Serializable]
  public partial class Dragon_ReelProbabilityNewItem : global::ProtoBuf.IExtensible {
    private int _mReelID;
    /// <summary>
    /// The field number identifies this value on the wire, not the property name. If number 1
    /// changes, existing serialized data no longer matches this property.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mReelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mReelID {
      get { return _mReelID; }
      set { _mReelID = value; }
    }
    /// <summary>
    /// Starts as string.Empty to match DefaultValue(""), so an item that was sent without mDES
    /// reads back as an empty string rather than null.
    /// </summary>
    private string _mDES = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mDES", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mDES {
      get { return _mDES; }
      set { _mDES = value; }
    }
    private int _mFakeSymbol0;
    /// <summary>
    /// TwosComplement writes the int as a plain varint. A small non-negative value takes one or two
    /// bytes, while any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mFakeSymbol0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mFakeSymbol0 {
      get { return _mFakeSymbol0; }
      set { _mFakeSymbol0 = value; }
    }
    private int _mFakeSymbol1;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mFakeSymbol1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mFakeSymbol1 {
      get { return _mFakeSymbol1; }
      set { _mFakeSymbol1 = value; }
    }
    private int _mFakeSymbol2;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mFakeSymbol2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mFakeSymbol2 {
      get { return _mFakeSymbol2; }
      set { _mFakeSymbol2 = value; }
    }
    private float _mProbability0;
    /// <summary>
    /// FixedSize is the standard four-byte protobuf float encoding, so each non-default value here
    /// costs four bytes whatever its size. A value of exactly 0 equals the declared default and is
    /// not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"mProbability0", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float mProbability0 {
      get { return _mProbability0; }
      set { _mProbability0 = value; }
    }
    private float _mProbability1;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mProbability1", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float mProbability1 {
      get { return _mProbability1; }
      set { _mProbability1 = value; }
    }
    private float _mProbability2;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"mProbability2", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float mProbability2 {
      get { return _mProbability2; }
      set { _mProbability2 = value; }
    }
    private float _mTwoSameSymbol;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"mTwoSameSymbol", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float mTwoSameSymbol {
      get { return _mTwoSameSymbol; }
      set { _mTwoSameSymbol = value; }
    }
    private float _mThreeSameSymbol;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"mThreeSameSymbol", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float mThreeSameSymbol {
      get { return _mThreeSameSymbol; }
      set { _mThreeSameSymbol = value; }
    }

    /// <summary>
    /// Holds wire fields this contract does not declare. It stays null until GetExtensionObject is
    /// called with true, and keeping it lets those unknown fields be written back out when the
    /// object is serialized again.
    /// </summary>
    ProtoBuf.IExtension extensionObject = null;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool a) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, a); }
  }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
