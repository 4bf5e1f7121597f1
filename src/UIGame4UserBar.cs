/*
 * Drives a betting action bar whose buttons are UIGame4UserBarItem slots addressed by choice code
 * (1 fold, 2 check-or-fold, 3 check, 4 call any, 5 call, 6 all-in). A click maps the button's
 * GameObject name to a code, toggles that slot, stores the code in UIGame4Root and mirrors it to
 * an optional second bar through DoSelcetChoice. Opening picks which slots are visible for the
 * bet, call or all-in mode, remaps a stored choice that the mode no longer offers, re-highlights
 * it and slides the bar up. Closing slides the bar down to local Y -110, either tweened or at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// 游戏4  用户 操作栏
/// </summary>
public class UIGame4UserBar : MonoBehaviour
{
    /// <summary>
    /// 下注
    /// </summary>
    public const int TYPE_OPEN_BET = 0;

    /// <summary>
    /// 跟注
    /// </summary>
    public const int TYPE_OPEN_CALL = 1;

    /// <summary>
    /// allin
    /// </summary>
    public const int TYPE_OPEN_ALLIN = 2;

    /// <summary>
    /// Position in this array is the choice code, so the inspector order must match the codes;
    /// OpenUIUserBar reads eight positions, so the array needs at least eight entries.
    /// </summary>
    [SerializeField]
    private UIGame4UserBarItem[] mUserBarItemArray;

    [SerializeField]
    private Image mRootImage;

    /// <summary>
    /// 同步的栏目对象
    /// </summary>
    [SerializeField]
    private UIGame4UserBar mSyncAnotherUserBar;

    /// <summary>
    /// Holds the most recent open or close tween so an immediate close can kill it; close callbacks
    /// and immediate closes reset it to null.
    /// </summary>
    private Tween mCloseTween;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Subscribes here and unsubscribes in OnDisable, so re-enabling the bar does not add a second
    /// click handler to any item.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < mUserBarItemArray.Length; i++)
        {
            if (mUserBarItemArray[i] != null)
            {
                EventTriggerListener.Get(mUserBarItemArray[i].gameObject).onClick += OnHandle;
            }
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < mUserBarItemArray.Length; i++)
        {
            if (mUserBarItemArray[i] != null)
            {
                EventTriggerListener.Get(mUserBarItemArray[i].gameObject).onClick -= OnHandle;
            }
        }
    }

    /// <summary>
    /// Click handler for every item: plays the click sound and the item's animation, then toggles
    /// the chosen slot and publishes the result.
    /// </summary>
    private void OnHandle(GameObject go, PointerEventData evt)
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
        UIGame4UserBarItem item1 = go.GetComponent<UIGame4UserBarItem>();
        if (item1 != null)
        {
            item1.PlayAnimator();
        }
        string name = go.name;
        // A name that matches none of the six buttons leaves the code at 0, so slot 0 is the one
        // toggled below.
        int selectIndex = 0;
        if (name.Equals("FoldButton"))
        {
            selectIndex = 1;
        }
        else if (name.Equals("CheckFoldButton"))
        {
            selectIndex = 2;
        }
        else if (name.Equals("CheckButton"))
        {
            selectIndex = 3;
        }
        else if (name.Equals("CallAnyButton"))
        {
            selectIndex = 4;
        }
        else if (name.Equals("CallButton"))
        {
            selectIndex = 5;
        }
        else if (name.Equals("AllInButton"))
        {
            selectIndex = 6;
        }
        // Starts at 1 so slot 0 is never cleared here, and skips the clicked slot so its current
        // state still decides the toggle.
        for (int index = 1; index < mUserBarItemArray.Length; index++)
        {
            if (index != selectIndex && mUserBarItemArray[index] != null)
            {
                mUserBarItemArray[index].ItemUnSelect();
            }
        }

        if (selectIndex < mUserBarItemArray.Length)
        {
            // Clicking the slot that is already selected clears the choice: the slot is unselected
            // and 0 is stored and mirrored.
            if (mUserBarItemArray[selectIndex].GetIsSelcet())
            {
                Debug.Log("UnSelcet:" + selectIndex);
                mUserBarItemArray[selectIndex].ItemUnSelect();
                UIGame4Root.Instance().SetSelcetChoice(0);
                if (mSyncAnotherUserBar != null)
                {
                    // The other bar only redraws through DoSelcetChoice, which neither stores nor
                    // forwards the choice, so mirroring cannot bounce back.
                    mSyncAnotherUserBar.DoSelcetChoice(new TexaspokerProto.SC_SUBS_PRE_SELECTION()
                    {
                        selectRes = 0,
                    });
                }
            }
            else
            {
                mUserBarItemArray[selectIndex].ItemSelect();
                Debug.Log("Select:" + selectIndex);
                UIGame4Root.Instance().SetSelcetChoice(selectIndex);
                if (mSyncAnotherUserBar != null)
                {
                    mSyncAnotherUserBar.DoSelcetChoice(new TexaspokerProto.SC_SUBS_PRE_SELECTION()
                    {
                        selectRes = selectIndex,
                    });
                }
            }
        }
    }

    /// <summary>
    /// 打开操作栏
    /// </summary>
    public void OpenUIUserBar(int type)
    {
        // Read once, before any remapping, so the checks below all test the original value and
        // never chain, e.g. a stored 2 becomes 1 and is not then tested again.
        int selectChoice = UIGame4Root.Instance().GetSelcetChoice();
        // One visibility flag per slot 0..7; slots 0 and 7 are never flagged and so always hidden,
        // and an unknown type leaves every slot hidden.
        bool[] tempStateArray = new bool[8];
        if (type == TYPE_OPEN_BET)
        {
            tempStateArray[1] = true;
            tempStateArray[2] = true;
            tempStateArray[3] = true;
            tempStateArray[4] = true;
        }
        else if (type == TYPE_OPEN_CALL)
        {
            //弃牌，跟任何注，跟注
            tempStateArray[1] = true;
            tempStateArray[4] = true;
            tempStateArray[5] = true;
            // Slots 2 and 3 are hidden in call mode, so a stored check-or-fold falls back to fold
            // (1) and a stored check is cleared.
            if (selectChoice == 2)
            {
                UIGame4Root.Instance().SetSelcetChoice(1);
            }
            if (selectChoice == 3)
            {
                UIGame4Root.Instance().SetSelcetChoice(0);
            }
        }
        else if (type == TYPE_OPEN_ALLIN)
        {
            //All In状态
            tempStateArray[1] = true;
            tempStateArray[6] = true;
            if (selectChoice == 2)
            {
                UIGame4Root.Instance().SetSelcetChoice(1);
            }
            if (selectChoice == 3)
            {
                UIGame4Root.Instance().SetSelcetChoice(0);
            }
            // Only fold and all-in are shown here: a stored call-any (4) becomes all-in (6) and a
            // stored call (5) is cleared.
            if (selectChoice == 4)
            {
                UIGame4Root.Instance().SetSelcetChoice(6);
            }
            if (selectChoice == 5)
            {
                UIGame4Root.Instance().SetSelcetChoice(0);
            }
        }
        // Clears every highlight first so that only the stored choice is highlighted after the
        // redraw.
        for (int index = 0; index < mUserBarItemArray.Length; index++)
        {
            if (mUserBarItemArray[index] != null)
            {
                mUserBarItemArray[index].ItemUnSelect();
            }
        }
        for (int index = 0; index < tempStateArray.Length; index++)
        {
            if (mUserBarItemArray[index] != null)
            {
                if (tempStateArray[index])
                {
                    mUserBarItemArray[index].gameObject.SetActive(true);
                }
                else
                {
                    mUserBarItemArray[index].gameObject.SetActive(false);
                }
            }
        }
        // Reads the root again so the remapped choice is used; e.g. call mode with a stored 2
        // highlights slot 1.
        if (UIGame4Root.Instance().GetSelcetChoice() > 0)
        {
            mUserBarItemArray[UIGame4Root.Instance().GetSelcetChoice()].ItemSelect();
        }
        // Slides the root image to local Y 0 over 0.4 s after a 0.1 s delay with OutQuad easing;
        // stored so an immediate close can cancel it.
        mCloseTween = mRootImage.rectTransform.DOLocalMoveY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate { });
    }

    /// <summary>
    /// 打开操作栏
    /// </summary>
    public void OpenUIUserBarImmediately(int type)
    {
        // Same animated open as OpenUIUserBar.
        OpenUIUserBar(type);
    }

    /// <summary>
    /// 关闭操作栏
    /// </summary>
    public void CloseUIUserBar()
    {
        // Slides down to -110, the same resting Y the immediate close snaps to; the callback drops
        // the finished tween.
        mCloseTween = mRootImage.rectTransform.DOLocalMoveY(-110f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
        {
            mCloseTween = null;
        });
    }

    /// <summary>
    /// 立即关闭
    /// </summary>
    public void CloseUIUserBarImmediately()
    {
        // Killing first stops a running tween from moving the bar again after the position is
        // snapped.
        if (mCloseTween != null)
        {
            mCloseTween.Kill();
            mCloseTween = null;
        }
        mRootImage.rectTransform.localPosition = new Vector3(mRootImage.rectTransform.localPosition.x, -110f, mRootImage.rectTransform.localPosition.z);
    }

    /// <summary>
    /// 关闭下注操作栏
    /// </summary>
    public void CloseUIUserBarBet()
    {
        // Same slide as CloseUIUserBar and shares the same tween field.
        mCloseTween = mRootImage.rectTransform.DOLocalMoveY(-110f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
        {
            mCloseTween = null;
        });
    }

    /// <summary>
    /// 立即关闭下注
    /// </summary>
    public void CloseUIUserBarBetImmediately()
    {
        if (mCloseTween != null)
        {
            mCloseTween.Kill();
            mCloseTween = null;
        }
        mRootImage.rectTransform.localPosition = new Vector3(mRootImage.rectTransform.localPosition.x, -110f, mRootImage.rectTransform.localPosition.z);
    }

    /// <summary>
    /// Drops the serialized references when the bar is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        mUserBarItemArray = null;
        mRootImage = null;
    }

    /// <summary>
    /// 处理选择
    /// </summary>
    /// <param name="data">selectRes：0未选择、1弃牌、2让或弃、3让牌、4跟任何注、5跟注、6全下</param>
    public void DoSelcetChoice(TexaspokerProto.SC_SUBS_PRE_SELECTION data)
    {
        // Clears all slots so that at most the received slot stays highlighted.
        for (int index = 0; index < mUserBarItemArray.Length; index++)
        {
            if (mUserBarItemArray[index] != null)
            {
                mUserBarItemArray[index].ItemUnSelect();
            }
        }
        int selectRes = data.selectRes;
        if (selectRes > 0)
        {
            // selectRes is used directly as the slot index, with 0 meaning no choice; nothing is
            // written to UIGame4Root here.
            mUserBarItemArray[selectRes].ItemSelect();
        }
    }

    /// <summary>
    /// 处理选择
    /// </summary>
    public void DoSelcetChoiceImmediately(TexaspokerProto.SC_SUBS_PRE_SELECTION data)
    {
        // Same as DoSelcetChoice.
        DoSelcetChoice(data);
    }
}
