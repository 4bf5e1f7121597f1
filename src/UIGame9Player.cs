/*
 * Drives one seat's view at a two-card table: seating and clearing a player, chip and bet
 * counters, a dealer mark, the deal, flip and reveal animations for the two hand cards, and the
 * end-of-round win or loss badge. Outside callers push state in through the public methods. Many
 * of those methods have a twin under a short name whose body repeats the same steps, such as
 * ShowBet and yze. Shared fields carry state between calls: curChairJeeton holds the chip value
 * that the reset methods redraw, mChairID and mRoomID come from ClearSeat or yzd and feed the
 * sit-down request, and Start captures the home poses that the reveal coroutines and Update return
 * to. ClearRoundView and yzq restore the start state that the flip and reveal animations expect.
 */
using ClientProto;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 德州 游戏内玩家  </summary>
public class UIGame9Player : MonoBehaviour
{
    #region 私有变量

    #region UI绑定

    /// <summary> 坐下按钮显示</summary>
    [SerializeField]
    private GameObject imgSit;

    /// <summary> zhuang * </summary>
    [SerializeField]
    private GameObject imgBander;

    /// <summary> 等待 </summary>
    [SerializeField]
    private GameObject imgWait;

    /// <summary>玩家头像及信息节点</summary>
    [SerializeField]
    private GameObject grey;

    /// <summary>玩家昵称</summary>
    [SerializeField]
    private Text playerName;

    /// <summary>玩家筹码</summary>
    [SerializeField]
    private Text playerJetton;

    /// <summary>玩家下注文本 也是胜负文本</summary>
    [SerializeField]
    private Text addCoinNum;

    /// <summary>玩家下注筹码</summary>
    [SerializeField]
    private GameObject mCoin;

    /// <summary>下注卡片的图</summary>
    [SerializeField]
    private Image sieveNum;

    /// <summary>下注卡片的图/// </summary>
    [SerializeField]
    private Sprite[] sieveNums;

    /// <summary>wwinn* </summary>
    [SerializeField]
    private GameObject win;

    /// <summary> 自己赢钱皇冠底显示  </summary>
    [SerializeField]
    private Sprite[] coinBg;

    /// <summary> 输赢 箭头  </summary>
    [SerializeField]
    private Sprite[] arrows;

    /// <summary>
    /// Amount badge for the round result. ShowWinOrLoss sets its Text, sizes its ImageBg to fit
    /// that text, places its Image arrow at the left edge, and then slides the badge upward.
    /// </summary>
    [SerializeField]
    private GameObject winOrLoss;

    /// <summary>
    /// Companion of winOrLoss that ShowWinOrLoss grows from 0.3 to full scale while the badge
    /// rises.
    /// </summary>
    [SerializeField]
    private GameObject winOrLoss1;

    /// <summary>
    /// Container whose first two children are the hand-card images. SetHandCards and the reveal
    /// coroutines write faces into those children, and DealCards slides the container in from
    /// centerCard.
    /// </summary>
    [SerializeField]
    private GameObject leftCard;

    /// <summary>
    /// The two flippable hand cards, left at index 0 and right at index 1. Each one needs a
    /// "BigDragCardBack" child, which the flips, ShowHandCards and the reset methods look up by
    /// name.
    /// </summary>
    [SerializeField]
    private Image[] leftCardHand;

    /// <summary>玩家选择弃牌的屏蔽框</summary>
    [SerializeField]
    private GameObject greyMask;

    /// <summary>自己位置的光圈提示</summary>
    [SerializeField]
    private GameObject selfCircle;

    /// <summary>
    /// Set to mChairID when a sit-down passes the coin check in OnSitClick.
    /// </summary>
    private int mSelf; //是否是自己

    /// <summary>
    /// Room id stored by ClearSeat or yzd and passed to the take-coin page on sit-down.
    /// </summary>
    private string mRoomID;

    /// <summary> 翻开公共牌时候的触发效果 </summary>
    [SerializeField]
    private GameObject mPsRootGo1;

    /// <summary> 翻开公共牌时候的触发效果 </summary>
    [SerializeField]
    private GameObject mPsRootGo2;

    /// <summary> 翻开公共牌的开始节点. </summary>
    [SerializeField]
    private Transform mRpStartTf;

    /// <summary> 翻开公共牌的结束节点. </summary>
    [SerializeField]
    private Transform mRpEndTf1;

    /// <summary> 翻开公共牌的结束节点. </summary>
    [SerializeField]
    private Transform mRpEndTf2;

    /// <summary> 翻开公共牌的开始节点 vertial 竖屏. </summary>
    [SerializeField]
    private Transform mRpStartTf_v;

    /// <summary> 翻开公共牌的结束节点  vertial 竖屏. </summary>
    [SerializeField]
    private Transform mRpEndTf1_v;

    /// <summary> 翻开公共牌的结束节点 vertial 竖屏.. </summary>
    [SerializeField]
    private Transform mRpEndTf2_v;

    /// <summary>
    /// Start point for the deal slide. DealCards and yzt copy its local position onto leftCard
    /// before moving leftCard to the local origin.
    /// </summary>
    [SerializeField]
    private Transform centerCard;

    /// <summary> 翻开公共牌时候的 图片. </summary>
    [SerializeField]
    private Image mSurpriseCardImg;

    /// <summary> 翻开公共牌时候的 图片1 . </summary>
    [SerializeField]
    private Image mSurpriseCardImg1;

    /// <summary> 翻开公共牌时候的 图片. </summary>
    [SerializeField]
    private Image mSurpriseCardImg_v;

    /// <summary> 翻开公共牌时候的 图片. </summary>
    [SerializeField]
    private Image mSurpriseCardImg1_v;


    /// <summary>
    /// Two face-image copies that FlyScreenCardsToHand and yzx shrink and fly onto the hand
    /// positions. ResetScreenCards puts them back on serCard.
    /// </summary>
    [SerializeField]
    private GameObject[] screenCard;

    /// <summary>
    /// Home anchors for screenCard, read by index in ResetScreenCards, so the array must hold at
    /// least two entries.
    /// </summary>
    [SerializeField]
    private Transform[] serCard;

    #endregion

    #region 公用数据

    /// <summary>
    /// World home of the dealer mark. Vector3.zero also means "not captured yet", so
    /// PlaceBanderMark and yzh record the mark's position the first time they show it.
    /// </summary>
    private Vector3 mInitPos = Vector3.zero;

    //默认位置
    private Vector3 mCurTbCardL; //当前取得的左边荷官 的牌  horizonal
    /// <summary>
    /// Local positions that Start captures from the two reveal cards. The reveal coroutines put the
    /// cards back on them before each run in the horizontal layout.
    /// </summary>
    private Vector3 mCurTbCardR;

    /// <summary>
    /// Vertical-layout positions, used when the seat's local rotation has a positive z component.
    /// Start captures them from the same local positions as the horizontal pair.
    /// </summary>
    private Vector3 mCurTbCardL_v; //当前取得的左边荷官 的牌 vertical
    private Vector3 mCurTbCardR_v;

    /// <summary>
    /// Start scales of the two reveal cards. Each reveal restores them because the fly-to-hand step
    /// rescales the cards to the hand cards' scale.
    /// </summary>
    private Vector3 mCurTbScaleL;
    private Vector3 mCurTbScaleR;

    /// <summary>
    /// One-based seat number: ClearSeat and yzd store chairId + 1, and OnSitClick sends mChairID -
    /// 1. It stays -1 until one of them runs, and in that case the request would carry seat -2.
    /// </summary>
    private int mChairID = -1;

    /// <summary>
    /// Local targets for cards that fly into the hand. handCardR sits 39.7 units to the right of
    /// handCardL (-74.3 minus -114) at the same height of 21.
    /// </summary>
    private Vector3 handCardL = new Vector3(-114f, 21f, 0);

