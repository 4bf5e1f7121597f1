using UnityEngine;

/// <summary>
/// Snap view of the lobby: the children of its content are the pages, one of them centred at a
/// time. CenterViewPanel moves it page by page with its arrows; ChangeItemImge reads the centred
/// page through CenterTF.
/// </summary>
public class CenterView : MonoBehaviour
{
    [SerializeField] private RectTransform mContent;
    [SerializeField] private float mPageWidth = 0f;
    private int mIndex = 0;

    public RectTransform CenterTF
    {
        get
        {
            Transform page = getPagePointer();
            return page == null ? null : page as RectTransform;
        }
    }

    private Transform Content { get { return mContent != null ? mContent : transform; } }

    public void Init()
    {
        mIndex = Mathf.Clamp(mIndex, 0, Mathf.Max(0, Content.childCount - 1));
    }

    /// <summary>Centres the page at index (clamped to the pages there are).</summary>
    public void SnapPointerToIndex(int index, bool immediate)
    {
        if (Content.childCount == 0) return;
        mIndex = Mathf.Clamp(index, 0, Content.childCount - 1);
        if (mContent != null)
            mContent.anchoredPosition = new Vector2(-mIndex * mPageWidth, mContent.anchoredPosition.y);
    }

    public Transform getPagePointer()
    {
        if (Content.childCount == 0) return null;
        return Content.GetChild(mIndex);
    }

    public bool TryMoveToPreviousIndex() { return mIndex > 0; }
    public bool TryMoveToNextIndex() { return mIndex < Content.childCount - 1; }
    public void MoveToPreviousIndex() { SnapPointerToIndex(mIndex - 1, false); }
    public void MoveToNextIndex() { SnapPointerToIndex(mIndex + 1, false); }
}
