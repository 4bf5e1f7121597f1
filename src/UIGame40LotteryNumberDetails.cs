/*
 * Shows the winners of one lottery period in two parallel layouts, a wide one (winner, txtTitle,
 * close) and a compact one (winnerS, txtTitleS, closeS). QueryWinnerDetail opens the network tips
 * page, sends a JSON request and subscribes CountryWinner to event 44. CountryWinner then closes
 * that page, sets both titles and fills up to five rows per layout. LateUpdate keeps the compact
 * rows sized to their name text. Click listeners follow enable and disable, and the event listener
 * is dropped on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UIGame40LotteryNumberDetails : MonoBehaviour
{
    [SerializeField]
    private GameObject[] winner;
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Button close;
    [SerializeField]
    private GameObject[] winnerS;
    [SerializeField]
    private Text txtTitleS;
    [SerializeField]
    private Button closeS;
    private void LateUpdate()
    {
        // Only the first compact row is checked; when its height differs from its TextName height,
        // all five rows are resized.
        if (winnerS[0].GetComponent<RectTransform>().sizeDelta.y != winnerS[0].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y)
        {
            for (int num = 0; num < 5; num++)
            {
                // Example: a TextName height of 40 gives a row of 600 by 100. This margin of 60
                // replaces the 20 set in CountryWinner.
                winnerS[num].GetComponent<RectTransform>().sizeDelta = new Vector2(600f, winnerS[num].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y + 60f);
            }
        }
    }
    private void OnDestroy()
    {
        UnregisterEvent();
    }
    /// <summary>
    /// The two arguments are passed straight through as period and country.
    /// </summary>
    public void QueryWinnerDetailBtn(string ids, int type)
    {
        QueryWinnerDetail(ids, type);
    }
    private void Update()
    {
    }
    private void Start()
    {
    }
    private void RemoveClickActions()
    {
        // A new delegate to the same method on the same instance compares equal, so this removes
        // the listener added in AddClickActions.
        close.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnclickClose));
        closeS.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnclickClose));
    }
    public void QueryWinnerDetail(string period, int country)
    {
        Debug.Log("查询中奖号码的人数");
        // This page stays open until CountryWinner closes it.
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        string json = JsonUtility.ToJson(new ClientProto.CS_WIN_WINNER_Lottery { cmd = 108, periode = period, countryType = country });
        LMNetManager.SendRequest(json, false);
        // Removing before adding leaves one subscription, however many times a query is sent.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(44, CountryWinner);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(44, CountryWinner);
    }
    private void CountryWinner(int eventId, object data)
    {
        ClientProto.SC_WIN_WINNER_LOTTERY response = (ClientProto.SC_WIN_WINNER_LOTTERY)data;
        UIManager.ClosePage(UIManager.NetTipsPage);
        string text = string.Empty;
        // A countryType outside 1 to 6 leaves the label empty, so the title starts with "-".
        switch (response.countryType)
        {
            case 1:
                text = "INDOLOTERE 11.30";
                break;
            case 3:
                text = "CHINA4D";
                break;
            case 2:
                text = "KOREA";
                break;
            case 4:
                text = "SINGAPORE";
                break;
            case 5:
                text = "SINGAPORE49";
                break;
            case 6:
                text = "INDOLOTERE 17.30";
                break;
        }
        // Example: countryType 3 with periode "123" gives "CHINA4D-123 Winner".
        txtTitle.text = text + "-" + response.periode + " Winner";
        txtTitleS.text = text + "-" + response.periode + " Winner";
        // There are always five slots. Details beyond the fifth are ignored, and slots with no
        // detail are hidden.
        for (int i = 0; i < 5; ++i)
        {
            if (i < response.detail.Length)
            {
                // A gameShow other than these three leaves TextType with its previous text.
                switch (response.detail[i].gameShow)
                {
                    case "2D_FRONT":
                        winner[i].transform.Find("TextType").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAMETYPE_2DFRONT);
                        winnerS[i].transform.Find("TextType").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAMETYPE_2DFRONT);
                        break;
                    case "2D_MIDDLE":
                        winner[i].transform.Find("TextType").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAMETYPE_2DMIDDLE);
                        winnerS[i].transform.Find("TextType").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAMETYPE_2DMIDDLE);
                        break;
                    case "2D_REAR":
                        winner[i].transform.Find("TextType").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAMETYPE_2DREAR);
                        winnerS[i].transform.Find("TextType").GetComponent<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAMETYPE_2DREAR);
                        break;
                }
                winner[i].transform.Find("TextName").GetComponent<Text>().text = response.detail[i].winner;
                // Wide rows are 943.4 wide, with 120 added to the name height. Example: a name
                // height of 40 gives 943.4 by 160.
                winner[i].GetComponent<RectTransform>().sizeDelta = new Vector2(943.4f, winner[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y + 120f);
                winner[i].SetActive(true);
                winnerS[i].transform.Find("TextName").GetComponent<Text>().text = response.detail[i].winner;
                winnerS[i].GetComponent<RectTransform>().sizeDelta = new Vector2(600f, winnerS[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y + 20f);
                Debug.Log("高度为：" + winnerS[i].transform.Find("TextName").GetComponent<RectTransform>().sizeDelta.y);
                winnerS[i].SetActive(true);
            }
            else
            {
                // Hidden rows keep their old text until a later response fills them.
                winner[i].SetActive(false);
                winnerS[i].SetActive(false);
            }
        }
    }
    private void AddClickActions()
    {
        close.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnclickClose));
        closeS.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnclickClose));
    }
    private void OnDisable()
    {
        // Pairs with OnEnable, so repeated enabling does not stack duplicate click handlers.
        RemoveClickActions();
    }
    private void UnregisterEvent()
    {
        // Uses the same event id and handler as QueryWinnerDetail, so a pending response is not
        // delivered after destruction.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(44,CountryWinner);
    }
    private void OnEnable()
    {
        AddClickActions();
    }
    private void OnclickClose()
    {
        // Both close buttons close the whole page through UIManager.
        UIManager.ClosePage(UIManager.LotteryNumbarDetails);
    }
}
