/*
 * Holds one replay seat. setPosition and GetSeat store and return the seat number. showBackGround
 * and showCardCount toggle and write their widgets when those are assigned. showHisJetton
 * activates the seat and fills in its result, name and head.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>A Big Two seat of the hand-history replay: its seat, cards left and result.</summary>
public class UIGame14Player : MonoBehaviour
{
    [HideInInspector]
    public int mCurPosition;

    [SerializeField]
    private GameObject mBackGround;
    [SerializeField]
    private Text mCardCountText;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mWinText;
    [SerializeField]
    private Text mTotalText;
    [SerializeField]
    private Image mHeadImage;

    private int mSeat;

    public int GetSeat()
    {
        return mSeat;
    }

    public void setPosition(int seat)
    {
        mSeat = seat;
    }

    public void showBackGround(bool show)
    {
        if (mBackGround != null)
        {
            mBackGround.SetActive(show);
        }
    }

    public void showCardCount(int count)
    {
        if (mCardCountText != null)
        {
            mCardCountText.text = count.ToString();
        }
    }

    public void showHisJetton(long winJetton, long totalJetton, string name, string icon)
    {
        gameObject.SetActive(true);
        // Only a positive win gets a plus sign; a zero shows 0.
        if (mWinText != null) mWinText.text = (winJetton > 0 ? "+" : string.Empty) + winJetton;
        if (mTotalText != null) mTotalText.text = totalJetton.ToString();
        if (mNameText != null) mNameText.text = name;
        int head;
        // A non-numeric icon leaves the previous head sprite in place.
        if (mHeadImage != null && int.TryParse(icon, out head))
        {
            mHeadImage.sprite = UIManager.GetHeadSprite(head);
        }
    }
}
