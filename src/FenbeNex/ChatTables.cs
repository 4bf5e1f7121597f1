// The chat tables the card tables' chat pages read through GameRes (protobuf-net, data files in
// Resources/Tables): the emoji table and the quick chat table.
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
	[ProtoContract(Name = "ChatEmoj")]
	public class ChatEmoj
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<ChatEmojItem> mSzDataList { get; } = new List<ChatEmojItem>();
	}

	[ProtoContract(Name = "ChatCommon")]
	public class ChatCommon
	{
		[ProtoMember(1, Name = "mSzDataList")]
		public List<ChatCommonItem> mSzDataList { get; } = new List<ChatCommonItem>();
	}
}
