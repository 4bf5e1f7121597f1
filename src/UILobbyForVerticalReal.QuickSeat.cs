using UnityEngine;

/// <summary>
/// The vertical lobby's quick seat button (wired in the lobby view): opens the quick seat page.
/// </summary>
public partial class UILobbyForVerticalReal
{
    /// <summary>
    /// 快速入座: the quick seat page (UIManager.QuickSeatPage) for Texas (game 4), whose tables its stake, size and
    /// speed tabs describe.
    /// </summary>
    public void OnClickQuickSeatButton()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.LOBBY_PLAY_EFFECT);
        GameObject lQuickSeatPage = UIManager.OpenPage(UIManager.QuickSeatPage, false);
        if (lQuickSeatPage != null)
            lQuickSeatPage.GetComponent<UIQuickSeatPage>().OpenQuickSeatPage("4");
    }
}
