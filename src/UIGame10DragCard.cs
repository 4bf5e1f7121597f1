/*
 * Shows a UI card that the player drags aside to expose a second card, plus a button that flips
 * the top card between two images. The drag handlers record the press point and move the card by a
 * damped, clamped offset from a base position. Once the card passes a threshold, dragging locks
 * and the second card is shown. Releasing earlier makes FixedUpdate ease the card back toward a
 * resting point. changeCardNum2 and changCardNum2 run a two-stage rotation that replaces the top
 * card with the second one. Every image comes through UIGame10Root.SetImage using the number pair
 * that OnClick or showCardBack(int[]) stores, so that pair must be set before any flip or reveal
 * reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIGame10DragCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    [SerializeField]
    private GameObject mCardGo;

    [SerializeField]
    private Transform mHandStartTf;

    [SerializeField]
    private Transform mThumbStartTf;

    [SerializeField]
    private Button rotateCard;

    [SerializeField]
    private GameObject mCard;

    [SerializeField]
    private GameObject mCard2;

    [SerializeField]
    private GameObject mCardMain;

    public delegate void OnClickCallback();
    public OnClickCallback mOnClick;

    /// <summary>
    /// True while FixedUpdate is easing the card toward a target; any drag event clears it so the
    /// pointer takes over again.
    /// </summary>
    bool mIsDragBack = false;
    /// <summary>
    /// Picks the base that drag offsets are added to: mDragBackPtn when true, mDragStartPtn when
    /// false.
    /// </summary>
    bool mIsCardBack = false;
    /// <summary>
    /// True between the start and end of a drag, so callBack and onClickBtn can ignore the click
    /// that a release would otherwise fire.
    /// </summary>
    bool mIsDragNow = false;

    /// <summary>
    /// Lerp factor per step; in FixedUpdate with a 0.02 s step, 10 closes 20% of the remaining gap
    /// each tick.
    /// </summary>
    public float mBackSpeed = 10f;

    /// <summary>
    /// Side resting point for the card once the second card is exposed; changeCardNum2 writes the
    /// same coordinates as a literal.
    /// </summary>
    Vector2 mDragBackPtn = new Vector2(126f, 5f);

    Vector2 mDragStartPtn = new Vector2(0f, 5f);

    public Vector2 mHandBackPtn = new Vector2(197f, -200f);

    public Vector2 mThumbBackPtn = new Vector2(197f, -200f);

    /// <summary>
    /// While true, drags move the card; isHideDrag(false) or HideDrag(false) clears it, and
    /// showCardBack() or ResetCard sets it again.
    /// </summary>
    bool mIsDragCard = true;
    /// <summary>
    /// Chooses the FixedUpdate target: the start point when true, mDragBackPtn when false.
    /// </summary>
    bool mIsBackStart = true;

    /// <summary>
    /// Raw pointer delta from the previous drag event, used only to tell which way the pointer
    /// moved since then.
    /// </summary>
    Vector2 moveOffset = new Vector2(0f, 0f);

    /// <summary>
    /// Pointer position at drag start, in the parent RectTransform's local space; every drag delta
    /// is measured from it.
    /// </summary>
    Vector2 mMoucePtn = new Vector2(0f, 0f);

    /// <summary>
    /// Scales the square-root damping in the drag handlers: a raw move of d units shifts the card
    /// by sqrt(d * 20).
    /// </summary>
    public float mMoveModulus = 20f;

    /// <summary>
    /// Index [0] is shown on mCard before a flip and index [1] after; OnClick and
    /// showCardBack(int[]) replace the whole array.
    /// </summary>
    private int[] cardNum = { 25, 36 };

    /// <summary>
    /// True while mCard shows cardNum[0]; CardTurn toggles it, and it decides which index the
    /// second card reveals.
    /// </summary>
    private bool cardFont = true;



    //-------事件绑定--------
    public void RemoveClickListeners()
    {
        this.GetComponent<Button>().onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Static, so one value is shared by every instance; it is set true when a drag crosses the
    /// reveal threshold, and this class never clears it.
    /// </summary>
    public static bool card2 = false;

    private void OnDestroy()
    {
    }

    private void OnEnable()
    {
        // The listener is added here and removed in OnDisable, so each enable attaches CardTurn
        // only once.
        rotateCard.onClick.AddListener(CardTurn);
        // Resets to the first face on enable, but leaves the image on mCard as it is.
        cardFont = true;

    }

    private void DisplayCardBack()
    {
        UIGame10Root.GetInstance().SetImage(this.mCard.GetComponent<Image>(), this.cardNum[0]);
    }
    private void DisplayCardFont()
    {
        UIGame10Root.GetInstance().SetImage(this.mCard.GetComponent<Image>(), this.cardNum[1]);
    }
    private void OnDisable()
    {
        rotateCard.onClick.RemoveListener(CardTurn);
    }

    //拖动
    public void OnBeginDrag(PointerEventData eventData)
    {
        // The check compares object names rather than references, so any dragged object with the
        // same name passes.
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        moveOffset = Vector2.zero;

        mIsDragNow = true;

        // The parent's rectangle is used so that the press point and later drag points share one
        // coordinate space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
        transform.parent.gameObject.GetComponent<RectTransform>(),
        eventData.position,
        eventData.enterEventCamera,
        out mMoucePtn
        );
    }

    /// <summary>
    /// Repeats OnBeginDrag's steps under a name that the EventSystem interfaces do not call, so it
    /// runs only when invoked directly.
    /// </summary>
    public void BeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        moveOffset = Vector2.zero;

        mIsDragNow = true;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(
        transform.parent.gameObject.GetComponent<RectTransform>(),
        eventData.position,
        eventData.enterEventCamera,
        out mMoucePtn
        );
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        if (mIsDragCard)
        {
            mIsDragBack = true;

            moveOffset = Vector2.zero;

            // Outside the 100 by 130 box the return target becomes mDragBackPtn instead of the
            // start point.
            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 100f || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 130f)
            {
                mIsCardBack = true;

                mIsBackStart = false;
            }
        }

        mIsDragNow = false;
    }

    public void EndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        if (mIsDragCard)
        {
            mIsDragBack = true;

            moveOffset = Vector2.zero;

            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 100f || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 130f)
            {
                mIsCardBack = true;

                mIsBackStart = false;
            }
        }

        mIsDragNow = false;
    }


    void FixedUpdate()
    {
        if (mIsDragBack)
        {
            // Targets are read fresh on every tick, so flags changed by OnEndDrag take effect on
            // the next physics step.
            Vector3 mCardPtn = mIsBackStart ? mDragStartPtn : mDragBackPtn;
            Vector3 mHandPtn = mIsBackStart ? mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn;
            Vector3 mThumbPtn = mIsBackStart ? mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn;

            // Within 0.1 units on x, the card is snapped exactly to the target and easing stops;
            // the lerp below still runs once more this tick.
            if (Mathf.Abs(mCardGo.transform.localPosition.x - mCardPtn.x) <= 0.1f)
            {
                mCardGo.transform.GetComponent<RectTransform>().localPosition = mCardPtn;

                mIsDragBack = false;
            }

            mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition, mCardPtn, mBackSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// 卡牌翻开返回
    /// </summary>
    public void showCardBack()
    {

        // Restores the draggable state: it hides the second card, clears the rotation left by
        // unCover, and places the card at the start point.
        mIsDragCard = true;

        mCard2.SetActive(false);

        mCardGo.transform.localRotation = Quaternion.identity;

        mCardGo.SetActive(true);

        // With the card already at the start point, FixedUpdate snaps it and clears this flag on
        // its next tick.
        mIsDragBack = true;

        mIsCardBack = false;

        mIsBackStart = true;

        mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_SEE));
    }

    public void ResetCard()
    {
        mIsDragCard = true;

        mCard2.SetActive(false);

        mCardGo.transform.localRotation = Quaternion.identity;

        mCardGo.SetActive(true);

        mIsDragBack = true;

        mIsCardBack = false;

        mIsBackStart = true;

        mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_SEE));
    }

    /// <summary>
    /// 暗牌占卜
    /// </summary>
    public void isHideDrag(bool isHide)
    {
        // A true argument does nothing; only false locks dragging and reveals the second card.
        if (isHide)
        {
            return;
        }

        mIsDragCard = false;

        mIsDragBack = false;

        mIsCardBack = true;

        mIsDragNow = false;

        // This jumps the card straight to the side point without easing, and clearing mIsDragBack
        // first stops FixedUpdate from pulling it back.
        mCardGo.transform.GetComponent<RectTransform>().localPosition = mDragBackPtn;


        // If the top card has not been flipped, the second card shows the other value, cardNum[1];
        // after a flip it shows cardNum[0].
        if (cardFont)
        {
            UIGame10Root.GetInstance().SetImage(mCard2.GetComponent<Image>(), cardNum[1]);
            Debug.Log("当横版前第二场卡牌的数字为:" + cardNum[1]);

        }
        else
        {
            UIGame10Root.GetInstance().SetImage(mCard2.GetComponent<Image>(), cardNum[0]);
            Debug.Log("当横版前第二场卡牌的数字为:" + cardNum[1]);
        }

        mCard2.SetActive(true);
    }



    void Update()
    {

    }

    void Start()
    {
    }

    /// <summary>
    /// 拖动
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        if (mIsDragCard)
        {
            mIsDragBack = false;

            Vector2 mNowPtn = new Vector2();

            bool isOut = RectTransformUtility.ScreenPointToLocalPointInRectangle(
            transform.parent.gameObject.GetComponent<RectTransform>(),
            eventData.position,
            eventData.enterEventCamera,
            out mNowPtn
            );

            if (isOut)
            {
                // Raw displacement from the press point; the damping below works on this total
                // rather than on per-event steps.
                Vector2 ptn = mNowPtn - mMoucePtn;

                Vector2 mCardPtn = Vector2.zero;

                Vector2 mThumbPtn = Vector2.zero;

                Vector2 mHandPtn = Vector2.zero;

                // The condition compares this delta with the previous one: a move left on x or
                // upward on y allows up to 80 units, while a move right and down is held to 65.
                if (ptn.x - moveOffset.x <= 0f || ptn.y - moveOffset.y >= 0f)
                {
                    // The move keeps its direction but shrinks to sqrt(length * mMoveModulus); for
                    // example, a 320-unit drag gives sqrt(6400) = 80.
                    ptn = ptn.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(ptn.x, ptn.y), Vector2.zero)) * mMoveModulus);

                    ptn.x = Mathf.Clamp(ptn.x, -80, 80);

                    ptn.y = Mathf.Clamp(ptn.y, -80, 80);

                    mCardPtn = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;

                    mCardPtn = mIsCardBack ? mDragBackPtn + ptn : mDragStartPtn + ptn;

                    mThumbPtn = ptn + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);

                    mHandPtn = ptn + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);

                    // Stores the undamped delta so that the next event's direction test compares
                    // raw pointer positions.
                    moveOffset = mNowPtn - mMoucePtn;
                }
                else
                {
                    ptn = ptn.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(ptn.x, ptn.y), Vector2.zero)) * mMoveModulus);

                    ptn.x = Mathf.Clamp(ptn.x, -65, 65);

                    ptn.y = Mathf.Clamp(ptn.y, -65, 65);

                    mCardPtn = mIsCardBack ? mDragBackPtn + ptn : mDragStartPtn + ptn;

                    mThumbPtn = ptn + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);

                    mHandPtn = ptn + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);

                    moveOffset = mNowPtn - mMoucePtn;
                }

                mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mCardPtn;

                // From the start base (0,5), x reaches 60 after a raw horizontal drag of 180 units
                // (60²/20); crossing either limit reveals the second card at once.
                if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 70f || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 60f)
                {
                    card2 = true;
                    // This sets mIsDragCard false, so later drag events and OnEndDrag's return
                    // logic are skipped until a reset.
                    isHideDrag(false);
                    rotateCard.gameObject.SetActive(false);


                }
            }
        }
    }

    public void Drag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        if (mIsDragCard)
        {
            mIsDragBack = false;

            Vector2 mNowPtn = new Vector2();

            bool isOut = RectTransformUtility.ScreenPointToLocalPointInRectangle(
            transform.parent.gameObject.GetComponent<RectTransform>(),
            eventData.position,
            eventData.enterEventCamera,
            out mNowPtn
            );

            if (isOut)
            {
                Vector2 ptn = mNowPtn - mMoucePtn;

                Vector2 mCardPtn = Vector2.zero;

                Vector2 mThumbPtn = Vector2.zero;

                Vector2 mHandPtn = Vector2.zero;

                if (ptn.x - moveOffset.x <= 0f || ptn.y - moveOffset.y >= 0f)
                {
                    ptn = ptn.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(ptn.x, ptn.y), Vector2.zero)) * mMoveModulus);

                    ptn.x = Mathf.Clamp(ptn.x, -80, 80);

                    ptn.y = Mathf.Clamp(ptn.y, -80, 80);

                    mCardPtn = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;

                    mCardPtn = mIsCardBack ? mDragBackPtn + ptn : mDragStartPtn + ptn;

                    mThumbPtn = ptn + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);

                    mHandPtn = ptn + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);

                    moveOffset = mNowPtn - mMoucePtn;
                }
                else
                {
                    ptn = ptn.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(ptn.x, ptn.y), Vector2.zero)) * mMoveModulus);

                    ptn.x = Mathf.Clamp(ptn.x, -65, 65);

                    ptn.y = Mathf.Clamp(ptn.y, -65, 65);

                    mCardPtn = mIsCardBack ? mDragBackPtn + ptn : mDragStartPtn + ptn;

                    mThumbPtn = ptn + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);

                    mHandPtn = ptn + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);

                    moveOffset = mNowPtn - mMoucePtn;
                }

                mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mCardPtn;

                if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 70f || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 60f)
                {
                    card2 = true;
                    isHideDrag(false);
                    rotateCard.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// If the second card was never exposed by dragging, the top card is first moved to the side
    /// point and then shows index 1; otherwise the index follows cardFont as in isHideDrag.
    /// </summary>
    public void changeCardNum2(int[] mnum)
    {
        if (mIsDragCard)
        {
            Debug.Log("没打开第二张牌");
            mCardGo.transform.localPosition = new Vector3(126, 5, 0);
            this.unCover(mnum, 1);
        }
        else
        {
            Debug.Log("打开了第二张牌");
            if (cardFont)
            {
                Debug.Log("右边显示");
                this.unCover(mnum, 1);
            }
            else
            {
                Debug.Log("反面显示");
                this.unCover(mnum, 0);
            }
        }
    }

    //点击开始
    public void OnClick(int[] num)
    {
        // The array must hold at least two entries, because the log line reads index 1.
        this.cardNum = num;
        Debug.Log("进入 横版 卡牌偷看拼接 当前数字为" + this.cardNum[0] + " :" + this.cardNum[1]);
        UIGame10Root.GetInstance().SetImage(this.mCard.GetComponent<Image>(), num[0]);
        this.rotateCard.gameObject.SetActive(true);
    }
    /// <summary>
    /// Same as SetClickCallback; each call adds another listener, so calling it twice makes one tap
    /// run the callback twice until ClearClickListeners or RemoveClickListeners runs.
    /// </summary>
    public void OnClickDel(OnClickCallback onClick)
    {
        this.mOnClick = onClick;
        this.transform.GetComponent<Button>().onClick.AddListener(this.callBack);
    }
    public void SetClickCallback(OnClickCallback onClick)
    {
        this.mOnClick = onClick;
        this.transform.GetComponent<Button>().onClick.AddListener(this.callBack);
    }
    private void CardTurn()
    {
        // Two 0.15 s rotations run one after the other, turning to 90° and back to 0°; the image
        // changes when the second rotation ends.
        Sequence mSequence = DOTween.Sequence();//创建Sequence序列动画  

        if (cardFont)
        {
            mSequence.Append(mCard.transform.DORotate(new Vector3(0, 90, 0), 0.15f)).Append(mCard.transform.DORotate(new Vector3(0, 0, 0), 0.15f).OnComplete(DisplayCardFont));
            // The flag toggles at once rather than when the animation ends, so a reveal started
            // mid-flip already uses the new side.
            cardFont = false;

        }
        else
        {
            mSequence.Append(mCard.transform.DORotate(new Vector3(0, 90, 0), 0.15f)).Append(mCard.transform.DORotate(new Vector3(0, 0, 0), 0.15f).OnComplete(DisplayCardBack));
            cardFont = true;
        }
    }

    public void ClearClickListeners()
    {
        this.GetComponent<Button>().onClick.RemoveAllListeners();

    }

    public void callBack()
    {
        // mOnClick is called without a null check, so SetClickCallback or OnClickDel must assign
        // it before the first click.
        if (mIsDragNow)
        {
            return;
        }


        this.mOnClick();
    }

    public void onClickBtn()
    {
        if (mIsDragNow)
        {
            return;
        }


        this.mOnClick();
    }

    /// <summary>
    /// Does the same as OnClick(int[]), which is a different overload from the parameterless
    /// showCardBack that resets the drag state.
    /// </summary>
    public void showCardBack(int[] num)
    {
        this.cardNum = num;
        Debug.Log("进入 横版 卡牌偷看拼接 当前数字为" + this.cardNum[0] + " :" + this.cardNum[1]);
        UIGame10Root.GetInstance().SetImage(this.mCard.GetComponent<Image>(), num[0]);//守卡第一张
        this.rotateCard.gameObject.SetActive(true);
    }

    /// <summary>
    /// 暗牌占卜
    /// </summary>
    public void HideDrag(bool isHide)
    {
        if (isHide)
        {
            return;
        }

        this.mIsDragCard = false;

        this.mIsDragBack = false;

        this.mIsCardBack = true;

        this.mIsDragNow = false;

        mCardGo.transform.GetComponent<RectTransform>().localPosition = mDragBackPtn;


        if (cardFont)
        {
            UIGame10Root.GetInstance().SetImage(mCard2.GetComponent<Image>(), cardNum[1]);
            Debug.Log("当横版前第二场卡牌的数字为:" + cardNum[1]);

        }
        else
        {
            UIGame10Root.GetInstance().SetImage(mCard2.GetComponent<Image>(), cardNum[0]);
            Debug.Log("当横版前第二场卡牌的数字为:" + cardNum[1]);
        }

        mCard2.SetActive(true);
    }



    public void changCardNum2(int[] nums)
    {
        if (mIsDragCard)
        {
            Debug.Log("没打开第二张牌");
            mCardGo.transform.localPosition = new Vector3(126, 5, 0);
            this.unCover(nums, 1);
        }
        else
        {
            Debug.Log("打开了第二张牌");
            if (cardFont)
            {
                Debug.Log("右边显示");
                this.unCover(nums, 1);
            }
            else
            {
                Debug.Log("反面显示");
                this.unCover(nums, 0);
            }
        }
    }

    private void unCover(int[] num, int show)
    {
        Debug.Log("看牌结束 当前第二张牌显示为" + num[show]);

        Sequence mSequence = DOTween.Sequence();//创建Sequence序列动画  

        // The first 0.3 s turns the top card edge-on; at that moment it is hidden and the second
        // card is shown, starting at 90° with the chosen image.
        mSequence.Append(mCardGo.transform.DORotate(new Vector3(0, 90, 0), 0.3f).OnComplete(() =>
        {
            this.mCardGo.SetActive(false);//正面
            this.mCard2.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));//反面
            UIGame10Root.GetInstance().SetImage(this.mCard2.GetComponent<Image>(), num[show]);
            this.mCard2.SetActive(true);
        }));
        // This is appended to the sequence, so it starts only after the swap; the second card
        // turns from 90° to 180° in 0.3 s, making 0.6 s in all.
        mSequence.Append(mCard2.transform.DORotate(new Vector3(0, 180, 0), 0.3f));
    }


}
