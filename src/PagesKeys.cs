/// <summary>
/// PlayerPrefs keys of the settings page: the sound flag is SoundManager's mute flag (1 = off).
/// </summary>
public static class Global
{
    public static readonly string GAME_SOUND = SharedKeys.SoundMute;
    public static readonly string GAME_MUSIC = "GameMusic";
}

/// <summary>
/// PlayerPrefs key of the chip-skin switch (UISpecialChangeScp, UISpecailChangeChipsDomino).
/// </summary>
public static class LocalSaveKey
{
    public const string OpenChangeChips = "OpenChangeChips";
    public const int OpenChangeChipsVal = 1;
}

/// <summary>The three client languages (UIDropDown.getSpecificLanguage).</summary>
public enum SpecificLanguage
{
    enLanguage_EN,
    enLanguage_TH,
    enLanguage_IN,
}

/// <summary>Room size of a table, as the hand history shows it.</summary>
public enum enRoomType
{
    enRoomType_Smallest = 1,
    enRoomType_Small = 2,
    enRoomType_Medium = 3,
    enRoomType_Large = 4,
    enRoomType_VIP = 5,
}
