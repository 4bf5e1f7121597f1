/*
 * Lets the player peel a card by dragging it. During a drag the card moves from its resting spot
 * by a square-root-damped offset, kept inside a box and out of an upper-left corner region. When
 * the drag ends, FixedUpdate eases the card back to the start transform, or on to the end
 * transform if it was pulled past the open thresholds, and in that case dragging is switched off.
 * Clicks raise onClick, and a double click is needed while the card is still draggable. Init or
 * Reveal arm the card at the start transform, while HideCard or ResetCard hide it in the opened
 * state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIPointDragCard : MonoBehaviour, IDragHandler,IEndDragHandler,IBeginDragHandler, IPointerClickHandler
{
    [SerializeField]
    private GameObject mCardGo;
    [SerializeField]
    private Transform m_CardStartTf;
    [SerializeField]
    private Transform m_CardEndTf;
    /// <summary>
    /// Scales the damped pointer offset into the card's local units. Screen x feeds local x, and
    /// screen y feeds local z.
    /// </summary>
    [SerializeField]
    private float m_CardMoveMultiple;
    /// <summary>
    /// At drag end, the card counts as opened once the absolute local x or z reaches these values.
    /// </summary>
    [SerializeField]
    private float m_OpenCardX = 0.32f;
    [SerializeField]
    private float m_OpenCardY = 0.19f;

    /// <summary>
    /// Lerp rate used by the ease in FixedUpdate.
    /// </summary>
    public float mBackSpeed = 10.0f;

    /// <summary>
    /// Multiplies the pointer distance before the square root in OnDrag, so a larger value gives
    /// more card movement for the same drag.
    /// </summary>
    public float mMoveModulus = 20.0f;

    /// <summary>
    /// mIsDragCard means the card still takes drags and needs a double click. mIsDragBack means
    /// FixedUpdate is easing the card. mIsCardBack means drags start from the end transform.
    /// mIsBackStart means the ease targets the start transform rather than the end.
    /// </summary>
    private bool mIsDragCard = true;
    private bool mIsDragBack = false; 
    private bool mIsCardBack = false;
    private bool mIsBackStart = true;
    private bool mIsDragNow = false;

    //移动偏移
    Vector2 moveOffset = new Vector2(0, 0);
    //初始点击点
    Vector2 mMoucePtn = new Vector2(0, 0);

    /// <summary>
    /// Box that the dragged card's x and z are clamped into, plus the corner of the upper-left
    /// region (x at or below -0.1 and z at or above 0.07) that OnDrag pushes the card out of.
    /// </summary>
    private float _fHandMaxPstX = 0.46f;
    private float _fHandMaxPstY = 0.38f;
    private float _fHandMinPstX = -0.46f;
    private float _fHandMinPstY = -0.38f;
    private float _fHandLimitLeftPstX = -0.1f;
    private float _fHandLimitUpPstY = 0.07f;

    public Action onClick;
    /// <summary>
    /// Starting at -1 puts the first click at least one second after it, so that click never
    /// completes a double click.
    /// </summary>
    private float _fLastClickTime = -1.0f;
    private float _fDoubleClickTimeInterval = 0.4f;//两次点击的时间间隔
    /// <summary>
    /// Records where the pointer went down, in the parent's local rect space, as the reference
    /// point for later drag offsets. Events whose dragged object has a different name are ignored.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if(eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }
        //未拖拽前
        moveOffset = Vector2.zero;
        mIsDragNow = true;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);
    }
    void Start()
    {
    }

    /// <summary>
    /// While easing, each physics step moves the card the fraction mBackSpeed * Time.deltaTime of
    /// the way to its target; with 10 and a 0.02 s step that is 20% of the remaining gap. Once x
    /// and z are both within 0.00375, the card snaps onto the target and the ease stops. The y
    /// coordinate is not part of that test.
    /// </summary>
    void FixedUpdate()
    {
        if(mIsDragBack)
        {
            Vector3 dis = mIsBackStart ? m_CardStartTf.localPosition : m_CardEndTf.localPosition;
            if(Mathf.Abs(mCardGo.transform.localPosition.x - dis.x) <= 0.00375f)
            {
                if(Mathf.Abs(mCardGo.transform.localPosition.z - dis.z) <= 0.00375f)
                {
                    mCardGo.transform.localPosition = dis;
                    mIsDragBack = false;
                }
            }

            mCardGo.transform.localPosition = Vector3.Lerp(mCardGo.transform.localPosition, dis, mBackSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Shows the card and its parent, places the card at the start transform, re-arms dragging,
    /// then plays the peep sound. The card already sits on the ease target, so FixedUpdate stops
    /// the ease on its next step.
    /// </summary>
    public void Init()
    {
        this.gameObject.SetActive(true);

        mCardGo.transform.parent.gameObject.SetActive(true);
        mIsDragCard = true;
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;

        //复位位置
        mCardGo.transform.localPosition = m_CardStartTf.localPosition;

        //播放掀开音效
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_PEEP_CARD));
    }
    //重置
    public void HideCard()
    {
        // Hides the card in the opened state: it rests on the end transform with dragging off, so
        // a single click raises onClick.
        this.gameObject.SetActive(false);
        mCardGo.transform.parent.gameObject.SetActive(false);
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.transform.localPosition = m_CardEndTf.localPosition;
    }

    void Update()
    {
    }
    /// <summary>
    /// Same steps as Init.
    /// </summary>
    public void Reveal()
    {
        this.gameObject.SetActive(true);

        mCardGo.transform.parent.gameObject.SetActive(true);
        mIsDragCard = true;
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;

        //复位位置
        mCardGo.transform.localPosition = m_CardStartTf.localPosition;

        //播放掀开音效
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_PEEP_CARD));
    }
    private void OnDisable()
    {
    }
    /// <summary>
    /// Same steps as OnBeginDrag. It is not an interface method, so the event system never calls it
    /// on its own.
    /// </summary>
    public void OnBeginDragData(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }
        //未拖拽前
        moveOffset = Vector2.zero;
        mIsDragNow = true;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);
    }
    /// <summary>
    /// Same steps as OnEndDrag, for calling directly.
    /// </summary>
    public void OnEndDragData(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }
        if (mIsDragCard)
        {
            mIsDragBack = true;

            moveOffset = Vector2.zero;
            if (Mathf.Abs(mCardGo.transform.localPosition.x) >= m_OpenCardX || Mathf.Abs(mCardGo.transform.localPosition.z) >= m_OpenCardY)
            {
                //感觉应该翻起
                mIsCardBack = true;
                mIsBackStart = false;
                mIsDragCard = false;
            }
        }

        mIsDragNow = false;
    }
    /// <summary>
    /// Acts only while dragging is armed, and then always starts an ease. If the card's absolute x
    /// or z reached m_OpenCardX or m_OpenCardY (0.32 and 0.19 by default), the target becomes the
    /// end transform and dragging is switched off; otherwise the card returns to the start. For
    /// example, a release at x = -0.35, z = 0.05 opens the card.
    /// </summary>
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
            if (Mathf.Abs(mCardGo.transform.localPosition.x) >= m_OpenCardX || Mathf.Abs(mCardGo.transform.localPosition.z) >= m_OpenCardY)
            {
                mIsCardBack = true;
                mIsBackStart = false;
                mIsDragCard = false;
            }
        }

        mIsDragNow = false;
    }
    /// <summary>
    /// Stops any ease so the card follows the pointer. On a frame where the pointer cannot be
    /// mapped into the parent rect, the card stays where it is.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }
        if (mIsDragCard)
        {
            //拖拽过程
            mIsDragBack = false;
            var movePos = new Vector2();
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out movePos))
            {
                Vector2 offset = movePos - mMoucePtn;

                Vector3 flodHandPos = Vector3.zero;
                Vector3 handPos = Vector3.zero;
                Vector3 dis = Vector3.zero;

                // Keeps the offset's direction but replaces its length L with sqrt(L *
                // mMoveModulus). With L = 80 and a modulus of 20, the card moves as if dragged 40,
                // so long drags are damped.
                offset = offset.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(offset.x, offset.y), Vector2.zero)) * mMoveModulus);
                dis = new Vector3(offset.x, 0, offset.y) * m_CardMoveMultiple;

                //filp position
                flodHandPos = mCardGo.transform.localPosition;
                // Once the card is marked opened, drags build on the end transform; otherwise they
                // build on the start transform.
                flodHandPos = mIsCardBack ? m_CardEndTf.localPosition + dis : m_CardStartTf.localPosition + dis;

                flodHandPos.x = Mathf.Clamp(flodHandPos.x, _fHandMinPstX, _fHandMaxPstX);
                flodHandPos.z = Mathf.Clamp(flodHandPos.z, _fHandMinPstY, _fHandMaxPstY);
                // Inside the upper-left corner region, pushes the card back to the region's edge.
                // If the card was already left of the limit, z is clamped; if it was already
                // above, x is clamped; otherwise the axis with the smaller overshoot is clamped.
                // For example, x = -0.2 and z = 0.1 overshoot by 0.1 left and 0.03 up, so z
                // becomes 0.07.
                if (flodHandPos.x <= _fHandLimitLeftPstX && flodHandPos.z >= _fHandLimitUpPstY)
                {
                    if (mCardGo.transform.localPosition.x < _fHandLimitLeftPstX)
                    {
                        flodHandPos.z = _fHandLimitUpPstY;
                    }
                    else if (mCardGo.transform.localPosition.z > _fHandLimitUpPstY)
                    {
                        flodHandPos.x = _fHandLimitLeftPstX;
                    }
                    else
                    {
                        float dis1 = _fHandLimitLeftPstX - flodHandPos.x;
                        float dis2 = flodHandPos.z - _fHandLimitUpPstY;
                        if (dis1 > dis2)
                        {
                            flodHandPos.z = _fHandLimitUpPstY;
                        }
                        else if (dis1 < dis2)
                        {
                            flodHandPos.x = _fHandLimitLeftPstX;
                        }
                        else
                        {
                            flodHandPos.x = _fHandLimitLeftPstX;
                            flodHandPos.z = _fHandLimitUpPstY;
                        }
                    }
                }

                moveOffset = movePos - mMoucePtn;
                mCardGo.transform.localPosition = flodHandPos;
            }
        }
    }
    /// <summary>
    /// Same steps as OnDrag, for calling directly.
    /// </summary>
    public void OnDragData(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }
        if (mIsDragCard)
        {
            mIsDragBack = false;
            var movePos = new Vector2();
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out movePos))
            {
                Vector2 offset = movePos - mMoucePtn;

                Vector3 flodHandPos = Vector3.zero;
                Vector3 dis = Vector3.zero;

                offset = offset.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(offset.x, offset.y), Vector2.zero)) * mMoveModulus);
                dis = new Vector3(offset.x, 0, offset.y) * m_CardMoveMultiple;

                flodHandPos = mIsCardBack ? m_CardEndTf.localPosition + dis : m_CardStartTf.localPosition + dis;

                flodHandPos.x = Mathf.Clamp(flodHandPos.x, _fHandMinPstX, _fHandMaxPstX);
                flodHandPos.z = Mathf.Clamp(flodHandPos.z, _fHandMinPstY, _fHandMaxPstY);
                if (flodHandPos.x <= _fHandLimitLeftPstX && flodHandPos.z >= _fHandLimitUpPstY)
                {
                    if (mCardGo.transform.localPosition.x < _fHandLimitLeftPstX)
                    {
                        flodHandPos.z = _fHandLimitUpPstY;
                    }
                    else if (mCardGo.transform.localPosition.z > _fHandLimitUpPstY)
                    {
                        flodHandPos.x = _fHandLimitLeftPstX;
                    }
                    else
                    {
                        float leftOverflow = _fHandLimitLeftPstX - flodHandPos.x;
                        float upOverflow = flodHandPos.z - _fHandLimitUpPstY;
                        if (leftOverflow > upOverflow)
                        {
                            flodHandPos.z = _fHandLimitUpPstY;
                        }
                        else if (leftOverflow < upOverflow)
                        {
                            flodHandPos.x = _fHandLimitLeftPstX;
                        }
                        else
                        {
                            flodHandPos.x = _fHandLimitLeftPstX;
                            flodHandPos.z = _fHandLimitUpPstY;
                        }
                    }
                }

                moveOffset = movePos - mMoucePtn;
                mCardGo.transform.localPosition = flodHandPos;
            }
        }
    }
    /// <summary>
    /// While the card is still draggable, onClick fires only if this click comes within 0.4 s of
    /// the previous one: clicks at 5.0 and 5.3 fire, but 5.0 and 5.5 do not. Once the card is
    /// opened, every click fires. The click time is stored every time, so a third quick click fires
    /// again.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        var nowTime = Time.time;
        if (mIsDragCard)
        {
            Debug.LogFormat("last : {0} ---- cur : {1} ---- : clip time : {2} ", _fLastClickTime, nowTime, nowTime - _fLastClickTime);
            if (nowTime - _fLastClickTime < _fDoubleClickTimeInterval)
            {
                onClick?.Invoke();
            }
        }
        else
        {
            onClick?.Invoke();
        }
        _fLastClickTime = nowTime;
    }
    private void OnEnable()
    {
    }
    void OnDestroy()
    {

    }
    /// <summary>
    /// Same steps as HideCard.
    /// </summary>
    public void ResetCard()
    {
        this.gameObject.SetActive(false);
        mCardGo.transform.parent.gameObject.SetActive(false);
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.transform.localPosition = m_CardEndTf.localPosition;
    }
}
