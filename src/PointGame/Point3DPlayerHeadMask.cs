/*
 * Drives a radial countdown on a player's head, where the material's _Angle and color follow the
 * fraction of a turn that has passed, measured in real time. Show or Init takes the remaining and
 * total milliseconds and backdates the start so that a turn already under way resumes at the right
 * point, then arms Update. Each frame Update recomputes the fraction and repaints the mask. It
 * plays the time-out sound once when three seconds or fewer remain, and deactivates the object
 * when time runs out. Hide and Close stop the countdown and mark the sound as played.
 */
using UnityEngine;
using PointGame;

namespace PointGame
{
    /// <summary>
    /// 玩家头像遮罩
    /// </summary>
    public class Point3DPlayerHeadMask : MonoBehaviour
    {
        /// <summary>
        /// Setting _Angle and color on this material changes it for every renderer that shares it.
        /// </summary>
        [SerializeField]
        private Material m_HeadMaskMaterial = null;

        // 填充用
        private float _curFillAmount = 1f;

        // 用来记录头像开始改变的时间
        private float mStartChangeTime = 0;

        // 总时间
        private float mTotalTime = 0f;

        // 是否开始更换头像遮罩插图
        private bool mIsStartFillAmount = false;

        // 是否播放过快结束时的声音
        private bool mIsPlayrLastThreeSound = false;

        // 消息的协程
        private Coroutine mNoticCor = null;

        /// <summary>
        /// Color stops of the sweep: redColor from 0.75 up, yellowColor from 0.5 to 0.625,
        /// blueColor below 0.25, with Lerp blends between them.
        /// </summary>
        static Color redColor = new Color(229f / 255f, 77f / 255f, 77f / 255f);        //e54d4d  229 77 77
        static Color yellowColor = new Color(234f / 255f, 222f / 255f, 62f / 255f);    //eade3e  234 222 62
        static Color blueColor = new Color(97f / 255f, 236f / 255f, 110f / 255f);      //61ec6e  97 236 110

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(int a, int b)
        {
            // a is the remaining time and b the total time, both in milliseconds. Backdating the
            // start by the elapsed b - a lets Update continue mid-turn: a = 3000 and b = 10000 put
            // the start 7 s in the past with a 10 s total.
            mStartChangeTime = Time.realtimeSinceStartup - (b - a) / 1000.0f;
            mTotalTime = b / 1000.0f;
            gameObject.SetActive(true);
            gameObject.SetActive(true);

            // Elapsed fraction, the same value Update will compute, so the first frame matches: 1
            // - 3000/10000 = 0.7. It relies on b being nonzero, as does Update's division by
            // mTotalTime.
            _curFillAmount = 1f - a / (float)b * 1f;
            RefreshUIFillAmountForHeadMask();

            mIsStartFillAmount = true;

            // Re-arms the warning sound; if a is 3000 or less it plays on the very next Update.
            mIsPlayrLastThreeSound = false;
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public void Hide()
        {
            // Stops Update's countdown; the sound flag and the cleared start time stay as set here
            // until Show or Init re-arms them.
            mIsStartFillAmount = false;
            mIsPlayrLastThreeSound = true;
            gameObject.SetActive(false);
            mStartChangeTime = -1f;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            Hide();
        }

        /// <summary>
        /// 从[0,1]变化
        /// </summary>
        public void RefreshFillAmountForHeadMask()
        {
            // Paints exactly the same angle and color as RefreshUIFillAmountForHeadMask, which is
            // the variant that Init, Show and Update call.
            if (m_HeadMaskMaterial != null)
            {
                m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360);
            }

            if (_curFillAmount >= 0.75f)
            {
                m_HeadMaskMaterial.color = redColor;
            }
            else if (_curFillAmount >= 0.5f)
            {
                m_HeadMaskMaterial.color = yellowColor;

                //0.625-0.75 == 0-1
                m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, _curFillAmount < 0.625f ? 0 : ((_curFillAmount - 0.625f) * 8));
            }
            else
            {
                m_HeadMaskMaterial.color = blueColor;
                //0.25-0.5 == 0-1
                m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, _curFillAmount < 0.25f ? 0 : ((_curFillAmount - 0.25f) * 4));
            }
        }

        /// <summary>
        /// 刷新头像遮罩进度和颜色
        /// </summary>
        public void RefreshUIFillAmountForHeadMask()
        {
            if (m_HeadMaskMaterial != null)
            {
                // _Angle is the sweep in degrees, so a fill of 0.7 gives 252.
                m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360);
            }
            if (_curFillAmount >= 0.75f)
            {
                m_HeadMaskMaterial.color = redColor;
            }
            else if (_curFillAmount >= 0.5f)
            {
                // In the yellow band, t stays 0 up to 0.625 and then rises by 8 per unit to reach
                // 1 at 0.75; a fill of 0.7 gives t = 0.6, a color 60% of the way to red.
                m_HeadMaskMaterial.color = yellowColor;

                //0.625-0.75 == 0-1
                m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, _curFillAmount < 0.625f ? 0 : ((_curFillAmount - 0.625f) * 8));
            }
            else
            {
                // Below 0.5, t stays 0 up to 0.25 and then rises by 4 per unit to reach 1 at 0.5;
                // a fill of 0.4 gives t = 0.6 toward yellow.
                m_HeadMaskMaterial.color = blueColor;
                //0.25-0.5 == 0-1
                m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, _curFillAmount < 0.25f ? 0 : ((_curFillAmount - 0.25f) * 4));
            }
        }

        void Start()
        {

        }

        void OnDestroy()
        {

        }

        void Prepare()
        {

        }

        void Release()
        {

        }

        void Update()
        {
            if (mIsStartFillAmount)
            {
                // Once elapsed real time passes the total, the countdown stops and the object is
                // deactivated without a final repaint, so Unity no longer calls Update until Show
                // or Init reactivates it.
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    gameObject.SetActive(false);
                    gameObject.SetActive(false);
                    return;
                }
                // realtimeSinceStartup ignores Time.timeScale, so the sweep keeps running while
                // the game is slowed or paused.
                _curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                RefreshUIFillAmountForHeadMask();

                // Remaining time is total minus elapsed; the flag limits the time-out sound to
                // once per countdown.
                if (!mIsPlayrLastThreeSound && (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime)) <= 3)
                {
                    // 播放声音        
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_TIME_OUT));
                    mIsPlayrLastThreeSound = true;
                }
            }
        }


        /// <summary>
        /// Repeats Update's step line for line.
        /// </summary>
        void UpdateForUI()
        {
            if (mIsStartFillAmount)
            {
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    gameObject.SetActive(false);
                    gameObject.SetActive(false);
                    return;
                }
                _curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                RefreshUIFillAmountForHeadMask();
                if (!mIsPlayrLastThreeSound && (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime)) <= 3)
                {
                    // 播放声音        
                    MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_TIME_OUT));
                    mIsPlayrLastThreeSound = true;
                }
            }
        }

        /// <summary>
        /// 初始化 用来传参
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public void Show(int a, int b)
        {
            // Same setup as Init, with a as the remaining and b as the total milliseconds.
            mStartChangeTime = Time.realtimeSinceStartup - (b - a) / 1000.0f;
            mTotalTime = b / 1000.0f;
            gameObject.SetActive(true);
            gameObject.SetActive(true);

            _curFillAmount = 1f - a / (float)b * 1f;
            RefreshUIFillAmountForHeadMask();

            mIsStartFillAmount = true;

            mIsPlayrLastThreeSound = false;

        }

    }
}
