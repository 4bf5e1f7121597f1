using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lottery shell the lobby opens ("LotteryPage", UIManager.LotteryPage): it enters the lottery room, and opens
/// the bet history, transactions, winning numbers, settings and live-draw pages of the lottery.
/// </summary>
public class UILotteryPage : MonoBehaviour
{
    public enum LiveLottery
    {
        LiveInit = 0,
        BetList = 1,
        Transaction = 2,
        Number = 3,
        Setting = 4,
    }

    // The lottery's draw countries, as the pages' country dropdowns list them.
    public static readonly Dictionary<int, string> Countries = new Dictionary<int, string>
    {
        { 1, "INDOLOTERE 11.30" }, { 2, "KOREA" }, { 3, "CHINA4D" }, { 4, "SINGAPORE" }, { 5, "SINGAPORE49" }, { 6, "INDOLOTERE 17.30" },
    };

    private string gameId;

    // The page shown (LiveLottery) and the live choice of the start dialog (0 or 1).
    public int curPage;
    public int liveChoice;

    /// <summary>
    /// Enters the lottery room of the game; the state machine starts the game's root once the
    /// server lets the player in.
    /// </summary>
    public void PushLottoryRoomPage(string gameId)
    {
        this.gameId = gameId;
        MonoSingleton<LobbyManager>.GetInstance().SendHall_ReqStartGame_H(gameId, 1);
    }

    /// <summary>
    /// Opens one of the lottery's pages, each asking the server for its data.
    /// </summary>
    public GameObject SetPageData(int page)
    {
        curPage = page;
        GameObject go = null;
        switch ((LiveLottery)page)
        {
        case LiveLottery.BetList:
            go = UIManager.OpenPage(UIManager.LotteryBetList, false);
            if (go != null)
            {
                go.GetComponent<UIGame40HisBetList>().SetCountries(Countries);
                go.GetComponent<UIGame40HisBetList>().QueryBetList(0, false);
            }
            break;
        case LiveLottery.Transaction:
            go = UIManager.OpenPage(UIManager.LotteryTransction, false);
            if (go != null)
            {
                go.GetComponent<UIGame40HisTrans>().RequestHistory();
            }
            break;
        case LiveLottery.Number:
            go = UIManager.OpenPage(UIManager.LotteryNumbar, false);
            if (go != null)
            {
                go.GetComponent<UIGame40LotteryNumber>().SetCountries(Countries);
                go.GetComponent<UIGame40LotteryNumber>().QueryInfo(0, false);
            }
            break;
        case LiveLottery.Setting:
            go = UIManager.OpenPage(UIManager.SettingGame40Page, false);
            if (go != null)
            {
                go.GetComponent<UISettingGame40Page>().InitLanguage();
            }
            break;
        }
        return go;
    }

    public void SetLottery(int choice)
    {
        liveChoice = choice;
    }

    /// <summary>
    /// The live dialog's two choices show the player's balance.
    /// </summary>
    public void SetLotteryCoin(Text first, Text second)
    {
        string coin = MoneyFormat.Format(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin);
        first.text = coin;
        second.text = coin;
    }

    public void OnClickBetList() { SetPageData((int)LiveLottery.BetList); }
    public void OnClickTransaction() { SetPageData((int)LiveLottery.Transaction); }
    public void OnClickNumber() { SetPageData((int)LiveLottery.Number); }
    public void OnClickSetting() { SetPageData((int)LiveLottery.Setting); }

    // Exit leaves the lottery room (the game's leave reply takes the player back to the lobby) and closes the shell.
    public void OnClickExit()
    {
        MonoSingleton<LobbyManager>.GetInstance().SendBackLobby();
        UIManager.ClosePage(UIManager.LotteryPage);
    }
}
