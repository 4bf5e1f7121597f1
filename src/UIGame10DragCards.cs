/*
 * Drives a draggable card peek. OnStartDrag resets the card node to its start point and enables
 * dragging. OnDrag turns pointer movement into a damped, clamped offset rotated by 90 degrees;
 * once the card moves far enough, Init(false) ends drag mode and shows mCard2. FixedUpdate eases
 * the card toward its start or back point while mIsDragBack is set. OnMove supplies the two
 * numbers in cardNum, CardTurn swaps which one mCard shows by toggling cardFont, and Init and
 * OnMain read cardFont to choose mCard2's number.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIGame10DragCards : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    /// <summary>
    /// 牌的节点
    /// </summary>
    [SerializeField] private GameObject    mCardGo;

    [SerializeField] private Transform     mHandStartTf;

    [SerializeField] private Transform     mThumbStartTf;

     [SerializeField] private Button     rotateCard;
    
    [SerializeField] private GameObject mCard;

    [SerializeField] private GameObject mCard2;

    [SerializeField] private GameObject mCardMain;

    /// <summary>
    /// While true, FixedUpdate keeps easing the card toward its rest point; OnDrag clears it, and
    /// arrival clears it.
    /// </summary>
    private bool mIsDragBack  = false;

    /// <summary>
    /// Chooses the base point for drag offsets: true uses mDragBackPtn, false uses mDragStartPtn.
    /// </summary>
    private bool mIsCardBack  = false;

    /// <summary>
    /// 现在正在拖拽
    /// </summary>
    private        bool mIsDragNow = false;

    public delegate void OnClick();

    public OnClick mOnClick;

    /// <summary>
    /// Static, so other classes can read it; set true when a drag crosses the reveal threshold and
    /// never cleared here.
    /// </summary>
    public static bool card2 = false;

    /// <summary>
    /// 卡池返回
    /// </summary>
    private Vector2 mDragBackPtn = new Vector2(126, 5);

    /// <summary>
    /// 拖拽卡牌时起始点
    /// </summary>
    private Vector2 mDragStartPtn = new Vector2(0, 5);

    public Vector2 mHandBackPtn = new Vector2(197, -200);

    public Vector2 mThumbBackPtn = new Vector2(197, -200);

    /// <summary>
    /// Per-step lerp factor, e.g. 10 × 0.02 s moves the card a fifth of the remaining gap each
    /// physics step.
    /// </summary>
    public float mBackSpeed = 10;

    /// <summary>
    /// Scales the damping in OnDrag: a raw offset of length 80 becomes sqrt(80 × 20) = 40.
    /// </summary>
    public float mMoveModulus = 20;

    private bool mIsDragCard = true;

    /// <summary>
    /// Easing target in FixedUpdate: true returns to the start point, false to the back point.
    /// </summary>
    private bool mIsBackStart = true;

    private Vector2 moveOffset = new Vector2(0,0);

    private Vector2 mMoucePtn = new Vector2(0, 0);

    private int[] cardNum = {12,34};

    /// <summary>
    /// True while mCard shows cardNum[0]; CardTurn flips it.
    /// </summary>
    private bool cardFont = true;


    /// <summary>
    /// Pairs with the removal in OnDisable, so each enable adds one handler; cardFont resets so
    /// mCard starts on cardNum[0].
    /// </summary>
    private void OnEnable()
    {
        rotateCard.onClick.AddListener(CardTurn);
        cardFont = true;
 

    }
    /// <summary>
    /// Outside drag mode, cardFont picks index 1 when true and index 0 when false.
    /// </summary>
    public void OnMain(int[] num)
    {
        if (mIsDragCard)
        {
            Debug.Log($"没打开第二张牌");
            
            mCardGo.transform.localPosition = new Vector3(126, 5, 0);
            
            RotateManager(num,1);
        }
        else
        {
            Debug.Log($"打开了第二张牌");
            

            Debug.Log("当前坐标背景" + mCardGo.transform.localPosition);
            if (cardFont)
            {
                Debug.Log($"右边显示");
                RotateManager(num, 1);
            }
            else
            {
                Debug.Log($"反面显示");
                RotateManager(num, 0);
            }

            
        }
    }

    /// <summary>
    /// Resets for a new round: with mIsDragBack and mIsBackStart true, FixedUpdate holds the card
    /// at mDragStartPtn until a drag begins.
    /// </summary>
    public void OnStartDrag()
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

    // Start is called before the first frame update
    void Start()
    {
      
    }

    /// <summary>
    /// Passing true does nothing; OnDrag calls it with false to switch to revealed mode.
    /// </summary>
    public void Init(bool hasInit)
    {
        if (hasInit)
            return;
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        
       
        
        
        mCardGo.transform.GetComponent<RectTransform>().localPosition = mDragBackPtn;
          Debug.Log("结束拖拽了 当前cardFont"+cardFont);

      // cardFont true means mCard shows cardNum[0], so mCard2 gets the other number, cardNum[1].
      if (cardFont)
      {
          UIGame10Root.GetInstance().SetImage(mCard2.GetComponent<Image>(), cardNum[1]);
      }
      else
      {
          UIGame10Root.GetInstance().SetImage(mCard2.GetComponent<Image>(), cardNum[0]);
      }
        mCard2.SetActive(true);
        
        Debug.Log($"{mDragBackPtn}    ");
    }

    // Update is called once per frame
    void Update()
    {
   
    }

    void FixedUpdate()
    {
        if (mIsDragBack)
        {
            Vector3 pos = mIsBackStart ? mDragStartPtn : mDragBackPtn;
            Vector3 hand = mIsBackStart ? mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn;
            Vector3 hank = mIsBackStart ? mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn;
            // Snaps onto the target once x is within 0.1 units and stops easing; y is not checked.
            if (Mathf.Abs(mCardGo.transform.localPosition.x - pos.x) <= .1f)
            {
                mCardGo.transform.GetComponent<RectTransform>().localPosition = pos;
                mIsDragBack = false;
            }
            mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition, pos, mBackSpeed * Time.deltaTime);
        }
    }

    public void OnMove(int[] num)
    {
        cardNum = num;
        UIGame10Root.GetInstance().SetImage(mCard.GetComponent<Image>(),num[0]);
        rotateCard.gameObject.SetActive(true);
    }

    public void OnDrag(PointerEventData evData)
    {
        if (evData.pointerDrag.name != gameObject.name)return;
        if (mIsDragCard)
        {
            mIsDragBack = false;
            Vector2 pos = new Vector2();
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(),evData.position, evData.enterEventCamera,out pos))
            {
                Vector2 op = (pos - mMoucePtn);
                Vector2 p = Vector2.zero;
                Vector2 h = Vector2.zero;
                Vector2 t = Vector2.zero;
                // Left or upward relative to the stored offset keeps moveOffset; otherwise the
                // else branch records the new raw offset. Both branches place the card the same
                // way.
                if (op.x - moveOffset.x <= 0||op.y - moveOffset.y >= 0)
                {
                    // Keeps direction but shrinks length to sqrt(length × mMoveModulus), then
                    // clamps x to ±150 and y to ±100, so large drags give diminishing movement.
                    op = op.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(op.x,op.y),Vector2.zero))*mMoveModulus);
                    op.x = Mathf.Clamp(op.x, -150, 150);
                    op.y = Mathf.Clamp(op.y, -100, 100);
                    p = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    p = mIsCardBack ? mDragBackPtn + op: mDragStartPtn + op;
                    t = op + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                    h = op + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                }
                else
                {
                    op = op.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(op.x,op.y),Vector2.zero))*mMoveModulus);
                    op.x = Mathf.Clamp(op.x, -150, 150);
                    op.y = Mathf.Clamp(op.y, -100, 100);
                    p = mIsCardBack ? mDragBackPtn + op: mDragStartPtn + op;
                    t = op + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                    h = op + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                    moveOffset = pos - mMoucePtn;
                }
                
                // Rotates p 90 degrees clockwise: (x, y) becomes (y, −x). Example: start point
                // (0,5) plus offset (−40,0) gives (−40,5), which becomes (5,40).
                Vector2 pq = p;
                float r  = pq.magnitude;
                float cs = pq.x / r, sn = pq.y / r;
                p = (r * new Vector2(cs * 0 - sn * 1, sn * 0 + cs * 1)) * -1;
                
                    mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = p;
            
                // Past 85 on y or 58 on x the card counts as revealed and the turn button hides;
                // the example (5,40) stays below both.
                if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 85f || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x)>=58f)
                {
                    card2 = true;
                    Init(false);
                    rotateCard.gameObject.SetActive(false);

                }
            }
        }
    }

    /// <summary>
    /// Both rotations take zero time, so the swap is immediate: mCardGo hides and mCard2 shows
    /// num[type], ending at (0,180,−90).
    /// </summary>
    private void RotateManager(int[] num, int type)
    {
        Sequence s   = DOTween.Sequence();
        s.Append(mCardGo.transform.DORotate(new Vector3(0, 90, -90), .0f).OnComplete(()=>
        {
            mCardGo.SetActive(false);
            mCard2.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, -90));
            UIGame10Root.GetInstance().SetImage(mCard2.GetComponent<Image>(), num[type]);
            mCard2.SetActive(true);
        }));
        s.Append(mCard2.transform.DORotate(new Vector3(0, 180, -90), 0));
    }

    void OnDestroy()
    {
       
    }

    /// <summary>
    /// Ignores clicks while mIsDragNow is set.
    /// </summary>
    public void OnString()
    {
        if (mIsDragNow)
        {
            return;
        }
        mOnClick();
    }
    
    public void RemoveAllListeners()
    {
        gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
    }
    
    /// <summary>
    /// Each call adds another OnString listener; mOnClick is replaced, not combined.
    /// </summary>
    public void SetOnClick(OnClick click)
    {
        mOnClick = click;
        transform.GetComponent<Button>().onClick.AddListener(OnString);
    }

    public void OnEndDrag(PointerEventData evData)
    {
        if (evData.pointerDrag.name != gameObject.name)return;
        if (mIsDragCard)
        {
            mIsDragBack = true;
            moveOffset = Vector2.zero;
            // Releasing far out (|y| ≥ 200 or |x| ≥ 110) retargets the card to the back point;
            // otherwise it eases back to the start point.
            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 200 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 110)
            {
                mIsCardBack = true;
                mIsBackStart = false;
            }
        }

        mIsDragNow = false;
    }


    public void OnBeginDrag(PointerEventData evData)
    {
        if (evData.pointerDrag.name != gameObject.name)return;
        moveOffset = Vector2.zero;
        mIsDragNow = true;
        // Stores the press point in the parent's local space; OnDrag measures every offset from
        // it.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(),evData.position,evData.enterEventCamera,out mMoucePtn);
    }

    /// <summary>
    /// The new image is set before the flip: mCard rotates to (90,0,90) over 0.15 s, then snaps to
    /// (0,0,90).
    /// </summary>
    private void CardTurn()
    {
            Sequence s = DOTween.Sequence();
            Debug.Log($"当前及旋转按钮 偷看牌  cardFont" + cardFont);
         if (cardFont)
         {
             UIGame10Root.GetInstance().SetImage(mCard.GetComponent<Image>(),cardNum[1]);
             s.Append(mCard.transform.DORotate(new Vector3(90, 0,90), .15f)).Append(mCard.transform.DORotate(new Vector3(0, 0, 90), 0).OnComplete(FirstCardShow));
             Debug.Log($"-----1111111---现在底牌为"+ cardNum[1]);
             cardFont = false;
         }
         else
         {
             UIGame10Root.GetInstance().SetImage(mCard.GetComponent<Image>(),cardNum[0]);
             s.Append(mCard.transform.DORotate(new Vector3(90, 0,90), .15f)).Append(mCard.transform.DORotate(new Vector3(0, 0, 90), 0).OnComplete(SecondCardShow));
             Debug.Log($"--------222222现在底牌为"+ cardNum[0]);
             cardFont = true;
         }

    }
    
    void FirstCardShow()
    {
        Debug.Log($"111111现在底牌为"+ cardNum[1]);
        
    }

    void SecondCardShow()
    {
        Debug.Log($"222222现在底牌为"+cardNum[0]);
    }
    /// <summary>
    /// Removes the handler added in OnEnable.
    /// </summary>
    void OnDisable()
    {
        rotateCard.onClick.RemoveListener(CardTurn);
    }
}
