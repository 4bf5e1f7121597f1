/*
 * Moves a list of UI RectTransforms between two layouts, one for SmGameState.Horizontal and one
 * for every other state. Each TFData entry pairs a target with two reference transforms, and the
 * target copies position, scale, rotation, size and an optional sprite from the reference for the
 * current state. Clicking the button toggles the state and tweens the targets there with DOTween.
 * JoyStickInit and SetSceneState do the same but only when the state changes. SetWhirlImmediately
 * and ApplySceneState snap straight to the layout without animation. Running tweens are kept in
 * TweenerLst and are finished and cleared before any new switch starts.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class UIGameWhirlManager : MonoBehaviour
{
    [SerializeField]
    private Button mTextButton;

    /// <summary>
    /// Starts at the default SmGameState value, so a first JoyStickInit call with that same value
    /// returns false and moves nothing.
    /// </summary>
    private SmGameState CurSceneStaus;

    [Tooltip("将要旋转的对象和它对应的位置存在这里面")]
    [SerializeField]
    List<TFData> mTargetWhirl = new List<TFData>() { new TFData() };

    /// <summary>
    /// Holds the tweens started by the last Whirl call so Complete can finish them.
    /// </summary>
    List<Tweener> TweenerLst = new List<Tweener>();

    /// <summary>
    /// Duration in seconds of each move, scale and rotate tween that Whirl starts.
    /// </summary>
    [SerializeField]
    float WhirlTime = 0.5f;

    // Use this for initialization
    void Start()
    {
        if (mTextButton)
        {
            // A click toggles between Horizontal and Vertical and then animates.
            mTextButton.onClick.AddListener(changeWhirl);
        }
    }

    void OnDestroy()
    {
        if (mTextButton)
        {
            mTextButton.onClick.RemoveListener(changeWhirl);
        }
        mTextButton = null;
        mTargetWhirl = null;
        TweenerLst = null;
    }

    /// <summary>
    /// Animates and returns true only when the state differs from the stored one. Repeated calls
    /// with the same state return false and leave running tweens alone.
    /// </summary>
    public bool JoyStickInit(SmGameState curstate)
    {
        if (curstate != CurSceneStaus)
        {   
            CurSceneStaus = curstate;
            Whirl();
            return true;
        }
        return false;
    }

    public bool SetSceneState(SmGameState curstate)
    {
        return JoyStickInit(curstate);
    }

    public SmGameState GetCurSceneState()
    {
        return CurSceneStaus;
    }

    public SmGameState GetSceneState()
    {
        return CurSceneStaus;
    }

    void Complete()
    {
        if(TweenerLst!=null)
        {
            for (int i=0;i< TweenerLst.Count;i++)
            {
                if(TweenerLst[i]!=null)
                {
                    // Kill(true) completes the tween before killing it, so its OnComplete runs and
                    // the target lands on the previous layout's end values before new tweens
                    // start.
                    TweenerLst[i].Kill(true);
                }
            }
            TweenerLst.Clear();
        }
    }

    /// <summary>
    /// 点击事件监听：UI旋转
    /// </summary>
    void changeWhirl()
    {
        // Any state other than Horizontal flips to Horizontal, and Horizontal flips to Vertical.
        CurSceneStaus = (CurSceneStaus == SmGameState.Horizontal ? SmGameState.Vertical : SmGameState.Horizontal);
        Whirl();
    }
    /// <summary>
    /// UI旋转
    /// </summary>
    void Whirl(float waitTime = -1)
    {
        // -1 is the sentinel for "use WhirlTime".
        waitTime = (waitTime == -1) ? WhirlTime : waitTime;
        // Finishes the previous switch first, so two sets of tweens never drive the same transform
        // at once.
        Complete();


        // Horizontal reads slot 0 of hengShuTf and hengShuImg, and every other state reads slot 1.
        int index = CurSceneStaus == SmGameState.Horizontal ? 0 : 1;
        for (int i = 0; i < mTargetWhirl.Count; i++)
        {
            if (mTargetWhirl[i].TargetTf)
            {
                // The for-loop variable is shared by all iterations, so each callback needs its
                // own copy of i. Without the copy, every callback would read the value i has after
                // the loop ends.
                int temp = i;
                if (mTargetWhirl[i].hengShuTf[index])
                {
                    if (mTargetWhirl[i].TargetTf.gameObject.name == "ButtonStUp")
                    {
                        Debug.Log("ButtonSmGameMoveTo:ButtonStUp:" + CurSceneStaus + ":" + mTargetWhirl[i].TargetTf.position
                            + ":" + mTargetWhirl[temp].hengShuTf[index].position);
                    }
                    if (mTargetWhirl[i].TargetTf.gameObject.name == "ButtonSmGame")
                    {
                        Debug.Log("ButtonSmGameMoveTo:"+CurSceneStaus+":"+mTargetWhirl[i].TargetTf.position
                            +":"+mTargetWhirl[temp].hengShuTf[index].position);
                    }
                    // Snapping is on, so the tween moves in whole units. OnComplete then sets the
                    // exact reference position.
                    TweenerLst.Add(mTargetWhirl[i].TargetTf.DOMove(mTargetWhirl[i].hengShuTf[index].position, WhirlTime, true).OnComplete(delegate () {
                        mTargetWhirl[temp].TargetTf.position = mTargetWhirl[temp].hengShuTf[index].position;
                        if (mTargetWhirl[temp].TargetTf.gameObject.name == "ButtonStUp")
                        {
                            Debug.Log("ButtonSmGameMoveTo:Final:ButtonStUp:" + CurSceneStaus + ":" + mTargetWhirl[temp].TargetTf.position
                           + ":" + mTargetWhirl[temp].hengShuTf[index].position);
                        }
                        if (mTargetWhirl[temp].TargetTf.gameObject.name == "ButtonSmGame")
                        {
                            Debug.Log("ButtonSmGameMoveTo:Final:"+ CurSceneStaus + ":" + mTargetWhirl[temp].TargetTf.position
                           + ":" + mTargetWhirl[temp].hengShuTf[index].position);
                        }
                    }));
                    TweenerLst.Add(mTargetWhirl[i].TargetTf.DOScale(mTargetWhirl[i].hengShuTf[index].localScale, WhirlTime).OnComplete(delegate () {
                         mTargetWhirl[temp].TargetTf.localScale = mTargetWhirl[temp].hengShuTf[index].localScale; }));
                    TweenerLst.Add(mTargetWhirl[i].TargetTf.DORotate(mTargetWhirl[i].hengShuTf[index].eulerAngles, WhirlTime, RotateMode.Fast).OnComplete(delegate () {
                        mTargetWhirl[temp].TargetTf.eulerAngles = mTargetWhirl[temp].hengShuTf[index].eulerAngles; }));
                    // Size is applied at once rather than tweened, so it jumps while position,
                    // scale and rotation animate.
                    mTargetWhirl[i].TargetTf.sizeDelta = mTargetWhirl[i].hengShuTf[index].sizeDelta;
                }
                else
                {
                    // With no reference transform for this layout, the target is parked at a fixed
                    // local position instead of being tweened.
                    mTargetWhirl[i].TargetTf.localPosition = new Vector3(10000.0f, 1.0f, 1.0f);
                }
                // The sprite swap happens even when no reference exists. It expects an Image on
                // the target or one of its children.
                if (mTargetWhirl[i].hengShuImg[index] != null)
                {
                    mTargetWhirl[i].TargetTf.GetComponentInChildren<Image>().sprite = mTargetWhirl[i].hengShuImg[index];
                }
            }
        }
    }

    /// <summary>
    /// UI直接切换到对应横竖屏位置，不播放动画
    /// </summary>
    public void SetWhirlImmediately(SmGameState curstate)
    {
        // Running tweens are finished first so they cannot overwrite the snapped values
        // afterwards.
        Complete();
        CurSceneStaus = curstate;
        int index = CurSceneStaus == SmGameState.Horizontal ? 0 : 1;
        for (int i = 0; i < mTargetWhirl.Count; i++)
        {
            TFData data = mTargetWhirl[i];
            if (data.TargetTf)
            {
                if (data.hengShuTf[index])
                {
                    // World position and Euler angles are copied, while scale is copied as local
                    // scale. For example, a reference at world (200, 50, 0) puts the target at
                    // (200, 50, 0) whatever its parent is.
                    data.TargetTf.position = data.hengShuTf[index].position;
                    data.TargetTf.localScale = data.hengShuTf[index].localScale;
                    data.TargetTf.eulerAngles = data.hengShuTf[index].eulerAngles;
                    data.TargetTf.sizeDelta = data.hengShuTf[index].sizeDelta;
                }
                else
                {
                    data.TargetTf.localPosition = new Vector3(10000.0f, 1.0f, 1.0f);
                }
                if (data.hengShuImg[index] != null)
                {
                    data.TargetTf.GetComponentInChildren<Image>().sprite = data.hengShuImg[index];
                }
            }
        }
    }

    public void ApplySceneState(SmGameState curstate)
    {
        SetWhirlImmediately(curstate);
    }
}

/// <summary>
/// One entry per controlled object: the target plus its horizontal (slot 0) and vertical (slot 1)
/// reference transforms and sprites. A null slot means that layout has no reference.
/// </summary>
[System.Serializable]
public class TFData
{
    [Tooltip("将被控制选择的对象")]
    public RectTransform TargetTf;

    [Tooltip("数组存值顺序为：【0】横屏 【1】竖屏")]
    public RectTransform[] hengShuTf = new RectTransform[2];

    [Tooltip("旋转对象显示的图片")]
    public Sprite[] hengShuImg = new Sprite[2];
}
