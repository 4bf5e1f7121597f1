/// <summary>
/// The settings keys of the lottery's settings page: the sound mute flag SoundManager reads
/// (1 = muted), the music flag, and the language the texts are read in.
/// </summary>
public static class LotterySettingsKeys
{
	public static readonly string SoundOnOff = SharedKeys.SoundMute;
	public static readonly string MusicOnOff = "MusicMute";
	public static readonly string Language = PlayerPrefsSaveLisit.LocalizationLanguage;
}
