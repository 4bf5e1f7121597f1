/*
 * Plays a list of sprites on the attached Image, stepping one frame every 1/FPS seconds in Update.
 * At an end, Yoyo takes priority and bounces, Loop wraps to the other end, and otherwise playback
 * stops. The public methods set the frame and the IsPlaying and Foward flags but never Yoyo or
 * Loop, which come from the serialized fields. setFrame applies the sprite, resizes the Image to
 * it when bNativetSize is set, and reports the index to curDelegete. One frame index can be tied
 * to a sound that plays when that frame is left.
 */
using UnityEngine.UI;
using UnityEngine;

using System.Collections.Generic;
/// <summary>
/// UI下的一套序列帧动画
/// </summary>
[RequireComponent(typeof(Image))]
public class UISpriteAnimationPro : MonoBehaviour
{
    public delegate void FrameDelegete(int frame);

    /// <summary>
    /// 动画播放的速度
    /// </summary>
    public float FPS = 5f;

    /// <summary>
    /// 动画播放向前或者向后
    /// </summary>
    /// @params Foward  true:向前播放；false:向后播放
    public bool Foward = true; //动画播放向前或者向后

    /// <summary>
    /// Fetched in Awake. setFrame fetches it again if it is still null.
    /// </summary>
    private Image m_Image;

    /// <summary>
    ///当前动画播放到第几帧
    /// </summary>
    private int m_NowFrame;

    public FrameDelegete curDelegete;

    /// <summary>
    /// The default of -1 never matches, because the compared frame is always between 0 and Length -
    /// 1.
    /// </summary>
    private int frameIndex = -1;
    private float m_DeltaTime;

    private string soundName = string.Empty;

    //使用自适应大小
    private bool bNativetSize = true;

    /// <summary>
    /// 动画帧的序列
    /// </summary>
    public List<Sprite> SpriteFrames;

    /// <summary>
    /// 动画是否正在播放
    /// </summary>
    public bool IsPlaying;

    /// <summary>
    /// 动画是否自动播放
    /// </summary>
    public bool AutoPlay;

    /// <summary>
    /// 是否循环播放
    /// </summary>
    public bool Loop;

    /// <summary>
    /// 是否往返播放
    /// </summary>
    public bool Yoyo;

    /// <summary>
    /// 获取一套序列帧动画的帧数量
    /// </summary>
    public int Length
    {
        get { return SpriteFrames.Count; }
    }

    /// <summary>
    /// Keeps the current frame and moves backward.
    /// </summary>
    public void PlayReverseFromStart()
    {
        IsPlaying = true;
        Foward = false;
    }

    private void Awake()
    {
        m_Image = GetComponent<Image>();
    }

    /// <summary>
    /// 重头播放一遍
    /// </summary>
    public void PlayFromStart()
    {
        // The parameterless Play keeps the current frame and the bNativetSize setting.
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        Play();
    }

    /// <summary>
    /// 重新从头播放动画,自适应大小
    /// </summary>
    public void PlayFromStart(bool isNativeSize = true)
    {
        // Unlike the other overload, this call does not go through Play, and it sets AutoPlay.
        bNativetSize = isNativeSize;
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
    }

    // Update is called once per frame
    private void Update()
    {
        // While paused or empty, time is not gathered.
        if (!IsPlaying || Length == 0)
        {
            return;
        }

        m_DeltaTime += Time.deltaTime;

        // With FPS 10 the threshold is 0.1 s. Any extra time is dropped on reset.
        if (m_DeltaTime > 1f/FPS)
        {
            m_DeltaTime = 0f;
            // The sound check uses the frame shown before the step.
            if (m_NowFrame == frameIndex)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(soundName);
            }

            if (Foward)
            {
                m_NowFrame++;
            }
            else
            {
                m_NowFrame--;
            }

            if (m_NowFrame >= Length)
            {
                // Yoyo is checked before Loop, so it wins when both are set.
                if (Yoyo)
                {
                    // With Length 4, stepping to 4 gives frame 2 and turns backward.
                    m_NowFrame = Length - 2;
                    Foward = false;
                }
                else if (Loop)
                {
                    m_NowFrame = 0;
                }
                else
                {
                    IsPlaying = false;
                    return;
                }
            }
            else if (m_NowFrame < 0)
            {
                if (Yoyo)
                {
                    // Stepping to -1 gives frame 1 and turns forward.
                    m_NowFrame = 1;
                    Foward = true;
                }
                else if (Loop)
                {
                    m_NowFrame = Length - 1;
                }
                else
                {
                    // The first frame stays on screen because setFrame is skipped.
                    IsPlaying = false;
                    return;
                }
            }

            setFrame(m_NowFrame);
        }
    }

    /// <summary>
    /// Resumes from the current frame and direction.
    /// </summary>
    public void Restore()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    public void PlayReverse()
    {
        IsPlaying = true;
        Foward = false;
    }

    /// <summary>
    /// Same effect as SetSoundEffect.
    /// </summary>
    public void SetFrameAudio(int frameN, string audio)
    {
        frameIndex = frameN;
        soundName = audio;
    }

    public void Play()
    {
        IsPlaying = true;
        Foward = true;
    }

    // Use this for initialization
    private void Start()
    {
        // A call with no argument binds to the parameterless Play, which keeps the current frame.
        if (AutoPlay)
        {
            Play();
        }
        else
        {
            // Without AutoPlay, the component starts paused.
            IsPlaying = false;
        }
    }

    public void PlayToLast()
    {
        // Shows the last frame and stops. An empty list gives index -1 and the access throws.
        m_NowFrame = SpriteFrames.Count - 1;
        setFrame(m_NowFrame);
        IsPlaying = false;
    }

    public void Pause()
    {
        IsPlaying = false;
    }

    /// <summary>
    /// 正序播放动画
    /// </summary>
    public void Play(bool isNativeSize = true)
    {
        // Only calls that pass an argument reach this overload.
        bNativetSize = isNativeSize;
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
    }

    /// <summary>
    /// Sets the color
    /// </summary>
    /// <param name="color">Color.</param>
    public void SetColor(Color color)
    {
        if (m_Image != null)
        {
            m_Image.color = color;
        }
    }

    public void SetSoundEffect(int frame, string sound)
    {
        frameIndex = frame;
        soundName = sound;
    }

    /// <summary>
    /// Same effect as PlayReverse.
    /// </summary>
    public void Start2()
    {
        IsPlaying = true;
        Foward = false;
    }

    /// <summary>
    /// 设置序列帧动画的帧
    /// </summary>
    /// <param name="frame_State">Frame state.</param>
    private void setFrame(int frame_State)
    {
        if (m_Image == null)
        {
            m_Image = GetComponent<Image>();
        }
        m_Image.sprite = SpriteFrames[frame_State];
        if (bNativetSize)
        {
            m_Image.SetNativeSize();
        }
        // Receives every index shown, including ones set by Stop and PlayToLast.
        if (curDelegete != null)
        {
            curDelegete(frame_State);
        }
    }

    /// <summary>
    /// Shows frame 0 and stops. Foward is left unchanged.
    /// </summary>
    public void Stop()
    {
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        IsPlaying = false;
    }

    /// <summary>
    /// Same steps as PlayToLast.
    /// </summary>
    public void PlayToLastFrame()
    {
        m_NowFrame = SpriteFrames.Count - 1;
        setFrame(m_NowFrame);
        IsPlaying = false;
    }
}
