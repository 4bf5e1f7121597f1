using System;
using UnityEngine;

/// <summary>
/// 横竖屏切换: holds a page's horizontal and vertical views and shows the one of the screen's
/// mode (this client runs in vertical mode, LoginManager.IsVerticalMode).
/// </summary>
public partial class UIWhirlScp : MonoBehaviour
{
    public enum enmDirection { Horizontal, Vertical }

    public enum WindowsMode { Horizontal, Vertical }

    GameObject mPageH;
    GameObject mPageV;
    Action<WindowsMode> mOnModeChanged;

    public WindowsMode CurMode
    {
        get { return LoginManager.IsVerticalMode ? WindowsMode.Vertical : WindowsMode.Horizontal; }
    }

    /// <summary>Takes the two views and a listener, and shows the view of the current mode.</summary>
    public void SetPageGo(GameObject pageH, GameObject pageV, Action<WindowsMode> onModeChanged)
    {
        mPageH = pageH;
        mPageV = pageV;
        mOnModeChanged = onModeChanged;
        if (mPageH != null)
        {
            mPageH.SetActive(CurMode == WindowsMode.Horizontal);
        }
        if (mPageV != null)
        {
            mPageV.SetActive(CurMode == WindowsMode.Vertical);
        }
        if (mOnModeChanged != null)
        {
            mOnModeChanged(CurMode);
        }
    }
}
