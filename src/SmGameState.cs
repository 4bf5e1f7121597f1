/// <summary>
/// The screen layout UIGameWhirlManager switches to: [0] landscape, [1] portrait (TFData.hengShuTf).
/// The Bandar roots name the same two states HorizontalScreen/VerticalScreen (ne, ScreenRotateType, WhirlType).
/// </summary>
public enum SmGameState
{
	Horizontal = 0,
	Vertical = 1,
	HorizontalScreen = Horizontal,
	VerticalScreen = Vertical,
}
