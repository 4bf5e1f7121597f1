/*
 * Runs a scrolling broadcast ticker fed by LobbyManager's broadcast queue, which Update polls
 * every tenth frame. An entry is dequeued only while nothing is playing. It is dropped unless it
 * starts with '0' or with this game's id, and then goes through the game-specific rewrites in
 * TryTransData and TransDataById before Play scrolls it. bPlaying lets only one message play at a
 * time, and OnPlayEnd moves on to the next entry or hides the ticker.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
public class UIBroadcast : MonoBehaviour
{
    [SerializeField]
    GameObject showRoot;
    [SerializeField]
    Text mValueText;
    private bool bPlaying;

    /// <summary>
    /// "-1" is a sentinel that Start replaces with the active scene name, and every prefix check
    /// compares against this value.
    /// </summary>
    public string mCurGameId = "-1";

    public void OnShowContext(string strAnouncementContext)
    {

    }

    //src:需要转换的数据
    //返回值表示是否显示当前信息
    private bool TryTransData(ref string src)
    {
        // For game "7", the two characters after the id pick a table. "24" is shown only when the
        // table type is NONE, "36" only at T36, "50" only at T50, and "00" always; any other code
        // is dropped. A message that survives loses its code, so "36Win" at a T36 table becomes
        // "Win".
        var showFlag = true;
        if (mCurGameId.Equals("7"))
        {
            if (src.StartsWith("24"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.NONE)
                {
                    src = null;
                    showFlag = false;
                }
            }
            else if (src.StartsWith("36"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T36)
                {
                    src = null;
                    showFlag = false;
                }
            }
            else if (src.StartsWith("50"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T50)
                {
                    src = null;
                    showFlag = false;
                }
            }
            else if (src.StartsWith("00"))
            {
                showFlag = true;
            }
            else
            {
                src = null;
                showFlag = false;
            }
            if (src != null)
            {
                src = src.Remove(0, 2);
            }
        }
        return showFlag;
    }

    private bool TryDequeue()
    {
        // A dropped entry is still removed from the queue, and the next entry waits for the next
        // poll.
        if ((MonoSingleton<LobbyManager>.GetInstance().GetBroadcastQueue().Count > 0) && (!bPlaying))
        {
            string strPlayContext = MonoSingleton<LobbyManager>.GetInstance().GetBroadcastQueue().Dequeue();
            if (string.IsNullOrEmpty(strPlayContext))
            {
                return false;
            }
            if (strPlayContext[0] != '0' && !strPlayContext.StartsWith(mCurGameId))
            {
                strPlayContext = null;
                return false;
            }

            // As many characters as the id has are removed, even from entries that passed only
            // because they start with '0'. With id "7", "724abc" becomes "24abc".
            strPlayContext = strPlayContext.Remove(0, mCurGameId.Length);
            if (!TryTransData(ref strPlayContext))
            {
                return false;
            }
            if (!TransDataById(ref strPlayContext))
            {
                return false;
            }

            // This is set before Play, so polls during the scroll cannot start another message.
            bPlaying = true;
            Play(strPlayContext);
            return true;
        }
        return false;
    }

    private void OnPlayEnd()
    {
        bPlaying = false;
        // The root is hidden if the next entry was filtered out, even when more remain; a later
        // poll shows them.
        if (!TryDequeue())
        {
            showRoot.SetActive(false);
        }
    }

    void Start()
    {
        if (mCurGameId == "-1")
        {

            mCurGameId = SceneManager.GetActiveScene().name;
        }
    }

    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            TryDequeue();
        }
    }

    void OnDestroy()
    {
        mValueText = null;
    }

    private bool TransDataById(ref string src)
    {
        bool showFlag = true;
        if (mCurGameId.Equals("17"))
        {
            // For game "17", "tag^text" sends the tag to the game root and keeps only the second
            // segment; text without '^' is kept unchanged.
            string[] tmp = src.Split('^');
            if (tmp.Length > 1)
            {
                if (Game17.UIGame17Root.GetInstance() != null)
                {
                    Game17.UIGame17Root.GetInstance().ShowBroadcastTag(tmp[0]);
                }
                src = tmp[1];
            }
            else
            {
                src = tmp[0];
            }
        }
        return showFlag;
    }

    public void Play(string src)
    {
        showRoot.SetActive(true);
        // Only the first '^' segment is displayed; for game "6" the second segment picks the
        // frame.
        string[] tmp = src.Split('^');
        src = tmp[0];
        mValueText.text = src;

        // Width 300 gives totalWidth 832 and a duration of about 13.9 seconds. The text moves from
        // x 480 to 480 - totalWidth, so it scrolls at 60 units per second whatever its length.
        var totalWidth = mValueText.preferredWidth + 432 + 100.0f; //最后100 ，是一个缓冲值
        float speed = totalWidth / 60.0f;                           //60长度大约是60的赋值速度比较合适

        Debug.LogError("fTotalWidth:" + mValueText.preferredWidth);
        mValueText.rectTransform.localPosition = new Vector3(480, mValueText.rectTransform.localPosition.y, mValueText.rectTransform.localPosition.z);

        // OnComplete fires after all three passes.
        mValueText.rectTransform.DOLocalMoveX(480 - totalWidth, speed).SetEase(Ease.Linear).SetLoops(3).OnComplete(OnPlayEnd);

        if (mCurGameId.CompareTo("6") == 0 && tmp.Length >= 2)           //通碰机更改背景框
        {
            if (UIGame6Root.GetInstance() != null)
            {
                UIGame6Root.GetInstance().SwitchBroadcastFrame(tmp[1]);
            }
        }

		if(mCurGameId.CompareTo("30") == 0)
		{
			if(UIGame30Root.GetInstance() != null)
			{
				UIGame30Root.GetInstance().UpdateBg(MonoSingleton<LobbyManager>.GetInstance().GetSmallGameType());
			}
			// The small game type is reset after use, so the background change applies once.
			MonoSingleton<LobbyManager>.GetInstance().SetSmallGameType(0);
		}

    }
}