    private Vector3 handCardR = new Vector3(-74.3f, 21f, 0);

    private Vector3 screenCard1 = new Vector3(-46, -210, 0);
    private Vector3 screenCard2 = new Vector3(75, 210, 0);

    #endregion

    #region 私有数据

    /// <summary>玩家名字数据</summary>
    private string myName;

    /// <summary>当前座位筹码</summary>
    private long curChairJeeton;

    /// <summary>
    /// The latest tween started by AnimateNumber or yzs. A newer call overwrites the reference, and
    /// each tween's completion sets it back to null.
    /// </summary>
    private Tweener mTablePotChange; //桌子台面筹码动画

    /// <summary>
    /// Local position of the dealer mark, recorded in Start. Update snaps the mark back to it every
    /// frame.
    /// </summary>
    private Vector3 banderPos = Vector3.zero;

    #endregion

    #endregion

    public delegate void a();

    /// <summary>
    /// Callback run after every step of the AnimateNumber and yzs counters. ShowBet passes
    /// RefreshBetBg so the bet badge widens as the digits grow.
    /// </summary>
    public delegate void StepCallback();

    /// <summary>
    /// OnComplete target for the second card's first flip leg. It hides that card's back once the
    /// card stands edge-on at 90°.
    /// </summary>
    private void HideSecondCardBack()
    {
        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(false);
    }

    /// <summary>
    /// Counterpart for the first card, attached to the first leg of the flip sequence.
    /// </summary>
    private void HideFirstCardBack()
    {
        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(false);
    }

    /// <summary>
    /// OnDisable removes this same listener, so disabling and re-enabling the seat never stacks
    /// duplicate click handlers.
    /// </summary>
    private void OnEnable()
    {
        imgSit.GetComponent<Button>().onClick.AddListener(OnSitClick);
    }

    /// <summary>
    /// Stores the value that ClearRoundView and yzq later redraw, then shows it formatted at once,
    /// with no counting.
    /// </summary>
    public void SetJetton(long jetton)
    {
        curChairJeeton = jetton;
        playerJetton.text = MoneyFormat.Format(jetton);
    }

    /// <summary>
    /// Only the cached name changes here. The name label keeps its text until SetSeatMember or yyz
    /// rewrites it.
    /// </summary>
    public void SetPlayerName(string name)
    {
        myName = name;
    }

