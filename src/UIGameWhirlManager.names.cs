using UnityEngine;

/// <summary>
/// The names the Bandar game roots call SetSceneState by.
/// </summary>
public partial class UIGameWhirlManager
{
	public bool ccm(SmGameState curstate) { return SetSceneState(curstate); }

	public bool ScreenStateChange(SmGameState curstate) { return SetSceneState(curstate); }

	public bool OnWhirlScreen(SmGameState curstate) { return SetSceneState(curstate); }

	public bool SetScreenContent(SmGameState curstate) { return SetSceneState(curstate); }
}
