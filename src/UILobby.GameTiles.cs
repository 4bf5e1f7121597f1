using UnityEngine;

/// <summary>
/// The horizontal lobby's seven poker and number game tiles.
/// </summary>
public partial class UILobby
{
    /// <summary>
    /// 二八杠 (game 6) 房间页面
    /// </summary>
    public bool OnSevenRoomClick(int LimitId)
    {
        if (!isShowSeven)
        {
            return false;
        }
        mSevenRoomPage = UIManager.OpenPage(UIManager.GetSevenPokerRoomPagePath(), false);
        if (mSevenRoomPage == null)
        {
            return false;
        }
        mSevenRoomPage.GetComponentInChildren<UIRoomSevenPage>().InitPreloadAssetData("6");
        return true;
    }

    /// <summary>
    /// 数字游戏 (game 7) 房间页面
    /// </summary>
    public bool OnNumberGameClick(int LimitId)
    {
        if (!isShowNumberGame || IsNumberGameLoading)
        {
            return false;
        }
        mNumberGamePage = UIManager.OpenBundlePage(UIManager.NumberGameRoomPage, GameManager.Number);
        if (mNumberGamePage == null)
        {
            return false;
        }
        mNumberGamePage.GetComponent<UIRoomCasinoRoulettePage>().PushYugiohRoomPage("7");
        return true;
    }

    /// <summary>
    /// The games' resources ship in the package, so no download runs: a tile whose game is
    /// missing starts its bar at 0%.
    /// </summary>
    void InitNumberGameDownload()
    {
        if (!isHaveNumberGame && mNumbergameProgressBarImg != null && mNumbergameProgressBarText != null)
        {
            mNumbergameProgressBarImg.fillAmount = 0f;
            mNumbergameProgressBarText.text = "0%";
        }
    }

    void InitSevenPokerDownload()
    {
        if (!isHaveSevenPoker && mSevenProgressBarImg != null && mSevenProgressBarText != null)
        {
            mSevenProgressBarImg.fillAmount = 0f;
            mSevenProgressBarText.text = "0%";
        }
    }

    public static UILobby SafeGetInstance()
    {
        return GetInstance();
    }

    public void CloseAllShownPages()
    {
        CloseAllRoomPages();
    }
}
