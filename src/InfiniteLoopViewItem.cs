/*
 * Acts as one child of a loop view: it forwards drags to its owning view, turns short taps into
 * selections, and lets the view set its position, scale and draw order. The owner is stored by
 * AddInfiniteLoopView, which the multi-row Init calls for every item; until then the drag and
 * end-drag handlers forward nothing. _fStartDragTime is shared by the drag and click handlers: it
 * is -1 when no drag is active and otherwise holds the start time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 无限循环ScrollView的子项
/// </summary>
sealed internal class InfiniteLoopViewItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// NEW图片
    /// </summary>
    [SerializeField]
    RectTransform m_NewImageRT;

    /// <summary>
    /// Badge y used when the second text is empty or disabled.
    /// </summary>
    [SerializeField]
    float m_NewOnOneLineTextY;

    /// <summary>
    /// Badge y used otherwise, including when no Text is found.
    /// </summary>
    [SerializeField]
    float m_NewOnTwoLineTextY = -36;

    /// <summary>
    /// When unassigned, CheckNew looks it up once on the badge's GameObject or its parents and
    /// keeps the result.
    /// </summary>
    [SerializeField]
    Text m_SecondText;

    /// <summary>
    /// 只有当选中状态才显示的GameObject
    /// </summary>
    [SerializeField]
    GameObject[] m_OnlySelectShowGo;

    /// <summary>
    /// 只有选择当前项的时候隐藏的GameObject
    /// </summary>
    [SerializeField]
    GameObject[] m_OnlySelectHideGo;


    /// <summary>
    /// Owning view, set by AddInfiniteLoopView; click, drag and end-drag events go to it.
    /// </summary>
    InfiniteLoopView _infiniteLoopView;

    /// <summary>
    /// 当前拖拽开始的时间
    /// </summary>
    float _fStartDragTime = -1;

    /// <summary>
    /// 如果一个拖拽时间极短，则将此拖拽视为无效拖拽
    /// </summary>
    float _TOTAL_DRAG_VALID_TIME_ = 0.05f;

    /// <summary>
    /// 检测是否为新玩法
    /// </summary>
    internal void CheckNew(bool a_bIsNew)
    {
        // Without a badge nothing happens; with one, exceptions from the lookup or layout are
        // logged with the item's name instead of thrown.
        if (m_NewImageRT)
        {
            try
            {
                if (a_bIsNew)
                {
                    var pos = m_NewImageRT.anchoredPosition;
                    if (m_SecondText == null)
                    {
                        m_SecondText = m_NewImageRT.GetComponentInParent<Text>();
                    }
                    if (m_SecondText != null && (string.IsNullOrEmpty(m_SecondText.text) || m_SecondText.enabled == false))
                    {
                        pos.y = m_NewOnOneLineTextY;
                    }
                    else
                    {
                        pos.y = m_NewOnTwoLineTextY;
                    }
                    m_NewImageRT.anchoredPosition = pos;
                    m_NewImageRT.gameObject.SetActive(true);
                }
                else
                {
                    m_NewImageRT.gameObject.SetActive(false);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("error at init loop view item : " + this.name + " " + e.Message);
            }
        }
    }

    /// <summary>
    /// 更新子项的坐标属性
    /// </summary>
    internal void UpdateItemTransform(float x, float y, float scale, float layer, int itemCount)
    {
        // Depth is scaled by the item count and truncated, e.g. 0.75 with 6 items gives 4. The
        // same integer sets local z and the sibling index, so higher depth draws later, over lower
        // items.
        int intValue = (int)(layer * itemCount);
        transform.localPosition = new Vector3(x, y, intValue);
        transform.localScale = new Vector3(scale, scale, scale);
        transform.SetSiblingIndex(intValue);
    }

    /// <summary>
    /// 鼠标点击
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // A click is ignored when a drag began on this item more than 0.05 seconds ago and has not
        // been reset; shorter drags still count as taps.
        if (_fStartDragTime != -1 && Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_)
        {
            return;
        }
        _infiniteLoopView.SelectItem(this);
    }

    /// <summary>
    /// 拖曳状态
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        // In the multi-row view the delta is dropped when dragging is off.
        if (_infiniteLoopView != null)
            _infiniteLoopView.OnDragDelta(eventData.delta);
    }

    /// <summary>
    /// 组Id，在分列情况下的行(列)数
    /// </summary>
    internal int m_IntGroupId { get; set; }

    /// <summary>
    /// item在列表中的位置顺序
    /// </summary>
    internal int m_iIndex { get; set; }

    /// <summary>
    /// 当前item在滑动方向上所占的比重值
    /// </summary>
    internal float m_fFactor { get; set; }

    internal void UpdateItemImageStatus(bool a_bIsSelect)
    {
        // The selected state shows the first array and hides the second; null arrays and entries
        // are skipped, and Init calls this with false for every item.
        if (m_OnlySelectShowGo != null)
        {
            for (int i = 0; i < m_OnlySelectShowGo.Length; i++)
            {
                if (m_OnlySelectShowGo[i] != null)
                {
                    m_OnlySelectShowGo[i].gameObject.SetActive(a_bIsSelect);
                }
            }
        }

        if (m_OnlySelectHideGo != null)
        {
            for (int i = 0; i < m_OnlySelectHideGo.Length; i++)
            {
                if (m_OnlySelectHideGo[i] != null)
                {
                    m_OnlySelectHideGo[i].gameObject.SetActive(!a_bIsSelect);
                }
            }
        }
    }

    internal void AddInfiniteLoopView(InfiniteLoopView infiniteLoopView)
    {
        _infiniteLoopView = infiniteLoopView;
    }

    /// <summary>
    /// 拖拽开始
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Start time read by OnPointerClick and OnEndDrag.
        _fStartDragTime = Time.time;
    }

    /// <summary>
    /// 拖拽结束
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        // Only drags longer than the threshold snap, and the time is then reset to -1 so later
        // clicks are accepted.
        if (Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_ && _infiniteLoopView != null)
            _infiniteLoopView.SnapToNearestItem();
        _fStartDragTime = -1;
    }
}
