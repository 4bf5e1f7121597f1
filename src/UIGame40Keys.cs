/*
 * Drives the bet keypad and forwards each action to the UIGame40Root singleton. Number keys report
 * press and release through ButtonPointerDown callbacks wired in Start. A press records the time
 * and the pressed key's ImageBig child, Update shows that child once the hold passes one second,
 * and release hides it and sends the key's name, parsed as an integer, to ShowAllBet. Delete,
 * Lucky, Confirm, AddSlip and LastAmount call root methods when clicked. Several public methods
 * grey a button out by dropping its image and label alpha to 0.2 and disabling the Button
 * component. ShowPay toggles the pay area and resizes img according to the saved Screen
 * preference.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIGame40Keys : MonoBehaviour
{
    [SerializeField]
    private Button luckly;//lucky下注按钮
    [SerializeField]
    private Button delete;//delete下注按钮
    [SerializeField]
    private Button confirm;//确认下注按钮
    [SerializeField]
    private GameObject[] numItems;
    [SerializeField]
    private GameObject payObj;
    [SerializeField]
    private GameObject textTitle;
    [SerializeField]
    private Button payBet;
    [SerializeField]
    private RectTransform img;
    [SerializeField]
    private GameObject imgMask;

    [Space(10)]
    [Header("Vertical")]

    [SerializeField]
    private Button AddSlip;//添加一页按键

    [SerializeField]
    private Button LastAmount;//添加上笔按键

    /// <summary>
    /// 是否开始长按计时 
    /// </summary>
    private bool clickD = false;
    //长按开始记录
    private float firstTime;
    //当前的图片
    private GameObject curImage;

    //下注数字（1，2，3，）
    private string betNum = string.Empty;

    //AddSlip 是否为灰色
    public void SetAddSlipEnabled(bool enable)
    {
        // AddSlip is fully opaque and clickable when enabled; otherwise it drops to alpha 0.2 with
        // the Button component disabled. AddSlip must have a direct child named Text.
        if (enable)
        {
            AddSlip.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            AddSlip.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            AddSlip.GetComponent<Button>().enabled = true;
        }
        else
        {
            AddSlip.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            AddSlip.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            AddSlip.GetComponent<Button>().enabled = false;
        }
    }

    //AddSlip 是否为灰色
    public void bddn(bool enable)
    {
        // Applies the same state to AddSlip as SetAddSlipEnabled.
        if (enable)
        {
            AddSlip.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            AddSlip.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            AddSlip.GetComponent<Button>().enabled = true;
        }
        else
        {
            AddSlip.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            AddSlip.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            AddSlip.GetComponent<Button>().enabled = false;
        }
    }

    private void OnNumPointerDown(PointerEventData eventData)
    {
        Debug.Log("鼠标按下");
        clickD = true;
        firstTime = Time.time;
        // The object under the pointer must have a direct child named ImageBig. If it does not,
        // Transform.Find returns null and reading gameObject from it throws.
        curImage = eventData.pointerCurrentRaycast.gameObject.transform.Find("ImageBig").gameObject;
    }

    /// <summary>
    /// 设置Lucky按钮的颜色
    /// </summary>
    public void RefreshLuckyButton()
    {
        Debug.Log("当前游戏的ID为：" + UIGame40Root.GetInstance().curGameId + "当前的DrowRowpID为：" + UIGame40Root.GetInstance().currentItem);
        // Lucky is usable only while btnData holds the enum's default (zero) value and currentItem
        // is neither 2 nor 3. Any other combination greys it out.
        if (UIGame40Root.GetInstance().btnData == default(UIGame40Root.BtnMode) && UIGame40Root.GetInstance().currentItem != 2 && UIGame40Root.GetInstance().currentItem != 3)
        {
            luckly.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            luckly.GetComponent<Button>().enabled = true;
        }
        else
        {
            luckly.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            luckly.GetComponent<Button>().enabled = false;
        }
    }

    private void OnLucky()
    {
        UIGame40Root.GetInstance().SetAllCoin();
    }

    /// <summary>
    /// Performs the same steps as ShowPay.
    /// </summary>
    public void bddo(bool show)
    {
        payObj.SetActive(show);
        // PlayerPrefs returns 0 for a missing Screen key, so without a saved value the second
        // branch runs.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (show)
            {
                img.sizeDelta = new Vector2(1122, 156);
            }
            else
            {
                // Hiding shrinks the height from 156 to 91 and also hides payBet's TextS child.
                // Showing does not turn TextS back on.
                img.sizeDelta = new Vector2(1122, 91);
                payBet.transform.Find("TextS").gameObject.SetActive(false);
            }
        }
        else
        {
            if (show)
            {
                // In this layout the width is copied from img's current anchoredPosition.x, and
                // only the height switches between 677 and 480.
                img.sizeDelta = new Vector2(img.anchoredPosition.x, 677);
            }
            else
            {
                img.sizeDelta = new Vector2(img.anchoredPosition.x, 480);
                payBet.transform.Find("TextS").gameObject.SetActive(false);
            }
        }
    }

    public void ShowPay(bool show)
    {
        payObj.SetActive(show);
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (show)
            {
                img.sizeDelta = new Vector2(1122, 156);
            }
            else
            {
                img.sizeDelta = new Vector2(1122, 91);
                payBet.transform.Find("TextS").gameObject.SetActive(false);
            }
        }
        else
        {
            if (show)
            {
                img.sizeDelta = new Vector2(img.anchoredPosition.x, 677);
            }
            else
            {
                img.sizeDelta = new Vector2(img.anchoredPosition.x, 480);
                payBet.transform.Find("TextS").gameObject.SetActive(false);
            }
        }
    }

    private void OnDelete()
    {
        // -1 is passed where a number key passes its parsed name.
        UIGame40Root.GetInstance().ShowAllBet(-1);
    }

    //LastAmount 是否为灰色
    public void SetLastAmountEnabled(bool enable)
    {
        // Both conditions must hold, so passing true while btnData is not bet still greys
        // LastAmount out.
        if (UIGame40Root.GetInstance().btnData == UIGame40Root.BtnMode.bet && enable)
        {
            LastAmount.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            LastAmount.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            LastAmount.GetComponent<Button>().enabled = true;
        }
        else
        {
            LastAmount.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            LastAmount.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            LastAmount.GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// Listeners are added in Start and removed in OnDestroy, so they stay attached while the
    /// object is disabled.
    /// </summary>
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnConfirm()
    {
        UIGame40Root.GetInstance().SubmitBet();
    }

    //LastAmount 是否为灰色
    public void bddm(bool enable)
    {
        // Applies the same rule to LastAmount as SetLastAmountEnabled.
        if (UIGame40Root.GetInstance().btnData == UIGame40Root.BtnMode.bet && enable)
        {
            LastAmount.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            LastAmount.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            LastAmount.GetComponent<Button>().enabled = true;
        }
        else
        {
            LastAmount.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            LastAmount.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            LastAmount.GetComponent<Button>().enabled = false;
        }
    }

    private void OnDestroy()
    {
        // Mirrors the listener registrations made in Start.
        delete.onClick.RemoveListener(OnDelete);
        luckly.onClick.RemoveListener(OnLucky);
        confirm.onClick.RemoveListener(OnConfirm);
        AddSlip.onClick.RemoveListener(OnAddSlip);
        LastAmount.onClick.RemoveListener(OnLastAmount);
    }

    private void OnNumPointerUp(PointerEventData eventData)
    {
        Debug.Log("退出长按 隐藏图片");
        clickD = false;
        // When curGameId is 14, btnData becomes bet before ShowAllBet runs, so later
        // SetLastAmountEnabled calls can enable LastAmount.
        if (UIGame40Root.GetInstance().curGameId == 14)
        {
            UIGame40Root.GetInstance().btnData = UIGame40Root.BtnMode.bet;
        }
        // The pressed key's GameObject name is the value sent, so keys must be named with integer
        // text such as 7. A non-numeric name makes int.Parse throw.
        UIGame40Root.GetInstance().ShowAllBet(int.Parse(eventData.pointerPress.name));
        // The image is hidden whether or not Update had shown it. Clearing curImage keeps a stale
        // reference from surviving to the next press.
        if (curImage != null)
        {
            curImage.SetActive(false);
            curImage = null;
        }
    }

    private void OnAddSlip()
    {
        UIGame40Root.GetInstance().AddSlip();
    }

    void Start()
    {
        for (int i = 0; i < numItems.Length; i++)
        {//添加按下按钮和离开按钮的回调
            // Assignment replaces any callback already on the item, and each entry in numItems
            // needs a ButtonPointerDown component.
            numItems[i].GetComponent<ButtonPointerDown>().onPointDown = OnNumPointerDown;
            numItems[i].GetComponent<ButtonPointerDown>().onPointUp = OnNumPointerUp;
        }
        delete.onClick.AddListener(OnDelete);
        luckly.onClick.AddListener(OnLucky);
        confirm.onClick.AddListener(OnConfirm);
        AddSlip.onClick.AddListener(OnAddSlip);
        // LastAmount gets a click handler only when Screen is not 1. In that case AddSlip and
        // LastAmount start greyed out until a caller enables them.
        if (PlayerPrefs.GetInt("Screen") != 1)
        {
            LastAmount.onClick.AddListener(OnLastAmount);
            SetAddSlipEnabled(false);
            SetLastAmountEnabled(false);
        }
    }

    void Update()
    {
        if (clickD)
        {
            // Fires once per press, because clickD is cleared here. A press at 3.0 s shows the
            // image on the first frame after 4.0 s. A release at 3.5 s clears clickD first, so the
            // image never shows.
            if (Time.time - firstTime > 1f)
            {
                Debug.Log("显示图片");
                clickD = false;
                if (curImage != null)
                {
                    curImage.SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// 设置Lucky按钮的颜色
    /// </summary>
    public void bddl()
    {
        // Applies the same rule to Lucky as RefreshLuckyButton.
        Debug.Log("当前游戏的ID为：" + UIGame40Root.GetInstance().curGameId + "当前的DrowRowpID为：" + UIGame40Root.GetInstance().currentItem);
        if (UIGame40Root.GetInstance().btnData == default(UIGame40Root.BtnMode) && UIGame40Root.GetInstance().currentItem != 2 && UIGame40Root.GetInstance().currentItem != 3)
        {
            luckly.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            luckly.GetComponent<Button>().enabled = true;
        }
        else
        {
            luckly.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            luckly.transform.Find("Text").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            luckly.GetComponent<Button>().enabled = false;
        }
    }

    private void OnLastAmount()
    {
        UIGame40Root.GetInstance().RepeatLastAmount();
    }
}
