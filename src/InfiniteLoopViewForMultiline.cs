/*
 * Lays out loop-view items in several rows (or columns) across the scroll direction, and falls
 * back to the base single-line behaviour whenever the row count is 1. Init builds a table of
 * cross-axis offsets, sorted largest first, and gives each block of m_iConstraintCount consecutive
 * items the same scroll factor. It then calls SetHorizontalValue and SortItemsByPosition, so items
 * that share a scroll-axis coordinate share a group id. ApplyItemLayout places each item from its
 * factor and its row offset, and SelectItem, SelectNext and SelectPrevious move between groups
 * rather than single items. Dragging and snapping are switched off when there are too few
 * children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 无限循环公用ScrollView
/// </summary>
sealed internal class InfiniteLoopViewForMultiline : InfiniteLoopView
{
    /// <summary>
    /// 横向列数
    /// </summary>
    [SerializeField]
    int m_iConstraintCount = 1;

    /// <summary>
    /// 是否允许拖曳
    /// </summary>
    bool _bCanDrag = true;

    /// <summary>
    /// When set, SelectItem hands the tapped item straight to RequestLobbyItem instead of going
    /// through the group check and base SelectItem.
    /// </summary>
    [SerializeField]
    bool m_bIsClickForOpen = false;

    /*------每个分组在Y轴(X轴)对应的值-------*/
    float[] _fYAxisValueForPerGroup;

    /// <summary>
    /// Moves to the nearest item, going backwards in index order, whose group differs from the
    /// current one, so a press skips the other rows of the current block.
    /// </summary>
    protected override void SelectPrevious()
    {
        if (!_bCanChangeItemStatus)
            return;
        int nextIndex = GetNextCanSNapItemIndex(-1);
        if (nextIndex == -1)//No Item to change
            return;
        SelectItem(m_ItemLst[nextIndex]);
    }

    /// <summary>
    /// Walks m_ItemLst from the current index in steps of a_iDir, wrapping from below 0 to the last
    /// index and from past the end to 0, and returns the first index whose group id differs.
    /// Example: groups 0,0,1,1,2,2 with the current item at index 1 give 2 for a_iDir = 1; for
    /// a_iDir = -1 the walk passes index 0 (same group), wraps to 5 and returns 5. It gives -1 when
    /// a step lands back on the current index.
    /// </summary>
    int GetNextCanSNapItemIndex(int a_iDir)
    {
        int targetIndex = _curItem.m_iIndex + a_iDir;
        while (true)
        {
            if (targetIndex < 0)
            {
                targetIndex = m_ItemLst.Count - 1;
            }

            if (targetIndex >= m_ItemLst.Count)
            {
                targetIndex = 0;
            }

            if (m_ItemLst[targetIndex].m_IntGroupId != _curItem.m_IntGroupId)
                break;
            targetIndex += a_iDir;
            if (targetIndex == _curItem.m_iIndex)
            {
                targetIndex = -1;
                break;
            }
        }
        return targetIndex;
    }

    /// <summary>
    /// 判断两个坐标的大小(降序)
    /// 返回值是负数表示a大于b，是零表示相等，是正数表示a小于b
    /// </summary>
    static int CompareFloat(float a, float b)
    {
        // Passed to Array.Sort in Init, so slot 0 of _fYAxisValueForPerGroup ends up holding the
        // largest offset.
        if (a > b)
            return -1;
        else if (a == b)
            return 0;
        else
            return 1;
    }

    /// <summary>
    /// Mirrors SelectPrevious but steps forwards; nothing happens while _bCanChangeItemStatus is
    /// false or when no item in another group is found.
    /// </summary>
    protected override void SelectNext()
    {
        if (!_bCanChangeItemStatus)
            return;
        int nextIndex = GetNextCanSNapItemIndex(1);
        if (nextIndex == -1)//No Item to change
            return;
        SelectItem(m_ItemLst[nextIndex]);
    }

    /// <summary>
    /// 计算列数大于1时横(纵)向上的坐标
    /// </summary>
    float CalcuItemAxisForConstraintCountMore(int a)
    {
        // The row is picked by list index modulo the row count, e.g. with 3 rows index 4 uses row
        // 1 and index 6 uses row 0.
        return _fYAxisValueForPerGroup[a % m_iConstraintCount];
    }

    internal override void OnDragDelta(Vector2 a)
    {
        // Drag input is dropped entirely when CheckDragOnly found too few children.
        if (_bCanDrag)
            base.OnDragDelta(a);
    }

    protected override int GetItemDistance(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        if (m_iConstraintCount == 1)
        {
            return base.GetItemDistance(a, b);
        }
        return base.GetItemDistance(a, b) * 2;
    }

    /// <summary>
    /// 更新子项的Y坐标(X坐标)
    /// </summary>
    internal override void ApplyItemLayout(float a)
    {
        if (m_iConstraintCount == 1)
        {
            base.ApplyItemLayout(a);
            return;
        }

        // Each item takes its scroll-axis coordinate, scale and depth from its m_fFactor and its
        // cross-axis coordinate from its row; items in one block share a factor, so they line up
        // and differ only in row.
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            float faValue = EvaluatePosition(a, m_ItemLst[i].m_fFactor);
            float fValue = CalcuItemAxisForConstraintCountMore(i);
            float fScaleValue = EvaluateScale(a, m_ItemLst[i].m_fFactor);
            float opacity = EvaluateDepth(a, m_ItemLst[i].m_fFactor);

            /*---------------更新新的坐标值、透明度、缩放、层级-----------------*/
            if (m_enSliderFace == LocalizationKeys.Horizontal)
            {
                // Horizontal scrolling puts the factor-based value in x and the row value in y,
                // and the vertical branch swaps them; the item count lets UpdateItemTransform turn
                // depth into a sibling index.
                m_ItemLst[i].UpdateItemTransform(faValue, fValue, fScaleValue, opacity, m_ItemLst.Count);
            }
            else
            {
                m_ItemLst[i].UpdateItemTransform(fValue, faValue, fScaleValue, opacity, m_ItemLst.Count);
            }
        }
    }

    /// <summary>
    /// Snapping is skipped when dragging is disabled, matching OnDragDelta.
    /// </summary>
    internal override void SnapToNearestItem()
    {
        if (_bCanDrag)
            base.SnapToNearestItem();
    }

    /// <summary>
    /// 初始化一些参数
    /// </summary>
    internal override void Init()
    {
        //验证限定列数必须大于0
        if (m_iConstraintCount <= 1)
        {
            // Zero, negative and 1 all become a single row.
            m_iConstraintCount = 1;
        }

        // Runs before the fallbacks below, so the drag check uses the configured row count, not
        // the 1 it is reset to when there are few children.
        CheckDragOnly();

        //滚动条为水平或垂直都有效
        if (m_iConstraintCount == 1)
        {
            base.Init();
            return;
        }

        //当列数大于Item个数时则实现水平或垂直布局，即一行(列)
        //这是一个FixedUnityBug，即如果限定行数(列数)大于总的Item个数则布局会排序错误
        if (transform.childCount <= m_iConstraintCount)
        {
            // With no more children than rows the view becomes a single line; the curve is 1 at
            // both keyframes, so any scale read from it stays 1.
            m_iConstraintCount = 1;
            m_ScaleCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
            base.Init();
            return;
        }

        //循环初始化行(列)数
        if (_fYAxisValueForPerGroup == null)
        {
            // The table is built only on the first multi-row Init; later calls reuse it.
            float groupSpaceInRow = 0;
            float groudAxisValueOffset = 0;
            _fYAxisValueForPerGroup = new float[m_iConstraintCount];
            Vector2 rectTransformSize = GetComponent<RectTransform>().sizeDelta;
            if (m_enSliderFace == LocalizationKeys.Horizontal)
            {
                // Each orientation divides its cross-axis size by the count. With a height of 300
                // and 3 rows, rows sit 50 apart.
                groupSpaceInRow = rectTransformSize.y / m_iConstraintCount / 2;
                groudAxisValueOffset = m_fYFixedValue;
            }
            else
            {
                groupSpaceInRow = rectTransformSize.x / m_iConstraintCount / 2;
                groudAxisValueOffset = m_fXFixedValue;
            }
            // Odd counts put one row on the base offset and pair the rest symmetrically, while
            // even counts have only pairs. Example: width 400 with 4 columns gives a spacing of
            // 50, the loop fills offset+50, offset-50, offset+100, offset-100, and the sort orders
            // them offset+100, offset+50, offset-50, offset-100.
            int offsetIndex = 1;
            int maxOffsetIndex = m_iConstraintCount / 2;
            int group = -1;
            if (m_iConstraintCount % 2 != 0)
            {
                group = 0;
                _fYAxisValueForPerGroup[0] = groudAxisValueOffset;
            }
            for (int i = offsetIndex; i <= maxOffsetIndex; i++)
            {
                _fYAxisValueForPerGroup[++group] = groudAxisValueOffset + groupSpaceInRow * i;
                _fYAxisValueForPerGroup[++group] = groudAxisValueOffset - groupSpaceInRow * i;
            }

            Array.Sort<float>(_fYAxisValueForPerGroup, CompareFloat);
        }

        /*-----------------加载子项并排布子项,子项数排布从距离中心点靠近的依次排序------------------*/
        m_ItemLst.Clear();
        //获取子项
        m_ItemLst.AddRange(GetComponentsInChildren<InfiniteLoopViewItem>());

        /*--------Init Code Add-------*/
        if (m_ItemLst.Count > 0)
            ApplyLoginSelection();

        int itemCount = m_ItemLst.Count;
        if (itemCount <= 0)
            return;

        // With several rows an odd item count is padded by one, e.g. 5 items are treated as 6, so
        // the factors and total width include an empty slot.
        if (m_iConstraintCount > 1 && itemCount % 2 != 0)
        {
            itemCount = itemCount + 1;
        }

        /*计算每个项占据的比重值，由于要对应行列所以得进行变换*/
        _fFactor = Mathf.RoundToInt((1f / itemCount) * 10000) * 0.0001f;

        /*计算子项所在的下标位置*/
        _iCurIndex = itemCount / 2;
        // _iCurIndex is the middle slot, the lower one for even counts: 6 gives 2, 7 gives 3.
        if (itemCount % 2 == 0)
        {
            _iCurIndex = itemCount / 2 - 1;
        }
        // Factors are handed out from the last item down. With 5 items padded to 6, _fFactor is
        // 0.1667 (1/6 rounded to four places), and indices 4, 3, 2, 1, 0 get 2, 1, 0, -1 and -2
        // times it; each item also learns its index, starts unselected and gets this view as
        // owner.
        int num = 0;
        for (int i = m_ItemLst.Count - 1; i >= 0; i--)
        {
            m_ItemLst[i].m_iIndex = i;
            m_ItemLst[i].m_fFactor = _fFactor * (_iCurIndex - num);
            m_ItemLst[i].UpdateItemImageStatus(false);
            m_ItemLst[i].AddInfiniteLoopView(this);

            num++;
        }

        //同比例位置处理
        if (m_iConstraintCount > 0)
        {
            // Each block of m_iConstraintCount consecutive items copies its first item's factor;
            // with 2 rows and the factors above, items 0 and 1 get -2 times _fFactor, items 2 and
            // 3 get 0, and item 4 keeps 2 times.
            int i = 0;
            while (i < m_ItemLst.Count)
            {
                for (int j = 0; j < m_iConstraintCount && i + j < m_ItemLst.Count; j++)
                {
                    m_ItemLst[i + j].m_fFactor = m_ItemLst[i].m_fFactor;
                }
                i = i + m_iConstraintCount;
            }
        }

        // Out-of-range inspector values pick the first or last item.
        m_iStartIndex = Mathf.Clamp(m_iStartIndex, 0, m_ItemLst.Count - 1);
        // A separate list of the same items, so sorting it later leaves m_ItemLst in index order.
        m_ItemSortedLst = new List<InfiniteLoopViewItem>(m_ItemLst.ToArray());
        if (m_enSliderFace == LocalizationKeys.Horizontal)
        {
            // Length along the scroll axis counts one interval per block, e.g. an interval of 200
            // with 6 slots in 2 rows gives 600.
            _fTotalHorizontalWIdth = m_fXIntervalWidth * itemCount / m_iConstraintCount;
        }
        else
        {
            _fTotalHorizontalWIdth = m_fYIntervalWidth * itemCount / m_iConstraintCount;
        }
        _curItem = m_ItemLst[m_iStartIndex];
        // E.g. a start item with factor -0.3334 gives a start value of 0.8334.
        m_fCurHorizontalValue = 0.5f - _curItem.m_fFactor;
        SetHorizontalValue(0f, m_fCurHorizontalValue, false);

        //如果子项数小于限定列数时则不显示左右箭头
        if (m_ItemLst.Count <= m_iConstraintCount)
        {
            if (m_LeftButton != null)
                m_LeftButton.gameObject.SetActive(false);
            if (m_RightButton != null)
                m_RightButton.gameObject.SetActive(false);
        }
        else
        {
            // CheckDragOnly may already have cleared these buttons, in which case no listener is
            // added.
            if (m_LeftButton)
                m_LeftButton.onClick.AddListener(SelectPrevious);
            if (m_RightButton)
                m_RightButton.onClick.AddListener(SelectNext);
        }
        // Group ids depend on the positions just set by SetHorizontalValue, so this must run
        // after it.
        SortItemsByPosition();
    }

    /// <summary>
    /// 检车是否允许拖曳
    /// </summary>
    void CheckDragOnly()
    {
        // Dragging needs more than twice as many children as rows: with 2 rows, 5 children allow
        // it and 4 do not.
        _bCanDrag = (2 * m_iConstraintCount) < transform.childCount;

        if (!_bCanDrag)
        {
            if (m_LeftButton != null)
                m_LeftButton.gameObject.SetActive(false);
            if (m_RightButton != null)
                m_RightButton.gameObject.SetActive(false);
            // Clearing the references keeps Init from wiring listeners to the hidden arrows.
            m_LeftButton = null;
            m_RightButton = null;
        }
    }

    /// <summary>
    /// 为子Item排序
    /// </summary>
    override protected void SortItemsByPosition()
    {
        if (m_iConstraintCount == 1)
        {
            base.SortItemsByPosition();
            return;
        }

        if (m_enSliderFace == LocalizationKeys.Horizontal)
            m_ItemSortedLst.Sort(CompareLstItemOrder);
        else
            m_ItemSortedLst.Sort(CompareLstItemOrder);

        // Group ids count distinct scroll-axis coordinates in ascending order, so items with
        // exactly equal coordinates share an id; positions -100, -100, 0, 0, 100 give ids 0, 0, 1,
        // 1, 2.
        int AddLstItemOrderIndex = 0;
        for (int i = 0; i < m_ItemSortedLst.Count; i++)
        {
            if (i > 0)
            {
                if (CompareLstItemOrder(m_ItemSortedLst[i], m_ItemSortedLst[i - 1]) != 0)
                {
                    AddLstItemOrderIndex++;
                }
            }
            m_ItemSortedLst[i].m_IntGroupId = AddLstItemOrderIndex;
        }
    }

    /// <summary>
    /// 根据滑动方向上的坐标比较两个Item
    /// </summary>
    int CompareLstItemOrder(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        // Compares exact floats on the scroll axis only, so grouping depends on the items of one
        // block being placed at identical coordinates.
        if (m_enSliderFace == LocalizationKeys.Horizontal)
            return a.transform.localPosition.x.CompareTo(b.transform.localPosition.x);
        else
            return a.transform.localPosition.y.CompareTo(b.transform.localPosition.y);
    }

    internal override void SelectItem(InfiniteLoopViewItem a)
    {
        // Without dragging, or with m_bIsClickForOpen set, a click opens the item by its
        // GameObject name at once and clears the tween flag.
        if (!_bCanDrag)
        {
            m_bIsTweenNow = false;
            RequestLobbyItem(a.gameObject.name);
            return;
        }

        if (m_bIsClickForOpen)
        {
            m_bIsTweenNow = false;
            RequestLobbyItem(a.gameObject.name);
            return;
        }

        if (!_bCanChangeItemStatus)
            return;


        // do not tween when it is in the center of the scrollview
        if (_curItem.m_IntGroupId == a.m_IntGroupId)
        {
            // A click on the current group opens the item only when no tween is running; an item
            // in any other group goes to the base class.
            if (!m_bIsTweenNow)
                RequestLobbyItem(a.gameObject.name);
            return;
        }
        base.SelectItem(a);
    }
}
