/*
 * Drives one seat's view at the card table: avatar, name, chip count, banker marker, the seat's
 * two cards, a card-reveal effect and win badges. Other game code calls the public methods in
 * round order. PlayStartGame flies the cards in, ShowSupriseCardEffect or ShowKaiCard reveals them
 * and computes the point total, DoWinCoinAction animates the payout, and playWinSequence clears
 * everything for the next round. The chip total lives in curChairJeeton, which the payout and
 * reset paths both read. DoTablePotChange is the shared counter animation behind every chip text,
 * and the sit-down button sends a network request and then opens the buy-in page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using ClientProto;
using AduQProto;

public class UIGame10Player : MonoBehaviour
{
    /// <summary>
    /// Called on every update step of a DoTablePotChange tween, not only at its end, so it suits
    /// per-frame layout work such as resizing a badge.
    /// </summary>
    public delegate void TablePotChangeCallback();

    //新加
    //==============
    [SerializeField]
    private GameObject imgSit; // 坐下
    [SerializeField]
    private GameObject imgBander; // banner
    [SerializeField]
    private GameObject imgWait; // 等待

    #region frame
    [SerializeField]
    private GameObject grey;

    [SerializeField]
    private Text playerName;

    [SerializeField]
    private Text playerJetton;

    [SerializeField]
    private Text addCoinNum;

    [SerializeField]
    private GameObject mCoin; //筹码    
    //==============
    [SerializeField]
    private Image sieveNum; // 数字
    [SerializeField]
    private Sprite[] sieveNums;
    [SerializeField]
    private GameObject win; // 赢
    [SerializeField]
    private Sprite[] coinBg;
    [SerializeField]
    private Sprite[] arrows;
    [SerializeField]
    private GameObject winOrLoss;
    [SerializeField]
    private GameObject winOrLoss1;

    //==============
    [SerializeField]
    private GameObject leftCard; // 主牌+手
    [SerializeField]
    private Image[] leftCardHand; // 主牌+手
    [SerializeField]
    private GameObject greyMask; // 灰色遮罩+ 等待
    [SerializeField]
    private GameObject selfCircle;
    #endregion frame

    //==============
    private int mSelf;
    /// <summary>
    /// Holds the seat index plus one, assigned by ClearCharImg; for example, chairID 3 is stored as
    /// 4 and OnStandUpBtnDowm sends 4 - 1 = 3 back to the server.
    /// </summary>
    private int mChairID = -1;
    private string mRoomID;
    [SerializeField]
    private GameObject mPsRootGo1; //前特效 1
    [SerializeField]
    private GameObject mPsRootGo2; //前特效 2

    [SerializeField]
    private Transform mRpStartTf; //惊喜卡飞入起始坐标
    [SerializeField]
    private Transform mRpEndTf1; //惊喜卡飞入结束坐标 1
    [SerializeField]
    private Transform mRpEndTf2; //惊喜卡飞入结束坐标 2

    [SerializeField]
    private Transform mRpStartTf_v; //惊喜卡飞入起始坐标
    [SerializeField]
    private Transform mRpEndTf1_v; //惊喜卡飞入结束坐标 1
    [SerializeField]
    private Transform mRpEndTf2_v; //惊喜卡飞入结束坐标 2

    [SerializeField]
    private Transform centerCard; // 屏幕中心卡的位置

    [SerializeField]
    private Image mSurpriseCardImg;//惊喜牌 1
    [SerializeField]
    private Image mSurpriseCardImg1; //惊喜牌 2

    [SerializeField]
    private Image mSurpriseCardImg_v;//惊喜牌 1
    [SerializeField]
    private Image mSurpriseCardImg1_v; //惊喜牌 2

    [SerializeField]
    private GameObject[] screenCard;


    [SerializeField]
    private Transform[] serCard;

    private Vector3 mInitPos = Vector3.zero;
    private Vector3 banderPos = Vector3.zero;

    /// <summary>
    /// Rest poses of the two reveal cards, captured in Start so that each reveal can put the cards
    /// back before animating them again; the _v pair is used when the seat is rotated.
    /// </summary>
    private Vector3 mCurTbCardL, mCurTbCardR, mCurTbCardL_v, mCurTbCardR_v, mCurTbScaleL, mCurTbScaleR;

    private SmGameState CurSceneStaus;

    /// <summary>
    /// Local targets of the two hand slots; StartRecoveryCard and the reveal coroutine both fly
    /// cards to these points.
    /// </summary>
    private Vector3 handCardL = new Vector3(-114, 21, 0);
    private Vector3 handCardR = new Vector3(-74.3f, 21, 0);
    private Vector3 screenCard1 = new Vector3(-46, -210, 0);
    private Vector3 screenCard2 = new Vector3(75, 210, 0);

    // 手牌回收
    public void StartRecoveryCard(int[] num)
    {
        Debug.Log("回收卡牌");
        // Both the loop and the tweens below assume num has at least two entries and screenCard at
        // least two objects.
        for (int i = 0; i < 2; i++)
        {
            UIGame10Root.GetInstance().SetImage(screenCard[i].GetComponent<Image>(), num[i]);
        }
        screenCard[0].SetActive(true);
        screenCard[1].SetActive(true);
        screenCard[0].transform.DOLocalMove(handCardL, 0.5f);
        screenCard[0].transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.5f);
        screenCard[0].transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);

        screenCard[1].transform.DOLocalMove(handCardR, 0.5f);
        screenCard[1].transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.5f);
        // Only the second card's rotate tween carries the completion handler; all six tweens last
        // 0.5 s, so both cards have arrived when it fires.
        screenCard[1].transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f).OnComplete(delegate ()
        {
            screenCard[0].SetActive(false);
            screenCard[1].SetActive(false);
            // The flown cards are hidden and the real hand shows the same faces, with backs off.
            ShowHandCard(num);
            ShowStakesCard(true, false, false);
        });
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs before any reveal, so these are the scene's authored poses;
        // ShowSupriseCardEffect restores them at its start.
        mCurTbCardL = mSurpriseCardImg.transform.localPosition;
        mCurTbCardR = mSurpriseCardImg1.transform.localPosition;
        mCurTbCardL_v = mSurpriseCardImg_v.transform.localPosition;
        mCurTbCardR_v = mSurpriseCardImg1_v.transform.localPosition;
        mCurTbScaleL = mSurpriseCardImg.transform.localScale;
        mCurTbScaleR = mSurpriseCardImg1.transform.localScale;
        // Update pins the banker marker to this local position every frame.
        banderPos = imgBander.transform.localPosition;
    }

    private void ResetPanel()
    {
        imgSit.SetActive(false);
        imgBander.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        // Hides the chip-added badge by name, so the grey object needs a child called
        // "ImageAddCoin".
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(false);
        win.SetActive(false);
    }

    public void playWinSequence()
    {
        // This stops every coroutine on this component, including a running reveal or win badge
        // timer; DOTween tweens already started keep running because they are not coroutines.
        StopAllCoroutines();
        // Shows the last stored total without animation, so a counter cut off mid-way is made
        // correct.
        playerJetton.text = MoneyFormat.Format(curChairJeeton);
        greyMask.SetActive(false);
        mCoin.SetActive(false);
        win.SetActive(false);
        sieveNum.gameObject.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        addCoinNum.transform.parent.gameObject.SetActive(false);
        imgWait.SetActive(false);
        mSurpriseCardImg.gameObject.SetActive(false);
        mSurpriseCardImg1.gameObject.SetActive(false);
        mPsRootGo1.SetActive(false);
        mPsRootGo2.SetActive(false);
        leftCard.SetActive(false);
        // 将牌的牌面复原
        leftCardHand[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
        leftCardHand[0].gameObject.SetActive(true);
        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(true);
        leftCardHand[1].transform.localRotation = Quaternion.Euler(Vector3.zero);
        leftCardHand[1].gameObject.SetActive(true);
        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(true);
        // Screen cards go back to scale 1 at their serCard anchors, undoing StartRecoveryCard's
        // shrink.
        ScreenCardAllOf();
    }

    public void ShowSieveNum()
    {
        sieveNum.gameObject.SetActive(true);
    }

    // The result closes the seat's reveal as the reveal effect's end does: its cards go with their
    // backs and the total shows.
    public void CloseBack()
    {
        ShowSurpriseCard(false);
    }

    // 游戏开始，主牌从屏幕中心飞入
    public void PlayStartGame()
    {
        Debug.Log("游戏开始运行");
        // Starts the cards at the screen-centre anchor, then slides them to the seat origin in 0.3
        // s.
        leftCard.transform.localPosition = centerCard.localPosition;
        leftCard.SetActive(true);
        leftCard.transform.DOLocalMove(new Vector3(0, 0, 0), 0.3f);
    }

    /*****************************
     * 显示开牌特效
     * ********************************/
    public IEnumerator ShowSupriseCardEffect(int[] num)
    {
        // First resets the effect roots and reveal cards, so a reveal started again does not begin
        // from the previous run's end pose.
        if (mPsRootGo1 != null && mPsRootGo2 != null)
        {
            mPsRootGo1.SetActive(false);
            mPsRootGo2.SetActive(false);
        }
        if (mSurpriseCardImg != null)
        {
            mSurpriseCardImg.gameObject.SetActive(false);
            mSurpriseCardImg.transform.localScale = mCurTbScaleL;
            // Tests the quaternion's z component of the seat's rotation, not an angle; a positive
            // value picks the vertical (_v) poses and anchors.
            if (gameObject.transform.localRotation.z > 0)
            {
                mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf1.rotation.x, mRpEndTf1.rotation.y, 90));
                mSurpriseCardImg.transform.localPosition = mCurTbCardL_v;
            }
            else
            {
                mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(mRpEndTf1.rotation.eulerAngles);
                mSurpriseCardImg.transform.localPosition = mCurTbCardL;
            }
            mSurpriseCardImg1.gameObject.SetActive(false);
            mSurpriseCardImg1.transform.localScale = mCurTbScaleR;
            if (gameObject.transform.localRotation.z > 0)
            {
                mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf2.rotation.x, mRpEndTf2.rotation.y, 90));
                mSurpriseCardImg1.transform.localPosition = mCurTbCardR_v;
            }
            else
            {
                mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(mRpEndTf2.rotation.eulerAngles);
                mSurpriseCardImg1.transform.localPosition = mCurTbCardR;
            }
        }

        leftCard.SetActive(false);
        for (int i = 0; i < 2; ++i)
        {
            Image imgCard = leftCard.transform.GetChild(i).GetComponent<Image>();
            UIGame10Root.GetInstance().SetImage(imgCard, num[i]);
        }
        // Adds the ones and tens digits of both card codes. For example, {13, 27} gives 3+1+7+2 =
        // 13, so the total is 3 and sieveNums[3] is shown. Only the last two digits of each code
        // count, and sieveNums needs at least ten sprites.
        var temp = (num[0] % 10) + (num[0] / 10 % 10) + (num[1] % 10) + (num[1] / 10 % 10);

        if (temp > 9)
        {
            sieveNum.sprite = sieveNums[temp % 10];
        }
        else
        {
            sieveNum.sprite = sieveNums[temp];
        }
        if (mPsRootGo1 != null)
        {
            //更新特效1位置
            if (gameObject.transform.localRotation.z > 0)
            {
                mPsRootGo1.transform.localPosition = mRpStartTf_v.localPosition;
                mPsRootGo1.transform.localRotation = new Quaternion(mRpStartTf_v.localRotation.eulerAngles.x, 0, 0, 0);
                mPsRootGo1.transform.localScale = mRpEndTf1_v.localScale;
            }
            else
            {
                mPsRootGo1.transform.localPosition = mRpStartTf.localPosition;
                mPsRootGo1.transform.localRotation = new Quaternion(mRpStartTf.localRotation.eulerAngles.x, 0, 0, 0);
                mPsRootGo1.transform.localScale = mRpEndTf1.localScale;

            }

            mPsRootGo1.SetActive(true);
            // Each effect root needs two children with a ParticleSystem. Both are stopped before
            // repositioning so that no particles trail from the old spot.
            mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

            //更新特效2位置
            if (gameObject.transform.localRotation.z > 0)
            {
                mPsRootGo2.transform.localPosition = mRpStartTf_v.localPosition;
                mPsRootGo2.transform.localRotation = new Quaternion(mRpStartTf_v.localRotation.eulerAngles.x, 0, 0, 0);
                mPsRootGo2.transform.localScale = mRpEndTf2_v.localScale;
            }
            else
            {
                mPsRootGo2.transform.localPosition = mRpStartTf.localPosition;
                mPsRootGo2.transform.localRotation = new Quaternion(mRpStartTf.localRotation.eulerAngles.x, 0, 0, 0);
                mPsRootGo2.transform.localScale = mRpEndTf2.localScale;
            }
            mPsRootGo2.SetActive(true);
            mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();



            // Child 1 plays during the 0.3 s flight to the end anchor. The scale tween is delayed
            // 0.3 s so that it starts on arrival.
            mPsRootGo1.transform.GetChild(1).gameObject.SetActive(true);
            mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
            mPsRootGo2.transform.GetChild(1).gameObject.SetActive(true);
            mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Play();

            //飞行流程
            if (gameObject.transform.localRotation.z > 0)
            {
                mPsRootGo1.transform.DOMove(mRpEndTf1_v.position, 0.3f);
                mPsRootGo1.transform.DOLocalRotate(mRpEndTf1_v.localRotation.eulerAngles, 0.3f);
                mPsRootGo1.transform.DOScale(new Vector3(mRpEndTf1_v.localScale.x * 1, mRpEndTf1_v.localScale.y * 1, mRpEndTf1_v.localScale.z * 1), 0.15f).SetDelay(0.3f);
            }
            else
            {
                mPsRootGo1.transform.DOMove(mRpEndTf1.position, 0.3f);
                mPsRootGo1.transform.DOLocalRotate(mRpEndTf1.localRotation.eulerAngles, 0.3f);
                mPsRootGo1.transform.DOScale(new Vector3(mRpEndTf1.localScale.x * 1, mRpEndTf1.localScale.y * 1, mRpEndTf1.localScale.z * 1), 0.15f).SetDelay(0.3f);

            }
            if (gameObject.transform.localRotation.z > 0)
            {
                mPsRootGo2.transform.DOMove(mRpEndTf2_v.position, 0.3f);
                mPsRootGo2.transform.DOLocalRotate(mRpEndTf2_v.localRotation.eulerAngles, 0.3f);
                mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2_v.localScale.x * 1, mRpEndTf2_v.localScale.y * 1, mRpEndTf2_v.localScale.z * 1), 0.15f).SetDelay(0.3f);
            }
            else
            {
                mPsRootGo2.transform.DOMove(mRpEndTf2.position, 0.3f);
                mPsRootGo2.transform.DOLocalRotate(mRpEndTf2.localRotation.eulerAngles, 0.3f);
                mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2.localScale.x * 1, mRpEndTf2.localScale.y * 1, mRpEndTf2.localScale.z * 1), 0.15f).SetDelay(0.3f);
            }
            // Timeline after this point: child 0 plays on arrival, child 1 stops 0.1 s later, the
            // card faces appear, and child 0 stops 0.3 s after that.
            yield return new WaitForSeconds(0.3f);

            mPsRootGo1.transform.GetChild(0).gameObject.SetActive(true);
            mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            mPsRootGo2.transform.GetChild(0).gameObject.SetActive(true);
            mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.1f);

            mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
            mPsRootGo1.transform.GetChild(1).gameObject.SetActive(false);
            mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
            mPsRootGo2.transform.GetChild(1).gameObject.SetActive(false);

            if (mSurpriseCardImg != null)
            {
                UIGame10Root.GetInstance().SetImage(mSurpriseCardImg, num[0]);
                mSurpriseCardImg.gameObject.SetActive(true);

                UIGame10Root.GetInstance().SetImage(mSurpriseCardImg1, num[1]);
                mSurpriseCardImg1.gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(0.3f);

            mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            mPsRootGo1.transform.GetChild(0).gameObject.SetActive(false);
            mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            mPsRootGo2.transform.GetChild(0).gameObject.SetActive(false);
        }

        // The faces stay visible for 1 s. The cards then take 0.5 s to fly into the hand slots,
        // matching the hand cards' scale and rotation. The whole reveal takes about 2.7 s with
        // effects and 2 s without.
        yield return new WaitForSeconds(1f);

        mSurpriseCardImg.transform.DOLocalMove(handCardL, 0.5f);
        mSurpriseCardImg.transform.DOScale(leftCardHand[0].transform.localScale, 0.5f);
        mSurpriseCardImg.transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);
        mSurpriseCardImg1.transform.DOLocalMove(handCardR, 0.5f);
        mSurpriseCardImg1.transform.DOScale(leftCardHand[1].transform.localScale, 0.5f);
        mSurpriseCardImg1.transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f);

        yield return new WaitForSeconds(1f);
        // Hides the flown cards, shows the total and the real hand face up, which is the same end
        // state as CloseBack.
        ShowSurpriseCard(false);
        ShowStakesCard(true, false, false);
    }

    // 展示开奖的卡牌
    public void ShowKaiCardCallback(int[] num)
    {
        // A null array changes nothing, so ShowKaiCard can be called without cards and keep the
        // faces already set.
        if (num == null) return;
        UIGame10Root.GetInstance().SetImage(leftCard.transform.GetChild(0).GetComponent<Image>(), num[0]);
        UIGame10Root.GetInstance().SetImage(leftCard.transform.GetChild(1).GetComponent<Image>(), num[1]);
        // Same digit-sum total as in ShowSupriseCardEffect; both copies must change together.
        var temp = (num[0] % 10) + (num[0] / 10 % 10) + (num[1] % 10) + (num[1] / 10 % 10);
        if (temp > 9)
        {
            sieveNum.sprite = sieveNums[temp % 10];
        }
        else
        {
            sieveNum.sprite = sieveNums[temp];
        }
    }

    private void ScreenCardAllOf()
    {
        // Scale 1 and the serCard anchors are the starting pose StartRecoveryCard expects before
        // it shrinks the cards to 0.3.
        screenCard[0].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        screenCard[0].GetComponent<RectTransform>().localPosition = serCard[0].localPosition;
        screenCard[1].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        screenCard[1].GetComponent<RectTransform>().localPosition = serCard[1].localPosition;
    }




    /*****
     * 显示角色头像
     * 
     * *******/
    public void ShowCharImg(ClientProto.RoomMember chInfo, bool isself)
    {
        grey.SetActive(true);
        var icon = chInfo.icon;
        int iconNum = 0;
        // A null or empty icon uses head sprite 0. Any other value goes through int.Parse, which
        // throws on non-numeric text.
        if (icon == null || (icon != null && icon.Length == 0)) { iconNum = 0; }
        else { iconNum = int.Parse(icon); }
        grey.GetComponent<Image>().sprite = UIManager.GetHeadSprite(iconNum);
        playerName.text = chInfo.name;
        myName = chInfo.name;
        // ResetPanel runs after the name is set; it only hides badges and the sit button, so the
        // name and chip text stay.
        ResetPanel();
        // Stores the total before display so that playWinSequence can restore it later.
        curChairJeeton = chInfo.jetton;
        playerJetton.text = MoneyFormat.Format(chInfo.jetton);
        if (isself)
        {
            // The local player's seat uses coinBg indices 1, 2, 1 and 3, and other seats use 0, 4,
            // 0 and 5, so coinBg needs at least six sprites.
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

    /*******
     * 清除角色头像
     * 
     *******/
    public void ClearCharImg(string roomID, int chairID)
    {
        grey.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.GetComponent<Image>().sprite = null;
        playerName.text = string.Empty;
        curChairJeeton = 0;
        mRoomID = roomID;
        // Stores the index plus one; OnStandUpBtnDowm subtracts one before sending it.
        mChairID = chairID + 1;
        myName = string.Empty;
        // Only effect root 1's particles are stopped here.
        mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
        mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
        mSurpriseCardImg.gameObject.SetActive(false);
        mSurpriseCardImg1.gameObject.SetActive(false);
    }

    // 座位点击回调
    private void OnStandUpBtnDowm()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body body = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
        // The request is sent before the coin check, so it goes out even when the sit-down is then
        // refused.
        ClientProto.CS_OPEN_INPUT_MONEY cS_OPEN_INPUT_MONEY = new ClientProto.CS_OPEN_INPUT_MONEY()
        {
            cmd = 87,
            gameid = body.gameid,
            sitNum = mChairID - 1
        };
        string sendJson = JsonUtility.ToJson(cS_OPEN_INPUT_MONEY);
        LMNetManager.SendRequest(sendJson, false);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));

        AduQProto.FixRoomTexasInfo fix = JsonUtility.FromJson<FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate);
        // Compares the account's coin balance, not the seat's chips, against the room's minimum
        // read from the room's JSON settings.
        if (MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < fix.minGold)
        {
            Debug.Log("钱数太少坐不下去");
            UIGame8Root.GetInstance().ShowTips(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
        }
        else
        {
            mSelf = mChairID;
            Debug.Log("坐下:" + mChairID);
            MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xs);

            GameObject go = UIManager.OpenBundlePage(UIManager.BandarADuQBuy, SharedKeys.BandarBundle);
            if (go != null)
            {
                UITakeCoinPage buy = go.GetComponent<UITakeCoinPage>();
                if (buy != null)
                {
                    AccountBaseInfo userInfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                    // Passes the balance both as the first argument and as the third, the room
                    // minimum as the second, and the zero-based seat.
                    buy.OpenTakeCoinPage(userInfo.coin, fix.minGold, userInfo.coin, "10", mRoomID, UITakeCoinPage.OPENTYPE_SITDOWN, mChairID - 1, false);
                }
            }
        }
    }

    void OnEnable()
    {
        // Adding here and removing in OnDisable keeps exactly one listener, even when the seat is
        // enabled and disabled repeatedly.
        imgSit.GetComponent<Button>().onClick.AddListener(OnStandUpBtnDowm);
    }

    private void OnDisable()
    {
        imgSit.GetComponent<Button>().onClick.RemoveListener(OnStandUpBtnDowm);
    }
    public void SetSitDown(bool active)
    {
        imgSit.SetActive(active);
    }

    
    public void SetGreymask(bool eff)
    {
        greyMask.SetActive(eff);
    }

    public void SetWaitImg(bool isShow)
    {
        imgWait.SetActive(isShow);
        // Toggles only the first two children of greyMask, so the mask needs at least two.
        for (int i = 0; i < 2; i++)
        {
            greyMask.transform.GetChild(i).gameObject.SetActive(isShow);
        }
    }

    private void OnDestroy()
    {
        grey.GetComponent<Image>().sprite = null;
    }

    private void Update()
    {
        // Any move of the banker marker, including ShowBanderFrom's, is undone on the next frame.
        if (imgBander.transform.localPosition!= banderPos)
        {
            imgBander.transform.localPosition = banderPos;
        }
        
    }

    public void ShowHandCard(int[] num)
    {
        for (int j = 0; j < 2; ++j)
        {
            // Sets the hand faces, then the table cards and the total from the same array.
            UIGame10Root.GetInstance().SetImage(leftCardHand[j].GetComponent<Image>(), num[j]);
        }
        ShowKaiCardCallback(num);
    }

    public void ShowBander(bool toshow)
    {
        imgBander.SetActive(toshow);
    }

    // 显示庄家标识，可从指定位置移回原位
    public Tween ShowBanderFrom(bool toshow, Transform from, bool isMove = false)
    {
        if (toshow)
        {
            imgBander.gameObject.SetActive(true);
            // Vector3.zero means the home position has not been captured yet; the first visible
            // call records the marker's world position as home.
            if (mInitPos == Vector3.zero)
            {
                mInitPos = imgBander.transform.position;
            }
            if (from != null)
            {
                imgBander.transform.position = from.position;
            }
            else
            {
                imgBander.transform.position = mInitPos;
            }
            if (isMove)
            {
                // Returns a zero-duration move to mInitPos whether or not isMove is set, so the
                // marker jumps home. Hiding returns null.
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0f);
            }
            return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0f);
        }
        imgBander.gameObject.SetActive(false);
        return null;
    }

    public Transform GetBanderTransform()
    {
        // Returns null while the marker is hidden, so callers can pass the result straight to
        // ShowBanderFrom as from.
        if (imgBander.gameObject.activeSelf)
        {
            return imgBander.transform;
        }
        return null;
    }

    // 打开下注页面
    public void ShowStakesPage(int seat, int kind, long amount, int index)
    {
        // If the page or its component cannot be found, nothing happens and nothing is reported.
        GameObject go = UIManager.OpenBundlePage(UIManager.BandarADuQStakes, SharedKeys.BandarBundle);
        if (go != null)
        {
            UIBandarStakesPage page = go.GetComponent<UIBandarStakesPage>();
            if (page != null)
            {
                page.RefreshStakeBtn(seat, kind, amount, index);
            }
        }
    }

    // 展示开牌效果 显示主牌+手
    public void ShowKaiCard(int[] num = null)
    {
        ShowKaiCardCallback(num);
        leftCard.SetActive(true);
        sieveNum.gameObject.SetActive(true);
        // Appended tweens run one after another: each card turns to 90 degrees in 0.2 s, then to
        // 180 in 0.2 s, so the flip takes 0.8 s. The back is hidden at 90 degrees, when the card
        // is edge-on and the swap cannot be seen.
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(delegate ()
        {
            leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(false);
        })).Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f));
        mySequence.Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(delegate ()
        {
            leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(false);
        })).Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f));
    }

    public void ShowStakesCard(bool toshow, bool isShowBack1, bool isShowBack2)
    {
        leftCard.SetActive(toshow);
        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(isShowBack1);
        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(isShowBack2);
    }
    /*******
     * 显示惊喜卡
     * 
     * *******/
    private void ShowSurpriseCard(bool toshow, bool isShowBack = false)
    {
        // The total is shown whether the cards are shown or hidden.
        sieveNum.gameObject.SetActive(true);
        mSurpriseCardImg.gameObject.SetActive(toshow);
        mSurpriseCardImg1.gameObject.SetActive(toshow);
        // If the first card has no back child, the method returns before either card's back is
        // touched.
        if (mSurpriseCardImg.transform.Find("BigDragCardBack") == null)
        {
            return;
        }
        mSurpriseCardImg.transform.Find("BigDragCardBack").gameObject.SetActive(isShowBack);
        mSurpriseCardImg1.transform.Find("BigDragCardBack").gameObject.SetActive(isShowBack);
    }

    public void ShowWinCoin(bool toshow)
    {
        win.SetActive(toshow);
        // The badge hides itself 1.5 s later, whatever toshow was.
        StartCoroutine(WinSequence());
    }

    IEnumerator WinSequence()
    {
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);
    }

    public delegate void UIGame10PlayerDelegate();

    public void DoWinCoinAction(bool isadd, long num, long max, long curSum, long weinExtra)
    {
        mCoin.SetActive(false);
        // The total is stored before the animation, so a reset during it still shows the final
        // amount.
        curChairJeeton = curSum;
        if (isadd)
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];
            // Passes curSum - num as the counter's start. For example, curSum 1500 with num 500
            // counts the chip text from 1000 to 1500. With isadd false, only the coin icon and the
            // stored total change.
            StartCoroutine(WinCoinSequence(true, num, curSum, weinExtra, curSum - num));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
        else
        {
        }
    }

    IEnumerator WinCoinSequence(bool isadd, long num, long max, long weinExtra, long vexPool = 0)
    {
        yield return new WaitForSeconds(0.1f);
        win.SetActive(false);
        winOrLoss.SetActive(isadd);
        winOrLoss.transform.Find("Text").GetComponent<Text>().text = MoneyFormat.Format(num);
        // Sizes the badge to its text: the background is 50 wider, and the arrow sits 5 inside its
        // left edge. A 70-wide text gives a 120-wide background and the arrow at x = -55.
        var weitness = winOrLoss.transform.Find("Text").GetComponent<Text>().preferredWidth;
        winOrLoss.transform.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(weitness + 50, 26);
        winOrLoss.transform.Find("Image").localPosition = new Vector3(-(weitness + 50) / 2 + 5, 0);
        if (num > 0)
        {
            // After the badge rises to local y 34 in 1 s, the chip text counts from vexPool up to
            // max; a zero or negative num only rises.
            winOrLoss.transform.DOLocalMoveY(34, 1f).OnComplete(delegate()
            {
                DoTablePotChange(max, playerJetton, false, true, null, vexPool, false);
            });
        }
        else
        {
            winOrLoss.transform.DOLocalMoveY(34, 1f);
        }
    }

    private long curChairJeeton = 0;

    public long CurChairJeeton
    {
        get { return curChairJeeton; }
    }

    // 显示某个玩家的筹码
    public void SetChairCoin(bool toShow, long CoinSum, long curJdon, bool toChange = true)
    {
        // The badge shows or hides on toShow; the values below are updated either way.
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(toShow);
        long curSum = curJdon;
        if (toChange)
        {
            // Start and end are both curJdon here, so the seat total is set without visible
            // counting.
            DoTablePotChange(curSum, playerJetton, false, true, null, curJdon, false);
            // The added amount counts up from 0, and AddJetton resizes its badge on every step as
            // the text widens.
            DoTablePotChange(CoinSum, addCoinNum, false, true, new TablePotChangeCallback(AddJetton), 0, false);
        }
        else
        {
            playerJetton.text = MoneyFormat.Format(curSum);
            addCoinNum.text = MoneyFormat.Format(CoinSum);
        }
    }

    /// <summary>
    /// Each call overwrites this field and completion sets it to null; an earlier tween keeps
    /// running after being overwritten.
    /// </summary>
    private Tweener mTablePotChange;

    void AddJetton()
    {
        float width = addCoinNum.preferredWidth;
        addCoinNum.transform.parent.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(width + 50, 26);
        addCoinNum.transform.parent.Find("Image").localPosition = new Vector3(-(width + 50) / 2 + 5, 0);
    }

    /*******
     * 金币数据变化动画效果
     * 
     * ******/
    public void DoTablePotChange(long toValue, Text objText, bool hex, bool comma, TablePotChangeCallback cb = null, long init = 0, bool NeedPlus = false, float playTime = 0.5f)
    {
        // The tween animates a float from init to toValue, so values above 16,777,216 are only
        // approximate while counting; the completion handler writes the exact value.
        mTablePotChange = DOTween.To(delegate (float v)
        {
            long main = (long)Mathf.Floor(v);
            long summin = main;
            // Intermediate values are capped at 9999999999, but the final write is not capped.
            if (summin > 9999999999L)
            {
                summin = 9999999999L;
            }
            string text = summin.ToString();
            if (hex)
            {
                // Pads the decimal digits to nine with leading zeros; for example, 42 becomes
                // "000000042".
                text = text.PadLeft(9, '0');
            }
            else if (comma)
            {
                text = MoneyFormat.Format(summin);
            }
            objText.text = text;

            if (cb != null)
            {
                // The callback runs after the text is set, so it can measure the new width.
                cb();
            }
        }, init, toValue, playTime).OnComplete(delegate ()
        {
            mTablePotChange = null;

            if (hex)
            {
                objText.text = toValue.ToString().PadLeft(9, '0');
            }
            else if (comma)
            {
                // The plus sign is added only in comma mode, and only for a positive final value.
                if (NeedPlus && toValue > 0)
                {
                    objText.text = "+" + MoneyFormat.Format(toValue);
                }
                else
                {
                    objText.text = MoneyFormat.Format(toValue);
                }
            }
            else
            {
                objText.text = toValue.ToString();
            }
        });
    }

    // 不显示筹码的转换桌子上的钱
    public void OnlySetTableCoin(long curSum)
    {
        // Updates the stored total and text at once, with no counter or badge.
        curChairJeeton = curSum;
        playerJetton.text = MoneyFormat.Format(curSum);
    }

    private string myName;

    public string PlayerName
    {
        get { return myName; }
        set { myName = value; }
    }
}
