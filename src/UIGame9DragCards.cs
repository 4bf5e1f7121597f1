/*
 * Lets the player peek at a two-card hand by dragging the top card image, with a button that flips
 * which of the two numbers the top card shows. Drag events move mCardGo along a
 * square-root-damped, clamped path turned a quarter turn. Once the card passes a threshold,
 * SetDragBack locks dragging and reveals mCard2 with the number mCard is not showing. After a drag
 * ends, FixedUpdate eases the card back to its start or to the lifted position, steered by the
 * mIsDragBack, mIsBackStart and mIsCardBack flags. AddCards must supply the two numbers before a
 * flip or reveal, and DragCard resets every flag for a new peek.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 拖拽牌组件
/// </summary>
public class UIGame9DragCards : UnityEngine.MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    /// <summary>
    /// Callback stored by AddDragClick and invoked from MyOnClick when the object's Button is
    /// clicked outside a drag.
    /// </summary>
    public delegate void DragClick();

    #region 公共属性

    /// <summary>
    /// 卡牌图片
    /// </summary>
    [SerializeField]
    private GameObject mCardGo;

    /// <summary>
    /// 手指起始坐标组件
    /// </summary>
    [SerializeField]
    private Transform mHandStartTf;

    /// <summary>
    /// 大拇指起始坐标组件
    /// </summary>
    [SerializeField]
    private Transform mThumbStartTf;

    /// <summary>
    /// 抬牌时，卡牌速度
    /// </summary>
    public float mBackSpeed = 10f;

    /// <summary>
    /// 计算手指移动的距离的模数
    /// </summary>
    public float mMoveModulus = 20f;

    /// <summary>
    /// 反盖牌坐标
    /// </summary>
    private Vector2 mDragBackPtn = new Vector2(126f, 5f);

    /// <summary>
    /// 开始拖拽坐标
    /// </summary>
    private Vector2 mDragStartPtn = new Vector2(0, 5f);

    /// <summary>
    /// 反盖牌后手的坐标
    /// </summary>
    public Vector2 mHandBackPtn = new Vector2(197f, -200f);

    /// <summary>
    /// 反盖牌后大拇指的坐标
    /// </summary>
    public Vector2 mThumbBackPtn = new Vector2(197f, -200f);

    /// <summary>
    /// Flip button: its listener is added in OnEnable and removed in OnDisable, AddCards shows it,
    /// and it is hidden once the card has been lifted.
    /// </summary>
    [SerializeField] private Button rotateCard;

    #endregion 公共属性

    #region 私有属性

    /// <summary>
    /// 拖拽牌
    /// </summary>
    private bool mIsDragCard = true;

    /// <summary>
    /// 牌返回
    /// </summary>
    private bool mIsDragBack = false;

    /// <summary>
    /// 牌返回的开始
    /// </summary>
    private bool mIsBackStart = true;

    /// <summary>
    /// 牌 是否被抬开
    /// </summary>
    private bool mIsCardBack = false;

    /// <summary>
    /// 拖动距离
    /// </summary>
    private Vector2 moveOffset = new Vector2(0, 0);

    /// <summary>
    /// 鼠标按下的开始坐标
    /// </summary>
    private Vector2 mMoucePtn = new Vector2(0, 0);

    [SerializeField] private GameObject mCard;
    [SerializeField] private GameObject mCard2;
    [SerializeField] private GameObject mCardMain;
    /// <summary>
    /// The two card numbers. While cardFont is true, mCard shows index 0 and index 1 is the other
    /// number. AddCards replaces this array with the caller's, so it needs at least two entries.
    /// </summary>
    private int[] cardNum = new int[] { 25, 36 };

    #endregion 私有属性

    #region 方法

    /// <summary>
    /// 当从不活动状态转换到活动状态
    /// </summary>
    private void OnEnable()
    {
        // Paired with the RemoveListener in OnDisable, so repeated enable and disable cycles leave
        // a single subscription. Enabling also resets the face to the front.
        rotateCard.onClick.AddListener(UIGameRotateCard);
        cardFont = true;
    }

    /// <summary>
    /// UIGameRotateCard toggles this flag. SetDragBack and OnDragCard2NoPlayer read it to pick the
    /// number that is not on mCard.
    /// </summary>
    private bool cardFont = true;//卡院是正面还是反面 true正面

    /// <summary>
    /// 牌被反扣，托拽回到初始位置
    /// </summary>
    public void SetDragBack(bool flag)
    {
        // Passing true does nothing; false locks the card in its lifted state.
        if (flag)
        {
            return;
        }
        // Clearing mIsDragCard makes later OnDrag calls and OnEndDrag's reveal check do nothing
        // until DragCard sets it again. Clearing mIsDragBack stops FixedUpdate from pulling the
        // card away from the lifted position set below.
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.GetComponent<RectTransform>().localPosition = mDragBackPtn;
        Debug.Log("这是竖版  停止拖拽后 当前cardFont" + cardFont + "当前我的牌为" + cardNum[0] + " " + cardNum[1]);
        // With cardFont true, mCard shows cardNum[0], so mCard2 gets cardNum[1]; otherwise the
        // reverse.
        if (cardFont)
        {
            UIGame9Root.GetInstance().ChangePhoto(mCard2.GetComponent<Image>(), cardNum[1]);
        }
        else
        {
            UIGame9Root.GetInstance().ChangePhoto(mCard2.GetComponent<Image>(), cardNum[0]);
        }
        mCard2.SetActive(true);
    }

    /// <summary>
    /// Static, so every instance shares it; set to true when a drag lifts the card past its
    /// threshold.
    /// </summary>
    public static bool card2=false;
    public void AddDragClick(DragClick dragCardClickAction)
    {
        mOnClick = dragCardClickAction;
        // Each call adds another listener to the Button; ClearEvent removes all of them.
        transform.GetComponent<Button>().onClick.AddListener(MyOnClick);
    }
    public DragClick mOnClick;

    /// <summary>
    /// True between OnBeginDrag and OnEndDrag, so MyOnClick can ignore clicks made during a drag.
    /// </summary>
    private bool mIsDragNow=false;
    public void OnEndDrag(PointerEventData eventData)
    {
        // Only drags whose dragged object has this object's name are handled; the same check
        // guards OnBeginDrag and OnDrag.
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }
        if (mIsDragCard == true)
        {
            mIsDragBack = true;
            moveOffset = Vector2.zero;
            //卡牌发生反转
            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 200 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 130)
            {
                // Released far enough (|y| ≥ 200 or |x| ≥ 130): mark the card lifted and let
                // FixedUpdate settle it at mDragBackPtn instead of mDragStartPtn.
                mIsCardBack = true;
                mIsBackStart = false;
            }
        }
        mIsDragNow = false;
    }

    private void OnDisable()
    {
        rotateCard.onClick.RemoveListener(UIGameRotateCard);
    }

    /// <summary>
    /// 第二张牌抬起
    /// </summary>
    public void OnDragCard2NoPlayer(int[] ints)
    {
        if (mIsDragCard)
        {
            Debug.Log("没打开第二张牌");
            // If the player never dragged, the card is first placed at the back position (126, 5)
            // and the number mCard is not showing is shown.
            mCardGo.transform.localPosition = new Vector3(126, 5, 0);
            // cardFont true selects index 1, the number mCard is not showing, matching the choice
            // in the else branch.
            OnDragCard2(ints, cardFont ? 1 : 0);
        }
        else
        {

            Debug.Log("打开了第二张牌");
            Debug.Log("当前坐标背景" + mCardGo.transform.localPosition);
            if (cardFont)
            {
                Debug.Log("右边显示");
                OnDragCard2(ints, 1);
            }
            else
            {
                Debug.Log("反面显示");
                OnDragCard2(ints, 0);
            }
        }
    }

    /// <summary>
    /// Swaps mCardGo for mCard2 showing ints[i]. Both tweens have zero duration, so the swap and
    /// the turn to (0, 180, -90) happen without visible animation. mCard2 is prepared inside the
    /// first tween's OnComplete.
    /// </summary>
    private void OnDragCard2(int[] ints, int i)
    {
        Sequence s = DOTween.Sequence();
        s.Append(mCardGo.transform.DORotate(new Vector3(0, 90, -90), 0f).OnComplete(() => {
            mCardGo.SetActive(false);
            mCard2.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, -90));
            UIGame9Root.GetInstance().ChangePhoto(mCard2.GetComponent<Image>(), ints[i]);
            mCard2.SetActive(true);

        }));
        s.Append(mCard2.transform.DORotate(new Vector3(0, 180, -90), 0f));
    }




    public void MyOnClick()
    {
        // Clicks arriving during a drag are dropped; mOnClick must already be set through
        // AddDragClick.
        if (mIsDragNow)
        {
            return;
        }
        mOnClick();
    }
    /// <summary>
    /// Keeps the caller's array and sets mCard to Ints[0] and mCard2 to Ints[1], then shows the
    /// flip button.
    /// </summary>
    public void AddCards(int[] Ints)
    {
        cardNum = Ints;
        UIGame9Root.GetInstance().ChangePhoto(mCard.GetComponent<Image>(), Ints[0]);
        UIGame9Root.GetInstance().ChangePhoto(mCard2.GetComponent<Image>(), Ints[1]);
        rotateCard.gameObject.SetActive(true);

    }

    /// <summary>
    /// 清除事件
    /// </summary>
    public void ClearEvent()
    {
        // Removes every listener on this object's Button, including all added by AddDragClick.
        this.GetComponent<Button>().onClick.RemoveAllListeners();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        if (mIsDragBack)
        {
            // mIsBackStart picks the target: true returns to mDragStartPtn (0, 5), false settles
            // at the lifted mDragBackPtn (126, 5).
            Vector3 endPtn = mIsBackStart ? mDragStartPtn : mDragBackPtn;
            Vector3 handPtn = mIsBackStart ? mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn;
            Vector3 thumbPtn = mIsBackStart ? mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn;
            // Snaps and ends the return once within 0.1 on x; only x is tested, and both targets
            // have y = 5.
            if (Mathf.Abs(mCardGo.transform.localPosition.x - endPtn.x) <= 0.1f)
            {
                mCardGo.GetComponent<RectTransform>().localPosition = endPtn;
                mIsDragBack = false;
            }
            // Exponential ease, where each step covers mBackSpeed * Time.deltaTime of the
            // remaining gap. If deltaTime is 0.02, that is 10 * 0.02 = 20% per step, so x goes
            // 100, 80, 64, 51.2 toward 0.
            mCardGo.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mCardGo.GetComponent<RectTransform>().anchoredPosition, endPtn, mBackSpeed * Time.deltaTime); ;

        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        //设置拖动偏移坐标为0 （OnDrag是连续执行的）
        moveOffset = Vector2.zero;
        mIsDragNow = true;
        // Records the press point in the parent's local space; OnDrag measures movement from here.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        //开始拖拽
        if (mIsDragCard)
        {

            // Dragging cancels any pending return animation in FixedUpdate.
            mIsDragBack = false;

            Vector2 ptn = new Vector2();
            //计算手指当前相对于中心点的距离
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out ptn))
            {
                //计算出当前移动的位置差
                Vector2 moveDistance = ptn - mMoucePtn;

                //计算移动后的缩放
                Vector2 movePtn = Vector2.zero;
                Vector2 handPtn = Vector2.zero;
                Vector2 thumbPtn = Vector2.zero;

                //逆向
                if (moveDistance.x - moveOffset.x <= 0 || moveDistance.y - moveOffset.y >= 0)
                {
                    //计算缩放范围内的向量
                    moveDistance = moveDistance.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(moveDistance.x, moveDistance.y), Vector2.zero)) * mMoveModulus);
                    //计算缩放后的向量
                    moveDistance.x = Mathf.Clamp(moveDistance.x, -150, 150);
                    // A drag of length d becomes sqrt(d * mMoveModulus) in the same direction, so
                    // the card lags further behind as the finger travels. For example, a 45-unit
                    // drag along x gives sqrt(45 * 20) = 30. Then x is capped at ±150 and y at
                    // ±100.
                    moveDistance.y = Mathf.Clamp(moveDistance.y, -100, 100);

                    //记录当前坐标
                    movePtn = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    //计算卡牌坐标
                    movePtn = !mIsCardBack ? mDragStartPtn + moveDistance : mDragBackPtn + moveDistance;
                    //计算大拇指坐标
                    thumbPtn = moveDistance + (!mIsCardBack ? mThumbStartTf.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn);
                    //计算手的坐标
                    handPtn = moveDistance + (!mIsCardBack ? mHandStartTf.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn);

                    //计算移动距离
                    moveOffset = ptn - mMoucePtn;
                }
                else
                {
                    //计算缩放范围内的向量
                    moveDistance = moveDistance.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(moveDistance.x, moveDistance.y), Vector2.zero)) * mMoveModulus);
                    //计算缩放后的向量
                    moveDistance.x = Mathf.Clamp(moveDistance.x, -150, 150);
                    // Same square-root scaling and ±150/±100 limits as the other branch.
                    moveDistance.y = Mathf.Clamp(moveDistance.y, -100, 100);

                    //计算卡牌坐标
                    movePtn = !mIsCardBack ? mDragStartPtn + moveDistance : mDragBackPtn + moveDistance;
                    //计算大拇指坐标
                    thumbPtn = moveDistance + (!mIsCardBack ? mThumbStartTf.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn);
                    //计算手的坐标
                    handPtn = moveDistance + (!mIsCardBack ? mHandStartTf.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn);

                    //计算移动距离
                    moveOffset = ptn - mMoucePtn;
                }

                // Turns the offset card position a quarter turn, so (x, y) becomes (y, -x).
                // Continuing the example, (0, 5) + (30, 0) = (30, 5) becomes (5, -30).
                var pos = movePtn;
                var length = pos.magnitude;
                var width = pos.x / length;
                var height = pos.y / length;
                pos = new Vector2(0, 0);

                movePtn = pos;

                movePtn.x = length * (width * 0 - height * 1f );
                movePtn.y = length * (height * 0 + width*1);

                movePtn =new  Vector2(movePtn.x*-1,movePtn.y*-1);
                mCardGo.GetComponent<RectTransform>().anchoredPosition = movePtn;

                // Lift threshold on the turned position: |y| ≥ 85 or |x| ≥ 58 ends dragging at
                // once, without waiting for OnEndDrag. The example (5, -30) stays below it.
                if ( Mathf.Abs(mCardGo.GetComponent<RectTransform>().anchoredPosition.y) >= 85 || Mathf.Abs(mCardGo.GetComponent<RectTransform>().anchoredPosition.x)>=58)
                {
                    Debug.Log("当前卡牌已经被抬开");
                    card2 = true;
                    // SetDragBack(false) snaps the card to mDragBackPtn and reveals mCard2, after
                    // which the flip button is hidden.
                    SetDragBack(false);
                    rotateCard.gameObject.SetActive(false);
                }

            }

        }
    }

    private void DOTo()
    {
        // Runs as OnComplete of the flip to the back, logging cardNum[1], the number now on mCard.
        Debug.Log("当前mycard上面显示的是" + cardNum[1]);
    }

    /// <summary>
    /// Resets for a new peek: hides mCard2 and shows mCardGo unrotated at mDragStartPtn. Setting
    /// mIsDragBack with mIsBackStart makes FixedUpdate keep it at the start.
    /// </summary>
    public void DragCard()
    {
        mIsDragCard = true;
        mCard2.SetActive(false);
        mCardGo.transform.localRotation = Quaternion.identity;
        mCardGo.SetActive(true);
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;
        mCardGo.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;

        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_PEEP_CARD));
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Holds the single instance passed to its constructor.
    /// </summary>
    private class UIGameRoot<T> where T : class
    {
        private T _instance;

        public UIGameRoot(T instance)
        {
            this._instance = instance;
        }
    }
    /// <summary>
    /// Sets mCard's image to the other number before the two 0.15 s rotations: first to (90, 0,
    /// 90), then back to (0, 0, 90).
    /// </summary>
    private void UIGameRotateCard()//柠檬的条事件 旋转
    {
        Sequence s = DOTween.Sequence();
        if (cardFont)
        {
            UIGame9Root.GetInstance().ChangePhoto(mCard.GetComponent<Image>(), cardNum[1]);
            s.Append(mCard.transform.DORotate(new Vector3(90, 0, 90), 0.15f))
                .Append(mCard.transform.DORotate(new Vector3(0, 0, 90), 0.15f).OnComplete(DOTo));
            // cardFont changes immediately rather than when the tween finishes, so a reveal during
            // the animation already uses the new face.
            cardFont = false;
            Debug.Log("当前旋转到反面" + cardFont);
        }
        else
        {
            UIGame9Root.GetInstance().ChangePhoto(mCard.GetComponent<Image>(), cardNum[0]);

            s.Append(mCard.transform.DORotate(new Vector3(90, 0, 90), 0.15f))
               .Append(mCard.transform.DORotate(new Vector3(0, 0, 90), 0.15f)
               .OnComplete(() =>
               {
               }));

            cardFont = true;
            Debug.Log("当前旋转到zheng面" + cardFont);
        }
    }

    #endregion 方法
}
