/*
 * Plays a list of sprites on the attached Image, one frame every 1/FPS seconds in Update, moving
 * forward or backward. At either end it stops, wraps to the other end, or bounces and reverses
 * direction when Loop and startToEndToStart are both set. The public methods only set the current
 * frame, direction and flags. setFrame applies the sprite, optionally resizes the Image to the
 * sprite, and reports the frame to curDelegete. A single frame index can be tied to a sound that
 * plays each time that frame is left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// UI下的一套序列帧动画
/// </summary>
[RequireComponent(typeof(Image))]
public class UISpriteAnimation : MonoBehaviour
{
	/// <summary>
	/// Fetched in Awake. setFrame fetches it again if it is still null, so methods called before
	/// Awake still work.
	/// </summary>
	Image m_Image;

    /// <summary>
    /// 动画播放的速度
    /// </summary>
    public float FPS = 5f;

    /// <summary>
    /// 重头播放一遍
    /// </summary>
    public void PlayFromStart()
    {
        // Shows frame 0, then calls the parameterless Play, which starts forward playback without
        // bouncing and leaves bNativetSize unchanged.
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        Play();
    }

    /// <summary>
    /// 动画播放向前或者向后
    /// </summary>
    /// @params Foward  true:向前播放；false:向后播放
    public bool Foward = true;//动画播放向前或者向后

    /// <summary>
    /// 动画帧的序列
    /// </summary>
    public List<Sprite> SpriteFrames;
    
    /// <summary>
    ///当前动画播放到第几帧
    /// </summary>
    private int m_NowFrame = 0;

   

    /// <summary>
    /// The default of -1 never matches, because the frame compared in Update is always between 0
    /// and Length - 1.
    /// </summary>
    private int frameIndex = -1;
    private string soundName = string.Empty;
    /// <summary>
    /// 增加音乐的播放(默认在第几帧，播放第几个音乐 ESound)
    /// </summary>
    public void AddSoundEffect(int frame_index,string soundResName)
    {
        frameIndex = frame_index;
        soundName = soundResName;
    }

    /// <summary>
    /// Time gathered since the last frame step. It is reset to 0 on each step.
    /// </summary>
    private float m_DeltaTime = 0f;

    /// <summary>
    /// 获取一套序列帧动画的帧数量
    /// </summary>
    public int Length { get { return SpriteFrames.Count; } }

    /// <summary>
    /// 动画是否正在播放
    /// </summary>
    public bool IsPlaying;

    /// <summary>
    /// 是否在播放完成后首尾衔接
    /// </summary>
    public bool startToEndToStart;
    /// <summary>
    /// 动画是否自动播放
    /// </summary>
    public bool AutoPlay;

    /// <summary>
    /// 是否循环播放
    /// </summary>
    public bool Loop;

    private bool bNativetSize = true;
//自适应大小  用图片大小设置 控件大小  bool值
    public void PlayFromStart(bool isNativeSize = true)
    {
        // Sets startToEndToStart, so with Loop the animation bounces between its ends. This has
        // the same effect as PlayPingPongFromStart.
        bNativetSize = isNativeSize;
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = true;
        
    }

    /// <summary>
    /// Shows the last frame and stops. An empty list makes the index -1 and the list access throws.
    /// </summary>
    public void PlayToLast()
    {
        m_NowFrame = SpriteFrames.Count-1;
        setFrame(m_NowFrame);
        IsPlaying = false;
    }

    /// <summary>
    /// Starts at frame 0 moving forward, with no bouncing.
    /// </summary>
    public void PlayReverseFromStart(bool isNativeSize = true)
    {
        bNativetSize = isNativeSize;
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = false;
    }
    /// <summary>
    /// 动画向前或者向后首尾连接播放
    /// </summary>
    /// <param name="isNativeSize">是否自适应大小</param>
    public void PlayPingPongFromStart(bool isNativeSize = true)
    {
        bNativetSize = isNativeSize;
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = true;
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

    /// <summary>
    /// Shows frame 0 and stops. Direction and flags are kept.
    /// </summary>
    public void Stop()
    {
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        IsPlaying = false;
    }

    void Awake()
    {
        m_Image = GetComponent<Image>();
    }

	// Use this for initialization
	void Start () {
	    // A call with no argument binds to the parameterless Play, so the current frame and sizing
	    // setting are kept.
	    if (AutoPlay)
	    {
	        Play();
	    }
	    else
	    {
	        IsPlaying = false;
	    }
    }



    /// <summary>
    /// Continues from the current frame toward frame 0, with no bouncing.
    /// </summary>
    public void PlayReverse()
    {
        IsPlaying = true;
        Foward = false;
        startToEndToStart = false;
    }

    /// <summary>
    /// Resumes from the current frame with the current direction and flags.
    /// </summary>
    public void Restore()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }

    }

    /// <summary>
    /// 正序播放动画
    /// </summary>
    public void	Play(bool isNativeSize = true)
    {
        // Only calls that pass an argument reach this overload. Play() with no argument goes to
        // the parameterless one.
        bNativetSize = isNativeSize;
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = false;
    }

    public void Play()
    {
        IsPlaying = true;
        Foward = true;
        startToEndToStart = false;
    }

    public void RestoreReverse()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }

    }

    public void PlayReverseToLast()
    {
        m_NowFrame = SpriteFrames.Count - 1;
        setFrame(m_NowFrame);
        IsPlaying = false;
    }

  
	// Update is called once per frame
	void Update () {
	    // While paused or empty, time is not gathered, so resuming does not step at once.
	    if (!IsPlaying||Length==0)
	    {
	        return;
	    }

	    m_DeltaTime += Time.deltaTime;

	    // With FPS 5 the threshold is 0.2 s. Resetting to 0 drops any extra time, so frames
	    // advance a little slower than FPS when the frame rate is low. FPS 0 gives infinity, so
	    // the animation never steps.
	    if (m_DeltaTime > 1f / FPS)
	    {
	        m_DeltaTime = 0f;

	        // The sound is tied to the frame being left, checked before the step.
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
	            if (Loop)
	            {
	                if (startToEndToStart)
	                {
	                    // Bounce example with Length 5: stepping to 5 gives frame 3 and reverses
	                    // direction. With Length 1, the -1 is clamped to 0.
	                    m_NowFrame = Length - 2;
	                    if (m_NowFrame < 0)
	                    {
	                        m_NowFrame = 0;
	                    }
	                    Foward = !Foward;
	                }
	                else
	                {
	                    m_NowFrame = 0;
	                }

	            }
	            else
	            {
	                // When not looping, the last frame stays on screen because setFrame is
	                // skipped.
	                IsPlaying = false;
	                return;
	            }
	        }
	        else if (m_NowFrame < 0)
	        {
	            if (Loop)
	            {
	                if (startToEndToStart)
	                {
	                    // Bounce at the start: stepping to -1 gives frame 1 and turns forward.
	                    // With Length 1, the value is clamped to 0.
	                    m_NowFrame = 1;
	                    if (m_NowFrame >= Length)
	                    {
	                        m_NowFrame = Length - 1;
	                    }
	                    Foward = !Foward;
	                }
	                else
	                {
	                    m_NowFrame = Length - 1;
	                }
	            }
	            else
	            {
	                IsPlaying = false;
	                return;
	            }
	        }

	        setFrame(m_NowFrame);
	    } //if end
	}

    /// <summary>
    /// Moves backward from the current frame, with no bouncing.
    /// </summary>
    public void PlayPositive()
    {
        IsPlaying = true;
        Foward = false;
        startToEndToStart = false;
    }

    public void SetSoundEffect(int frame, string sound)
    {
        frameIndex = frame;
        soundName = sound;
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
	    // frame_State must be a valid index into SpriteFrames.
	    m_Image.sprite = SpriteFrames[frame_State];

	    if (bNativetSize)
	    {

            m_Image.SetNativeSize();
        }


	    // Called for every frame shown, including frames set by Stop, PlayToLast and the restart
	    // methods.
	    if (curDelegete != null)
	    {
	        curDelegete(frame_State);
	    }
	}

    public delegate void FrameDelegete(int frame);

    public FrameDelegete curDelegete;

    /// <summary>
    /// The parameterless overload: keeps the current frame and plays backward.
    /// </summary>
    public void PlayReverseFromStart()
    {
        IsPlaying = true;
        Foward = false;
        startToEndToStart = false;
    }

    public void PlayAgain()
    {
        m_NowFrame = 0;
        setFrame(m_NowFrame);
        Play();
    }

    /// <summary>
    /// Only pauses. The frame and direction are kept.
    /// </summary>
    public void PlayNegtive()
    {
        IsPlaying = false;
    }

    public void Pause()
    {
        IsPlaying = false;
    }
}
