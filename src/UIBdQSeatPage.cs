/*
 * Drives a quick-seat page that shows two copies of the same controls, a horizontal set under
 * Root_h and a vertical set under Root_v, and keeps both in sync. OpenQuickSeatPage must run
 * first: it binds every button, paints both tab bars from the static selection indices and, if
 * needed, asks LobbyManager for room info for the game. Tab clicks update the static indices and
 * repaint. Search sends a quick-start request built from those indices. Update re-enables search
 * after a cooldown and picks which root is visible from the scale of the "TableButton" object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIBdQSeatPage : MonoBehaviour 
{
    //UI组件
    [SerializeField]
    private Button mSearchBtn;
    [SerializeField]
    private Button[] mTableLimitTapBar;
    [SerializeField]
    private Button[] mPlayerLimitTapBar;
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Button mSearchBtn_v;
    [SerializeField]
    private Button[] mTableLimitTapBar_v;
    [SerializeField]
    private Button[] mPlayerLimitTapBar_v;
    [SerializeField]
    private Button mCloseButton_v;
    private GameObject RenRoom;
    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;

    //"颜色"文本字体黑
    private Color mTextChooseBlack = new Color(0f, 0f, 0f, 1f);
    //"颜色"文本字体白
    private Color mTextUnChooseWhite = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Time at which the search buttons become clickable again; -1 means no cooldown is running,
    /// and Update checks that value before comparing times.
    /// </summary>
    private float mNextShowSearchButtonTime = -1f;
    private string mGameId;
    //menu索引
    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex;

    //有几个人
    private int people;


    //玩家人数选择索引请求
    void _OnPlayerLimitItemOnClick(int index)
    {
        // Logs each click at error level, with the tab index.
        Debug.LogError("onClick:" + index);
        //播放按钮声音
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));
        sPlayerLimitIndex = index;
        RefreshPlayerLimitTapBar();
    }

    //刷新玩家人数，设计索引，刷新页面
    void RefreshPlayerLimitTapBar()
    {
        // Only indices 0 and 1 have a player count (5 and 8); any other index keeps the previous
        // value of people.
        switch (sPlayerLimitIndex)
        {
            case 0:
                people = 5;
                break;
            case 1:
                people = 8;
                break;
        }

        // Both orientations are repainted from the same index, so the hidden set already matches
        // when the layout switches.
        for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
        {
            ChangeButtonState(mPlayerLimitTapBar[i], i == sPlayerLimitIndex);

        }
        for (int j = 0; j < mPlayerLimitTapBar_v.Length; ++j)
        {
            ChangeButtonState(mPlayerLimitTapBar_v[j], j == sPlayerLimitIndex);

        }
    }

    //桌子倍率选择索引请求
    void _OnTableLimitItemOnClick(int index)
    {
        Debug.LogError("onClick:" + index);
        //播放按钮声音
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));
        sTableLimitIndex = index;
        RefreshTableLimitTapBar();
    }

    //刷新桌子倍率索引，设计索引，刷新页面
    void RefreshTableLimitTapBar()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            ChangeButtonState(mTableLimitTapBar[i], i == sTableLimitIndex);
        }
        for (int i = 0; i < mTableLimitTapBar_v.Length; ++i)
        {
            ChangeButtonState(mTableLimitTapBar_v[i], i == sTableLimitIndex);
        }
    }

    //关闭页面
    void _OnCloseButtonOnClick()
    {
        //播放按钮声音
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLOSE));
        UIManager.ClosePage(UIManager.BandarQSeat);
    }

    //btn状态
    void ChangeButtonState(Button btn, bool isOn)
    {
        // Child objects named "Image" and "Text" are optional; a missing one is skipped. The
        // selected tab shows its Image and gets black text, the others hide it and get white text.
        Transform imgTransform = btn.transform.Find("Image");
        if (imgTransform != null)
        {
            if (isOn)
            {
                imgTransform.gameObject.SetActive(true);
            }
            else
            {
                imgTransform.gameObject.SetActive(false);
            }
        }
        Transform textTransform = btn.transform.Find("Text");
        if (textTransform != null)
        {
            if (isOn)
            {
                textTransform.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                textTransform.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }
    }

    //显示房间list按钮刷新逻辑
    void _OnSearchButtonOnClick()
    {
        // Disables both copies so neither can fire again during the one-second cooldown;
        // realtimeSinceStartup is not affected by Time.timeScale.
        mSearchBtn.enabled = false;
        mSearchBtn_v.enabled = false;
        mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;
        //播放按钮声音
        SoundManager.GetInstance().PlayEffect(LocManager.GetInstance().GetSoundName(BanderQSoundId.BANDERQ_UICLICK));
        //请求未满房间列表
        LobbyManager.GetInstance().RequestQuickStart(mGameId, sTableLimitIndex + 2, people, -1);
    }

    private void Update()
    {
        // When the deadline passes, the sentinel is reset first so the buttons are re-enabled only
        // once.
        if (mNextShowSearchButtonTime > 0f && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
        {
            mNextShowSearchButtonTime = -1f;
            mSearchBtn.enabled = true;
            mSearchBtn_v.enabled = true;

        }
        // Exact float checks: only a Y scale of exactly 1 or 0 switches layouts, and any value in
        // between leaves the current root as it is.
        if (RenRoom.transform.localScale.y == 1f)
        {
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }
        else if (RenRoom.transform.localScale.y == 0f)
        {
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }


    }

    private void Start()
    {
        // Looked up by name once; Update reads its scale every frame.
        RenRoom = GameObject.Find("TableButton");
        // Default of 5, which RefreshPlayerLimitTapBar then overwrites from the stored index when
        // that index is 0 or 1.
        people = 5;
        RefreshPlayerLimitTapBar();
    }

    public void OpenQuickSeatPage(string gameId)
    {
        //初始化，游戏id标记
        mGameId = gameId;
        // Each button's index comes from its GameObject name, so every tab must be named with a
        // plain integer such as "0" or "1", or int.Parse throws when it is clicked.
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            // Copied into a local inside the loop so each delegate captures its own button.
            Button tableButton = mTableLimitTapBar[i];
            mTableLimitTapBar[i].onClick.AddListener(delegate
    {
        this._OnTableLimitItemOnClick(int.Parse(tableButton.gameObject.name));
    });
        }

        for (int j = 0; j < mPlayerLimitTapBar.Length; ++j)
        {
            Button playerButton = mPlayerLimitTapBar[j];
            mPlayerLimitTapBar[j].onClick.AddListener(delegate
    {
        this._OnPlayerLimitItemOnClick(int.Parse(playerButton.gameObject.name));
    });
        }

        for (int i = 0; i < mTableLimitTapBar_v.Length; ++i)
        {
            Button tableButton = mTableLimitTapBar_v[i];
            mTableLimitTapBar_v[i].onClick.AddListener(delegate
    {
        this._OnTableLimitItemOnClick(int.Parse(tableButton.gameObject.name));
    });
        }

        for (int j = 0; j < mPlayerLimitTapBar_v.Length; ++j)
        {
            Button playerButton = mPlayerLimitTapBar_v[j];
            mPlayerLimitTapBar_v[j].onClick.AddListener(delegate
    {
        this._OnPlayerLimitItemOnClick(int.Parse(playerButton.gameObject.name));
    });
        }


        //搜索按钮绑定
        mSearchBtn.onClick.AddListener(_OnSearchButtonOnClick);
        mSearchBtn_v.onClick.AddListener(_OnSearchButtonOnClick);
        //关闭按钮绑定
        mCloseButton.onClick.AddListener(_OnCloseButtonOnClick);
        mCloseButton_v.onClick.AddListener(_OnCloseButtonOnClick);

        //刷新桌子倍率索引
        RefreshTableLimitTapBar();
        //刷新玩家人数索引
        RefreshPlayerLimitTapBar();
        //刷新房间列表
        if (LobbyManager.GetInstance().GetCacheOpenThingsInfo() == null || LobbyManager.GetInstance().GetCacheRequestOpenGameID().CompareTo(gameId) != 0)
        {
            LobbyManager.GetInstance().SetGameID(gameId);
            LobbyManager.GetInstance().RequestOpenThingsInfo(mGameId);
        }


    }
}