    /// <summary>
    /// Ends the round for this seat. It hides the flying chip, stores finalJetton at once, sets the
    /// arrow sprite and text colour, and starts ShowWinOrLoss, which shows the amount and counts
    /// the chips after a delay.
    /// </summary>
    public void ShowRoundResult(bool isWin, long winAmount, long loseAmount, long finalJetton, long otherAmount)
    {
        mCoin.SetActive(false);
        // The value is stored before the delayed animation runs, so a reset during the delay still
        // redraws the final total.
        curChairJeeton = finalJetton;
        if(isWin)
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];
            // The count starts from the value before the win. With finalJetton 1500 and winAmount
            // 500, the label counts up from 1000 to 1500.
            StartCoroutine(ShowWinOrLoss(true, winAmount, finalJetton, otherAmount, finalJetton - winAmount));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
        else
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[1];
            // For a loss the count starts at finalJetton + loseAmount. With finalJetton 1500 and
            // loseAmount 200, the label counts down from 1700 to 1500.
            StartCoroutine(ShowWinOrLoss(true, loseAmount, finalJetton, otherAmount, finalJetton + loseAmount));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.red;
        }
    }

    /// <summary>
    /// Same as ShowSitButton.
    /// </summary>
    public void yzc(bool isShow)
    {
        imgSit.SetActive(isShow);
    }

    /// <summary>
    /// Runs the same reveal as RevealHitCards. The method only returns the local iterator, so
    /// nothing runs and the cards array is not read until the caller advances it, for example
    /// through StartCoroutine.
    /// </summary>
    public IEnumerator yzu(int[] cards)
    {
        return PlayFlip();

        // Timing when the effect roots exist: both effects travel for 0.3 s, the impact effect
        // starts at 0.3 s, the faces appear at 0.4 s and the effects end at 0.7 s. A 1 s pause and
        // a 1 s wait around the 0.5 s fly follow, so the hand shows after about 2.7 s, or about 2
        // s when mPsRootGo1 is missing.
        IEnumerator PlayFlip()
        {
            // Both effects are hidden first so a repeated reveal does not flash them at their
            // previous end positions.
            if(mPsRootGo1 != null && mPsRootGo2 != null)
            {
                mPsRootGo1.SetActive(false);
                mPsRootGo2.SetActive(false);
            }
            
            // Reset Surprise card states
            if(mSurpriseCardImg != null)
            {
                // Each reveal card is hidden and put back to its Start scale and home position,
                // which undoes the previous run's fly to the hand.
                mSurpriseCardImg.gameObject.SetActive(false);
                mSurpriseCardImg.transform.localScale = mCurTbScaleL;
                // A positive z component of the seat's local rotation quaternion selects the
                // vertical layout. The same test chooses the _v anchors at every later step.
                if(gameObject.transform.localRotation.z > 0)
                {
                    mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf1.rotation.x,mRpEndTf1.rotation.y,90));
                    mSurpriseCardImg.transform.localPosition = mCurTbCardL_v;
                }
                else
                {
                    mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(mRpEndTf1.rotation.eulerAngles);
                    mSurpriseCardImg.transform.localPosition = mCurTbCardL;
                }

                mSurpriseCardImg1.gameObject.SetActive(false);
                mSurpriseCardImg1.transform.localScale = mCurTbScaleR;
                if(gameObject.transform.localRotation.z > 0)
                {
                    mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf2.rotation.x,mRpEndTf2.rotation.y,90));
                    mSurpriseCardImg1.transform.localPosition = mCurTbCardR_v;
                }
                else
                {
                    mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(mRpEndTf2.rotation.eulerAngles);
                    mSurpriseCardImg1.transform.localPosition = mCurTbCardR;
                }
            }


            // Hand cards stay hidden while the reveal effect plays. Their faces are set now so
            // they are ready when ShowHandCards shows them at the end.
            leftCard.SetActive(false);

            // Faces go into the hidden hand now, so ShowHandCards at the end shows the same two
            // cards. cards must hold at least two entries, or the loop throws.
            for(int i = 0; i < 2; i++)
            {
                Image getImg = leftCard.transform.GetChild(i).GetComponent<Image>();
                UIGame9Root.GetInstance().ChangePhoto(getImg, cards[i]);
            }

            //show bandarQ sieve
            var sum = (cards[0] % 10) + (cards[0] / 10 % 10) + (cards[1] % 10) + (cards[1] / 10 % 10);

            // The sieveNum sprite index is the last digit of the sum of the tens and units digits
            // of both cards. For 25 and 34 the sum is 5+2+4+3 = 14, which gives sprite 4. Any
            // hundreds digit is dropped, and sieveNums needs entries 0 to 9.
            if(sum > 9)
            {
                sieveNum.sprite = sieveNums[sum % 10];
            }
            else
            {
                sieveNum.sprite = sieveNums[sum];
            }

            //flip them effect
            // 第一张
            if(mPsRootGo1 != null)
            {
                // Both effect roots start on the same start anchor but take their scale from their
                // own end anchor. They diverge only in the travel below.
                if(gameObject.transform.localRotation.z > 0)
                {
                    mPsRootGo1.transform.localPosition = mRpStartTf_v.localPosition;
                    mPsRootGo1.transform.localRotation = new Quaternion(mRpStartTf_v.localRotation.eulerAngles.x,0,0,0);
                    mPsRootGo1.transform.localScale = mRpEndTf1_v.localScale;
                }
                else
                {
                    mPsRootGo1.transform.localPosition = mRpStartTf.localPosition;
                    mPsRootGo1.transform.localRotation = new Quaternion(mRpStartTf.localRotation.eulerAngles.x,0,0,0);
                    mPsRootGo1.transform.localScale = mRpEndTf1.localScale;
                }
                // Both particle children are stopped right after activation, so only the ones
                // played below are running.
                mPsRootGo1.SetActive(true);
                mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

                if(gameObject.transform.localRotation.z > 0)
                {
                    mPsRootGo2.transform.localPosition = mRpStartTf_v.localPosition;
                    mPsRootGo2.transform.localRotation = new Quaternion(mRpStartTf_v.localRotation.eulerAngles.x,0,0,0);
                    mPsRootGo2.transform.localScale = mRpEndTf2_v.localScale;
                }
                else
                {
                    mPsRootGo2.transform.localPosition = mRpStartTf.localPosition;
                    mPsRootGo2.transform.localRotation = new Quaternion(mRpStartTf.localRotation.eulerAngles.x,0,0,0);
                    mPsRootGo2.transform.localScale = mRpEndTf2.localScale;
                }
                mPsRootGo2.SetActive(true);
                mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

                // Child 1 plays during the travel, and child 0 plays on arrival at 0.3 s.
                mPsRootGo1.transform.GetChild(1).gameObject.SetActive(true);
                mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Play();

                mPsRootGo2.transform.GetChild(1).gameObject.SetActive(true);
                mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                
                // The move and rotate take 0.3 s, and the 0.15 s scale is delayed by 0.3 s, so the
                // scale starts when the travel ends. The scale target is the end anchor's own
                // scale multiplied by 1.
                if(gameObject.transform.localRotation.z > 0)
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
                
                if(gameObject.transform.localRotation.z > 0)
                {
                    mPsRootGo2.transform.DOMove(mRpEndTf2_v.position,0.3f);
                    mPsRootGo2.transform.DOLocalRotate(mRpEndTf2_v.localRotation.eulerAngles, 0.3f);
                    mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2_v.localScale.x * 1, mRpEndTf2_v.localScale.y * 1, mRpEndTf2_v.localScale.z * 1), 0.15f).SetDelay(0.3f);
                }
                else
                {
                    mPsRootGo2.transform.DOMove(mRpEndTf2.position,0.3f);
                    mPsRootGo2.transform.DOLocalRotate(mRpEndTf2.localRotation.eulerAngles, 0.3f);
                    mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2.localScale.x * 1, mRpEndTf2.localScale.y * 1, mRpEndTf2.localScale.z * 1), 0.15f).SetDelay(0.3f);
                }
                // This wait matches the 0.3 s travel, so child 0 starts as the effects arrive.
                yield return new WaitForSeconds(0.3f);
                mPsRootGo1.transform.GetChild(0).gameObject.SetActive(true);
                mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

                mPsRootGo2.transform.GetChild(0).gameObject.SetActive(true);
                mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

                // Child 1 is stopped and switched off 0.1 s after arrival, at the moment the two
                // faces appear.
                yield return new WaitForSeconds(0.1f);
                mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                mPsRootGo1.transform.GetChild(1).gameObject.SetActive(false);

                mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                mPsRootGo2.transform.GetChild(1).gameObject.SetActive(false);

                // Each face is set before its card is activated, so the card never shows a stale
                // face.
                if(mSurpriseCardImg != null)
                {
                    UIGame9Root.GetInstance().ChangePhoto(mSurpriseCardImg, cards[0]);
                    mSurpriseCardImg.gameObject.SetActive(true);
                    UIGame9Root.GetInstance().ChangePhoto(mSurpriseCardImg1, cards[1]);
                    mSurpriseCardImg1.gameObject.SetActive(true);
                }
                // Child 0 runs for 0.3 s before both effects are switched off. The roots
                // themselves stay active until a reset.
                yield return new WaitForSeconds(0.3f);
                mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo1.transform.GetChild(0).gameObject.SetActive(false);

                mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo2.transform.GetChild(0).gameObject.SetActive(false);
            }
            // The revealed faces stay on screen for 1 s before they fly.
            yield return new WaitForSeconds(1);

            //展示玩家手牌
            mSurpriseCardImg.transform.DOLocalMove(handCardL, 0.5f);
            // The reveal cards take the hand cards' scale and rotation but move to the fixed
            // points handCardL and handCardR, all over 0.5 s.
            mSurpriseCardImg.transform.DOScale(leftCardHand[0].transform.localScale, 0.5f);
            mSurpriseCardImg.transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);

            mSurpriseCardImg1.transform.DOLocalMove(handCardR, 0.5f);
            mSurpriseCardImg1.transform.DOScale(leftCardHand[1].transform.localScale, 0.5f);
            mSurpriseCardImg1.transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f);

            // This 1 s wait is longer than the 0.5 s fly, so the tweens have finished before the
            // swap below.
            yield return new WaitForSeconds(1);

            // The flown reveal cards are swapped for the hand images at the same spot, with the
            // backs hidden so the faces show.
            ShowSurpriseCards(false);   // 隐藏公共牌
            ShowHandCards(true, false); // 展示玩家手牌
        }
    }

    /// <summary>
    /// Seats a member: avatar, name and chips, a ResetSeat, then the badge sprites for self or
    /// other. coinBg needs at least six sprites: indices 1, 2 and 3 for self, 0, 4 and 5 for
    /// others.
    /// </summary>
    public void SetSeatMember(ClientProto.RoomMember member, bool isSelf)
    {
        grey.SetActive(true);

        var strIcon = member.icon;
        // A null or empty icon maps to avatar 0. Any other text must be an integer, because
        // int.Parse throws FormatException and the rest of the seat is then left unset.
        var iconNums = 0;
        //比较一下
        if(strIcon == null || (strIcon != null && strIcon.Length == 0))
        {
            iconNums = 0;
        }
        else
        {
            iconNums = int.Parse(strIcon);
        }
        grey.GetComponent<Image>().sprite = UIManager.GetHeadSprite(iconNums);

        playerName.text = member.name;
        myName = member.name;
        // ResetSeat runs after the name is set. It hides the sit button, dealer mark, result
        // badges, bet badge and win crown left from a previous occupant.
        ResetSeat();
        // Seeds the chip value that the reset methods redraw.
        curChairJeeton = member.jetton;

        playerJetton.text = MoneyFormat.Format(member.jetton);

        // Only self gets the circle and the alternate backgrounds. For others selfCircle is
        // switched off again, so a reused seat shows no stale circle.
        if(isSelf)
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

    /// <summary>
    /// Drops the avatar sprite reference when the seat object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        grey.GetComponent<Image>().sprite = null;
    }

    /// <summary>
    /// Clears the per-round markers but leaves the name, avatar and chips as they are.
    /// </summary>
    private void ResetSeat()
    {
        imgSit.SetActive(false);
        imgBander.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        // The bet badge is found under grey at the path "ImageAddCoin", the same node that ShowBet
        // toggles.
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(false);
        win.SetActive(false);
    }

    /// <summary>
    /// Toggles the button whose click runs OnSitClick.
    /// </summary>
    public void ShowSitButton(bool isShow)
    {
        imgSit.SetActive(isShow);
    }

    /// <summary>
    /// Empties the seat and binds it to roomId and chairId. A server chairId of 0 is stored as
    /// mChairID 1.
    /// </summary>
    public void ClearSeat(string roomId, int chairId)
    {
        grey.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.GetComponent<Image>().sprite = null;
        playerName.text = string.Empty;
        curChairJeeton = 0L;
        mRoomID = roomId; //房间ID
        mChairID = chairId + 1; //服务端座位从0开始的
        myName = string.Empty;

        // Stops both particle children of the first effect root and hides the two reveal cards, so
        // no face stays on an empty seat.
        mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
        mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

        mSurpriseCardImg.gameObject.SetActive(false);
        mSurpriseCardImg1.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the stakes page from the shared bundle and hands it the four values unchanged. A
    /// missing page or a missing component is skipped without error.
    /// </summary>
    public void OpenStakesPage(int first, int second, long amount, int type)
    {
        var bdqbetPageGo = UIManager.OpenBundlePage(UIManager.BandarQStakes, SharedKeys.BandarBundle);
        if(bdqbetPageGo != null)
        {
            var bdqbetPage = bdqbetPageGo.GetComponent<UIBandarStakesPage>();
            if(bdqbetPage != null)
            {
                bdqbetPage.RefreshStakeBtn(first, second, amount, type);
            }
        }
    }

    /// <summary>
    /// Returns the cached name: empty after ClearSeat or yzd, and null before any name has been
    /// set.
    /// </summary>
    public string GetPlayerName()
    {
        return myName;
    }

    /// <summary>
    /// Returns the mark only while its own active flag is set; whether its parents are active does
    /// not matter.
    /// </summary>
    public Transform GetShownBanderMark()
    {
        if(imgBander.gameObject.activeSelf)
        {
            return imgBander.transform;
        }
        return null;
    }

    /// <summary>
    /// Fits the bet badge to its text: the background is the text width plus 50 wide and 26 high,
    /// and the arrow sits 5 units inside the left edge. A text 60 wide gives a background 110 wide
    /// and the arrow at x = -50.
    /// </summary>
    private void RefreshBetBg()
    {
        var width = addCoinNum.preferredWidth;
        addCoinNum.transform.parent.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(width + 50, 26);
        addCoinNum.transform.parent.Find("Image").localPosition = new Vector3(-(width + 50) / 2 + 5, 0, 0);
    }

    /// <summary>
    /// Toggles the wait image together with the first two children of greyMask. greyMask itself is
    /// switched by ShowGreyMask, and it must also be active for those children to show.
    /// </summary>
    public void ShowWaiting(bool isShow)
    {
        imgWait.SetActive(isShow);
        for(int i = 0; i < 2; i++)
        {
            greyMask.transform.GetChild(i).gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Captures the home poses of the reveal cards and the dealer mark once. These values are zero
    /// until Start runs, so a reveal run before Start would reset the cards to zero scale.
    /// </summary>
    private void Start()
    {
        mCurTbCardL = mSurpriseCardImg.transform.localPosition;
        mCurTbCardR = mSurpriseCardImg1.transform.localPosition;

        mCurTbCardL_v = mSurpriseCardImg.transform.localPosition;
        mCurTbCardR_v = mSurpriseCardImg1.transform.localPosition;
        mCurTbScaleL = mSurpriseCardImg.transform.localScale;
        mCurTbScaleR = mSurpriseCardImg1.transform.localScale;

        // From here on, Update pins the mark to this local position.
        banderPos = imgBander.transform.localPosition;
    }

    /// <summary>
    /// Same as ShowRoundResult, including the start-value arithmetic.
    /// </summary>
    public void yzk(bool isWin, long winAmount, long loseAmount, long finalJetton, long otherAmount)
    {
        mCoin.SetActive(false);
        curChairJeeton = finalJetton;
        if(isWin)
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];
            StartCoroutine(ShowWinOrLoss(true, winAmount, finalJetton, otherAmount, finalJetton - winAmount));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
        else
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[1];
            StartCoroutine(ShowWinOrLoss(true, loseAmount, finalJetton, otherAmount, finalJetton + loseAmount));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.red;
        }
    }

    /// <summary>
    /// Returns the stored value, which can be ahead of the label while a count is still animating.
    /// </summary>
    public long GetJetton()
    {
        return curChairJeeton;
    }

    /// <summary>
    /// Same as GetJetton.
    /// </summary>
    public long yyt()
    {
        return curChairJeeton;
    }

    /// <summary>
    /// 点击第二个坐下的按钮
    /// </summary>
    private void OnSitClick()
    {
        // The entered-room body supplies the game id for the request and also the private room
        // settings parsed below.
        var roomInfo = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();

        // The sit request is sent before the coin check, with the zero-based seat mChairID - 1.
        var inputCo2 = new CS_OPEN_INPUT_MONEY
        {
            cmd = 87,
            gameid = roomInfo.gameid,
            sitNum = mChairID - 1,
        };

        var str2 = JsonUtility.ToJson(inputCo2);
        LMNetManager.SendRequest(str2, false);

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));

        // The room's private settings arrive as JSON text in fixRoomPrivate and are parsed to read
        // minGold.
        var forRoom = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);

        // Sitting is blocked only when coins are strictly below minGold, so equal coins pass. On a
        // shortfall the prompt appears and neither mSelf nor the take-coin page changes.
        if(MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < forRoom.minGold)
        {
            Debug.Log("钱数太少坐不下去");
            UIGame9Root.GetInstance().ShowPromptBox(MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }

        // Marks this seat as the player's own.
        mSelf = mChairID;
        Debug.Log("坐下:" + mChairID);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.xs);

        var bdqBuyPageGo = UIManager.OpenBundlePage(UIManager.BandarQBuy, SharedKeys.BandarBundle);
        if(bdqBuyPageGo != null)
        {
            var bdqBuyPage = bdqBuyPageGo.GetComponent<UITakeCoinPage>();
            if(bdqBuyPage != null)
            {
                var acinfo = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                // The take-coin page receives the account coins twice, minGold, the literal "9",
                // the room id, the sit-down open type and the zero-based seat.
                bdqBuyPage.OpenTakeCoinPage(acinfo.coin, forRoom.minGold, acinfo.coin, "9", mRoomID, UITakeCoinPage.OPENTYPE_SITDOWN, mChairID - 1, false);
            }
        }
    }

    /// <summary>
    /// Hides the win crown 1.5 s later. Each call starts its own timer, and any timer still pending
    /// hides the crown when it fires.
    /// </summary>
    private IEnumerator HideWinDelay()
    {
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);
    }

    public void ShowWinEffect(bool isShow)
    {
        win.SetActive(isShow);
        // The hide timer starts even when isShow is false.
        StartCoroutine(HideWinDelay());
    }

    /// <summary>
    /// Same as SetPlayerName.
    /// </summary>
    public void yys(string name)
    {
        myName = name;
    }

    /// <summary>
    /// Same as GetPlayerName.
    /// </summary>
    public string yyr()
    {
        return myName;
    }

    //两个数动态
    public void AnimateNumber(long endValue, Text label, bool padZero, bool format, StepCallback onStep = null, long startValue = 0L, bool showPlus = false, float duration = 0.5f)
    {
        // Counts a label from startValue to endValue. Every step clamps the shown value to
        // 9999999999, then either zero-pads it to 9 digits or formats it through MoneyFormat.Format. The one
        // tween field is shared, so a second call replaces the reference to the first tween
        // without stopping it.
        mTablePotChange = DOTween.To((float value) =>
        {
            // A tween value of 123.7 floors to 123. With padZero it shows as "000000123"; with
            // format it goes through MoneyFormat.Format instead.
            long floor = (long)Mathf.Floor(value);
            var shown = floor;
            // A ten-digit value is longer than the nine-digit pad width, so PadLeft leaves it
            // unchanged.
            if(shown > 9999999999L)
            {
                shown = 9999999999L;
            }

            string text = shown.ToString();
            if(padZero)
            {
                text = text.PadLeft(9, '0');
            }
            else if(format)
            {
                text = MoneyFormat.Format(shown);
            }
            label.text = text;
            // onStep runs after the text is written, so RefreshBetBg measures the new text.
            if(onStep != null)
            {
                onStep();
            }
        }, startValue, endValue, duration).OnComplete(() =>
        {
            // The tween runs on a float, which cannot hold every integer above about 16.7 million,
            // so intermediate steps may skip. Completion therefore clears the shared reference and
            // writes the exact, unclamped endValue.
            mTablePotChange = null;
            if(padZero)
            {
                label.text = endValue.ToString().PadLeft(9, '0');
            }
            else if(format)
            {
                // showPlus takes effect only here, in the format branch at completion. An endValue
                // of 250 gets a "+" in front of the formatted number, while 0 and negative values
                // do not.
                if(showPlus && endValue > 0L)
                {
                    label.text = "+" + MoneyFormat.Format(endValue);
                }
                else
                {
                    label.text = MoneyFormat.Format(endValue);
                }
            }
            else
            {
                // With neither padding nor formatting, the final text is plain digits, matching
                // the intermediate steps.
                label.text = endValue.ToString();
            }
        });
    }

    /// <summary>
    /// Shows the hand and plays the flip. With null cards the faces and the sieveNum sprite keep
    /// their previous values.
    /// </summary>
    public void FlipHandCards(int[] cards = null)
    {
        SetHandCards(cards);
        // The cards must start at rotation 0 with their backs visible, which is the state yzq and
        // ClearRoundView leave them in.
        leftCard.SetActive(true);
        sieveNum.gameObject.SetActive(true);

        Sequence sequence = DOTween.Sequence();
        // Each card turns about its y axis to edge-on, where OnComplete hides its back, then
        // carries on to 180° with the face showing. Card 1's legs are appended after card 0's, so
        // card 1 starts only when card 0 has finished.
        sequence.Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(HideFirstCardBack)).Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f));
        sequence.Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(HideSecondCardBack)).Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f));
    }

    /// <summary>
    /// Same sequence as yzu. The method only builds the iterator, and the work starts when the
    /// iterator is first advanced.
    /// </summary>
    public IEnumerator RevealHitCards(int[] cards)
    {
        return PlayFlip();

        IEnumerator PlayFlip()
        {
            if(mPsRootGo1 != null && mPsRootGo2 != null)
            {
                mPsRootGo1.SetActive(false);
                mPsRootGo2.SetActive(false);
            }
            
            // Reset Surprise card states
            if(mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
                mSurpriseCardImg.transform.localScale = mCurTbScaleL;
                // Same layout test as in yzu: a positive z component of the local rotation picks
                // the vertical positions.
                if(gameObject.transform.localRotation.z > 0)
                {
                    mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf1.rotation.x,mRpEndTf1.rotation.y,90));
                    mSurpriseCardImg.transform.localPosition = mCurTbCardL_v;
                }
                else
                {
                    mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(mRpEndTf1.rotation.eulerAngles);
                    mSurpriseCardImg.transform.localPosition = mCurTbCardL;
                }

                mSurpriseCardImg1.gameObject.SetActive(false);
                mSurpriseCardImg1.transform.localScale = mCurTbScaleR;
                if(gameObject.transform.localRotation.z > 0)
                {
                    mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf2.rotation.x,mRpEndTf2.rotation.y,90));
                    mSurpriseCardImg1.transform.localPosition = mCurTbCardR_v;
                }
                else
                {
                    mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(mRpEndTf2.rotation.eulerAngles);
                    mSurpriseCardImg1.transform.localPosition = mCurTbCardR;
                }
            }

            leftCard.SetActive(false);

            // cards needs two entries; a shorter array throws here, before any effect has started.
            for(int i = 0; i < 2; i++)
            {
                Image getImg = leftCard.transform.GetChild(i).GetComponent<Image>();
                UIGame9Root.GetInstance().ChangePhoto(getImg, cards[i]);
            }

            //show bandarQ sieve
            var sum = (cards[0] % 10) + (cards[0] / 10 % 10) + (cards[1] % 10) + (cards[1] / 10 % 10);

            // For example, 9 and 9 give 9+0+9+0 = 18, so the sprite shown is 8.
            if(sum > 9)
            {
                sieveNum.sprite = sieveNums[sum % 10];
            }
            else
            {
                sieveNum.sprite = sieveNums[sum];
            }

            //flip them effect
            // 第一张
            if(mPsRootGo1 != null)
            {
                if(gameObject.transform.localRotation.z > 0)
                {
                    mPsRootGo1.transform.localPosition = mRpStartTf_v.localPosition;
                    mPsRootGo1.transform.localRotation = new Quaternion(mRpStartTf_v.localRotation.eulerAngles.x,0,0,0);
                    mPsRootGo1.transform.localScale = mRpEndTf1_v.localScale;
                }
                else
                {
                    mPsRootGo1.transform.localPosition = mRpStartTf.localPosition;
                    mPsRootGo1.transform.localRotation = new Quaternion(mRpStartTf.localRotation.eulerAngles.x,0,0,0);
                    mPsRootGo1.transform.localScale = mRpEndTf1.localScale;
                }
                mPsRootGo1.SetActive(true);
                mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

                if(gameObject.transform.localRotation.z > 0)
                {
                    mPsRootGo2.transform.localPosition = mRpStartTf_v.localPosition;
                    mPsRootGo2.transform.localRotation = new Quaternion(mRpStartTf_v.localRotation.eulerAngles.x,0,0,0);
                    mPsRootGo2.transform.localScale = mRpEndTf2_v.localScale;
                }
                else
                {
                    mPsRootGo2.transform.localPosition = mRpStartTf.localPosition;
                    mPsRootGo2.transform.localRotation = new Quaternion(mRpStartTf.localRotation.eulerAngles.x,0,0,0);
                    mPsRootGo2.transform.localScale = mRpEndTf2.localScale;
                }
                mPsRootGo2.SetActive(true);
                mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

                mPsRootGo1.transform.GetChild(1).gameObject.SetActive(true);
                mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Play();

                mPsRootGo2.transform.GetChild(1).gameObject.SetActive(true);
                mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                
                if(gameObject.transform.localRotation.z > 0)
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
                
                if(gameObject.transform.localRotation.z > 0)
                {
                    mPsRootGo2.transform.DOMove(mRpEndTf2_v.position,0.3f);
                    mPsRootGo2.transform.DOLocalRotate(mRpEndTf2_v.localRotation.eulerAngles, 0.3f);
                    mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2_v.localScale.x * 1, mRpEndTf2_v.localScale.y * 1, mRpEndTf2_v.localScale.z * 1), 0.15f).SetDelay(0.3f);
                }
                else
                {
                    mPsRootGo2.transform.DOMove(mRpEndTf2.position,0.3f);
                    mPsRootGo2.transform.DOLocalRotate(mRpEndTf2.localRotation.eulerAngles, 0.3f);
                    mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2.localScale.x * 1, mRpEndTf2.localScale.y * 1, mRpEndTf2.localScale.z * 1), 0.15f).SetDelay(0.3f);
                }
                // Arrival wait, matched to the 0.3 s travel tweens.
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

                if(mSurpriseCardImg != null)
                {
                    UIGame9Root.GetInstance().ChangePhoto(mSurpriseCardImg, cards[0]);
                    mSurpriseCardImg.gameObject.SetActive(true);
                    UIGame9Root.GetInstance().ChangePhoto(mSurpriseCardImg1, cards[1]);
                    mSurpriseCardImg1.gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.3f);
                mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo1.transform.GetChild(0).gameObject.SetActive(false);

                mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo2.transform.GetChild(0).gameObject.SetActive(false);
            }
            // The revealed faces stay for 1 s before they fly to the hand.
            yield return new WaitForSeconds(1);

            //展示玩家手牌
            mSurpriseCardImg.transform.DOLocalMove(handCardL, 0.5f);
            mSurpriseCardImg.transform.DOScale(leftCardHand[0].transform.localScale, 0.5f);
            mSurpriseCardImg.transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);

            mSurpriseCardImg1.transform.DOLocalMove(handCardR, 0.5f);
            mSurpriseCardImg1.transform.DOScale(leftCardHand[1].transform.localScale, 0.5f);
            mSurpriseCardImg1.transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f);

            yield return new WaitForSeconds(1);

            ShowSurpriseCards(false);   // 隐藏公共牌
            ShowHandCards(true, false); // 展示玩家手牌
        }
    }

    /// <summary>
    /// Always shows the sieveNum image, whatever isShow says, and sets the visibility of both
    /// reveal cards.
    /// </summary>
    private void ShowSurpriseCards(bool isShow, bool isBackShow = false)
    {
        sieveNum.gameObject.SetActive(true);
        mSurpriseCardImg.gameObject.SetActive(isShow);
        mSurpriseCardImg1.gameObject.SetActive(isShow);
        // Only the first card is checked for a back child, so the second card must have one
        // whenever the first does.
        if(mSurpriseCardImg.transform.Find("BigDragCardBack") == null)
        {
            return;
        }
        mSurpriseCardImg.transform.Find("BigDragCardBack").gameObject.SetActive(isBackShow);
        mSurpriseCardImg1.transform.Find("BigDragCardBack").gameObject.SetActive(isBackShow);
    }

    /// <summary>
    /// Same as ShowBet.
    /// </summary>
    public void yze(bool isShow, long betAmount, long jetton, bool animate = true, bool unused = false)
    {
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(isShow);

        //玩家向桌面筹码归并动画不在这设定的
        long temppot = 0;
        temppot = jetton;

        if(animate)
        {
            AnimateNumber(temppot, playerJetton, false, true, null, jetton, false, 0.5f);
            AnimateNumber(betAmount, addCoinNum, false, true, RefreshBetBg, 0L, false, 0.5f);
        }
        else
        {
            playerJetton.text = MoneyFormat.Format(temppot);
            addCoinNum.text = MoneyFormat.Format(betAmount);
        }
    }

    /// <summary>
    /// Flies the screen copies onto the hand positions, then swaps them for the real hand cards.
    /// cards needs two entries and is read again in the completion callback.
    /// </summary>
    public void FlyScreenCardsToHand(int[] cards)
    {
        for(int i = 0; i < 2; i++)
        {
            UIGame9Root.GetInstance().ChangePhoto(screenCard[i].GetComponent<Image>(), cards[i]);
        }

        // The copies become visible only after their faces are set.
        screenCard[0].SetActive(true);
        screenCard[1].SetActive(true);

        screenCard[0].transform.DOLocalMove(handCardL, 0.5f);
        // The copies shrink to 0.3, with z scale 0, and stay that way until ResetScreenCards runs.
        screenCard[0].transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.5f);
        screenCard[0].transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);

        screenCard[1].transform.DOLocalMove(handCardR, 0.5f);
        screenCard[1].transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.5f);
        // The completion is attached only to the second card's rotation. All six tweens last 0.5
        // s, so both copies have landed by the time it runs.
        screenCard[1].transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f).OnComplete(() =>
        {
            // 看牌动画播放完毕后，隐藏荷官牌，显示玩家手牌2张 和 下注相关控件
            screenCard[0].SetActive(false);
            screenCard[1].SetActive(false);
            // Faces go into leftCardHand first, then ShowHandCards shows the hand with the backs
            // hidden.
            SetHandCardImages(cards);
            ShowHandCards(true, false);
        });
    }

    /// <summary>
    /// Toggles the whole mask node, while ShowWaiting toggles only its first two children.
    /// </summary>
    public void ShowGreyMask(bool isShow)
    {
        greyMask.SetActive(isShow);
    }

    /// <summary>
    /// Same as SetJetton.
    /// </summary>
    public void yza(long jetton)
    {
        curChairJeeton = jetton;
        playerJetton.text = MoneyFormat.Format(jetton);
    }

    /// <summary>
    /// Writes the faces into leftCard's first two children and picks the sieveNum sprite. A null
    /// array returns before anything is touched.
    /// </summary>
    public void SetHandCards(int[] cards = null)
    {
        if(cards == null)
        {
            return;
        }

        UIGame9Root.GetInstance().ChangePhoto(leftCard.transform.GetChild(0).GetComponent<Image>(), cards[0]);
        UIGame9Root.GetInstance().ChangePhoto(leftCard.transform.GetChild(1).GetComponent<Image>(), cards[1]);

        var sum = (cards[0] % 10) + (cards[0] / 10 % 10) + (cards[1] % 10) + (cards[1] / 10 % 10);

        // 7 and 15 give 7+0+5+1 = 13, so the sprite is 3. 4 and 5 give 9, which is used directly.
        if(sum > 9)
        {
            sieveNum.sprite = sieveNums[sum % 10];
        }
        else
        {
            sieveNum.sprite = sieveNums[sum];
        }
    }

    /// <summary>
    /// A plain toggle of the dealer mark, with none of PlaceBanderMark's position handling.
    /// </summary>
    public void SetBanderMarkActive(bool isShow)
    {
        imgBander.SetActive(isShow);
    }

    /// <summary>
    /// Same as OpenStakesPage.
    /// </summary>
    public void yzp(int first, int second, long amount, int type)
    {
        var bdqbetPageGo = UIManager.OpenBundlePage(UIManager.BandarQStakes, SharedKeys.BandarBundle);
        if(bdqbetPageGo != null)
        {
            var bdqbetPage = bdqbetPageGo.GetComponent<UIBandarStakesPage>();
            if(bdqbetPage != null)
            {
                bdqbetPage.RefreshStakeBtn(first, second, amount, type);
            }
        }
    }

    /// <summary>
    /// Writes faces straight into leftCardHand. Unlike SetHandCards it does not set the sieveNum
    /// sprite, and cards must be non-null with two entries.
    /// </summary>
    public void SetHandCardImages(int[] cards)
    {
        for(int i = 0; i < 2; i++)
        {
            UIGame9Root.GetInstance().ChangePhoto(leftCardHand[i].GetComponent<Image>(), cards[i]);
        }
    }

    /// <summary>
    /// Removes the listener that OnEnable added.
    /// </summary>
    private void OnDisable()
    {
        imgSit.GetComponent<Button>().onClick.RemoveListener(OnSitClick);
    }

    /// <summary>
    /// Same as ClearSeat.
    /// </summary>
    public void yzd(string roomId, int chairId)
    {
        grey.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.GetComponent<Image>().sprite = null;
        playerName.text = string.Empty;
        curChairJeeton = 0L;
        mRoomID = roomId; //房间ID
        mChairID = chairId + 1; //服务端座位从0开始的
        myName = string.Empty;

        mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
        mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

        mSurpriseCardImg.gameObject.SetActive(false);
        mSurpriseCardImg1.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same as ShowGreyMask.
    /// </summary>
    public void yzr(bool isShow)
    {
        greyMask.SetActive(isShow);
    }

    private void ResetScreenCards()
    {
        // Puts the screen copies back at full scale on their serCard anchors. FlyScreenCardsToHand and yzx shrink
        // them to 0.3 and move them away.
        screenCard[0].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        screenCard[0].GetComponent<RectTransform>().localPosition = serCard[0].localPosition;

        screenCard[1].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        screenCard[1].GetComponent<RectTransform>().localPosition = serCard[1].localPosition;
    }

    /// <summary>
    /// Same as ShowWaiting.
    /// </summary>
    public void yzi(bool isShow)
    {
        imgWait.SetActive(isShow);
        for(int i = 0; i < 2; i++)
        {
            greyMask.transform.GetChild(i).gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Same as SetBanderMarkActive.
    /// </summary>
    public void yzf(bool isShow)
    {
        imgBander.SetActive(isShow);
    }

    /// <summary>
    /// Same as SetSeatMember, with the same icon parsing and coinBg indices.
    /// </summary>
    public void yyz(ClientProto.RoomMember member, bool isSelf)
    {
        grey.SetActive(true);

        string strIcon = member.icon;
        int iconNums = 0;
        //比较一下
        if(strIcon == null || (strIcon != null && strIcon.Length == 0))
        {
            iconNums = 0;
        }
        else
        {
            iconNums = int.Parse(strIcon);
        }

        grey.GetComponent<Image>().sprite = UIManager.GetHeadSprite(iconNums);

        playerName.text = member.name;
        myName = member.name;
        ResetSeat();
        curChairJeeton = member.jetton;
        playerJetton.text = MoneyFormat.Format(member.jetton);
        if(isSelf)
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

    /// <summary>
    /// Same as DealCards.
    /// </summary>
    public void yzt()
    {
        Debug.Log("游戏开始运行");
        leftCard.transform.localPosition = centerCard.localPosition;
        leftCard.SetActive(true);
        leftCard.transform.DOLocalMove(new Vector3(0, 0, 0), 0.3f);
    }

    /// <summary>
    /// Deal slide: leftCard jumps to centerCard's local position, becomes visible and moves to its
    /// local origin over 0.3 s.
    /// </summary>
    public void DealCards()
    {
        Debug.Log("游戏开始运行");
        leftCard.transform.localPosition = centerCard.localPosition;
        leftCard.SetActive(true);
        leftCard.transform.DOLocalMove(new Vector3(0, 0, 0), 0.3f);
    }

    /// <summary>
    /// Same as SetHandCardImages.
    /// </summary>
    public void zab(int[] cards)
    {
        for(int i = 0; i < 2; i++)
        {
            UIGame9Root.GetInstance().ChangePhoto(leftCardHand[i].GetComponent<Image>(), cards[i]);
        }
    }

    /// <summary>
    /// Shows or hides the bet badge and then refreshes the chip and bet labels, counting them when
    /// animate is true.
    /// </summary>
    public void ShowBet(bool isShow, long betAmount, long jetton, bool animate = true, bool unused = false)
    {
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(isShow);

        //玩家向桌面筹码归并动画不在这设定的
        long temppot = 0;
        // Because temppot equals jetton, the chip tween starts and ends at jetton, so that label
        // just shows jetton for 0.5 s. Only the bet label counts, from 0 up to betAmount.
        temppot = jetton;

        if(animate)
        {
            AnimateNumber(temppot, playerJetton, false, true, null, jetton, false, 0.5f);
            // RefreshBetBg runs on every step, so the badge background grows with the digits.
            AnimateNumber(betAmount, addCoinNum, false, true, RefreshBetBg, 0L, false, 0.5f);
        }
        else
        {
            // Without animation both labels are set at once and RefreshBetBg is not called, so the
            // badge keeps its previous width.
            playerJetton.text = MoneyFormat.Format(temppot);
            addCoinNum.text = MoneyFormat.Format(betAmount);
        }
    }

    /// <summary>
    /// Shows the sieveNum image. Its sprite was set earlier by SetHandCards, yzj or a reveal
    /// coroutine.
    /// </summary>
    public void ShowPointDice()
    {
        sieveNum.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same as ShowPointDice.
    /// </summary>
    public void zaa()
    {
        sieveNum.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the dealer mark, optionally starting from another transform's world position, and
    /// returns a tween toward mInitPos. Hiding returns null, so callers must check for null before
    /// chaining.
    /// </summary>
    public Tween PlaceBanderMark(bool isShow, Transform from, bool animate = false)
    {
        if(isShow)
        {
            imgBander.gameObject.SetActive(true);
            // The first time the mark is shown, its current world position becomes its home.
            if(mInitPos == Vector3.zero)
            {
                mInitPos = imgBander.transform.position;
            }
            if(from != null)
            {
                // When from is given, the mark first jumps to from's world position.
                imgBander.transform.position = from.position;
            }
            else
            {
                imgBander.transform.position = mInitPos;
            }
            if(animate)
            {
                // The returned move has duration 0, so the mark reaches mInitPos on the tween's
                // first update.
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0);
            }
            return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0);
        }
        else
        {
            // The hide path neither moves the mark nor touches mInitPos.
            imgBander.gameObject.SetActive(false);
            return null;
        }
    }

    /// <summary>
    /// 发手牌的时候pot牌不用显示出来
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="isBackShow"></param>
    public void ShowHandCards(bool isShow, bool isBackShow)
    {
        // Both cards need a BigDragCardBack child. isBackShow true shows the backs, for a
        // face-down hand.
        leftCard.SetActive(isShow);
        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(isBackShow);
        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(isBackShow);
    }

    /// <summary>
    /// Same as ShowHandCards.
    /// </summary>
    public void yzw(bool isShow, bool isBackShow)
    {
        leftCard.SetActive(isShow);
        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(isBackShow);
        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(isBackShow);
    }

    public void yzs(long endValue, Text label, bool padZero, bool format, StepCallback onStep = null, long startValue = 0L, bool showPlus = false, float duration = 0.5f)
    {
        // Same counter as AnimateNumber: clamps each step to 9999999999 and writes the exact endValue on
        // completion.
        mTablePotChange = DOTween.To((float value) =>
        {
            long floor = (long)Mathf.Floor(value);
            var shown = floor;
            if(shown > 9999999999L)
            {
                shown = 9999999999L;
            }

            string text = shown.ToString();
            if(padZero)
            {
                text = text.PadLeft(9, '0');
            }
            else if(format)
            {
                text = MoneyFormat.Format(shown);
            }
            label.text = text;
            if(onStep != null)
            {
                onStep();
            }
        }, startValue, endValue, duration).OnComplete(() =>
        {
            // yzs shares mTablePotChange with AnimateNumber, so the reference holds whichever
            // counter started last.
            mTablePotChange = null;
            if(padZero)
            {
                label.text = endValue.ToString().PadLeft(9, '0');
            }
            else if(format)
            {
                if(showPlus && endValue > 0L)
                {
                    label.text = "+" + MoneyFormat.Format(endValue);
                }
                else
                {
                    label.text = MoneyFormat.Format(endValue);
                }
            }
            else
            {
                label.text = endValue.ToString();
            }
        });
    }

    /// <summary>
    /// Same as FlipHandCards.
    /// </summary>
    public void yzz(int[] cards = null)
    {
        // Null cards leave the previous faces and sieveNum sprite in place.
        SetHandCards(cards);
        leftCard.SetActive(true);
        sieveNum.gameObject.SetActive(true);

        Sequence sequence = DOTween.Sequence();
        // Same sequential edge-on flip as FlipHandCards: back hidden at 90°, 0.8 s for both cards.
        sequence.Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(HideFirstCardBack)).Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f));
        sequence.Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(HideSecondCardBack)).Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f));
    }

    /// <summary>
    /// Waits 1.5 s so that the win crown shown by ShowWinEffect or yzm disappears first. The amount badge
    /// then rises from y -78 to 34 over 1 s while its twin scales from 0.3 to 1.
    /// </summary>
    private IEnumerator ShowWinOrLoss(bool isShow, long amount, long targetJetton, long otherAmount, long startJetton = 0L)
    {
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);
        // Both badges take isShow; ShowRoundResult and yzk always pass true.
        winOrLoss.SetActive(isShow);
        winOrLoss1.SetActive(isShow);
        // The amount is written as given. The win or loss direction is carried by the arrow sprite
        // and text colour that the caller set.
        winOrLoss.transform.Find("Text").GetComponent<Text>().text = MoneyFormat.Format(amount);

        // Same sizing rule as RefreshBetBg: the background is the text width plus 50, and the
        // arrow sits 5 units inside its left edge.
        float width = winOrLoss.transform.Find("Text").GetComponent<Text>().preferredWidth;
        winOrLoss.transform.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(width + 50, 26);
        winOrLoss.transform.Find("Image").localPosition = new Vector3(-(width + 50) / 2 + 5, 0, 0);

        // The start pose is reset on every call, so a second result replays the animation from y
        // -78 and scale 0.3.
        winOrLoss1.GetComponent<RectTransform>().localScale = new Vector3(0.3f, 0.3f, 0.3f);
        winOrLoss.GetComponent<RectTransform>().localPosition = new Vector3(6.7f, -78f, 0);
        winOrLoss1.transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        // The chips count after the rise when amount is positive or otherAmount is 0. With an
        // amount of 0 and a non-zero otherAmount, the badge rises but the chip label keeps its
        // current text.
        if(amount > 0 || otherAmount == 0)
        {
            winOrLoss.transform.DOLocalMoveY(34, 1).OnComplete(() =>
            {
                // Once the badge reaches y 34, the chip label counts from startJetton to
                // targetJetton over 0.5 s.
                AnimateNumber(targetJetton, playerJetton, false, true, null, startJetton, false, 0.5f);
            });
        }
        else
        {
            winOrLoss.transform.DOLocalMoveY(34, 1);
        }

    }

    /// <summary>
    /// Same as ShowWinEffect.
    /// </summary>
    public void yzm(bool isShow)
    {
        win.SetActive(isShow);
        StartCoroutine(HideWinDelay());
    }

    /// <summary>
    /// Same as PlaceBanderMark.
    /// </summary>
    public Tween yzh(bool isShow, Transform from, bool animate = false)
    {
        if(isShow)
        {
            imgBander.gameObject.SetActive(true);
            // Same zero-sentinel capture as in PlaceBanderMark: the first shown world position becomes home.
            if(mInitPos == Vector3.zero)
            {
                mInitPos = imgBander.transform.position;
            }
            if(from != null)
            {
                imgBander.transform.position = from.position;
            }
            else
            {
                imgBander.transform.position = mInitPos;
            }
            if(animate)
            {
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0);
            }
            return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0);
        }
        else
        {
            imgBander.gameObject.SetActive(false);
            return null;
        }
    }

    /// <summary>
    /// Same as FlyScreenCardsToHand.
    /// </summary>
    public void yzx(int[] cards)
    {
        for(int i = 0; i < 2; i++)
        {
            UIGame9Root.GetInstance().ChangePhoto(screenCard[i].GetComponent<Image>(), cards[i]);
        }

        screenCard[0].SetActive(true);
        screenCard[1].SetActive(true);

        screenCard[0].transform.DOLocalMove(handCardL, 0.5f);
        screenCard[0].transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.5f);
        screenCard[0].transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);

        screenCard[1].transform.DOLocalMove(handCardR, 0.5f);
        screenCard[1].transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.5f);
        screenCard[1].transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f).OnComplete(() =>
        {
            // 看牌动画播放完毕后，隐藏荷官牌，显示玩家手牌2张 和 下注相关控件
            screenCard[0].SetActive(false);
            screenCard[1].SetActive(false);
            SetHandCardImages(cards);
            ShowHandCards(true, false);
        });
    }

    /// <summary>
    /// Same as SetHandCards.
    /// </summary>
    public void yzj(int[] cards = null)
    {
        if(cards == null)
        {
            return;
        }

        UIGame9Root.GetInstance().ChangePhoto(leftCard.transform.GetChild(0).GetComponent<Image>(), cards[0]);
        UIGame9Root.GetInstance().ChangePhoto(leftCard.transform.GetChild(1).GetComponent<Image>(), cards[1]);

        // Same digit-sum rule as SetHandCards, e.g. 12 and 9 show sprite 2.
        var sum = (cards[0] % 10) + (cards[0] / 10 % 10) + (cards[1] % 10) + (cards[1] / 10 % 10);

        if(sum > 9)
        {
            sieveNum.sprite = sieveNums[sum % 10];
        }
        else
        {
            sieveNum.sprite = sieveNums[sum];
        }
    }

    /// <summary>
    /// Same as ClearRoundView.
    /// </summary>
    public void yzq()
    {
        // StopAllCoroutines ends the coroutines started on this component, such as ShowWinOrLoss
        // and HideWinDelay. DOTween tweens that are already running keep going.
        StopAllCoroutines(); //释放所有正在执行的协程.
        //重置函数入口.

        playerJetton.text = MoneyFormat.Format(curChairJeeton);

        greyMask.gameObject.SetActive(false); //关闭按下时候的遮罩;
        mCoin.gameObject.SetActive(false); //筹码游动.
        win.gameObject.SetActive(false);

        sieveNum.gameObject.SetActive(false); //关闭底部点数筛子.

        winOrLoss.gameObject.SetActive(false);
        winOrLoss1.gameObject.SetActive(false);

        addCoinNum.transform.parent.gameObject.SetActive(false);

        imgWait.gameObject.SetActive(false);

        mSurpriseCardImg.gameObject.SetActive(false);
        mSurpriseCardImg1.gameObject.SetActive(false); //关掉公共的牌.

        mPsRootGo1.gameObject.SetActive(false);
        mPsRootGo2.gameObject.SetActive(false); //关掉特效.

        leftCard.SetActive(false); //手牌.
        // Rotation 0 with the backs visible is the start state that the 90°/180° flip in FlipHandCards and
        // yzz expects.
        leftCardHand[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
        leftCardHand[0].gameObject.SetActive(true);
        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(true);
        leftCardHand[1].transform.localRotation = Quaternion.Euler(Vector3.zero);
        leftCardHand[1].gameObject.SetActive(true);
        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(true);
        ResetScreenCards();
    }

    /// <summary>
    /// Resets the seat for the next round while keeping the name, avatar and chips. The chip label
    /// is redrawn from curChairJeeton, which ShowRoundResult has already set to the final total, so
    /// an interrupted result still shows the right value.
    /// </summary>
    public void ClearRoundView()
    {
        // Stopping coroutines first prevents a pending ShowWinOrLoss or HideWinDelay from
        // reshowing badges after they are hidden below.
        StopAllCoroutines(); //释放所有正在执行的协程.
        //重置函数入口.

        playerJetton.text = MoneyFormat.Format(curChairJeeton);

        greyMask.SetActive(false); //关闭按下时候的遮罩;
        mCoin.SetActive(false); //筹码游动.
        win.SetActive(false);

        // The sieveNum image is hidden; SetHandCards or a reveal sets its sprite again before it
        // is next shown.
        sieveNum.gameObject.SetActive(false); //关闭底部点数筛子.

        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);

        // addCoinNum's parent is the bet badge, so this hides the whole badge.
        addCoinNum.transform.parent.gameObject.SetActive(false);

        imgWait.SetActive(false);

        mSurpriseCardImg.gameObject.SetActive(false);
        mSurpriseCardImg1.gameObject.SetActive(false); //关掉公共的牌.

        mPsRootGo1.SetActive(false);
        mPsRootGo2.SetActive(false); //关掉特效.

        // The hand is hidden and both cards are put back at rotation 0 with their backs showing,
        // ready for the next flip.
        leftCard.SetActive(false); //手牌.
        leftCardHand[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
        leftCardHand[0].gameObject.SetActive(true);
        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(true);
        leftCardHand[1].transform.localRotation = Quaternion.Euler(Vector3.zero);
        leftCardHand[1].gameObject.SetActive(true);
        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(true);
        ResetScreenCards();
    }

    /// <summary>
    /// Runs every frame to hold the dealer mark in place.
    /// </summary>
    private void Update()
    {
        /*遗留bug*/
        if(imgBander.transform.localPosition != banderPos)
        {
            // Any change to the mark's local position, including the jump to from in
            // PlaceBanderMark or yzh, is undone here on the next frame.
            imgBander.transform.localPosition = banderPos;
        }
    }

    /// <summary>
    /// 是否有启动Bander的动画，即 判断正在播放Bander转移动画的父节点
    /// </summary>
    /// <returns></returns>
    public Transform yzg()
    {
        // Same as GetShownBanderMark.
        if(imgBander.gameObject.activeSelf)
        {
            return imgBander.transform;
        }
        return null;
    }
}
