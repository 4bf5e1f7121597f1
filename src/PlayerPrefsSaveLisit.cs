/// <summary>
/// PlayerPrefs keys of the login page: the remembered account and password, and the chosen
/// language code ("EN", "TH", "IN").
/// </summary>
public static class PlayerPrefsSaveLisit
{
	public const string AccoutLogin = "AccoutLogin";
	public const string PassWorldLogin = "PassWorldLogin";
	public const string LocalizationLanguage = "LocalizationLanguage";
}
