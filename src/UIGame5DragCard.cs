/*
 * Drives a card-squeeze gesture on a UI card, where dragging moves the card together with hand,
 * thumb and optional finger images. OnBeginDrag records the press point, and OnDrag offsets every
 * part from its start or peeked base position by a damped, clamped delta. OnEndDrag then picks
 * whether the release returns to the start pose or settles into the peeked pose. While mIsDragBack
 * is set, FixedUpdate eases all parts toward the chosen pose. StartPeek and ShowPeekedState jump
 * directly to the two poses, and clicks are ignored while a drag is in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIGame5DragCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public delegate void ClickCallback();
    [SerializeField]
    private GameObject mCardGo;
    [SerializeField]
    private GameObject mHandGo;
    [SerializeField]
    private GameObject mThumbGo;
    [SerializeField]
    private GameObject mFingerGo;
    /// <summary>
    /// Invoked by HandleClick, so it must be assigned through SetOnClick before the button is
    /// clicked.
    /// </summary>
    public UIGame5DragCard.ClickCallback mOnClick;
    /// <summary>
    /// Multiplied by the frame time in FixedUpdate to give the Lerp fraction; with the default 10
    /// and a 0.02 s fixed step, each step closes 20% of the remaining gap.
    /// </summary>
    public float mBackSpeed = 10f;
    public float mDeviation = 0.02f;
    public float mFarthestDistance = 200f;
    /// <summary>
    /// Card position of the peeked pose; the other BackPtn fields give the peeked positions of the
    /// other parts, while their start pose comes from the scene transforms below.
    /// </summary>
    public Vector2 mDragBackPtn = new Vector2(220f, 5f);
    public Vector2 mDragStartPtn = new Vector2(0f, 5f);
    public Vector2 mHandBackPtn = new Vector2(197f, -200f);
    public Vector2 mThumbBackPtn = new Vector2(197f, -200f);
    public Vector2 mFingerBackPtn = new Vector2(166f, -83f);
    [SerializeField]
    private Transform mHandStartTf;
    [SerializeField]
    private Transform mThumbStartTf;
    [SerializeField]
    private RectTransform mFingerStartRtf;
    /// <summary>
    /// A drag of raw length d moves the parts sqrt(d * mMoveModulus) along the same direction.
    /// </summary>
    public float mMoveModulus = 20f;
    /// <summary>
    /// mIsDragBack makes FixedUpdate ease the parts; mIsCardBack picks the peeked pose as the drag
    /// base; mIsDragNow blocks clicks; mIsDragCard enables dragging; mIsBackStart picks the start
    /// pose as the easing target.
    /// </summary>
    private bool mIsDragBack;
    private bool mIsCardBack;
    private bool mIsDragNow;
    private bool mIsDragCard = true;
    private bool mIsBackStart = true;
    /// <summary>
    /// moveOffset is the raw pointer offset last applied, used for the direction test; mMoucePtn is
    /// the drag origin in the parent's local space, which OnDrag may shift to hold the card still.
    /// </summary>
    private Vector2 moveOffset = new Vector2(0f, 0f);
    private Vector2 mMoucePtn = new Vector2(0f, 0f);
    private void OnDestroy() {
    }
    /// <summary>
    /// Clears mIsDragBack so no easing runs, and locks dragging until SetHandBtnState or StartPeek
    /// re-enables it.
    /// </summary>
    public void ShowPeekedState() {
        this.mIsDragCard = false;
        this.mIsDragBack = false;
        this.mIsCardBack = true;
        this.mIsDragNow = false;
        this.mCardGo.transform.GetComponent<RectTransform>().localPosition = this.mDragBackPtn;
        this.mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = this.mThumbBackPtn;
        if (this.mFingerGo != null) {
            this.mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = this.mFingerBackPtn;
        }
        this.mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = this.mHandBackPtn;
    }
    private void Update() {
        // Pressing R restarts the peek on this card.
        if (Input.GetKeyDown(KeyCode.R)) {
            this.StartPeek();
        }
    }
    /// <summary>
    /// Resets to the start pose and re-arms dragging; with mIsDragBack and mIsBackStart set,
    /// FixedUpdate keeps the parts on the start targets until it snaps.
    /// </summary>
    public void StartPeek() {
        this.mIsDragCard = true;
        this.mIsDragBack = true;
        this.mIsCardBack = false;
        this.mIsBackStart = true;
        this.mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = this.mDragStartPtn;
        this.mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = this.mThumbStartTf.GetComponent<RectTransform>().anchoredPosition;
        if (this.mFingerGo != null && this.mFingerStartRtf != null) {
            this.mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = this.mFingerStartRtf.anchoredPosition;
        }
        this.mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = this.mHandStartTf.GetComponent<RectTransform>().anchoredPosition;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_PEEP_CARD));
    }
    public void HandleClick() {
        // Ignores clicks between OnBeginDrag and OnEndDrag.
        if (this.mIsDragNow) {
            return;
        }
        this.mOnClick();
    }
    public void OnBeginDrag(PointerEventData eventData) {
        // Handles only drags whose dragged object has this object's name; the same check guards
        // OnDrag and OnEndDrag.
        if (eventData.pointerDrag.name != this.gameObject.name) {
            return;
        }
        this.moveOffset = Vector2.zero;
        this.mIsDragNow = true;
        // the drag on the face-down card opens the squeeze page of the hidden pair
        Game5.UIGame5PlayerPoker poker = this.GetComponentInParent<Game5.UIGame5PlayerPoker>();
        if (poker != null) {
            poker.OpenCheckCardPage();
        }
        // OnDrag measures every delta from this press point, in the same parent space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out this.mMoucePtn);
    }
    public void SetOnClick(UIGame5DragCard.ClickCallback callback) {
        this.mOnClick = callback;
        // Each call adds another HandleClick listener, so repeated calls make one click run the
        // callback more than once; RemoveClickListeners removes them along with any other Button
        // listener.
        this.transform.GetComponent<Button>().onClick.AddListener(new UnityAction(this.HandleClick));
    }
    private void OnDisable() {
    }
    /// <summary>Lets the card be dragged again (the squeeze starts).</summary>
    public void SetHandBtnState() {
        this.mIsDragCard = true;
    }
    public void RemoveClickListeners() {
        this.GetComponent<Button>().onClick.RemoveAllListeners();
    }
    public void OnDrag(PointerEventData eventData) {
        if (eventData.pointerDrag.name != this.gameObject.name) {
            return;
        }
        if (this.mIsDragCard) {
            this.mIsDragBack = false;
            Vector2 localPoint;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out localPoint)) {
                Vector2 delta = localPoint - this.mMoucePtn;
                Vector2 cardPos = Vector2.zero;
                Vector2 thumbPos = Vector2.zero;
                Vector2 fingerPos = Vector2.zero;
                Vector2 handPos = Vector2.zero;
                // This branch is taken when the pointer moved left or up relative to the last
                // applied offset. Only these moves are tested against the corner limit;
                // right-and-down moves always apply.
                if (delta.x - this.moveOffset.x <= 0f || delta.y - this.moveOffset.y >= 0f) {
                    // With the default modulus 20, raw lengths of 5, 20 or 80 become 10, 20 or 40.
                    // Each axis is then clamped to ±65.
                    delta = delta.normalized * Mathf.Sqrt(delta.magnitude * this.mMoveModulus);
                    delta.x = Mathf.Clamp(delta.x, -65f, 65f);
                    delta.y = Mathf.Clamp(delta.y, -65f, 65f);
                    cardPos = this.mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    thumbPos = this.mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    if (this.mFingerGo != null) {
                        fingerPos = this.mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    }
                    handPos = this.mHandGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    // Past the corner (card x below -10 and y above 15), the parts keep their
                    // current positions. The origin shifts so that the next delta starts from
                    // moveOffset, which freezes the card until the pointer turns back.
                    if (cardPos.x < -10f && cardPos.y > 15f) {
                        this.mMoucePtn = localPoint - this.moveOffset;
                    } else {
                        // Every part gets its base position for the current pose plus the same
                        // delta, so all of them move in lockstep.
                        cardPos = (this.mIsCardBack ? this.mDragBackPtn : this.mDragStartPtn) + delta;
                        thumbPos = delta + (this.mIsCardBack ? this.mThumbBackPtn : this.mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                        if (this.mFingerStartRtf != null) {
                            fingerPos = delta + (this.mIsCardBack ? this.mFingerBackPtn : this.mFingerStartRtf.anchoredPosition);
                        }
                        handPos = delta + (this.mIsCardBack ? this.mHandBackPtn : this.mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                        this.moveOffset = localPoint - this.mMoucePtn;
                    }
                } else {
                    delta = delta.normalized * Mathf.Sqrt(delta.magnitude * this.mMoveModulus);
                    delta.x = Mathf.Clamp(delta.x, -65f, 65f);
                    delta.y = Mathf.Clamp(delta.y, -65f, 65f);
                    cardPos = (this.mIsCardBack ? this.mDragBackPtn : this.mDragStartPtn) + delta;
                    thumbPos = delta + (this.mIsCardBack ? this.mThumbBackPtn : this.mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                    if (this.mFingerStartRtf != null) {
                        fingerPos = delta + (this.mIsCardBack ? this.mFingerBackPtn : this.mFingerStartRtf.anchoredPosition);
                    }
                    handPos = delta + (this.mIsCardBack ? this.mHandBackPtn : this.mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                    this.moveOffset = localPoint - this.mMoucePtn;
                }
                RectTransform cardRtf = this.mCardGo.transform.GetComponent<RectTransform>();
                cardRtf.anchoredPosition = cardPos;
                this.mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = thumbPos;
                if (this.mFingerGo != null) {
                    this.mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = fingerPos;
                }
                this.mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = handPos;
                // The squeeze limit is an exact ±60 card y or ±65 card x; with the default start x
                // of 0, a clamped delta.x of ±65 reaches it.
                if (Mathf.Abs(cardRtf.anchoredPosition.y) == 60f || Mathf.Abs(cardRtf.anchoredPosition.x) == 65f) {
                    this.mIsDragBack = false;
                }
            }
        }
    }
    private void Start() {
    }
    public void OnEndDrag(PointerEventData eventData) {
        if (eventData.pointerDrag.name != this.gameObject.name) {
            return;
        }
        if (this.mIsDragCard) {
            this.mIsDragBack = true;
            this.moveOffset = Vector2.zero;
            // On release at the limit, later easing heads for the peeked pose and later drags
            // start from it. Otherwise mIsBackStart is left as it was, so the parts ease back to
            // the previous target.
            if (Mathf.Abs(this.mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) == 60f || Mathf.Abs(this.mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) == 65f) {
                this.mIsCardBack = true;
                this.mIsBackStart = false;
            }
        }
        // This is cleared even when dragging is locked, so clicks work again.
        this.mIsDragNow = false;
    }
    private void OnEnable() {
    }
    private void FixedUpdate() {
        if (this.mIsDragBack) {
            // The target is the start pose while mIsBackStart is set, and the peeked pose
            // otherwise.
            Vector2 cardTarget = this.mIsBackStart ? this.mDragStartPtn : this.mDragBackPtn;
            Vector2 handTarget = this.mIsBackStart ? this.mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : this.mHandBackPtn;
            Vector2 thumbTarget = this.mIsBackStart ? this.mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : this.mThumbBackPtn;
            // Becomes the finger target only when mFingerGo exists but mFingerStartRtf is unset.
            Vector2 fingerTarget = Vector2.one;
            if (this.mFingerStartRtf != null) {
                fingerTarget = this.mIsBackStart ? this.mFingerStartRtf.anchoredPosition : this.mFingerBackPtn;
            }
            RectTransform cardRtf = this.mCardGo.transform.GetComponent<RectTransform>();
            RectTransform thumbRtf = this.mThumbGo.transform.GetComponent<RectTransform>();
            RectTransform handRtf = this.mHandGo.transform.GetComponent<RectTransform>();
            RectTransform fingerRtf = this.mFingerGo != null ? this.mFingerGo.transform.GetComponent<RectTransform>() : null;
            // Only the card's x is tested. Within 0.1 of the target, all parts snap into place and
            // easing stops after this frame's Lerp.
            if (Mathf.Abs(this.mCardGo.transform.localPosition.x - cardTarget.x) <= 0.1f) {
                cardRtf.localPosition = cardTarget;
                handRtf.anchoredPosition = handTarget;
                thumbRtf.anchoredPosition = thumbTarget;
                if (fingerRtf != null) {
                    fingerRtf.anchoredPosition = fingerTarget;
                }
                this.mIsDragBack = false;
            }
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with the defaults a
            // gap of 100 shrinks to 80, then 64, and so on.
            float step = this.mBackSpeed * Time.deltaTime;
            cardRtf.anchoredPosition = Vector2.Lerp(cardRtf.anchoredPosition, cardTarget, step);
            thumbRtf.anchoredPosition = Vector2.Lerp(thumbRtf.anchoredPosition, thumbTarget, step);
            if (fingerRtf != null) {
                fingerRtf.anchoredPosition = Vector2.Lerp(fingerRtf.anchoredPosition, fingerTarget, step);
            }
            handRtf.anchoredPosition = Vector2.Lerp(handRtf.anchoredPosition, handTarget, step);
        }
    }
}
