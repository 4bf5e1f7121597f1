/*
 * Lets the player peek at two hand cards by dragging upward on the root. The drag becomes a 0–1
 * progress value: 300 local units is full. That value enlarges and lowers the root and scrubs the
 * frozen "checkCard" animation. On release, a press under 0.5 s returns to the previous page.
 * Otherwise Update plays the card forward and leaves the page if progress passed 0.5, or rewinds
 * it to rest. Init must run before the page is shown, because Update also leaves the page once the
 * Init timeout passes, and that deadline is 0 until Init sets it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class UICheckCardPage : MonoBehaviour
{
    [SerializeField]
    Animator ani;
    [SerializeField]
    GameObject mRoot;
    [SerializeField]
    Vector2 mTouchPoint;
    [SerializeField]
    Material mCard1;
    [SerializeField]
    Material mCard2;
    /// <summary>
    /// Drag progress clamped to 0..1; OnTouchUp compares it with 0.5 and Update starts its release
    /// animation from it.
    /// </summary>
    float mMoveNormalizedTime = 0;

    /// <summary>
    /// -1 means no release animation; Update only animates while this is positive. OnTouchUp sets
    /// it, and touch down, drag and Init clear it.
    /// </summary>
    float mStopSeeTime = -1;
    /// <summary>
    /// Once set, every touch handler ignores input until Init clears it.
    /// </summary>
    bool isWillClosePage = false;
    float mTouchTime;

    Vector3 mStartLocalPosition;
    Vector3 mStartLocalScale;
    float mRootHeight;
    /// <summary>
    /// Used both as the tap length limit in seconds and as the progress needed to commit to
    /// closing.
    /// </summary>
    public const float CLOSE_PAGE_SHOW_NORMALIZEDTIME = 0.5f;
    public void OnTouchDown(PointerEventData e)
    {
        if (isWillClosePage)
        {
            return;
        }
        Vector2 pos;
        // Maps the screen position into this object's local rectangle space through the canvas
        // camera; if that fails the touch is ignored and mTouchPoint keeps its old value.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(), new Vector2(e.position.x, e.position.y), gameObject.GetComponent<Canvas>().worldCamera, out pos))
        {
        }
        else
        {
            Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + pos);
            return;
        }
        Debug.LogError("toucDown:" + pos);
        // Clearing mStopSeeTime stops any running release animation so the new drag takes over.
        mTouchTime = Time.realtimeSinceStartup;
        mStopSeeTime = -1;
        mTouchPoint = pos;
    }

    public void HandleTouchDown(PointerEventData e)
    {
        OnTouchDown(e);
    }

    public void OnTouchUp(PointerEventData e)
    {
        if (isWillClosePage)
        {
            return;
        }
        // A quick tap closes the page: down at 10.0 and up at 10.3 gives 10.5 > 10.3.
        if (mTouchTime + CLOSE_PAGE_SHOW_NORMALIZEDTIME > Time.realtimeSinceStartup)//  小于0.5秒的点击
        {
            UIPageManager.SetPage(UIPageManager.GetPreviousPage());
            return;
        }
        mStopSeeTime = Time.realtimeSinceStartup;
        if (mMoveNormalizedTime > CLOSE_PAGE_SHOW_NORMALIZEDTIME)
        {
            isWillClosePage = true;
        }
        Debug.LogError("mMoveNormalizedTime:" + mMoveNormalizedTime);
    }

    public void HandleTouchUp(PointerEventData e)
    {
        OnTouchUp(e);
    }

    /// <summary>
    /// Absolute realtime deadline set by Init.
    /// </summary>
    float mCloseTime;
    /// <summary>
    /// Fraction of the clip reached at full drag: progress 1 poses the clip at 0.75.
    /// </summary>
    public const float OPEN_A = 0.75f;
    public void OnDrag(PointerEventData e)
    {
        if (isWillClosePage)
        {
            return;
        }
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(), new Vector2(e.position.x, e.position.y), gameObject.GetComponent<Canvas>().worldCamera, out pos))
        {
        }
        else
        {
            Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + pos);
            return;
        }
        // Only upward movement counts; e.g. 150 units up gives progress 0.5.
        float f = pos.y - mTouchPoint.y;
        if (f < 0)
        {
            mMoveNormalizedTime = 0;
        }
        else if (f > 300)
        {
            mMoveNormalizedTime = 1;
        }
        else
        {
            mMoveNormalizedTime = f / 300f;
        }
        mStopSeeTime = -1;
        mRoot.transform.localScale = new Vector3(mStartLocalScale.x + mMoveNormalizedTime / 10f,
            mStartLocalScale.y + mMoveNormalizedTime / 10f, mStartLocalScale.z + mMoveNormalizedTime / 10f);
        // Lowers the root by half of the added height in start-scale units; with height 2020.6,
        // start scale 1 and progress 1, it drops about 101.
        mRoot.transform.localPosition = new Vector3(mRoot.transform.localPosition.x, mStartLocalPosition.y - mRootHeight *
            ((mMoveNormalizedTime / 10f) / mStartLocalScale.y / 2f), mRoot.transform.localPosition.z);
        // The animator speed is 0, so Play only poses the clip at this normalized time.
        ani.Play("checkCard", 0, mMoveNormalizedTime * OPEN_A);
    }

    public void HandleDrag(PointerEventData e)
    {
        OnDrag(e);
    }

    public void Init(int[] handCards, int timeout)
    {
        // Timeout is in milliseconds; 15000 closes the page 15 s from now.
        mCloseTime = Time.realtimeSinceStartup + timeout / 1000f;
        // handCards needs at least two entries.
        mCard1.mainTexture = PokerCardUtil.LoadCardTexture(handCards[0]);
        mCard2.mainTexture = PokerCardUtil.LoadCardTexture(handCards[1]);
        mStopSeeTime = -1;
        isWillClosePage = false;
        UIPageManager.SetPage(
            UIPageManager.CheckCardPage
            );
    }

    public void Setup(int[] handCards, int timeout)
    {
        Init(handCards, timeout);
    }

    void Start()
    {
        #region

        mStartLocalPosition = mRoot.transform.localPosition;
        mStartLocalScale = mRoot.transform.localScale;
        mMoveNormalizedTime = 0;
        ani.speed = 0;
        ani.Play("checkCard", 0, mMoveNormalizedTime);
        Debug.LogError("width:" + Screen.width + ":" + Screen.height);
        // Height derived from the screen aspect at width 1136; 1920x1080 gives about 2020.6.
        mRootHeight = (Screen.height / ((float)Screen.width)) * 1136 + 1;
        // The root's ButtonPointerDown forwards pointer events into these handlers.
        mRoot.GetComponent<ButtonPointerDown>().onDrag = OnDrag;
        mRoot.GetComponent<ButtonPointerDown>().onPointDown = OnTouchDown;
        mRoot.GetComponent<ButtonPointerDown>().onPointUp = OnTouchUp;
        #endregion
    }

    void Update()
    {
        if (Time.realtimeSinceStartup > mCloseTime)
        {
            UIPageManager.SetPage(UIPageManager.GetPreviousPage());
            return;
        }
        if (mStopSeeTime > 0)
        {
            float time = Time.realtimeSinceStartup - mStopSeeTime;
            float playTime = 0;
            if (isWillClosePage)
            {
                // Plays forward at one unit per second and holds the final pose at 1. It leaves at
                // 1.5, so a release at 0.6 closes the page 0.9 s later.
                playTime = time + mMoveNormalizedTime;
                if (playTime > 1.5f)
                {
                    UIPageManager.SetPage(UIPageManager.GetPreviousPage());
                    return;
                }
                if (playTime > 1)
                {
                    playTime = 1;
                }
            }
            else
            {
                // Rewinds at one unit per second and keeps posing at 0; a release at 0.4 reaches
                // rest after 0.4 s.
                playTime = mMoveNormalizedTime - time;
                if (playTime < 0)
                {
                    playTime = 0;
                }
            }
            ani.Play("checkCard", 0, playTime * OPEN_A);
        }

    }
}
