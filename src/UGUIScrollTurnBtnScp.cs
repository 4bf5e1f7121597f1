/*
 * Adds left and right buttons that step a ScrollRect one viewport-sized page at a time. Every
 * seventh frame, Update divides the content size by the scroll view's own size to get the page
 * count. When that count changes, Update either hides the buttons (one page) or shows them and
 * rebuilds the table of normalized scroll positions for each page. A click is rate-limited by a
 * short cooldown; it reads the page the current position falls in, moves one page, clamps at the
 * ends, and sets the ScrollRect's normalized position to that page. Start wires the button
 * listeners and OnDestroy removes them.
 */
using UnityEngine;
using UnityEngine.UI;
public class UGUIScrollTurnBtnScp : MonoBehaviour
{
    /// <summary>
    /// The scroll view's own RectTransform, whose size counts as one page; set in Start.
    /// </summary>
    private RectTransform _scrollRectTF;
	[SerializeField]
	private ScrollRect m_ScrollRect;
	[SerializeField]
	private Button m_LeftBtn;
	[SerializeField]
	private Button m_RightBtn;
	private int _pageIndex;
    /// <summary>
    /// 往左或者往右多少页
    /// </summary>
    private int _pageTotal;
    /// <summary>
    /// Holds the earliest time the next click is accepted, Time.time plus the cooldown, rather than
    /// the time of the last click.
    /// </summary>
    private float _lastClickTime;

    /// <summary>
    /// 是否已到下次滑动时间
    /// </summary>
    private bool CanMoveTime()
    {
        // Strictly less than, so a click exactly at the cooldown's end is still refused.
        return _lastClickTime < Time.time;
    }

    /// <summary>
    /// 每页index对应的比例值
    /// </summary>
    private float[] _pageValInScroll = new float[1];

    /// <summary>
    /// 按钮连击冷却时间
    /// </summary>
    private float _clickColdTime = 0.1f;

    /// <summary>
    /// Builds evenly spaced page positions; for example, 5 pages gives a step of 0.25 and values 0,
    /// 0.25, 0.5, 0.75, 1, and for a vertical view these are flipped to 1, 0.75, 0.5, 0.25, 0,
    /// since vertical position 1 is the top. A total of 1 or less leaves the table and total
    /// unchanged.
    /// </summary>
    private void GetPageVal(int anPageTotal)
    {
        if (anPageTotal <= 1)
        {
            return;
        }
        _pageTotal = anPageTotal;
        _pageValInScroll = new float[_pageTotal];
        _pageValInScroll[0] = 0;
        // For exactly 2 pages, this entry is also the last one and is written as 1 again on the
        // next line.
        _pageValInScroll[1] = 1f / (anPageTotal - 1);
        _pageValInScroll[_pageTotal - 1] = 1;
        for (int i = 2; i < _pageTotal - 1; ++i)
        {
            _pageValInScroll[i] = _pageValInScroll[i - 1] + _pageValInScroll[1];
        }
        if (m_ScrollRect.vertical)
        {
            for (int i = 0; i < _pageTotal; ++i)
            {
                _pageValInScroll[i] = 1 - _pageValInScroll[i];
            }
        }
    }

    /// <summary>
    /// 计算每页index对应的比例值
    /// </summary>
    /// <param name="anPageTotal">总页数</param>
    private void RefreshPageVal(int anPageTotal)
    {
        if (anPageTotal <= 1)
        {
            return;
        }
        _pageTotal = anPageTotal;
        _pageValInScroll = new float[_pageTotal];
        _pageValInScroll[0] = 0;
        _pageValInScroll[1] = 1f / (anPageTotal - 1);
        _pageValInScroll[_pageTotal - 1] = 1;
        for (int i = 2; i < _pageTotal - 1; ++i)
        {
            _pageValInScroll[i] = _pageValInScroll[i - 1] + _pageValInScroll[1];
        }
        if (m_ScrollRect.vertical)
        {
            for (int i = 0; i < _pageTotal; ++i)
            {
                _pageValInScroll[i] = 1 - _pageValInScroll[i];
            }
        }
    }

    /// <summary>
    /// 点击向左滑动按钮的响应方法
    /// </summary>
    private void ClickLeftBtn()
    {
        if (!CanMove())
        {
            return;
        }
        // The next click is allowed 0.1 s later; the move itself jumps the position with no
        // animation.
        _lastClickTime = Time.time + _clickColdTime;
        MoveOnceTime(-1);
    }

