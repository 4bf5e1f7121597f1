using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Infinite loop view.
/// </summary>
class InfiniteLoopView : MonoBehaviour
{
    internal enum LocalizationKeys
    {
        /// <summary>
        /// The horizontal.
        /// </summary>
        Horizontal,

        /// <summary>
        /// The vertical.
        /// </summary>
        Vertical,
    }
	/// <summary>
	/// The m_ position curve.
	/// </summary>
    [SerializeField]
    private AnimationCurve m_PositionCurve = new AnimationCurve(new Keyframe(0f, -0.5f), new Keyframe(1f, 0.5f));
	/// <summary>
	/// The m_ scale curve.
	/// </summary>
    [SerializeField]
    protected AnimationCurve m_ScaleCurve = new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(0.5f, 1f));
	/// <summary>
	/// The m_ depth curve.
	/// </summary>
    [SerializeField]
    private AnimationCurve m_DepthCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
	/// <summary>
	/// The m_ left button.
	/// </summary>
    [SerializeField]
    protected Button m_LeftButton;
	/// <summary>
	/// The m_ right button.
	/// </summary>
    [SerializeField]
    protected Button m_RightButton;
	/// <summary>
	/// The m_x interval width.
	/// </summary>
    [SerializeField]
    protected float m_fXIntervalWidth = 200f;

    [SerializeField]
    protected float m_fYIntervalWidth = 250f;

	/// <summary>
	/// The m_i start index.
	/// </summary>
    [SerializeField]
    protected int m_iStartIndex;
	/// <summary>
	/// The m_ y fixed value.
	/// </summary>
    [SerializeField]
    protected float m_fYFixedValue;
	/// <summary>
	/// The m_x fixed value.
	/// </summary>
    [SerializeField]
    protected float m_fXFixedValue;
	/// <summary>
	/// The _f total horizontal w idth.
	/// </summary>
    protected float _fTotalHorizontalWIdth = 600f;
    /// <summary>
    /// The m_fl lerp time.
    /// </summary>
    [SerializeField]
    private float m_fLerpTime = 0.2f;
	/// <summary>
	/// The _f cur during time.
	/// </summary>
    private float _fCurDuringTime = 0.0f;
	/// <summary>
	/// The m_b is tween now.
	/// </summary>
    [SerializeField]
    protected bool m_bIsTweenNow = true;
	/// <summary>
	/// The _b can change item status.
	/// </summary>
    protected bool _bCanChangeItemStatus = true;
	/// <summary>
	/// The _f factor.
	/// </summary>
    protected float _fFactor = 0.2f;
	/// <summary>
	/// The _i current index.
	/// </summary>
    protected int _iCurIndex;
	/// <summary>
	/// The _cur item.
	/// </summary>
    protected InfiniteLoopViewItem _curItem;
	/// <summary>
	/// The _pre item.
	/// </summary>
    private InfiniteLoopViewItem _preItem;
	/// <summary>
	/// The m_ current horizontal value.
	/// </summary>
    [SerializeField]
    protected float m_fCurHorizontalValue = 0.5f;
	/// <summary>
	/// The m_ original horizontal value.
	/// </summary>
    [SerializeField]
    private float m_fOriginHorizontalValue = 0.1f;
	/// <summary>
	/// The m_f move factor.
	/// </summary>
    [SerializeField] private float m_fMoveFactor = 0.005f;
	/// <summary>
	/// The m_ item lst.
	/// </summary>
    protected List<InfiniteLoopViewItem> m_ItemLst = new List<InfiniteLoopViewItem>();
	/// <summary>
	/// The m_ item sorted lst.
	/// </summary>
    protected List<InfiniteLoopViewItem> m_ItemSortedLst = new List<InfiniteLoopViewItem>();

	/// <summary>
	/// The m_en slider face.
	/// </summary>
    [Header("The slider face")]
    [Space(10)]
    [SerializeField]
    protected LocalizationKeys m_enSliderFace = LocalizationKeys.Horizontal;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null once the view is gone.
    /// </summary>
    private static InfiniteLoopView instance;

    /// <summary>
    /// Gets the current instance.
    /// </summary>
    internal static InfiniteLoopView ReadCurrentInstance()
    {
        return instance;
    }

    /// <summary>
    /// Sets the current instance.
    /// </summary>
    private static void SetCurrentInstance(InfiniteLoopView value)
    {
        instance = value;
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake() {
        SetCurrentInstance(this);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    private void OnDestroy()
    {
        if (m_LeftButton)
        {
            m_LeftButton.onClick.RemoveListener(SelectPrevious);
        }
        if (m_RightButton)
        {
            m_RightButton.onClick.RemoveListener(SelectNext);
        }

        SetCurrentInstance(null);
    }

    /// <summary>
    /// Starts the method.
    /// </summary>
    private void Start()
    {
        // Must run before Init so that removed panels never get indices or centres.
        InactiveSomePanelObject();
        // Init is called by name, so renaming it breaks this silently. Destroy only takes effect
        // at the end of the frame, so Init must run later than this frame or
        // GetComponentsInChildren would still return the panels just removed.
        Invoke("Init", 0.01f);
    }

    /// <summary>
    /// The select left item.
    /// </summary>
    protected virtual void SelectPrevious()
    {
        if (!_bCanChangeItemStatus)
            return;
        
        int index = _curItem.m_iIndex - 1;

        // Wraps from the first item to the last.
        if (index < 0)
        {
            index = m_ItemLst.Count - 1;
        }

        SelectItem(m_ItemLst[index]);
    }

    /// <summary>
    /// The select right item.
    /// </summary>
    protected virtual void SelectNext()
    {
        if (!_bCanChangeItemStatus)
            return;

        int index = _curItem.m_iIndex + 1;

        // Wraps from the last item to the first.
        if (index > m_ItemLst.Count - 1)
        {
            index = 0;
        }

        SelectItem(m_ItemLst[index]);
    }

    /// <summary>
    /// The Set current item.
    /// </summary>
    /// <param name="curItem">Current item.</param>
    internal virtual void SelectItem(InfiniteLoopViewItem curItem)
    {
        if (!_bCanChangeItemStatus)
            return;

        // Choosing the item that is already centred opens its game, but only when no tween is
        // running.
        if (_curItem == curItem)
        {
            if (!m_bIsTweenNow)
                RequestLobbyItem(curItem.gameObject.name);
            return;
        }

        // Further selections, button steps included, are ignored until the tween finishes.
        _bCanChangeItemStatus = false;
        _preItem = _curItem;
        _curItem = curItem;
        // Screen coordinate of an item sitting at curve input 0.5. An item beyond it moves the
        // value down, and one before it moves the value up.
        float midlineValue = m_PositionCurve.Evaluate(0.5f) * _fTotalHorizontalWIdth;
        bool isleft = false;
        if (m_enSliderFace == LocalizationKeys.Horizontal)
        {
            if (curItem.transform.localPosition.x > midlineValue)
            {
                isleft = true;
            }
        }
        else
        {
            if (curItem.transform.localPosition.y > midlineValue)
            {
                isleft = true;
            }
        }
        int spacecount = GetItemDistance(_preItem, _curItem);

        float value = 0.0f;
        if (isleft)
        {
            // The shift is one spacing per slot. For example, a factor of 0.2 and 2 slots gives
            // -0.4.
            value = -_fFactor * spacecount;
        }
        else
        {
            value = _fFactor * spacecount;
        }

        float vStartValue = m_fCurHorizontalValue;
        SetHorizontalValue(vStartValue, m_fCurHorizontalValue + value, true);
    }

    /// <summary>
    /// Rotate the specified _value__start, _value__end and _value__is_during.
    /// </summary>
    /// <param name="_value__start">_value start.</param>
    /// <param name="_value__end">_value end.</param>
    /// <param name="_value__is_during">If set to <c>true</c> _value is during.</param>
    protected void SetHorizontalValue(float _value__start, float _value__end, bool _value__is_during = false)
    {
        if (!_value__is_during)
        {
            // Immediate path: re-sort by position, lay out the items and refresh which item is
            // current, all in this frame.
            SortItemsByPosition();
            m_fOriginHorizontalValue = _value__end;
            ApplyItemLayout(_value__end);
            ReviseShowAndHideState();
        }
        else
        {
            // During a tween, m_fCurHorizontalValue holds the target, not the displayed value.
            // Update lerps from origin to target over m_fLerpTime.
            m_fOriginHorizontalValue = _value__start;
            m_fCurHorizontalValue = _value__end;
            _fCurDuringTime = 0f;
        }
        // An immediate set also stops any tween that is running.
        m_bIsTweenNow = _value__is_during;
    }

    /// <summary>
    /// The sort items list when changing the facade.
    /// </summary>
    protected virtual void SortItemsByPosition()
    {
        if (m_enSliderFace == LocalizationKeys.Horizontal)
            m_ItemSortedLst.Sort(_sort_x_view);
        else
            m_ItemSortedLst.Sort(_sort_y_view);
        // Refresh the item's sort
        for (int i = 0; i < m_ItemSortedLst.Count; i++)
        {
            m_ItemSortedLst[i].transform.SetSiblingIndex(i);
        }
    }

    /// <summary>
    /// Check game is playing.
    /// </summary>
    /// <returns><c>true</c>, if game playing was checked, <c>false</c> otherwise.</returns>
    /// <param name="_str__game_name">_str game name.</param>
    private bool verifyThisGamePlaying(string _str__game_name)
    {
        bool __ret__check = true;
        // Refuses only when a different game is current. The same game, or no current game,
        // passes.
        if (!string.IsNullOrEmpty(MonoSingleton<LobbyManager>.GetInstance().GetCurGameName()) && _str__game_name.CompareTo(MonoSingleton<LobbyManager>.GetInstance().GetCurGameName()) != 0)
        {
            string pop_content = MonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_STILL_AT_GAME);
            pop_content = pop_content.Replace("{GAMENAME}", SharedKeys.GetQuabeVikGameName(MonoSingleton<LobbyManager>.GetInstance().GetCurGameName()));
            GameManager.ShowNotice(pop_content, GameManager.BOXTIPTYPE.enType_Box, string.Empty);
            __ret__check = false;
        }

        return __ret__check;
    }

    /// <summary>
    /// Rotates to target.
    /// </summary>
    internal virtual void SnapToNearestItem()
    {
        int i = 0;

        // Keeps the fractional part with its sign. start is +0.5 or -0.5 to match, so positive and
        // negative values are compared on the same side.
        float cur = m_fCurHorizontalValue - (int)m_fCurHorizontalValue;
        float minVal = float.MaxValue;
        float start = 0.5f * (m_fCurHorizontalValue < 0 ? -1 : 1);
        for (int j = 0; j < m_ItemLst.Count; j++)
        {
            // Distance between the current fraction and the fraction that would centre item j. For
            // example, value 1.37 and centre 0.2 give |0.37 - 0.3| = 0.07.
            float curValue = Mathf.Abs(Mathf.Abs(cur) - Mathf.Abs(start - m_ItemLst[j].m_fFactor));
            if (curValue < minVal)
            {
                i = j;
                minVal = curValue;
            }
        }

        m_fOriginHorizontalValue = m_fCurHorizontalValue;
        // Only the fraction is replaced; the whole-number part is kept. In the example above the
        // target becomes 1 + 0.3 = 1.3.
        float value = (int)m_fCurHorizontalValue + (start - m_ItemLst[i].m_fFactor);
        _preItem = _curItem;
        _curItem = m_ItemLst[i];
        SetHorizontalValue(m_fOriginHorizontalValue, value, true);
        // Locked after the tween is armed and unlocked by RotateToFinish when the tween ends.
        _bCanChangeItemStatus = false;
    }

    /// <summary>
    /// Refresh the facade with the specified _f horizontal_value.
    /// </summary>
    /// <param name="_f_horizontal_value">_f horizontal value.</param>
    internal virtual void ApplyItemLayout(float _f_horizontal_value)
    {
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            // Every item reads the curves at the shared value plus its own centre.
            float f_x_axis_value = EvaluatePosition(_f_horizontal_value, m_ItemLst[i].m_fFactor);
            float f_scale = EvaluateScale(_f_horizontal_value, m_ItemLst[i].m_fFactor);
            float f_depth = EvaluateDepth(_f_horizontal_value, m_ItemLst[i].m_fFactor);

            if (m_enSliderFace == LocalizationKeys.Horizontal)
                m_ItemLst[i].UpdateItemTransform(f_x_axis_value, m_fYFixedValue, f_scale, f_depth, m_ItemLst.Count);
            else
                m_ItemLst[i].UpdateItemTransform(m_fXFixedValue, f_x_axis_value, f_scale, f_depth, m_ItemLst.Count);
        }
    }

    /// <summary>
    /// Inactive the check item facade.
    /// </summary>
    private void ReviseShowAndHideState()
    {
        if (m_ItemLst == null)
            return;
        // Everything is cleared first, so at most one item is flagged current.
        for (int i = 0; i < m_ItemLst.Count; i++)
            m_ItemLst[i].UpdateItemImageStatus(false);

        if (_curItem != null)
            _curItem.UpdateItemImageStatus(true);
    }

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <returns>The position.</returns>
    /// <param name="_f_start_value">_f start value.</param>
    /// <param name="_f_cur_value">_f current value.</param>
    protected float EvaluatePosition(float _f_start_value, float _f_cur_value)
    {
        float _ret_val = m_PositionCurve.Evaluate(_f_start_value + _f_cur_value) * _fTotalHorizontalWIdth;
        return _ret_val;
    }

    /// <summary>
    /// Gets the scale.
    /// </summary>
    /// <returns>The scale.</returns>
    /// <param name="_f_start_value">_f start value.</param>
    /// <param name="_f_cur_value">_f current value.</param>
    protected float EvaluateScale(float _f_start_value, float _f_cur_value)
    {
        float _ret_val = m_ScaleCurve.Evaluate(_f_start_value + _f_cur_value);
        return _ret_val;
    }

    /// <summary>
    /// Gets the depth.
    /// </summary>
    /// <returns>The depth.</returns>
    /// <param name="_f_start_value">_f start value.</param>
    /// <param name="_f_cur_value">_f current value.</param>
    protected float EvaluateDepth(float _f_start_value, float _f_cur_value)
    {
        float _ret_val = m_DepthCurve.Evaluate(_f_start_value + _f_cur_value);
        return _ret_val;
    }

    /// <summary>
    /// Gets the index of the space count.
    /// </summary>
    /// <returns>The space count.</returns>
    /// <param name="_preItem">_pre item.</param>
    /// <param name="_curItem">Current item.</param>
    protected virtual int GetItemDistance(InfiniteLoopViewItem _preItem, InfiniteLoopViewItem _curItem)
    {
        SortItemsByPosition();
        // Sibling indices are only meaningful after the sort above, which orders them by on-screen
        // position. The result is the number of slots between the two items.
        int _space = Mathf.Abs(_curItem.transform.GetSiblingIndex()) - Mathf.Abs(_preItem.transform.GetSiblingIndex());
        return Mathf.Abs(_space);
    }

    /// <summary>
    /// Mask the items display.
    /// </summary>
    private void InactiveSomePanelObject()
    {
        if (MonoSingleton<LoginManager>.GetInstance().GetGameIds() == null || MonoSingleton<LoginManager>.GetInstance().GetGameIds().Length == 0)
            return;

        // If the enabled list is null or empty, the method returned above and every panel stays.
        InfiniteLoopViewItem[] childs = gameObject.GetComponentsInChildren<InfiniteLoopViewItem>();

        if (childs != null)
        {
            bool _isendure = false;
            for (int i = 0; i < childs.Length; i++)
            {
                // The panel named "17" stays if any of the ids 17 to 21 is enabled.
                if (childs[i].gameObject.name == "17")
                {
                    _isendure = false;
                    for (int j = 0; j < MonoSingleton<LoginManager>.GetInstance().GetGameIds().Length; j++)
                    {
                        if ((MonoSingleton<LoginManager>.GetInstance().GetGameIds()[j] == 17)
                           || (MonoSingleton<LoginManager>.GetInstance().GetGameIds()[j] == 18)
                           || (MonoSingleton<LoginManager>.GetInstance().GetGameIds()[j] == 19)
                           || (MonoSingleton<LoginManager>.GetInstance().GetGameIds()[j] == 20)
                           || (MonoSingleton<LoginManager>.GetInstance().GetGameIds()[j] == 21))
                        {
                            _isendure = true;
                            break;
                        }
                    }
                }
                else if ((childs[i].gameObject.name != "4") && (childs[i].gameObject.name != "5") && (childs[i].gameObject.name != "6") && (childs[i].gameObject.name != "7") && !childs[i].gameObject.name.EndsWith("_dontdestroy"))
                {
                    _isendure = false;
                    for (int j = 0; j < MonoSingleton<LoginManager>.GetInstance().GetGameIds().Length; j++)
                    {
                        if (MonoSingleton<LoginManager>.GetInstance().GetGameIds()[j].ToString().Equals(childs[i].gameObject.name))
                        {
                            _isendure = true;
                            break;
                        }
                    }
                }
                else
                {
                    _isendure = true;
                }

                if (!_isendure)
                {
                    GameObject.Destroy(childs[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Marks the featured items and picks the start item from the login data.
    /// </summary>
    protected void ApplyLoginSelection()
    {
        // All highlights are cleared first, so only ids in the current highlight list stay marked.
        m_ItemLst.ForEach(ClearHighlight);
        if (MonoSingleton<LoginManager>.GetInstance().GetNewIconGameIds() != null)
        {
            for (int i = 0; i < MonoSingleton<LoginManager>.GetInstance().GetNewIconGameIds().Length; i++)
            {
                string panelName = MonoSingleton<LoginManager>.GetInstance().GetNewIconGameIds()[i].ToString();
                InfiniteLoopViewItem item = m_ItemLst.Find(x => x.gameObject.name.CompareTo(panelName) == 0);
                if (item != null)
                {
                    item.CheckNew(true);
                }
            }
        }
        string lastGameName = MonoSingleton<LoginManager>.GetInstance().GetCenterGameId().ToString();
        // -1 when no panel has the last game's name; Init clamps it.
        m_iStartIndex = m_ItemLst.FindIndex(x => x.name.CompareTo(lastGameName) == 0);
    }

    /// <summary>
    /// Clears the highlight of an item.
    /// </summary>
    /// <param name="item">The item.</param>
    private static void ClearHighlight(InfiniteLoopViewItem item)
    {
        item.CheckNew(false);
    }

    /// <summary>
    /// Change the facade position.
    /// </summary>
    /// <param name="value">Value.</param>
    internal virtual void OnDragDelta(Vector2 value)
    {
        float _f_adjust = 0.0f;
        if(m_enSliderFace == LocalizationKeys.Horizontal)
            _f_adjust = value.x;
        else
            _f_adjust = value.y;
        // A zero delta is ignored, so no relayout happens.
        if (Mathf.Abs(_f_adjust) > 0)
        {
            // Pixels are scaled to curve units. For example, a 100 px drag with factor 0.2 and
            // move factor 0.005 moves the value by 0.1.
            m_fCurHorizontalValue += _f_adjust * _fFactor * m_fMoveFactor;
            SetHorizontalValue(0f, m_fCurHorizontalValue);
        }
    }
      
    /// <summary>
    /// The trans item sorted.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    private static int _sort_x_view(InfiniteLoopViewItem x, InfiniteLoopViewItem y)
    {
        // Ascending order, so the sibling index grows from left to right.
        return x.transform.localPosition.x.CompareTo(y.transform.localPosition.x);
    }

    /// <summary>
    /// The trans item sorted.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    private static int _sort_y_view(InfiniteLoopViewItem x, InfiniteLoopViewItem y)
    {
        // Ascending order, so the sibling index grows with y.
        return x.transform.localPosition.y.CompareTo(y.transform.localPosition.y);
    }

    /// <summary>
    /// Raises the update event.
    /// </summary>
    private void Update()
    {
        if (m_bIsTweenNow)
        {
            RotateToFinish();
        }
    }

    /// <summary>
    /// Rotates to finish.
    /// </summary>
    private void RotateToFinish()
    {
        // A lerp time of zero or less would divide by zero below, so the tween is dropped instead.
        if (m_fLerpTime <= 0)
        {
            Debug.LogError("lerp time must more than 0");
            m_bIsTweenNow = false;
            return;
        }
        _fCurDuringTime += Time.deltaTime;
        // The time is clamped so that the last frame lands exactly on the target value.
        if (_fCurDuringTime > m_fLerpTime)
        {
            _fCurDuringTime = m_fLerpTime;
        }

        float f_lerp__ = _fCurDuringTime / m_fLerpTime;

        float _cur = Mathf.Lerp(m_fOriginHorizontalValue, m_fCurHorizontalValue, f_lerp__);
        ApplyItemLayout(_cur);

        // End of tween: unlock selection and mark the new current item.
        if (_fCurDuringTime >= m_fLerpTime)
        {
            _bCanChangeItemStatus = true;
            m_bIsTweenNow = false;
            ReviseShowAndHideState();
        }
    }

    /// <summary>
    /// Stops the tween.
    /// </summary>
    internal void MarkTweenComplete()
    {
        // Only stops Update from advancing the tween; the layout stays wherever the last frame
        // left it.
        m_bIsTweenNow = false;
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    internal virtual void Init()
    {
        m_ItemLst.Clear();
        m_ItemLst.AddRange(GetComponentsInChildren<InfiniteLoopViewItem>());

        if (m_ItemLst.Count > 0)
            ApplyLoginSelection();

        int count = m_ItemLst.Count;
        if (count <= 0)
            return;

        // Spacing between neighbouring items in curve units, 1/count rounded to four decimals. For
        // example, 7 items give 0.1429 and 5 items give 0.2.
        _fFactor = Mathf.RoundToInt(1f / count * 10000) * 0.0001f;
        _iCurIndex = count / 2;
        if (count % 2 == 0)
        {
            _iCurIndex = count / 2 - 1;
        }

        // 순서 정하기
        int _curIndex = 0;
        // Walks the list backwards, so the last item gets the largest centre. With 5 items (factor
        // 0.2, middle 2), items 4..0 get 0.4, 0.2, 0, -0.2, -0.4. SetIndex still stores the list
        // position, which SelectPrevious and SelectNext rely on.
        for (int i = count - 1; i >= 0; i--)
        {
            m_ItemLst[i].m_iIndex = i;
            m_ItemLst[i].m_fFactor = _fFactor * (_iCurIndex - _curIndex);
            m_ItemLst[i].UpdateItemImageStatus(false);
            m_ItemLst[i].AddInfiniteLoopView(this);
            _curIndex++;
        }

        // FindIndex returns -1 when the last game is not among the panels, and the clamp turns
        // that into 0.
        m_iStartIndex = Mathf.Clamp(m_iStartIndex, 0, m_ItemLst.Count - 1);
        // A separate copy, so sorting by position never reorders m_ItemLst, whose order the
        // indices depend on.
        m_ItemSortedLst = new List<InfiniteLoopViewItem>(m_ItemLst.ToArray());

        if (m_enSliderFace == LocalizationKeys.Horizontal)
            _fTotalHorizontalWIdth = m_fXIntervalWidth * count;
        else
            _fTotalHorizontalWIdth = m_fYIntervalWidth * count;

        _curItem = m_ItemLst[m_iStartIndex];
        // Each curve is read at value + centre, so this puts the start item at input 0.5, the
        // midpoint of the curves.
        m_fCurHorizontalValue = 0.5f - _curItem.m_fFactor;
        SetHorizontalValue(0f, m_fCurHorizontalValue);

        // Listeners are added only after Init runs and are removed in OnDestroy.
        if (m_LeftButton)
        {
            m_LeftButton.onClick.AddListener(SelectPrevious);
        }
        if (m_RightButton)
        {
            m_RightButton.onClick.AddListener(SelectNext);
        }
    }

    /// <summary>
    /// The select one game.
    /// </summary>
    /// <param name="_str__game_name">_str game name.</param>
    internal void RequestLobbyItem(string _str__game_name)
    {
        // Requests made while items are still moving are dropped.
        if (m_bIsTweenNow)
            return;
        
        // The sound plays before the check, so it also plays when the request is refused.
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundKey.WheelBtnEnd);
        if (!verifyThisGamePlaying(_str__game_name))
            return;

        // The horizontal lobby takes precedence when both lobbies exist.
        if (UILobby.GetInstance() != null)
        {
            UILobby.GetInstance().OnGameItemClick(_str__game_name);
        }
        else if (UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().UpdateSelBoardCastState(_str__game_name);
        }
    }
}
