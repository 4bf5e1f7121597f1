/// <summary>
/// UISettingGame40Page's name for SetScreenModeToOutSide.
/// </summary>
public partial class UIWhirlSet
{
	public void ResetCanvs(bool screen) { SetScreenModeToOutSide(screen); }
}