    private void RefreshOnePage()
    {
        m_LeftBtn.gameObject.SetActive(false);
        m_RightBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击向右滑动按钮的响应方法
    /// </summary>
    private void ClickRightBtn()
    {
        if (!CanMove())
        {
            return;
        }
        _lastClickTime = Time.time + _clickColdTime;
        MoveOnceTime(1);
    }

    private void ShowGUIBtns()
    {

        m_LeftBtn.gameObject.SetActive(true);
        m_RightBtn.gameObject.SetActive(true);
    }

    private void HideGUIBtns()
    {
        m_LeftBtn.gameObject.SetActive(false);
        m_RightBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 查找当前page index
    /// </summary>
    private void SetCurIndex()
    {
        // Picks the page before the first table value the position has not yet reached; for
        // example, horizontal x = 0.6 against 0, 0.25, 0.5, 0.75, 1 stops at i = 3 and gives page
        // 2. The vertical test uses greater-than because its values descend.
        for (int i = 0; i < _pageTotal; ++i)
        {
            if ((m_ScrollRect.horizontal && m_ScrollRect.normalizedPosition.x < _pageValInScroll[i])
                || (m_ScrollRect.vertical && m_ScrollRect.normalizedPosition.y > _pageValInScroll[i]))
            {
                _pageIndex = i - 1;
                if (_pageIndex < 0)
                {
                    _pageIndex = 0;
                }

                break;
            }
        }
    }

    private void Start()
    {
        // Start must run before Update's page count, which divides by this transform's size.
        _scrollRectTF = m_ScrollRect.transform.GetComponent<RectTransform>();
        m_LeftBtn.onClick.AddListener(ClickLeftBtn);
        m_RightBtn.onClick.AddListener(ClickRightBtn);
    }

    /// <summary>
    /// 获取存在的page个数
    /// </summary>
    /// <returns> -1 表示 页数没有变化, 不用刷新</returns>
    private int GetPageCountIndex()
    {
        int lnRet = 0;

        if (m_ScrollRect.horizontal)
        {
            // For example, content 2500 wide in an 800-wide view gives CeilToInt(3.125) = 4 pages.
            lnRet = Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.x / _scrollRectTF.sizeDelta.x);
        }
        else if(m_ScrollRect.vertical)
        {
            lnRet = Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.y / _scrollRectTF.sizeDelta.y);
        }

        // Returns -1 when the count equals _pageTotal, so an unchanged layout costs no rebuild.
        return lnRet == _pageTotal ? -1 : lnRet;
    }

    /// <summary>
    /// 获取index,移动一页
    /// </summary>
    /// <param name="anVal"></param>
    private void MoveOnceTime(int anVal)
    {
        // The page is read from the current position first, so a drag made since the last click is
        // taken into account; clamping makes a click at either end a no-op.
        SetCurIndex();
        _pageIndex += anVal;
        _pageIndex = Mathf.Clamp(_pageIndex, 0, _pageTotal - 1);
        if (m_ScrollRect.horizontal)
        {
            m_ScrollRect.normalizedPosition = new Vector2(_pageValInScroll[_pageIndex], m_ScrollRect.normalizedPosition.y);
        }
        else if (m_ScrollRect.vertical)
        {
            m_ScrollRect.normalizedPosition = new Vector2(m_ScrollRect.normalizedPosition.x, _pageValInScroll[_pageIndex]);
        }
        SetCurIndex();
    }

