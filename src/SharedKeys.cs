/// <summary>
/// PlayerPrefs keys, bundle names and game ids shared by the lobby and the games.
/// </summary>
public static class SharedKeys
{
	/// <summary>Sound mute flag (1 = muted), read by SoundManager.ApplyMuteSetting.</summary>
	public static readonly string SoundMute = "SoundMute";

	/// <summary>A registered account and password are kept under the login page's own keys, so
	/// the login page shows them next time.</summary>
	public static readonly string LoginAccount = PlayerPrefsSaveLisit.AccoutLogin;

	public static readonly string LoginPassword = PlayerPrefsSaveLisit.PassWorldLogin;

	public static readonly string LogoUrl = "LogoUrl";

	public static readonly string StoreMode = "StoreMode";

	public static readonly int StoreModeOn = 1;

	public static readonly int StoreModeOff = 0;

	/// <summary>Bundle names handed to UIManager.OpenBundlePage.</summary>
	public static readonly string BandarBundle = "Bandar";

	public static readonly string FiveJokerBundle = "FiveJoker";

	/// <summary>
	/// Game ids. Forever means "take the id from elsewhere", End closes the range (ids below 1019).
	/// </summary>
	public enum GameName
	{
		Forever = 0,
		Texas = 4,
		Domino = 5,
		SevenPoker = 6,
		Number = 7,
		BandarDaDu = 8,
		BandarQ = 9,
		BandarADuQ = 10,
		BandarSK = 11,
		Game12 = 12,
		Game13 = 13,
		Big2 = 14,
		FiveDragon = 17,
		TelriVex = 18,
		SuperDragon = 19,
		SDDeluxe = 20,
		BirdsParty = 21,
		NostrumGems = 25,
		FiveJoker = 30,
		Lottery = 40,
		FiveDragonNew = 1017,
		End = 1018,
		// The slot hub's names: the old five-dragon page, Deluxe and the new TelriVex.
		SlotMachine = 17,
		SuperDragonDeluxe = 20,
		TelriVexNew = 1018,
	}

	/// <summary>
	/// A log line tagged with its level.
	/// </summary>
	public static string FormatLog(int level, string message)
	{
		return "[" + level + "] " + message;
	}

	/// <summary>
	/// The game's name for a game id ("19" gives "SuperDragon"); an id that is not a number is
	/// returned as it is.
	/// </summary>
	public static string GetQuabeVikGameName(string gameId)
	{
		int id;
		if (int.TryParse(gameId, out id))
		{
			return ((SharedKeys.GameName)id).ToString();
		}
		return gameId;
	}
}
