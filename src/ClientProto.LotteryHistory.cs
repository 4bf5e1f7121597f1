// Lobby-level messages of the lottery (40) and Joker Poker (30) pages: bet history and
// transactions (106), winning numbers (107) and a draw's winners (108).
using System;
using System.Collections.Generic;

namespace ClientProto
{
	// The room list of a room type (Joker Poker's code multiplier * 1000 + group, e.g. 1001).
	public partial class CS_CMD_QUERY_ROOMLIST_body { public int roomType; }
	[Serializable] public partial class CS_SUBS_QUERY_LOTTERY_HISTORY { public int cmd; public int countryType; public bool isBetList; }
	[Serializable] public partial class oneBetHistory_Lottery
	{
		/// <summary>
		/// One bet inside a history entry. JsonUtility fills each field only from a key of exactly
		/// this name, so a key the JSON lacks leaves 0 or null.
		/// </summary>
		public int betType; public string betNumber; public long betJetton; public long actualBetJetton; public int disc; public int odds; public long win;
	}
	[Serializable] public partial class oneMoveListHistory_Lottery
	{
		/// <summary>
		/// balance is a long, so totals beyond int range survive parsing.
		/// </summary>
		public string date; public string strRef; public int countryType; public int roomType; public string periode; public long balance;
		/// <summary>
		/// The three result numbers stay strings, so their text is kept as sent. betDetail relies
		/// on oneBetHistory_Lottery staying [Serializable] for JsonUtility to fill the nested
		/// array.
		/// </summary>
		public string resultNumber_1; public string resultNumber_2; public string resultNumber_3; public oneBetHistory_Lottery[] betDetail;
	}
	[Serializable] public partial class SC_SUBS_QUERY_LOTTERY_HISTORY { public int cmd; public List<oneMoveListHistory_Lottery> nb; }

	[Serializable] public partial class CS_WIN_NUMBER_LOTTERY { public int cmd; public int countryType; }
	[Serializable] public partial class winNumber_Lottery
	{
		/// <summary>
		/// One draw's numbers for a country type and periode, as a row of
		/// SC_WIN_NUMBER_LOTTERY.lists.
		/// </summary>
		public string date; public string periode; public int countryType;
		public string number1st; public string number2st; public string number3st;
		/// <summary>
		/// Each flag is a separate bool read from its own key; any key the JSON omits stays false.
		/// </summary>
		public bool d3d3d2Specail; public bool d4d3d2; public bool jitu; public bool bebas; public bool bebas2d; public bool naga; public bool shio;
		public bool tepi; public bool dasar; public bool s5050; public bool silangHomo; public bool kembangKempis; public bool kombinasi;
		public int shioWinBetType;
	}
	[Serializable] public partial class SC_WIN_NUMBER_LOTTERY { public int cmd; public winNumber_Lottery[] lists; }

	[Serializable] public partial class CS_WIN_WINNER_Lottery { public int cmd; public string periode; public int countryType; }
	[Serializable] public partial class winnerDetail_Lottery { public string gameShow; public string winner; }
	[Serializable] public partial class SC_WIN_WINNER_LOTTERY { public int cmd; public int countryType; public string periode; public winnerDetail_Lottery[] detail; }

}