    private void ShowGUIBtn()
    {
        m_LeftBtn.gameObject.SetActive(true);
        m_RightBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 每七帧判断页数变化
    /// 刷新gridlayout
    /// </summary>
    private void UpdateScrollInfo()
    {
        // Same as Update: poll the page count every seventh frame and refresh the buttons and
        // table on change.
        if ((Time.frameCount % 7) == 0)
        {
            int lnRet = GetPageCount();
            if(lnRet != -1)
            {
                if (lnRet == 1)
                {
                    HideGUIBtns();
                    // Setting _pageTotal to 1 makes the next count of 1 read as unchanged.
                    _pageIndex = 0;
                    _pageTotal = 1;
                }
                else
                {
                    ShowGUIBtns();
                    // The table is rebuilt before SetCurIndex, which walks _pageValInScroll up to
                    // _pageTotal.
                    GetPageVal(lnRet);
                    SetCurIndex();
                }
            }
        }
    }

    /// <summary>
    /// 拖动时找到page index
    /// </summary>
    private void FindPageIndex()
    {
        // Same search as SetCurIndex.
        for (int i = 0; i < _pageTotal; ++i)
        {
            if ((m_ScrollRect.horizontal && m_ScrollRect.normalizedPosition.x < _pageValInScroll[i])
                || (m_ScrollRect.vertical && m_ScrollRect.normalizedPosition.y > _pageValInScroll[i]))
            {
                _pageIndex = i - 1;
                if (_pageIndex < 0)
                {
                    _pageIndex = 0;
                }

                break;
            }
        }
    }

    /// <summary>
    /// Same wiring as Start.
    /// </summary>
    private void InitScrollBtns()
    {
        _scrollRectTF = m_ScrollRect.transform.GetComponent<RectTransform>();
        m_LeftBtn.onClick.AddListener(ClickLeftBtn);
        m_RightBtn.onClick.AddListener(ClickRightBtn);
    }

    /// <summary>
    /// 获取index,移动一页
    /// </summary>
    /// <param name="anVal"></param>
    void MoveOnceTm(int anVal)
    {
        SetCurIndex();
        _pageIndex += anVal;
        _pageIndex = Mathf.Clamp(_pageIndex, 0, _pageTotal - 1);
        if (m_ScrollRect.horizontal)
        {
            m_ScrollRect.normalizedPosition = new Vector2(_pageValInScroll[_pageIndex], m_ScrollRect.normalizedPosition.y);
        }
        else if (m_ScrollRect.vertical)
        {
            m_ScrollRect.normalizedPosition = new Vector2(m_ScrollRect.normalizedPosition.x, _pageValInScroll[_pageIndex]);
        }
        SetCurIndex();
    }

    /// <summary>
    /// Removes the listeners added in Start.
    /// </summary>
    private void OnDestroy()
    {
        m_LeftBtn.onClick.RemoveListener(ClickLeftBtn);
        m_RightBtn.onClick.RemoveListener(ClickRightBtn);
    }

    /// <summary>
    /// Same cooldown and one-page move to the left as ClickLeftBtn.
    /// </summary>
    private void FocusLeftMove()
    {
        if (!CanMove())
        {
            return;
        }
        _lastClickTime = Time.time + _clickColdTime;
        MoveOnceTime(-1);
    }

    private void Update()
    {
        // Polled every seventh frame rather than every frame, so a size change can take up to six
        // frames to show in the buttons.
        if ((Time.frameCount % 7) == 0)
        {
            int lnRet = GetPageCount();
            if(lnRet != -1)
            {
                if (lnRet == 1)
                {
                    HideGUIBtns();
                    _pageIndex = 0;
                    _pageTotal = 1;
                }
                else
                {
                    ShowGUIBtns();
                    GetPageVal(lnRet);
                    SetCurIndex();
                }
            }
        }
    }

    /// <summary>
    /// Same test as CanMoveTime.
    /// </summary>
    private bool CanMove()
    {
        return _lastClickTime < Time.time;
    }

    /// <summary>
    /// 判断页数变化
    /// </summary>
    /// <returns>-1 表示 页数没有变化, 不用刷新</returns>
    private int GetPageCount()
    {
        int lnRet = 0;

        if (m_ScrollRect.horizontal)
        {
            lnRet = Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.x / _scrollRectTF.sizeDelta.x);
        }
        else if (m_ScrollRect.vertical)
        {
            lnRet = Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.y / _scrollRectTF.sizeDelta.y);
        }

        return lnRet == _pageTotal ? -1 : lnRet;
    }

    private void RemoveBtnListeners()
    {
        m_LeftBtn.onClick.RemoveListener(ClickLeftBtn);
        m_RightBtn.onClick.RemoveListener(ClickRightBtn);
    }

    /// <summary>
    /// Same cooldown and one-page move to the right as ClickRightBtn.
    /// </summary>
    private void FocusRightMove()
    {
        if (!CanMove())
        {
            return;
        }
        _lastClickTime = Time.time + _clickColdTime;
        MoveOnceTime(1);
    }
}
