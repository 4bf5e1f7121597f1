using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The vertical lobby's room-page helpers that its other part calls.
/// </summary>
public partial class UILobbyForVerticalReal
{
    /// <summary>
    /// 点击二八杠 (game 6): opens the seven poker room page
    /// </summary>
    public bool OnClickSevenPageItem(int index)
    {
        if (!isShowSeven || IsSevenPokerLoading)
            return false;
        mSevenRoomPage = UIManager.OpenPage(UIManager.GetSevenPokerRoomPagePath(), false);
        if (mSevenRoomPage == null)
            return false;
        mSevenRoomPage.GetComponentInChildren<UIRoomSevenPage>().InitPreloadAssetData("6");
        return true;
    }

    /// <summary>
    /// 从房间页面返回大厅: closes the room page that is open and shows the lobby's broadcast again;
    /// now: at once, as when another game's page opens, so that it takes no room list of the next
    /// </summary>
    private void EscapeFromRoomPage(bool now = false)
    {
        GameObject[] pages = { mRoomPage, mDuononoRoomPage, mSevenRoomPage, mNumberGamePage, mBandarDaDuPage, mBandarQPage, mBandarADuQPage, mBandarSKPage, mBig2Page, mSlotRoomPage, mFiveJoker, mLottery };
        foreach (GameObject page in pages)
        {
            if (page != null)
            {
                UIManager.ClosePage(page.name);
                if (now)
                    DestroyImmediate(page);
                else
                    Destroy(page);
            }
        }
        mRoomPage = mDuononoRoomPage = mSevenRoomPage = mNumberGamePage = null;
        mBandarDaDuPage = mBandarQPage = mBandarADuQPage = mBandarSKPage = null;
        mBig2Page = mSlotRoomPage = mFiveJoker = mLottery = null;
        if (mBroadcast != null)
            mBroadcast.SetActive(true);
        if (mBroadcastV != null)
            mBroadcastV.SetActive(true);
    }

    /// <summary>
    /// 奖池显示初始化: empty until the first jackpot push (event 4)
    /// </summary>
    private void InitJackpotUI()
    {
        Text[] texts = { mJackpotNameText, mJackpotNameTextV, mJackpotVlaueText, mJackpotVlaueTextV };
        foreach (Text text in texts)
        {
            if (text != null)
                text.text = string.Empty;
        }
    }

    /// <summary>
    /// 房间按钮: the single-room button when the server lists one game, the generated game buttons otherwise
    /// </summary>
    private void SetRoomPageBtn()
    {
        ClientProto.SC_CMD_GAMELIST_body lBody = LoginManager.GetInstance().GetGameListBody();
        bool justOne = lBody != null && lBody.gamelist != null && lBody.gamelist.Length == 1;
        GameObject[] many = { mOpenRoomBtnFather, mOpenRoomBtnFatherV };
        GameObject[] one = { mOpenRoomJustOneFather, mOpenRoomJustOneFatherV };
        foreach (GameObject go in many)
        {
            if (go != null)
                go.SetActive(!justOne);
        }
        foreach (GameObject go in one)
        {
            if (go != null)
                go.SetActive(justOne);
        }
    }

    public static UILobbyForVerticalReal SafeGetInstance()
    {
        return _instance;
    }

    /// <summary>The room pages' way back to the lobby (EscapeFromRoomPage).</summary>
    public void back2LobbyPage()
    {
        EscapeFromRoomPage();
    }

    public void Retrun()
    {
        EscapeFromRoomPage();
    }

    public void CloseAllShownPages()
    {
        EscapeFromRoomPage();
    }

    /// <summary>Leaving the lobby for a game: the room pages close, the lottery shell (the lottery's game) stays.</summary>
    public void CloseRoomPagesForGame()
    {
        GameObject lottery = mLottery;
        mLottery = null;
        EscapeFromRoomPage();
        mLottery = lottery;
    }
}
