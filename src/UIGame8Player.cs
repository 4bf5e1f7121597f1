/*
 * Drives one seat on a dice table: seat number, avatar, name, chip count, bander marker, dice
 * result and the win or loss popup. Seat data comes in through ClearChairData and Restore, and
 * curChairJeeton holds the chip count that Show, Hide and the setters print. A result goes through
 * playFlyEffect, which stores the final count and starts a coroutine. After 1.5 s that coroutine
 * shows the change label and then counts the chip text up with playChangeAmination. The sit
 * button's listener exists only while the object is enabled, and a click sends a seat request and
 * opens the take-coin page. Many public methods just forward to another method with the same
 * arguments.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using DaduProto;

public class UIGame8Player : MonoBehaviour
{
    [SerializeField] GameObject imgSit;

    [SerializeField] GameObject imgBander;

    public delegate void Callback();

    [SerializeField] Image sitNum;
    /// <summary>
    /// Indexed by the zero-based chair number passed to ClearChairData, so it needs one sprite per
    /// chair.
    /// </summary>
    [SerializeField] Sprite[] sitNums;
    [SerializeField] GameObject imgWait;
    [SerializeField] GameObject grey;
    [SerializeField] Text playerName;
    [SerializeField] Text playerJetton;
    //玩家得分
    [SerializeField] Text addCoinNum;
    [SerializeField] GameObject mCoin;
    [SerializeField] Image sieveNum;
    /// <summary>
    /// Indexed by the dice total when it is below 10, or by total % 10 when it is 10 or more, so it
    /// needs ten sprites for indices 0 to 9.
    /// </summary>
    [SerializeField] Sprite[] sieveNums;
    [SerializeField] GameObject win;
    /// <summary>
    /// Restore reads indices 0 to 5 and needs at least six sprites: 1, 2 and 3 for the local
    /// player's seat, and 0, 4 and 5 for other seats.
    /// </summary>
    [SerializeField] Sprite[] coinBg;
    /// <summary>
    /// Index 0 is the arrow for a gain and index 1 the arrow for a loss, as chosen in
    /// playFlyEffect.
    /// </summary>
    [SerializeField] Sprite[] arrows;
    [SerializeField] GameObject winOrLoss;
    [SerializeField] GameObject winOrLoss1;
    [SerializeField] GameObject leftDice;
    [SerializeField] GameObject greyMask;
    [SerializeField] GameObject selfCircle;
    private Tween chipTween;
    /// <summary>
    /// Vector3.zero means "not captured yet". BanderBuy stores the bander image's world position
    /// here the first time it shows the image.
    /// </summary>
    Vector3 mInitPos = Vector3.zero;
    /// <summary>
    /// Stays -1 until ClearChairData runs, then holds chairID + 1. Outgoing requests subtract 1
    /// again to get the zero-based seat.
    /// </summary>
    int mChairID = -1;
    /// <summary>
    /// Captured in Start. Update pins the bander image's local position to this value.
    /// </summary>
    Vector3 banderPos = Vector3.zero;
    private int mSelf;
    string mRoomID;
    string myName;
    long curChairJeeton;
    public bool isBander;

    public string PlayerName
    {
        get { return myName; }
        set { myName = value; }
    }

    public string MyName
    {
        get { return myName; }
        set { myName = value; }
    }

    public long CurChairJeeton
    {
        get { return curChairJeeton; }
    }

    public long ChairJeeton
    {
        get { return curChairJeeton; }
    }

    public void HideWin(bool tSh)
    {
        win.SetActive(tSh);
    }

    /// <summary>
    /// Same body as Show. StopAllCoroutines cancels a pending win or loss reveal or delayed dice
    /// total, but DOTween tweens already started keep running. The chip label is reprinted from
    /// curChairJeeton, so the count in the field wins over any unfinished count-up text.
    /// </summary>
    public void Hide()
    {
        StopAllCoroutines();
        playerJetton.text = MoneyFormat.Format(curChairJeeton);
        greyMask.SetActive(false);
        win.SetActive(false);
        mCoin.SetActive(false);
        sieveNum.gameObject.SetActive(false);
        leftDice.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        addCoinNum.transform.parent.gameObject.SetActive(false);
        imgWait.SetActive(false);
        sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(false);
    }

    /// <summary>
    /// Holds only the most recent tween started by playChangeAmination and is cleared when that
    /// tween completes. When two tweens start back to back, as in showAddMoney, only the second is
    /// kept here.
    /// </summary>
    private Tweener mTablePotChange;

    void Start()
    {
        banderPos = imgBander.transform.localPosition;
    }

    public void SetShowGrey(bool a)
    {
        greyMask.SetActive(a);
    }

    void OnDestroy()
    {
        grey.GetComponent<Image>().sprite = null;
    }

    void ClearAvatar()
    {
        grey.GetComponent<Image>().sprite = null;
    }

    void OnSitBtnClick()
    {
        // The seat request goes out and the click sound plays before the balance check. Both
        // therefore happen even when the check then rejects the sit.
        SC_CMD_ROOM_ENTER_body scRoomEnter = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        CS_OPEN_INPUT_MONEY sendMsg = new CS_OPEN_INPUT_MONEY
        {
            cmd = 87,
            gameid = scRoomEnter.gameid,
            sitNum = mChairID - 1
        };
        var json = JsonUtility.ToJson(sendMsg);
        LMNetManager.SendRequest(json, false);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLICK));

        // The room's minimum buy-in comes from JSON stored as a string in the room-enter data.
        FixRoomTexasInfo m_Panel = JsonUtility.FromJson<FixRoomTexasInfo>(scRoomEnter.roomInfo.fixRoomPrivate);

        // A balance below minGold shows the tip and returns, so mSelf keeps its earlier value and
        // no take-coin page opens.
        if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < m_Panel.minGold)
        {
            Debug.Log("钱数太少坐不下去");
            UIGame8Root.GetInstance().ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }
        mSelf = mChairID;
        Debug.Log("坐下:" + mChairID);

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundKey.GAME2_SITIN);

        GameObject obj = UIManager.OpenBundlePage(UIManager.BandarBuy, SharedKeys.BandarBundle);
        if (obj != null)
        {
            UITakeCoinPage uiPage = obj.GetComponent<UITakeCoinPage>();
            if (uiPage != null)
            {
                AccountBaseInfo accountBaseInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                // Passes the account coin both as the current balance and as the third amount,
                // with minGold as the lower bound and the zero-based seat for the sit-down mode.
                uiPage.OpenTakeCoinPage(accountBaseInfo.coin, m_Panel.minGold, accountBaseInfo.coin, scRoomEnter.gameid, mRoomID, UITakeCoinPage.OPENTYPE_SITDOWN, mChairID - 1, false);
            }
        }
    }

    void OnSitClick()
    {
        OnSitBtnClick();
    }

    /// <summary>
    /// Pairs with OnDisable so the sit button has this handler only while the seat object is
    /// active.
    /// </summary>
    void OnEnable()
    {
        imgSit.GetComponent<Button>().onClick.AddListener(OnSitBtnClick);
    }

    /// <summary>
    /// curChairJeeton jumps to dstJetton at once, while the label catches up after the delayed
    /// coroutine. On a gain the popup shows dstJetton - srcJetton and the count-up starts from that
    /// difference. On a loss it shows changeJetton and starts from dstJetton + changeJetton.
    /// Example loss with changeJetton 200 and dstJetton 800: the label reads 200 and the count-up
    /// runs from 1000 to 800.
    /// </summary>
    public void playFlyEffect(Boolean isAdd, long srcJetton, long changeJetton, long dstJetton, long delayTime)
    {
        mCoin.SetActive(false);
        curChairJeeton = dstJetton;
        if (isAdd)
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];
            StartCoroutine(PlayWindChipTextAmination(true, srcJetton, dstJetton, delayTime, dstJetton - srcJetton));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
        else
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[1];
            StartCoroutine(PlayWindChipTextAmination(true, changeJetton, dstJetton, delayTime, dstJetton + changeJetton));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.red;
        }
    }

    public void ShowFlyEffect(bool isAdd, long srcJetton, long changeJetton, long dstJetton, long delayTime)
    {
        playFlyEffect(isAdd, srcJetton, changeJetton, dstJetton, delayTime);
    }

    /// <summary>
    /// Resets every transient overlay on the seat and reprints curChairJeeton, with the same steps
    /// as Hide.
    /// </summary>
    public void Show()
    {
        StopAllCoroutines();
        playerJetton.text = MoneyFormat.Format(curChairJeeton);
        greyMask.SetActive(false);
        win.SetActive(false);
        mCoin.SetActive(false);
        sieveNum.gameObject.SetActive(false);
        leftDice.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        addCoinNum.transform.parent.gameObject.SetActive(false);
        imgWait.SetActive(false);
        sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置sitImage
    /// </summary>
    /// <param name="a"></param>
    public void SetSitState(bool a)
    {
        imgSit.SetActive(a);
    }

    public void ShowSitImage(bool a)
    {
        imgSit.SetActive(a);
    }

    /// <summary>
    /// Changes the stored count and the label at the same moment, without any tween.
    /// </summary>
    public void SetCurChairJeeton(long a)
    {
        curChairJeeton = a;
        playerJetton.text = MoneyFormat.Format(a);
    }

    public void SetChairJeeton(long a)
    {
        curChairJeeton = a;
        playerJetton.text = MoneyFormat.Format(a);
    }

    /// <summary>
    /// Hides the sit button, the bander image, both win/loss labels, the add-coin badge and the win
    /// marker. Restore calls it, so a restored seat starts with no bander image whatever its flag
    /// says.
    /// </summary>
    private void LeftCommonPool()
    {
        imgSit.SetActive(false);
        imgBander.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(false);
        win.SetActive(false);
    }

    private void HideChairState()
    {
        LeftCommonPool();
    }

    /// <summary>
    /// Tweens a float from addValue to srcJetton over duration seconds. At each step it floors the
    /// value and clamps it to 9999999999. It then writes the value zero-padded to 9 digits when
    /// isBoxDiff, through MoneyFormat when isDecimalDivide, or as plain digits otherwise, and then
    /// calls dealDifferennt.
    /// </summary>
    public void playChangeAmination(long srcJetton, Text dstText, bool isBoxDiff, bool isDecimalDivide, Callback dealDifferennt = null, long addValue = 0, bool isShowPlusPreFix = false, float duration = 0.5f)
    {
        mTablePotChange = DOTween.To((r) =>
        {
            long r1 = (long)Mathf.Floor(r);
            long r2 = r1;
            if (r2 > 9999999999)
            {
                r2 = 9999999999;
            }
            string str = r2.ToString();
            if (isBoxDiff)
            {
                str = str.PadLeft(9, '0');
            }
            else if (isDecimalDivide)
            {
                str = MoneyFormat.Format(r2);
            }
            dstText.text = str;
            if (dealDifferennt != null)
            {
                dealDifferennt();
            }
        }, addValue, srcJetton, duration).OnComplete(() =>
        {
            mTablePotChange = null;
            if (isBoxDiff)
            {
                dstText.text = srcJetton.ToString().PadLeft(9, '0');
            }
            else if (isDecimalDivide)
            {
                // A "+" is added only in the MoneyFormat branch, and only for a positive final
                // value when isShowPlusPreFix is set.
                if (isShowPlusPreFix && srcJetton > 0)
                {
                    dstText.text = "+" + MoneyFormat.Format(srcJetton);
                }
                else
                {
                    dstText.text = MoneyFormat.Format(srcJetton);
                }
            }
            else
            {
                dstText.text = srcJetton.ToString();
            }
        });
    }

    public void PlayJettonChange(long srcJetton, Text dstText, bool isBoxDiff, bool isDecimalDivide, Callback dealDifferennt = null, long addValue = 0, bool isShowPlusPreFix = false, float duration = 0.5f)
    {
        playChangeAmination(srcJetton, dstText, isBoxDiff, isDecimalDivide, dealDifferennt, addValue, isShowPlusPreFix, duration);
    }

    /// <summary>
    /// 显示庄家图
    /// </summary>
    /// <param name="tTh"></param>
    public void ResetBanderImage(bool tTh)
    {
        imgBander.SetActive(tTh);
    }

    public void SetBanderActive(bool a)
    {
        imgBander.SetActive(a);
    }

    /// <summary>
    /// Returns null when the bander image is inactive on its own (activeSelf), even if a parent is
    /// what hides it.
    /// </summary>
    public Transform GetBanderTransform()
    {
        if (imgBander.gameObject.activeSelf)
        {
            return imgBander.transform;
        }
        return null;
    }

    public Transform GetBanderImage()
    {
        if (imgBander.gameObject.activeSelf)
        {
            return imgBander.transform;
        }
        return null;
    }

    /// <summary>
    /// Removes the same handler that InitSitState and OnEnable add.
    /// </summary>
    void ResetSitState()
    {
        imgSit.GetComponent<Button>().onClick.RemoveListener(OnSitBtnClick);
    }

    void InitSitState()
    {
        imgSit.GetComponent<Button>().onClick.AddListener(OnSitBtnClick);
    }


    /// <summary>
    /// 设置桌子按钮显示(用于庄家buyin)
    /// </summary>
    /// <param name="tTh"></param>
    public void SetDeskShowBtn(bool tTh)
    {
        // Despite the name, this toggles the grey mask overlay on the seat, not a button.
        greyMask.SetActive(tTh);
    }

    /// <summary>
    /// 设置桌子按钮的押注状态
    /// </summary>
    /// <param name="tMink"></param>
    /// <param name="tMax"></param>
    /// <param name="mstack"></param>
    /// <param name="chairId"></param>
    public void SetDeskBtnForStake(int tMink, int tMax, long mstack, int chairId)
    {
        // Opens or fetches the bander stakes page and passes it the stake limits and stack for
        // this chair. Nothing happens if the page or its component can't be found.
        GameObject obj = UIManager.OpenBundlePage(UIManager.BandarStakes, SharedKeys.BandarBundle);
        if (obj != null)
        {
            UIBandarStakesPage page = obj.GetComponent<UIBandarStakesPage>();
            if (page != null)
            {
                page.RefreshStakeBtn(tMink, tMax, mstack, chairId);
            }
        }
    }

    void OnDisable()
    {
        imgSit.GetComponent<Button>().onClick.RemoveListener(OnSitBtnClick);
    }
    /// <summary>
    /// Both tweens use the 0.5 s duration. The chip label runs from chargeJetton to chargeJetton,
    /// so it shows that value for the whole tween. The add-coin label counts up from 0 to
    /// addAmount, and ResizeAddCoinBg runs at every step so its background follows the text width.
    /// </summary>
    public void showAddMoney(bool show, long addAmount, long chargeJetton, bool tweenFlag = true, bool addStatus = false)
    {
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(show);
        long curJetton = 0;
        curJetton = chargeJetton;

        if (tweenFlag)
        {
            playChangeAmination(curJetton, playerJetton, false, true, null, chargeJetton, false, 0.5f);
            playChangeAmination(addAmount, addCoinNum, false, true, ResizeAddCoinBg, 0, false, 0.5f);
        }
        else
        {
            playerJetton.text = MoneyFormat.Format(curJetton);
            addCoinNum.text = MoneyFormat.Format(addAmount);
        }
    }

    /// <summary>
    /// Same behaviour as showAddMoney, step for step.
    /// </summary>
    public void updateChairStatus(bool show, long addAmount, long chargeJetton, bool tweenFlag = true, bool addStatus = false)
    {
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(show);
        long curJetton = 0;
        curJetton = chargeJetton;

        if (tweenFlag)
        {
            playChangeAmination(curJetton, playerJetton, false, true, null, chargeJetton, false, 0.5f);
            playChangeAmination(addAmount, addCoinNum, false, true, ResizeAddCoinBg, 0, false, 0.5f);
        }
        else
        {
            playerJetton.text = MoneyFormat.Format(curJetton);
            addCoinNum.text = MoneyFormat.Format(addAmount);
        }
    }

    /// <summary>
    /// Sizes the background to the text's preferred width plus 50, at height 26, and places the
    /// icon 5 units inside its left edge. Example: a width of 100 gives a background of 150 and an
    /// icon x of -70.
    /// </summary>
    void ResizeAddCoinBg()
    {
        float width = addCoinNum.preferredWidth;
        addCoinNum.transform.parent.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(width + 50, 26);
        addCoinNum.transform.parent.Find("Image").localPosition = new Vector3(-(width + 50) / 2 + 5, 0, 0);
    }

    void RefreshAddCoinBg()
    {
        ResizeAddCoinBg();
    }

    public void SetShowDeskBtnForDynamic(int tMink, int tMax, long mstack, int chairId)
    {
        GameObject obj = UIManager.OpenBundlePage(UIManager.BandarStakes, SharedKeys.BandarBundle);
        if (obj != null)
        {
            UIBandarStakesPage page = obj.GetComponent<UIBandarStakesPage>();
            if (page != null)
            {
                page.RefreshStakeBtn(tMink, tMax, mstack, chairId);
            }
        }
    }

    /// <summary>
    /// When showing, the image starts at tras's world position if one is given, and at mInitPos
    /// otherwise. The returned tween moves it back to mInitPos with duration 0, which is a jump and
    /// not a glide. When hiding, it returns null.
    /// </summary>
    public Tween BanderBuy(bool show, Transform tras = null, bool isTween = false)
    {
        if (show)
        {
            imgBander.gameObject.SetActive(true);
            if (mInitPos == Vector3.zero)
            {
                mInitPos = imgBander.transform.position;
            }
            if (tras != null)
            {
                imgBander.transform.position = tras.position;
            }
            else
            {
                imgBander.transform.position = mInitPos;
            }
            return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0);
        }
        else
        {
            imgBander.gameObject.SetActive(false);
            return null;
        }
    }

    public Tween PlayBanderBuy(bool show, Transform tras, bool isTween = false)
    {
        return BanderBuy(show, tras, isTween);
    }

    /// <summary>
    /// Any local move of the bander image, for example by BanderBuy, is reverted on the next frame,
    /// because the position is pinned to banderPos.
    /// </summary>
    void Update()
    {
        if (imgBander.transform.localPosition != banderPos)
        {
            imgBander.transform.localPosition = banderPos;
        }
    }

    void OnActivate()
    {
        if (imgBander.transform.localPosition != banderPos)
        {
            imgBander.transform.localPosition = banderPos;
        }
    }

    /// <summary>
    /// Stores the current local position so that Update and OnActivate pin the image there from
    /// then on.
    /// </summary>
    void OnDeactivate()
    {
        banderPos = imgBander.transform.localPosition;
    }

    /// <summary>
    /// Needs greyMask to have at least two children, because GetChild throws for a missing index.
    /// Only the first two children are toggled.
    /// </summary>
    public void SetShouldWait(bool should)
    {
        imgWait.SetActive(should);
        for (int i = 0; i < 2; i++)
        {
            greyMask.transform.GetChild(i).gameObject.SetActive(should);
        }
    }

    public void SetWaitState(bool should)
    {
        SetShouldWait(should);
    }

    /// <summary>
    /// chairID must be a valid index into sitNums. The chip field goes to 0 but the chip label
    /// keeps its text until Show, Hide or a setter reprints it.
    /// </summary>
    public void ClearChairData(string roomID, int chairID)
    {
        grey.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.GetComponent<Image>().sprite = null;
        playerName.text = string.Empty;
        sitNum.sprite = sitNums[chairID];
        curChairJeeton = 0;
        isBander = false;
        mRoomID = roomID;
        mChairID = chairID + 1;
        myName = string.Empty;
    }

    public void ResetChairData(string roomID, int chairID)
    {
        ClearChairData(roomID, chairID);
    }

    /// <summary>
    /// 设置自己是否胜利
    /// </summary>
    /// <param name="tSh"></param>
    public void SetWinOrLoss(bool tSh)
    {
        win.SetActive(tSh);
    }

    /// <summary>
    /// 显示胜利(true)or失败(false)的动画
    /// </summary>
    /// <param name="show"></param>
    /// <param name="winCoin">胜利</param>
    /// <param name="dstJetton"></param>
    /// <param name="delayTime"></param>
    /// <param name="retAmout"></param>
    IEnumerator PlayWinOrLossAmination(bool show, long winCoin, long dstJetton, long delayTime, long retAmout = 0)
    {
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);
        winOrLoss.SetActive(show);
        winOrLoss1.SetActive(show);
        winOrLoss.transform.Find("Text").GetComponent<Text>().text = MoneyFormat.Format(winCoin);
        // Background and icon are sized from the text width in the same way as in ResizeAddCoinBg.
        float width = winOrLoss.transform.Find("Text").GetComponent<Text>().preferredWidth;
        winOrLoss.transform.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(width + 50, 26);
        winOrLoss.transform.Find("Image").localPosition = new Vector3(-(width + 50) / 2 + 5, 0, 0);
        // The second label grows from 0.3 to full scale while the first rises from y -78 to 34,
        // both over 1 s.
        winOrLoss1.GetComponent<RectTransform>().localScale = new Vector3(0.3f, 0.3f, 0.3f);
        winOrLoss.GetComponent<RectTransform>().localPosition = new Vector3(6.7f, -78, 0);
        winOrLoss1.transform.DOScale(new Vector3(1, 1, 1), 1);
        // Only a positive amount or a zero delayTime counts the chip label up after the rise.
        // Otherwise the label keeps whatever text it had.
        if (winCoin > 0 || delayTime == 0)
        {
            winOrLoss.transform.DOLocalMoveY(34, 1).OnComplete(() =>
            {
                playChangeAmination(dstJetton, playerJetton, false, true, null, retAmout, false, 0.5f);
            });
        }
        else
        {
            winOrLoss.transform.DOLocalMoveY(34, 1);
        }

    }

    /// <summary>
    /// An empty or missing icon falls back to head sprite 0. Any other text must parse as an int,
    /// or int.Parse throws a FormatException.
    /// </summary>
    public void Restore(ClientProto.RoomMember memberData, bool isSelfChair, bool isBander)
    {
        grey.SetActive(true);
        string icon = memberData.icon;
        int selfIcon = 0;
        if(icon == null || ((icon != null) && icon.Length == 0))
        {
            selfIcon = 0;
        }
        else
        {
            selfIcon = int.Parse(icon);
        }

        grey.GetComponent<Image>().sprite = UIManager.GetHeadSprite(selfIcon);
        this.isBander = isBander;
        playerName.text = memberData.name;
        myName = memberData.name;
        LeftCommonPool();
        curChairJeeton = memberData.jetton;
        playerJetton.text = MoneyFormat.Format(memberData.jetton);
        // The local player's seat gets the highlight circle and its own coin sprites, while other
        // seats use the alternate set.
        if (isSelfChair)
        {
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[1];
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[2];
            grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[1];
            grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[3];
            selfCircle.SetActive(true);
            winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[1];
        }
        else
        {
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[0];
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[4];
            grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[0];
            grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[5];
            selfCircle.SetActive(false);
            winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[0];
        }
    }

    public void RestoreChair(ClientProto.RoomMember memberData, bool isSelfChair, bool isBander)
    {
        Restore(memberData, isSelfChair, isBander);
    }

    /// <summary>
    /// Forwards with srcJetton as the amount shown on the popup.
    /// </summary>
    IEnumerator PlayWindChipTextAmination(bool show, long srcJetton, long dstJetton, long delayTime, long retAmout = 0)
    {
        return PlayWinOrLossAmination(show, srcJetton, dstJetton, delayTime, retAmout);
    }

    /// <summary>
    /// 显示左下角的骰子点数
    /// </summary>
    /// <param name="direct">是否直接显示</param>
    /// <param name="sieve_one_point">骰子一点数</param>
    /// <param name="sieve_two_point">骰子二点数</param>
    public void ShowSieveAmination(bool direct = false, int sieve_one_point = 0, int sieve_two_point = 0)
    {
        leftDice.SetActive(true);
        leftDice.transform.Find("SieveOne").GetComponent<Animator>().SetInteger("Point", 7);
        leftDice.transform.Find("SieveOne (1)").GetComponent<Animator>().SetInteger("Point", 7);
        Debug.Log("进入筛子转动状态了");
        sieveNum.gameObject.SetActive(false);//总点数
        if (sieve_one_point != 0)
        {
            Debug.Log("左筛子的值为" + sieve_one_point + "右筛子为" + sieve_two_point);
            Animator animator = leftDice.transform.Find("SieveOne").GetComponent<Animator>();
            animator.SetInteger("Point", sieve_one_point);
            Animator animator1 = leftDice.transform.Find("SieveOne (1)").GetComponent<Animator>();
            animator1.SetInteger("Point", sieve_two_point);
            // When direct is true, the animators keep their new Point values and the total appears
            // only after Delay's 2.2 s wait. Otherwise both animators are played at once and the
            // total is shown immediately.
            if (direct)
            {
                StartCoroutine(Delay(animator, animator1, sieve_one_point, sieve_two_point));
            }
            else
            {
                animator.Play(1);
                animator1.Play(1);
                //总点数
                if (sieve_one_point + sieve_two_point >= 10)
                {
                    if (sieve_one_point == 6 && sieve_two_point == 6)
                    {
                        sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(true);
                    }
                    else
                    {
                        sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(false);
                        sieveNum.gameObject.SetActive(true);
                        int tempNum = (sieve_one_point + sieve_two_point) % 10;// 个位数
                        sieveNum.sprite = sieveNums[tempNum];
                    }
                }
                else
                {
                    sieveNum.gameObject.SetActive(true);
                    sieveNum.sprite = sieveNums[sieve_one_point + sieve_two_point];
                }
            }
        }
    }

    public void PlaySieveAmination(bool direct = false, int sieve_one_point = 0, int sieve_two_point = 0)
    {
        ShowSieveAmination(direct, sieve_one_point, sieve_two_point);
    }

    /// <summary>
    /// Repeats the total display from ShowSieveAmination after a 2.2 s wait. The animator
    /// parameters are passed in but not read.
    /// </summary>
    IEnumerator Delay(Animator animator, Animator animator1, int sieve_one_point, int sieve_two_point)
    {
        yield return new WaitForSeconds(2.2f);
        //总点数
        if (sieve_one_point + sieve_two_point >= 10)
        {
            if (sieve_one_point == 6 && sieve_two_point == 6)
            {
                sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(true);
            }
            else
            {
                sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(false);
                sieveNum.gameObject.SetActive(true);
                int tempNum = (sieve_one_point + sieve_two_point) % 10;// 个位数
                sieveNum.sprite = sieveNums[tempNum];
            }
        }
        else
        {
            sieveNum.gameObject.SetActive(true);
            sieveNum.sprite = sieveNums[sieve_one_point + sieve_two_point];
        }
    }

    /// <summary>
    /// Returns Delay's enumerator, which does nothing until it is started as a coroutine.
    /// </summary>
    IEnumerator DelayShowSieve(Animator animator, Animator animator1, int sieve_one_point, int sieve_two_point)
    {
        return Delay(animator, animator1, sieve_one_point, sieve_two_point);
    }
}
