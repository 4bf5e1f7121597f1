/*
 * Manages a download-progress page that is opened from a prefab path through UIManager and kept in
 * the static _ptr. mOnPercentage and mHided call mInit first, so the page opens on demand; mUninit
 * closes it and clears the pointer. mHided picks the horizontal or vertical display area from the
 * nearest ancestor whose name ends in _h or _v. If that area is empty, it clones the item's
 * display object into it, initialises the clone and resets progress to zero. Both sliders and both
 * labels always receive the same clamped value.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

class UIDoItemDownPageScp : MonoBehaviour
{
    private static string _path = "Prefabs/Special/UIDoItemDownPage";

    private static UIDoItemDownPageScp _ptr;

    [SerializeField]
    RectTransform m_DisareaTfH;

    [SerializeField]
    Slider m_SliderH;

    [SerializeField]
    Text m_ProcessTxtH;


    [SerializeField]
    RectTransform m_DisareaTfV;

    [SerializeField]
    Slider m_SliderV;

    [SerializeField]
    Text m_ProcessTxtV;

    /// <summary>
    /// Opens the page only while _ptr is null and returns true once it is set; if OpenPage gives
    /// null or the object lacks this component, it returns false and callers do nothing.
    /// </summary>
    internal static bool mInit()
    {
        if (_ptr == null) {
            GameObject _ret = UIManager.OpenPage (_path, false);

            if (_ret != null) {
                _ptr = _ret.GetComponent<UIDoItemDownPageScp>();
            }
        }

        return _ptr != null;
    }

    internal static void mUninit()
    {
        if (_ptr != null) {
            UIManager.ClosePage (_path);
            _ptr = null;
        }
    }

    internal static void mOnPercentage (float percentage)
    {
        if (!mInit ()) {
            return;
        }

        _ptr.mPercentage (percentage);
    }

    /// <summary>
    /// 0.456 sets both sliders to 0.456 and the text to "45% loading..."; 1.3 clamps to 1 and gives
    /// "100% loading...".
    /// </summary>
    private void mPercentage(float percentage) {
        percentage = Mathf.Clamp01(percentage);

        if (m_SliderH != null) {
            m_SliderH.value = percentage;
        }
        if (m_SliderV != null) {
            m_SliderV.value = percentage;
        }

        string _tx = ((int)(percentage * 100)).ToString() + "% loading...";
        if (m_ProcessTxtH != null) {
            m_ProcessTxtH.text = _tx;
        }
        if (m_ProcessTxtV != null) {
            m_ProcessTxtV.text = _tx;
        }
    }

    internal static void mHided(GameObject go)
    {
        if (go == null) {
            return;
        }

        if (!mInit ()) {
            return;
        }

        _ptr.mOnHided (go);
    }

    /// <summary>
    /// Destroys only the first child Image whose sprite is named "new".
    /// </summary>
    private void mRenameItem(GameObject item)
    {
        Image[] _images = item.transform.GetComponentsInChildren<Image> ();
        Transform _tfNewObject = null;
        for (int _i = 0; _i < _images.Length; _i++) {
            if (_images [_i].sprite.name == "new") {
                _tfNewObject = _images [_i].transform;
                break;
            }
        }
        if (_tfNewObject != null) {
            GameObject.Destroy (_tfNewObject.gameObject);
        }
    }

    /// <summary>
    /// Walks up from the parent through at most 50 ancestors; the first name ending in "_h" or "_v"
    /// decides, and Horizontal is the default when none matches.
    /// </summary>
    private UIWhirlScp.enmDirection funcGetDirection(GameObject itsIns) 
    {
        Transform _tf = itsIns.transform.parent;
        int _c = 0;
        int _max = 50;

        UIWhirlScp.enmDirection _ed = UIWhirlScp.enmDirection.Horizontal;
        for (; _tf != null && _c++ < _max; _tf = _tf.parent)
        {
            if (_tf.name.EndsWith("_h"))
            {
                _ed = UIWhirlScp.enmDirection.Horizontal;
                break;
            }
            else if (_tf.name.EndsWith("_v"))
            {
                _ed = UIWhirlScp.enmDirection.Vertical;
                break;
            }
        }

        return _ed;
    }

    /// <summary>
    /// Size is sizeDelta minus twice the anchored position, and the longer side is fitted to the
    /// parent. For sizeDelta (400,200), position (10,0) and parent width 760, the size is
    /// (380,200), scale 2 and x 20. A non-zero offsetY shrinks the scale by 0.75 and becomes the y
    /// position.
    /// </summary>
    private void fixTransform(GameObject itsIns, RectTransform parentTf, float offsetY)
    {
        RectTransform _rect = itsIns.transform as RectTransform;

        Vector2 _anchoredPos = _rect.anchoredPosition;
        Vector2 _wholeSize = _rect.sizeDelta - _anchoredPos * 2.0f;

        float _scale = ((_wholeSize.x > _wholeSize.y) ? (parentTf.sizeDelta.x / _wholeSize.x) : (parentTf.sizeDelta.y / _wholeSize.y))
            * (offsetY != 0f ? 0.75f : 1f);

        _rect.localScale = Vector3.one * _scale;

        _anchoredPos.x *= _scale;
        _anchoredPos.y = offsetY;

        _rect.anchoredPosition = _anchoredPos;
    }

    private void mFixTransform(GameObject itsIns, RectTransform parentTf)
    {
        RectTransform _rect = itsIns.transform as RectTransform;

        Vector2 _anchoredPos = Vector2.zero;
        Vector2 _wholeSize = Vector2.zero;

        // With anchorMin x 0 and a parent 800 wide, x is 400, the parent's centre; anchorMin 0.5
        // gives 0.
        _anchoredPos.x = (0.5f -  _rect.anchorMin.x) * parentTf.sizeDelta.x;
        _anchoredPos.y = (0.5f -  _rect.anchorMin.y) * parentTf.sizeDelta.y;

        _rect.anchoredPosition = _anchoredPos;

        _wholeSize = _rect.sizeDelta;

        float _scale = ((_wholeSize.x > _wholeSize.y) ? (parentTf.sizeDelta.x / _wholeSize.x) : (parentTf.sizeDelta.y / _wholeSize.y));

        _rect.localScale = Vector3.one * _scale;
    }

    private void mOnHided (GameObject itsIns)
    {
        RectTransform _rtContainer = null;
        UIWhirlScp.enmDirection _ed = funcGetDirection(itsIns);
        if (_ed == UIWhirlScp.enmDirection.Horizontal) {
            _rtContainer = m_DisareaTfH;
        } else if (_ed == UIWhirlScp.enmDirection.Vertical) {
            _rtContainer = m_DisareaTfV;
        }
        if (_rtContainer == null) {
            return;
        }
        // Only one item is shown per area; an occupied container is left as it is.
        if (_rtContainer.childCount > 0) {
            return;
        }

        GameObject _ret = null;
        try
        {
            UIDoItemDownpageDispayItem scp = itsIns.GetComponentInChildren<UIDoItemDownpageDispayItem> ();

            _ret = GameObject.Instantiate<GameObject>(scp.getMyObject(), _rtContainer);
            _ret.SetActive(true);

            UIDoItemDownpageDispayItem _dispScp = _ret.GetComponent<UIDoItemDownpageDispayItem>();

            _dispScp.mInit();
            mPercentage (0f);
        }
        catch (Exception _e)
        {
            if(_ret != null) { GameObject.Destroy(_ret); }
            Debug.LogError("download page : " + _e.Message);
        }
    }
}
