/*
 * Runs a chat panel with two tabs: one shows emotion and short-message buttons, the other a
 * scrolling log of game moves. SetTapContentData must be called first: it picks the starting tab,
 * stores the caller's move list by reference, builds the item buttons and slides the panel in.
 * Update then re-reads that shared list every tenth frame and rebuilds the log text only when its
 * contents have changed. Clicking an item or a close control closes the page through UIManager,
 * and clicking an item also sends the chat content to the server.
 */
using System.Collections.Generic;
using DG.Tweening;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4ChatPage : MonoBehaviour
{

    public static string[] CARD_TYPE_SHOW = new string[] { "♦", "♥", "♣", "♠" };

    /// <summary>
    /// Maximum number of move lines shown; only the newest entries are kept.
    /// </summary>
    public static int MAX_LENGTH = 180;

    [SerializeField] private Image mRootImage;
    [SerializeField] private Button mCloseButton;
    [SerializeField] private Button mCloseMask;
    [SerializeField] private GameObject mEmotionRootObj;
    [SerializeField] private GameObject mEmotionPrefabObj;
    [SerializeField] private GameObject mShorMsgRootObj;
    [SerializeField] private GameObject mShorMsgPrefabObj;
    [SerializeField] private GameObject mChatTransFather;
    [SerializeField] private GameObject mGameMoveTransFather;
    [SerializeField] private Toggle mTapBarChat;
    [SerializeField] private Toggle mTapBarGameMove;
    [SerializeField] private Text mGameMoveText;
    [SerializeField] private ScrollRect mGameMoveScroll;
    [SerializeField] private Sprite[] mEmojItemSprite;

    /// <summary>
    /// Holds the caller's list itself, not a copy, so entries the caller adds later are picked up
    /// by Update.
    /// </summary>
    private List<string> mOriginalGameMoveList;
    /// <summary>
    /// Copy of the list as it was last shown, compared against mOriginalGameMoveList to detect
    /// changes.
    /// </summary>
    private List<string> mShowContentList = new List<string>();

    void Start()
    {
    }

    private void Update()
    {
        //每10帧刷新一次
        if (Time.frameCount % 10 == 0)
        {
            // Runs on frames 10, 20, 30 and so on, which limits how often the two lists are
            // compared.
            RefreshGameMoveData();
        }
    }

    #region initPage

    private void OnEnable()
    {
        //添加关闭按钮监听事件
        mCloseMask.onClick.AddListener(OnBtnClickClose);
        mCloseButton.onClick.AddListener(OnBtnClickClose);

        //添加页签改变监听事件
        mTapBarChat.onValueChanged.AddListener(OnTapbarChanged);
    }

    private void OnDisable()
    {
        //去除关闭按钮监听事件
        mCloseMask.onClick.RemoveListener(OnBtnClickClose);
        mCloseButton.onClick.RemoveListener(OnBtnClickClose);
    }

    public void OnClickEmotionItem(GameObject go, string content)
    {
        SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
        UIManager.ClosePage(UIManager.GetGame4ChatPagePath());
        // The true flag marks the content as an emotion; OnClickShortMsgItem sends false for plain
        // text.
        LobbyManager.GetInstance().SendChatDataToServer(true, content);
    }

    public void OnClickShortMsgItem(GameObject go, string content)
    {
        UIManager.ClosePage(UIManager.GetGame4ChatPagePath());
        LobbyManager.GetInstance().SendChatDataToServer(false, content);
    }

    public void SetTapContentData(List<string> originalGameMoveList, bool isChat)
    {
        // When the player is not the controller, the chat tab is hidden and the move log is forced
        // on, whatever the caller asked for.
        if (!LoginManager.GetInstance().IsController())
        {
            isChat = false;
            mTapBarChat.gameObject.SetActive(false);
        }

        if (isChat)
        {
            mTapBarChat.isOn = true;
            mTapBarGameMove.isOn = false;
        }
        else
        {
            mTapBarChat.isOn = false;
            mTapBarGameMove.isOn = true;
        }

        mOriginalGameMoveList = originalGameMoveList;
        // Passing false skips the comparison, so the log is built even if both lists happen to be
        // equal at this point.
        RefreshGameMoveData(false);

        List<ChatEmojItem> emojdata = LobbyManager.GetInstance().GetEmotionData("4");
        for (int i = 0; i < emojdata.Count; i++)
        {
            GameObject item = Instantiate(mEmotionPrefabObj);
            if (item != null)
            {
                item.transform.SetParent(mEmotionRootObj.transform);
                item.transform.localScale = new Vector3(1, 1, 1);
                item.transform.localPosition = Vector3.zero;
                UIGame4ChatEmotionItem emotionItem = item.GetComponent<UIGame4ChatEmotionItem>();
                if (emotionItem != null)
                {
                    emotionItem.mFather = this;
                    emotionItem.SetEmotion(emojdata[i], mEmojItemSprite);
                }
            }
        }

        List<ChatCommonItem> shotmsgdata = LobbyManager.GetInstance().GetCommonChatData("4");
        for (int i = 0; i < shotmsgdata.Count; i++)
        {
            GameObject item = Instantiate(mShorMsgPrefabObj);
            if (item != null)
            {
                item.transform.SetParent(mShorMsgRootObj.transform);
                item.transform.localScale = new Vector3(1, 1, 1);
                item.transform.localPosition = Vector3.zero;
                UIGame4ChatShortMsgItem shortMsgItem = item.GetComponent<UIGame4ChatShortMsgItem>();
                if (shortMsgItem != null)
                {
                    shortMsgItem.mFather = this;
                    shortMsgItem.SetItem(shotmsgdata[i]);
                }
            }
        }

        // Names ending in "v", compared without case, slide in along Y; all others slide along X.
        if (gameObject.name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(244, 0.4f).SetEase(Ease.OutQuad).SetDelay(0.1f).OnComplete(() =>
            {
            });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(-358f, 0.4f).SetEase(Ease.OutQuad).SetDelay(0.1f).OnComplete(() =>
            {
            });
        }
        // Shows the content that matches the tab states set above, and switches the root input
        // field to match.
        SetTapContentShow();
    }

    internal void SetTapContentShow()
    {
        if (mTapBarChat.isOn)
        {
            UIGame4Root.GetInstance().SetInputField(true);//显示聊天的EditInput,关闭特殊指令
            mChatTransFather.gameObject.SetActive(true);
            mGameMoveTransFather.gameObject.SetActive(false);
        }
        else
        {
            UIGame4Root.GetInstance().SetInputField(false);
            mChatTransFather.gameObject.SetActive(false);
            mGameMoveTransFather.gameObject.SetActive(true);
            // A value of 0 scrolls to the bottom, so the newest moves are visible.
            mGameMoveScroll.verticalNormalizedPosition = 0.0f;
        }
    }

    private void OnBtnClickClose()
    {
        SoundManager.GetInstance().PlayEffect(SoundType.BUTTON_CLICK);
        // The page is closed only in the tween's completion callback, so the slide-out finishes
        // before the page is removed.
        if (gameObject.name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(-244f, 0.4f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                UIManager.ClosePage(UIManager.GetGame4ChatPagePath());
            });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(-778f, 0.25f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                UIManager.ClosePage(UIManager.GetGame4ChatPagePath());
            });
        }
    }

    public void OnTapbarChanged(bool isChat)
    {
        //引用另一个chat的页签
        int thisChildIndex = gameObject.transform.GetSiblingIndex();
        // Expects the parent to have exactly two pages, at sibling indexes 0 and 1; from index 0,
        // 1 - 0 selects child 1 and the reverse. SendMessage calls SetTapContentShow on the other
        // page so both pages show the same tab.
        transform.parent.GetChild(1 - thisChildIndex).SendMessage("SetTapContentShow");
        SetTapContentShow();
    }

    #endregion

    //check原来的列表是否和当前显示的列表是否相等，不相等，就刷新data；相等，就不刷新，减少UI代价；
    private void RefreshGameMoveData(bool isCheck = true)
    {
        if (isCheck)
        {
            bool isSame = false;
            // The flag becomes true when the lists differ in length or in any element; the early
            // return below skips the rebuild only when it stays false.
            if (mShowContentList.Count == mOriginalGameMoveList.Count)
            {
                for (int i = 0; i < mShowContentList.Count; i++)
                {
                    if (mShowContentList[i] != mOriginalGameMoveList[i])
                {
                        isSame = true;
                        break;
                    }
                }
            }
            else
            {
                isSame = true;
            }

            //两个list相同，不更新UI
            if (!isSame)
            {
                return;
            }
        }
        mShowContentList.Clear();
        mShowContentList.AddRange(mOriginalGameMoveList);

        string strmove = string.Empty;
        // With 200 entries, headindex is 200 - 180 = 20, so entries 20 to 199 are shown; with 180
        // or fewer, all are shown.
        int headindex = (mShowContentList.Count > MAX_LENGTH) ? mShowContentList.Count - MAX_LENGTH : 0;
        for (int i = headindex; i < mShowContentList.Count; i++)
        {
            strmove += mShowContentList[i] + "\n";
        }

        //根据文字的长度设置rect的sizedelta
        mGameMoveText.text = strmove;
        // Keeps the width and sets the height to the text's preferred height, so the scroll
        // content grows with the log.
        mGameMoveText.GetComponent<RectTransform>().sizeDelta = new Vector2(mGameMoveText.GetComponent<RectTransform>().sizeDelta.x, mGameMoveText.preferredHeight);
    }

    private void OnDestroy()
    {
        // Clears the serialized references when the component is destroyed.
        mRootImage = null;
        mCloseButton = null;
        mCloseMask = null;
        mEmotionRootObj = null;
        mEmotionPrefabObj = null;
        mShorMsgRootObj = null;
        mShorMsgPrefabObj = null;
        mTapBarChat = null;
        mTapBarGameMove = null;
        mGameMoveText = null;
    }

}
