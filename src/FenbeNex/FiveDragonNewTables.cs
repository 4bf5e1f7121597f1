// The text and sound tables of Five Dragon New (1017), loaded by LMDataGameNew5Dragon through
// GameRes ("Language_fivedragonnew", "5DragonNewSound"), with the tags of the other language and
// sound tables.
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	[ProtoContract(Name = "Language_FIVEDRAGONNEWItem")]
	public class Language_FIVEDRAGONNEWItem
	{
		/// <summary>
		/// protobuf-net keys each member by its tag number on the wire. Renumbering therefore
		/// breaks reading existing data files, while renaming the property does not.
		/// </summary>
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		/// <summary>
		/// protobuf-net runs this initializer before reading, so a row that lacks the field reads
		/// as an empty string rather than null.
		/// </summary>
		[ProtoMember(2, Name = "cnValue")]
		public string cnValue { get; set; } = string.Empty;

		[ProtoMember(3, Name = "enValue")]
		public string enValue { get; set; } = string.Empty;

		[ProtoMember(4, Name = "viValue")]
		public string viValue { get; set; } = string.Empty;

		[ProtoMember(5, Name = "thValue")]
		public string thValue { get; set; } = string.Empty;

		[ProtoMember(6, Name = "inValue")]
		public string inValue { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Language_FIVEDRAGONNEW")]
	public class Language_FIVEDRAGONNEW
	{
		/// <summary>
		/// There is no setter, so protobuf-net appends rows into this list in file order and keeps
		/// duplicate mIDs. A table with no rows gives an empty list.
		/// </summary>
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Language_FIVEDRAGONNEWItem> mSzDataList { get; } = new List<Language_FIVEDRAGONNEWItem>();
	}

	[ProtoContract(Name = "Sound_FiveDragonNewItem")]
	public class Sound_FiveDragonNewItem
	{
		[ProtoMember(1, Name = "mID")]
		public int mID { get; set; }

		[ProtoMember(2, Name = "mSoundName")]
		public string mSoundName { get; set; } = string.Empty;
	}

	[ProtoContract(Name = "Sound_FiveDragonNew")]
	public class Sound_FiveDragonNew
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<Sound_FiveDragonNewItem> mSzDataList { get; } = new List<Sound_FiveDragonNewItem>();
	}
}
