/*
 * Drives a live video panel: a UniversalMediaPlayer whose frames show in a RawImage on the same
 * object, a play/stop toggle, a refresh button and a button strip that slides in and out. MyStart
 * must run once first, because it caches the player and image that the click, update and focus
 * handlers read. The play, refresh, pause and focus paths set or clear IsShowWaiteTexture, and
 * each frame Update reads that flag together with the player state to decide whether the live-off
 * notice is shown. Every play or refresh restarts a short network-tips coroutine, and each move of
 * the strip goes through one DOTween tweener that is replaced on every move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UMP;
using DG.Tweening;

[RequireComponent(typeof(UniversalMediaPlayer))]
public class UILotteryLiveStream : MonoBehaviour
{

    [SerializeField] GameObject m_LiveOffInfoGo;

    [SerializeField] GameObject m_NetTipsRootGo;

    [SerializeField] Button m_VedioPlayButton;

    [SerializeField] Button m_VedioRefreshButton;

    [SerializeField] Button m_LiveStreamButtom;

    [SerializeField] RectTransform m_MoveVideoRoot;

    [SerializeField] Texture2D m_WaiteTexture;

    UniversalMediaPlayer m_UMPPlayer;
    RawImage m_RawImage;
    /// <summary>
    /// Tracks whether m_LiveOffInfoGo is meant to be active; Update always changes the flag and the
    /// object together.
    /// </summary>
    bool IsShowLiveOffText = true;
    /// <summary>
    /// Set whenever playback is started and the wait texture is put up, and cleared only by a user
    /// stop or an application pause; while it is set, Update keeps the live-off notice hidden even
    /// if the player reports it is not playing.
    /// </summary>
    bool IsShowWaiteTexture = false;
    readonly float VedioButtonShowTime = 10f;
    readonly float VideoButtonHideX = 60f;
    /// <summary>
    /// Absolute deadline on Time.realtimeSinceStartup for sliding the strip back, e.g. a tap at 100
    /// s gives 110 s.
    /// </summary>
    float CurButtonShowTime ;
    bool IsVedioButtonShow = false;
    float ShowTweenTime = 0.3f;
    float WaitTipsShowTime = 3f;
    /// <summary>
    /// Tween currently moving m_MoveVideoRoot, kept so that the next move can kill it first.
    /// </summary>
    Tweener VideoButtonTweener;
    /// <summary>
    /// Handle of the running ShowNetTips coroutine, or null when none runs; callers stop it before
    /// starting another, so an older run cannot hide the tips early.
    /// </summary>
    Coroutine ShowNetTipsCor = null;

    IEnumerator ShowNetTips()
    {
        m_NetTipsRootGo.SetActive(true);
        yield return new WaitForSeconds(WaitTipsShowTime);
        m_NetTipsRootGo.SetActive(false);
        // Clearing the handle tells later callers there is nothing left to stop.
        ShowNetTipsCor = null;
    }

    /// <summary>
    /// 仅资源加载后游戏创建完物体执行一次
    /// </summary>
    internal void MyStart()
    {
        m_UMPPlayer = GetComponent<UniversalMediaPlayer>();
        m_RawImage = GetComponent<RawImage>();

        //设置初始状态
        m_VedioPlayButton.transform.parent.localPosition = new Vector2(VideoButtonHideX,0);

        //绑定点击事件
        m_VedioPlayButton.onClick.AddListener(OnPlayVideoClick);
        m_VedioRefreshButton.onClick.AddListener(OnRefreshStreamClick);
        m_LiveStreamButtom.onClick.AddListener(OnClickShowVideoButton);

        m_NetTipsRootGo.SetActive(false);

        // The wait texture shows before any frame arrives, and the flag keeps Update from showing
        // the live-off notice at startup.
        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;

    }

    void OnDestroy()
    {
        m_VedioPlayButton.onClick.RemoveAllListeners();
        m_VedioRefreshButton.onClick.RemoveAllListeners();
        m_LiveStreamButtom.onClick.RemoveAllListeners();

        // The player is stopped when this panel is destroyed; the null check covers destruction
        // before MyStart has run.
        if (m_UMPPlayer != null)
        {
            m_UMPPlayer.Stop();
        }

        m_UMPPlayer = null;

        m_VedioPlayButton = null;
        m_VedioRefreshButton = null;
        m_LiveStreamButtom = null;
        if (ShowNetTipsCor != null)
        {
            StopCoroutine(ShowNetTipsCor);
        }
        ShowNetTipsCor = null;
    }

    void Update()
    {
        // Uses unscaled real time, so the 10 s auto-hide still runs when Time.timeScale is 0.
        if (IsVedioButtonShow && CurButtonShowTime < Time.realtimeSinceStartup)
        {
            IsVedioButtonShow = false;

            //执行按钮上滑操作
            FuncMoveWidget(VideoButtonHideX);
        }

        if (m_UMPPlayer!=null && m_LiveOffInfoGo!=null)
        {
            // 不执行loading更新时执行判断更新 已停止播放的,并且还有播放提示信息
            if ((m_UMPPlayer.isPlaying && IsShowLiveOffText) || (IsShowLiveOffText && IsShowWaiteTexture ))
            {
                // Hides the notice once the player plays, or while a play attempt is pending with
                // the wait texture up.
                m_LiveOffInfoGo.SetActive(false);
                IsShowLiveOffText = false;
            }
            //播放中 没有游戏提示  当前没有播放
            else if ((!m_UMPPlayer.isPlaying ) && ( !IsShowLiveOffText ) && ( !IsShowWaiteTexture ))
            {
                // Shows the notice only after a stop or pause has cleared the wait flag and the
                // player is idle.
                m_LiveOffInfoGo.SetActive(true);
                IsShowLiveOffText = true;
            }
            if (IsShowLiveOffText)
            {
                // While the notice stays up, this connectivity check runs on every frame, not just
                // once.
                ShowLiveOffInfo();
            }
        }

    }


    /// <summary>
    /// 设置直播url
    /// </summary>
    /// <param name="url"></param>
    internal void SetUrlParams(string url,bool isNetaddr)
    {
        // Only a different path triggers SetMedia and a restart; passing the current path again
        // leaves playback untouched.
        if (m_UMPPlayer.path.CompareTo(url) != 0 )
        {   
            m_UMPPlayer.SetMedia(url, isNetaddr);
            // Restarts the player on the new media and puts up the wait texture and the tips.
            OnRefreshStreamClick();
        }
    }

    /// <summary>
    /// 开始播放/暂停 点击
    /// </summary>
    void OnPlayVideoClick()
    {
        // Stopping also disables the RawImage, which OnApplicationFocus later reads as the user
        // having stopped playback.
        if (m_UMPPlayer.isPlaying)
        {
            m_UMPPlayer.Stop();
            m_RawImage.texture = null;
            m_RawImage.enabled = false;
            // With the flag cleared and the player idle, the next Update shows the live-off
            // notice.
            IsShowWaiteTexture = false;
        }
        else
        {
            if (ShowNetTipsCor!=null)
            {
                StopCoroutine(ShowNetTipsCor);
            }
            ShowNetTipsCor = StartCoroutine(ShowNetTips());
            m_UMPPlayer.Play();
            m_RawImage.enabled = true;
            m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }

    /// <summary>
    /// 刷新当前流
    /// </summary>
    void OnRefreshStreamClick()
    {
        if (ShowNetTipsCor != null)
        {
            StopCoroutine(ShowNetTipsCor);
        }
        ShowNetTipsCor = StartCoroutine(ShowNetTips());
        // Stop before Play makes the stream reconnect even if it was already playing.
        m_UMPPlayer.Stop();
        m_RawImage.enabled = true;
        m_UMPPlayer.Play();
        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;
    }

    void ShowLiveOffInfo()
    {
       
        // The singleton may be absent, and then nothing is checked.
        if (UIGame8Root.GetInstance()!=null)
        {
            UIGame8Root.GetInstance().FuncCheckIsCanConnect();
        }
    }

    /// <summary>
    /// 显示or隐藏按钮
    /// </summary>
    void OnClickShowVideoButton()
    {
        // A tap while the strip is shown hides it at once; a tap while it is hidden slides it in
        // and sets the auto-hide deadline that Update checks.
        if (IsVedioButtonShow)
        {
            //执行按钮滑动操作 显示按钮要隐藏
            FuncMoveWidget(VideoButtonHideX);
            IsVedioButtonShow = false;
        }
        else
        {
            //显示按钮 执行位移 并且重置10s计时
            FuncMoveWidget(0);
            IsVedioButtonShow = true;
            CurButtonShowTime = Time.realtimeSinceStartup + VedioButtonShowTime;
        }
    }


    void FuncMoveWidget(float x)
    {
        //执行按钮上滑操作
        if (VideoButtonTweener != null)
        {
            VideoButtonTweener.Kill();
            VideoButtonTweener = null;
        }
        // Once the 0.3 s slide ends, the completion callback snaps localPosition to (x, 0, 0),
        // which resets Y and Z as well as X.
        VideoButtonTweener = m_MoveVideoRoot.DOLocalMoveX(x, ShowTweenTime).OnComplete(() => { m_MoveVideoRoot.localPosition = new Vector2(x, 0); });
    }

    internal void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // While paused, the player is stopped and the wait flag cleared. Focus returning
            // starts playback again with the wait texture unless the user had stopped it.
            m_UMPPlayer.Stop();
            m_RawImage.texture = null;
            IsShowWaiteTexture = false;
        }
    }

    void OnApplicationFocus(bool focus)
    {
        // The RawImage enabled state is the only record of a user stop; OnApplicationPause leaves
        // the image enabled, so a paused stream resumes here.
        if (focus && m_RawImage.enabled)
        {
            m_UMPPlayer.Play();
            m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }
}
