/*
 * Drives a quick-seat search page that has a horizontal and a vertical set of controls, so both
 * sets are wired and highlighted together. Init or OpenQuickSeatPage stores the game id, binds the
 * tab and button listeners, redraws both tab bars from the static indexes and asks LobbyManager
 * for game info when its cache is empty or holds another game. The table-limit and player-limit
 * tabs write the static indexes that OnClickAction later sends to RequestQuickStart. Update then
 * re-enables the search buttons one second after each search.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class UIBdDaDuSeatPage : MonoBehaviour
{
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

    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;

    private string mGameId;

    /// <summary>
    /// Opaque black marks the selected tab's label; the opaque white below marks every other tab.
    /// </summary>
    private Color mTextChooseBlack = new Color(0 / 255.0f, 0 / 255.0f, 0 / 255.0f, 255.0f / 255.0f);
    private Color mTextUnChooseWhite = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255.0f / 255.0f);

    /// <summary>
    /// These indexes are static, so every instance shares them and a reopened page shows the last
    /// choice.
    /// </summary>
    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex;
    private int people;
    /// <summary>
    /// A value of -1 means no re-enable is pending; OnClickAction sets a future time and Update
    /// clears it.
    /// </summary>
    private float mNextShowSearchButtonTime = -1.0f;

    private void Start()
    {
        // This default only survives if sPlayerLimitIndex falls in the switch's default case;
        // index 0 or 1 overwrites it.
        people = 5;
        OnBarChangePlayerLimit();
    }

    public void Init( string gameId)
    {
        mGameId = gameId;
        for(int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            int k = i;
            mTableLimitTapBar[k].onClick.AddListener(() =>
            {
                // The button's GameObject name must be an integer string, or int.Parse throws. The
                // parsed value becomes the selected index, so names should match array positions:
                // a button named "1" highlights the second tab.
                OnClickActionTableLimit(int.Parse(mTableLimitTapBar[k].gameObject.name));
            }
            );
        }
        for(int i =0;i< mPlayerLimitTapBar.Length; i++)
        {
            int k = i;
            mPlayerLimitTapBar[k].onClick.AddListener(() =>
            {
                OnClickActionPlayerLimit(int.Parse(mPlayerLimitTapBar[k].gameObject.name));
            }
            );
        }

        for (int i = 0; i < mTableLimitTapBar_v.Length; i++)
        {
            int k = i;
            mTableLimitTapBar_v[k].onClick.AddListener(() =>
            {
                OnClickActionTableLimit(int.Parse(mTableLimitTapBar_v[k].gameObject.name));
            }
            );
        }
        for (int i = 0; i < mPlayerLimitTapBar_v.Length; i++)
        {
            int k = i;
            mPlayerLimitTapBar_v[k].onClick.AddListener(() =>
            {
                OnClickActionPlayerLimit(int.Parse(mPlayerLimitTapBar_v[k].gameObject.name));
            }
            );
        }
        mSearchBtn.onClick.AddListener(OnClickAction);
        mCloseButton.onClick.AddListener(CloseActionButton);

        mSearchBtn_v.onClick.AddListener(OnClickAction);
        mCloseButton_v.onClick.AddListener(CloseActionButton);
        OnBarChangeTableLimit();
        OnBarChangePlayerLimit();

        // Info is requested only when nothing is cached or the cached game id differs from gameId,
        // so reopening the same game reuses the cache.
        if (MonoSingleton<LobbyManager>.GetInstance().GetCacheOpenThingsInfo() == null || MonoSingleton<LobbyManager>.GetInstance().GetCacheRequestOpenGameID().CompareTo(gameId) != 0)
        {
            MonoSingleton<LobbyManager>.GetInstance().RequestOpenThingsInfo(gameId);
            MonoSingleton<LobbyManager>.GetInstance().SetGameID(mGameId);
        }
    }

    /// <summary>
    /// Highlights the tab whose array position equals sTableLimitIndex in both orientations; all
    /// others are drawn unselected.
    /// </summary>
    private void OnBarChangeTableLimit()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            SetButtonSearchState(mTableLimitTapBar[i], i == sTableLimitIndex);
        }
        //タテ画面
        for (int i = 0; i < mTableLimitTapBar_v.Length; i++)
        {
            SetButtonSearchState(mTableLimitTapBar_v[i], i == sTableLimitIndex);
        }
    }

    /// <summary>
    /// Does the same binding, redraw and info request as Init.
    /// </summary>
    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;
        for (int i = 0; i < mTableLimitTapBar.Length; i++)
        {
            int k = i;
            mTableLimitTapBar[k].onClick.AddListener(() =>
            {
                OnClickActionTableLimit(int.Parse(mTableLimitTapBar[k].gameObject.name));
            }
            );
        }
        for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
        {
            int k = i;
            mPlayerLimitTapBar[k].onClick.AddListener(() =>
            {
                OnClickActionPlayerLimit(int.Parse(mPlayerLimitTapBar[k].gameObject.name));
            }
            );
        }

        for (int i = 0; i < mTableLimitTapBar_v.Length; i++)
        {
            int k = i;
            mTableLimitTapBar_v[k].onClick.AddListener(() =>
            {
                OnClickActionTableLimit(int.Parse(mTableLimitTapBar_v[k].gameObject.name));
            }
            );
        }
        for (int i = 0; i < mPlayerLimitTapBar_v.Length; i++)
        {
            int k = i;
            mPlayerLimitTapBar_v[k].onClick.AddListener(() =>
            {
                OnClickActionPlayerLimit(int.Parse(mPlayerLimitTapBar_v[k].gameObject.name));
            }
            );
        }
        mSearchBtn.onClick.AddListener(OnClickAction);
        mCloseButton.onClick.AddListener(CloseActionButton);

        mSearchBtn_v.onClick.AddListener(OnClickAction);
        mCloseButton_v.onClick.AddListener(CloseActionButton);
        OnBarChangeTableLimit();
        OnBarChangePlayerLimit();

        if (MonoSingleton<LobbyManager>.GetInstance().GetCacheOpenThingsInfo() == null || MonoSingleton<LobbyManager>.GetInstance().GetCacheRequestOpenGameID().CompareTo(gameId) != 0)
        {
            MonoSingleton<LobbyManager>.GetInstance().RequestOpenThingsInfo(gameId);
            MonoSingleton<LobbyManager>.GetInstance().SetGameID(mGameId);
        }
    }

    /// <summary>
    /// テーブルの限度
    /// </summary>
    private void OnClickActionTableLimit(int index)
    {
        Debug.LogError("onClick:" + index);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLICK));
        // Each click sets the shared index, and the redraw reflects it on both orientations.
        sTableLimitIndex = index;
        OnBarChangeTableLimit();
    }

    /// <summary>
    /// テーブルの人数（５or８）
    /// </summary>
    private void OnBarChangePlayerLimit()
    {
        // Index 0 gives 5 seats and index 1 gives 8; any other index leaves people at its previous
        // value.
        switch (sPlayerLimitIndex)
        {
            case 0:
                people = 5;
                break;
            case 1:
                people = 8;
                break;
            default:
                break;
        }

        for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
        {
            SetButtonSearchState(mPlayerLimitTapBar[i], i == sPlayerLimitIndex);
        }
        for (int i = 0; i < mPlayerLimitTapBar_v.Length; i++)
        {
            SetButtonSearchState(mPlayerLimitTapBar_v[i], i == sPlayerLimitIndex);
        }
    }

    /// <summary>
    /// テーブルの人数（５or８）
    /// </summary>
    private void OnClickActionPlayerLimit(int index)
    {
        Debug.LogError("onClick:" + index);
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLICK));
        sPlayerLimitIndex = index;
        OnBarChangePlayerLimit();
    }

    /// <summary>
    /// 選択画像の表示と文字の色変更
    /// </summary>
    private void SetButtonSearchState(Button button, bool state)
    {
        // The child named "Image" is the selection marker. It is shown only when state is true,
        // and a missing child is skipped.
        Transform trans = button.transform.Find("Image");
        if (trans != null)//あるはず
        {
            if (state)
            {
                trans.gameObject.SetActive(true);
            }
            else
            {
                trans.gameObject.SetActive(false);
            }
        }

        Transform transText = button.transform.Find("Text");
        if (transText != null)
        {
            if (state)
            {
                // Assumes the "Text" child has a Text component.
                transText.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                transText.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }

    }

    private void Update()
    {
        // realtimeSinceStartup ignores Time.timeScale, so the one-second lockout holds even when
        // game time is paused.
        if (mNextShowSearchButtonTime > 0 && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
        {
            mNextShowSearchButtonTime = -1;
            mSearchBtn.enabled = true;
            mSearchBtn_v.enabled = true;
        }
    }

    private void CloseActionButton()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLOSE));

        UIManager.ClosePage(UIManager.BandarSeat);
    }

    private void OnClickAction()
    {
        // Both orientations' search buttons are disabled so neither can send a second request
        // during the lockout.
        mSearchBtn.enabled = false;
        mSearchBtn_v.enabled = false;

        mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1.0f;
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderDaDuSoundId.BANDERDADU_UICLICK));

        // The table index is offset by 2 before sending: index 0 sends 2, index 1 sends 3.
        MonoSingleton<LobbyManager>.GetInstance().RequestQuickStart(mGameId, sTableLimitIndex + 2, people, -1);
    }

}
