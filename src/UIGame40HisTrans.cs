/*
 * Shows lottery history in pages of five rows, mirrored into two parallel sets of row objects and
 * page labels. RequestHistory or bdcw opens the network tip page, sends a query with cmd 106 and
 * subscribes OnHistoryReceived to event 11. The reply replaces his, closes the tip page, restarts
 * at page 1 and computes the page count. OnNextPage and OnLastPage move curTab within 1..allTab.
 * Paging and the reply each end in RefreshItems, which shows or hides the five rows and fills the
 * visible ones from his.nb. Button listeners follow enable and disable, while the event-11
 * subscription is only dropped in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame40HisTrans : MonoBehaviour
{
    //竖屏
    [SerializeField]
    private GameObject[] obj;
    [SerializeField]
    private Text txtTab;
    [SerializeField]
    private Button lastBtn;
    [SerializeField]
    private Button nextBtn;
    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private Button close2Btn;
    //横屏
    [SerializeField]
    private GameObject[] objS;
    [SerializeField]
    private Text txtTabS;
    [SerializeField]
    private Button lastBtnS;
    [SerializeField]
    private Button nextBtnS;
    [SerializeField]
    private Button closeBtnS;
    [SerializeField]
    private Button close2BtnS;

    void Start()
    {

    }
    private ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY his = new ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY();
    /// <summary>
    /// Pages are 1-based; curTab is reset to the first page when new history arrives.
    /// </summary>
    private int curTab = 1;
    /// <summary>
    /// Holds the page count as returned by Math.Ceiling. It is concatenated into the labels, so 3.0
    /// prints as 3.
    /// </summary>
    private double allTab = 1;

    /// <summary>
    /// 下一页
    /// </summary>
    private void OnNextPage()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.Lottery_CLICK));
        // Clamps at the last page, but the labels and rows are still redrawn when nothing changes.
        if (curTab < allTab)
        {
            curTab++;
        }
        txtTab.text = curTab + "/" + allTab;
        txtTabS.text = curTab + "/" + allTab;
        RefreshItems();
    }
    private void OnEnable()
    {
        lastBtn.onClick.AddListener(OnLastPage);
        nextBtn.onClick.AddListener(OnNextPage);
        closeBtn.onClick.AddListener(OnClose);
        close2Btn.onClick.AddListener(OnClose);

        lastBtnS.onClick.AddListener(OnLastPage);
        nextBtnS.onClick.AddListener(OnNextPage);
        closeBtnS.onClick.AddListener(OnClose);
        close2BtnS.onClick.AddListener(OnClose);
    }

    private void OnDisable()
    {
        lastBtn.onClick.RemoveListener(OnLastPage);
        nextBtn.onClick.RemoveListener(OnNextPage);
        closeBtn.onClick.RemoveListener(OnClose);
        close2Btn.onClick.RemoveListener(OnClose);

        lastBtnS.onClick.RemoveListener(OnLastPage);
        nextBtnS.onClick.RemoveListener(OnNextPage);
        closeBtnS.onClick.RemoveListener(OnClose);
        close2BtnS.onClick.RemoveListener(OnClose);
    }
    private void OnDestroy()
    {
        // The history subscription is not tied to OnDisable, so a reply that arrives while the
        // page is inactive is still handled.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, OnHistoryReceived);
    }

    /// <summary>
    /// 上一页
    /// </summary>
    private void OnLastPage()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.Lottery_CLICK));
        if (curTab > 1)
        {
            curTab--;
        }
        txtTab.text = curTab + "/" + allTab;
        txtTabS.text = curTab + "/" + allTab;
        RefreshItems();
    }
    private void RefreshItems()
    {
        int num = 0;
        // Rows on this page are five when the page is full, otherwise the remainder. With 12
        // entries, page 2 gives 10 <= 12, so 5 rows. Page 3 gives 15 > 12, so 12 % 5 = 2 rows,
        // entries 10 and 11. With no entries every row is hidden.
        if (curTab * 5 <= his.nb.Count)
        {
            num = 5;
        }
        else
        {
            num = his.nb.Count % 5;
        }

        for (int i = 0; i < 5; i++)
        {
            if (i >= num)
            {
                obj[i].SetActive(false);
                objS[i].SetActive(false);
                continue;
            }
            obj[i].SetActive(true);
            // Row i on page curTab maps to entry (curTab - 1) * 5 + i, and both layouts receive
            // the same entry.
            obj[i].GetComponent<UIGame40HisTransItem>().SetMove(his.nb[(curTab - 1) * 5 + i]);
            objS[i].SetActive(true);
            objS[i].GetComponent<UIGame40HisTransItem>().SetMove(his.nb[(curTab - 1) * 5 + i]);
        }
    }

    private void OnHistoryReceived(int eventId, object data)
    {
        his = (ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY)data;
        curTab = 1;
        UIManager.ClosePage(UIManager.NetTipsPage);
        // 12 entries give Ceiling(2.4) = 3 pages. An empty list gives 0, so the labels read 1/0.
        allTab = System.Math.Ceiling(his.nb.Count / 5f);
        txtTab.text = curTab + "/" + allTab;
        txtTabS.text = curTab + "/" + allTab;
        RefreshItems();
    }

    /// <summary>
    /// 显示请求
    /// </summary>
    public void RequestHistory()
    {
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        string json = JsonUtility.ToJson(new ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY() { cmd = 106, countryType = 0, isBetList = false });
        LMNetManager.SendRequest(json, false);
        // Removing before adding means repeated requests leave a single registration, as long as
        // removal matches the same method.
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, OnHistoryReceived);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, OnHistoryReceived); //订阅协议捕获处理
    }
    void Update()
    {

    }

    /// <summary>
    /// 关闭按钮事件
    /// </summary>
    private void OnClose()
    {
        //播放音效
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(LotterySoundId.Lottery_CLICK));
        UIManager.ClosePage(UIManager.LotteryTransction);
    }

    /// <summary>
    /// 显示请求
    /// </summary>
    public void bdcw()
    {
        // Performs the same steps as RequestHistory.
        UIManager.OpenPage(UIManager.NetTipsPage, false);
        string json = JsonUtility.ToJson(new ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY() { cmd = 106, countryType = 0, isBetList = false });
        LMNetManager.SendRequest(json, false);
        MonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(11, OnHistoryReceived);
        MonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(11, OnHistoryReceived); //订阅协议捕获处理
    }
}
