/*
 * Lets the player peek at a hidden second card by dragging the top card (mCardGo) aside. Once the
 * drag goes far enough, the card snaps to a side point and mCard2 shows the other value. A drag
 * that stops short is eased back in FixedUpdate, toward either the start point or the side point.
 * A rotate button flips mCard between the two values in cardNum, and cardFont records which value
 * is showing; Clear and ShowResualt read it to pick the value for mCard2. ShowResult loads the
 * values, ShowResualt plays the closing flip, and RePosition resets everything for the next round.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIGame9DragCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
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

    public OnClickAction mOnClick;

    /// <summary>
    /// Static, so it is shared by every instance of this component; OnDrag sets it true when a drag
    /// reveals the second card, and nothing in this class sets it back to false.
    /// </summary>
    public static bool card2 = false;

    public float mBackSpeed = 10f;

    public float mMoveModulus = 20f;

    /// <summary>
    /// Side rest point: Clear snaps the card here, and drag offsets are measured from it once
    /// mIsCardBack is true.
    /// </summary>
    private Vector2 mDragBackPtn = new Vector2(126f, 5f);

    private Vector2 mDragStartPtn = new Vector2(0f, 5f);

    public Vector2 mHandBackPtn = new Vector2(197f, -200f);

    public Vector2 mThumbBackPtn = new Vector2(197f, -200f);

    /// <summary>
    /// While true, drags move the card; Clear sets it false after a reveal, RePosition sets it true
    /// again, and ShowResualt checks it to tell whether a reveal happened.
    /// </summary>
    private bool mIsDragCard = true;

    /// <summary>
    /// Chooses the point FixedUpdate eases the card toward: true means mDragStartPtn, false means
    /// mDragBackPtn.
    /// </summary>
    private bool mIsBackStart = true;

    /// <summary>
    /// The drag delta from the previous OnDrag step; the next step compares against it to decide
    /// which clamp range applies.
    /// </summary>
    private Vector2 moveOffset = new Vector2(0f, 0f);

    private Vector2 mMoucePtn = new Vector2(0f, 0f);

    private bool mIsDragBack;

    private bool mIsCardBack;

    /// <summary>
    /// True only between OnBeginDrag and OnEndDrag, so OnClick ignores the click that ends a drag.
    /// </summary>
    private bool mIsDragNow;

    private int[] cardNum = new int[]{ 25, 36 };

    /// <summary>
    /// True while mCard shows cardNum[0]; false while it shows cardNum[1].
    /// </summary>
    private bool cardFont = true;

    public delegate void OnClickAction();

    private class UIGameRoot<T> where T : class
    {
        private T _instance;

        public UIGameRoot(T instance)
        {
            _instance = instance;
        }
    }

    private void ShowSecondCardNum()
    {
        UIGame9Root.GetInstance().ChangePhoto(mCard.GetComponent<Image>(), cardNum[1]);
    }

    private void ShowFirstCardNum()
    {
        UIGame9Root.GetInstance().ChangePhoto(mCard.GetComponent<Image>(), cardNum[0]);
    }

    private void SetButtonAction3()
    {
        Sequence sequence = DOTween.Sequence();
        // The card turns edge-on in 0.15s and back in 0.15s, and the image changes only when the
        // second turn completes. cardFont flips at once, so it already holds the new face while
        // the tween runs.
        if (cardFont)
        {
            sequence
                .Append(mCard.transform.DORotate(new Vector3(0f, 90f, 0f), 0.15f))
                .Append(mCard.transform.DORotate(Vector3.zero, 0.15f).OnComplete(ShowSecondCardNum));
            cardFont = false;
        }
        else
        {
            sequence
                .Append(mCard.transform.DORotate(new Vector3(0f, 90f, 0f), 0.15f))
                .Append(mCard.transform.DORotate(Vector3.zero, 0.15f).OnComplete(ShowFirstCardNum));
            cardFont = true;
        }
    }

    private void OnEnable()
    {
        rotateCard.onClick.AddListener(SetButtonAction3);
        // Resets the flag only; mCard keeps whatever image it last had.
        cardFont = true;
    }

    private void OnDisable()
    {
        rotateCard.onClick.RemoveListener(SetButtonAction3);
    }

    private void OnDestroy()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        // Each step covers mBackSpeed*deltaTime of the remaining gap; with 10 and a 0.02s step
        // that is 20%, so x goes 50, 40, 32, 25.6… until it is within 0.1 of the target, then it
        // snaps and stops.
        if (mIsDragBack)
        {
            Vector3 vector = (mIsBackStart ? mDragStartPtn : mDragBackPtn);
            Vector3 vector2 = (mIsBackStart ? mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn);
            Vector3 vector3 = (mIsBackStart ? mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn);
            if (Mathf.Abs(mCardGo.transform.localPosition.x - vector.x) <= 0.1f)
            {
                mCardGo.transform.GetComponent<RectTransform>().localPosition = vector;
                mIsDragBack = false;
            }
            mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition, vector, mBackSpeed * Time.deltaTime);
        }
    }

    public void SetCustomAction(OnClickAction onClick)
    {
        mOnClick = onClick;
        // Each call adds another listener to this object's Button; EndTurnOver removes them all.
        base.transform.GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void Clear(bool isClear)
    {
        // Clear(true) changes nothing.
        if (isClear)
        {
            return;
        }
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.transform.GetComponent<RectTransform>().localPosition = mDragBackPtn;
        Debug.Log("这是横版  停止拖拽后 当前cardFont" + cardFont + "当前我的牌为" + cardNum[0] + " " + cardNum[1]);
        // mCard2 gets the value mCard is not showing: cardFont true means mCard shows cardNum[0],
        // so mCard2 gets cardNum[1].
        if (cardFont)
        {
            UIGame9Root.GetInstance().ChangePhoto(mCard2.GetComponent<Image>(), cardNum[1]);
        }
        else
        {
            UIGame9Root.GetInstance().ChangePhoto(mCard2.GetComponent<Image>(), cardNum[0]);
        }
        mCard2.SetActive(value: true);
        Debug.Log(mDragBackPtn + "    ");
    }

    public void ShowResult(int[] cardNum)
    {
        // Keeps the caller's array, so later flips and reveals read from it; cardFont is not reset
        // here.
        this.cardNum = cardNum;
        Debug.Log("当前我的卡牌为" + cardNum[0] + " :" + cardNum[1]);
        UIGame9Root.GetInstance().ChangePhoto(mCard.GetComponent<Image>(), cardNum[0]);
        UIGame9Root.GetInstance().ChangePhoto(mCard2.GetComponent<Image>(), cardNum[1]);
        rotateCard.gameObject.SetActive(value: true);
    }

    public void EndTurnOver()
    {
        base.GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Acts only when the dragged object has the same name as this one.
        if (!(eventData.pointerDrag.name != base.gameObject.name))
        {
            moveOffset = Vector2.zero;
            mIsDragNow = true;
            // Stores the pointer's start point in the parent's local space; OnDrag measures each
            // move from this point.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != base.gameObject.name)
        {
            return;
        }
        if (mIsDragCard)
        {
            mIsDragBack = false;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out var localPoint))
            {
                Vector2 normalized = localPoint - mMoucePtn;
                Vector2 zero = Vector2.zero;
                Vector2 zero2 = Vector2.zero;
                Vector2 zero3 = Vector2.zero;
                // A move right-and-down from the previous step clamps to ±65; any other move
                // clamps to ±80.
                if (normalized.x - moveOffset.x > 0f && normalized.y - moveOffset.y < 0f)
                {
                    // The offset keeps its direction, but its length becomes
                    // sqrt(distance*mMoveModulus). With 20, a 5-unit drag becomes 10, a 20-unit
                    // drag stays 20, and an 80-unit drag becomes 40, so small moves grow and large
                    // ones shrink.
                    normalized = normalized.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(normalized.x, normalized.y), Vector2.zero)) * mMoveModulus);
                    normalized.x = Mathf.Clamp(normalized.x, -65f, 65f);
                    normalized.y = Mathf.Clamp(normalized.y, -65f, 65f);
                    zero = (mIsCardBack ? (mDragBackPtn + normalized) : (mDragStartPtn + normalized));
                    zero2 = normalized + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                    zero3 = normalized + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                    moveOffset = localPoint - mMoucePtn;
                }
                else
                {
                    normalized = normalized.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(normalized.x, normalized.y), Vector2.zero)) * mMoveModulus);
                    normalized.x = Mathf.Clamp(normalized.x, -80f, 80f);
                    normalized.y = Mathf.Clamp(normalized.y, -80f, 80f);
                    zero = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    zero = (mIsCardBack ? (mDragBackPtn + normalized) : (mDragStartPtn + normalized));
                    zero2 = normalized + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                    zero3 = normalized + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                    moveOffset = localPoint - mMoucePtn;
                }
                mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = zero;
                // The reveal needs |x|≥75 or |y|≥100. From the start point (0,5), the ±65 clamp
                // keeps x at 65 or less, and y can reach at most 85, so only an ±80 step sideways
                // can cross.
                if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 100f || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 75f)
                {
                    card2 = true;
                    Clear(isClear: false);
                    rotateCard.gameObject.SetActive(value: false);
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != base.gameObject.name)
        {
            return;
        }
        if (mIsDragCard)
        {
            // A drag that triggered Clear has set mIsDragCard false, so this runs only after a
            // drag that stopped short.
            mIsDragBack = true;
            moveOffset = Vector2.zero;
            // In these cases the card eases to mDragBackPtn, and later drags are measured from it;
            // otherwise it eases back to mDragStartPtn.
            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 100f || (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 130f || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) <= 7f))
            {
                mIsCardBack = true;
                mIsBackStart = false;
            }
        }
        mIsDragNow = false;
    }

    private void RotateCard(int[] cardNum, int turnOverCardNum)
    {
        // mCardGo turns edge-on in 0.3s and is hidden. mCard2 starts edge-on with the chosen value
        // and turns to 180° in another 0.3s, so the whole flip takes 0.6s.
        DOTween.Sequence().Append(mCardGo.transform.DORotate(new Vector3(0f, 90f, 0f), 0.3f).OnComplete(delegate
        {
            mCardGo.SetActive(value: false);
            mCard2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
            UIGame9Root.GetInstance().ChangePhoto(mCard2.GetComponent<Image>(), cardNum[turnOverCardNum]);
            mCard2.SetActive(value: true);
        })).Append(mCard2.transform.DORotate(new Vector3(0f, 180f, 0f), 0.3f));
    }

    public void ShowResualt(int[] cardNum)
    {
        // If the second card was never revealed, the top card is first put at the back position,
        // which has the same values as mDragBackPtn. Then the value mCard is not showing, as chosen by cardFont, is shown.
        if (mIsDragCard)
        {
            Debug.Log("没打开第二张牌");
            mCardGo.transform.localPosition = new Vector3(126f, 5f, 0f);
            RotateCard(cardNum, cardFont ? 1 : 0);
        }
        else
        {
            Debug.Log("打开了第二张牌");
            // Clear already moved the card aside, so no position is set here; the index follows
            // cardFont as in the branch above.
            if (cardFont)
            {
                Debug.Log("右边显示");
                RotateCard(cardNum, 1);
            }
            else
            {
                Debug.Log("反面显示");
                RotateCard(cardNum, 0);
            }
        }
    }

    public void OnClick()
    {
        // A click that ends a drag does not fire the action.
        if (!mIsDragNow)
        {
            mOnClick();
        }
    }

    public void RePosition()
    {
        mIsDragCard = true;
        mCard2.SetActive(value: false);
        mCardGo.transform.localRotation = Quaternion.identity;
        mCardGo.SetActive(value: true);
        // The card is placed on the start point just below, so FixedUpdate finds x already within
        // 0.1 and stops on its first step.
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;
        mCardGo.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(DominoSoundId.DOMINO_PEEP_CARD));
    }
}
