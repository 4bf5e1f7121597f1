/*
 * Runs a player's turn timer as a radial fill that grows from empty to full as time elapses,
 * tinted from blue through yellow to red. startCutTime backdates a start time from the remaining
 * milliseconds and arms Update, which recomputes the fill from real time each frame, plays the
 * time-out sound once in the last three seconds and deactivates the object when time runs out.
 */
namespace PointGame
{   
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIPointPlayerTimeCutdown : MonoBehaviour
    {
        [SerializeField]
        private Image mCutTimeImage2;

        private static Color redColor = new Color(0.89803922f, 0.3019608f, 0.3019608f);
        private static Color yellowColor = new Color(0.91764706f, 0.87058824f, 0.24313726f);
        private static Color blueColor = new Color(0.38039216f, 0.9254902f, 0.43137255f);

        /// <summary>
        /// Start time in realtimeSinceStartup seconds; real time keeps the countdown unaffected by
        /// Time.timeScale.
        /// </summary>
        private float mStartChangeTime;

        private float mTotalTime;

        private bool mIsStartFillAmount = false;
        private bool mIsPlayrLastThreeSound = false;

        private Coroutine mNoticCor;
        #region private method
        void Start()
        {
        }

        void Update()
        {
            if (this.mIsStartFillAmount)
            {
                // Deactivating the object also stops Update from running until the next
                // startCutTime.
                if ((Time.realtimeSinceStartup - this.mStartChangeTime) > this.mTotalTime)
                {
                    this.mIsStartFillAmount = false;
                    this.mCutTimeImage2.gameObject.SetActive(false);
                    this.gameObject.SetActive(false);
                }
                else
                {
                    this.mCutTimeImage2.fillAmount = (Time.realtimeSinceStartup - this.mStartChangeTime) / this.mTotalTime;
                    UpdateColor();
                    if (!this.mIsPlayrLastThreeSound)
                    {
                        if ((this.mTotalTime - (Time.realtimeSinceStartup - this.mStartChangeTime)) <= 3)
                        {
                            MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_TIME_OUT));
                            this.mIsPlayrLastThreeSound = true;
                        }
                    }
                }
            }
        }
        #endregion

        #region public method

        public void startCutTime(int times, int totalTime)
        {
            // times is the remaining and totalTime the full duration, both in milliseconds; total
            // 15000 and times 12000 put the start 3 s in the past, so Update continues from 3 s.
            this.mStartChangeTime = Time.realtimeSinceStartup - (totalTime - times) / 1000f;
            this.mTotalTime = totalTime / 1000f;
            this.gameObject.SetActive(true);
            this.mCutTimeImage2.gameObject.SetActive(true);
            // Initial fill is the elapsed fraction, 0.2 in that example, so the first frame shows
            // the right colour.
            this.mCutTimeImage2.fillAmount = (1 - (times / ((float)totalTime))) * 1;
            this.UpdateColor();
            this.mIsStartFillAmount = true;
            this.mIsPlayrLastThreeSound = false;
        }

        public void forceEnd()
        {
            this.mIsStartFillAmount = false;
            this.mCutTimeImage2.DOKill();
            // Marking the sound as played keeps it silent if the object is reactivated without a
            // new startCutTime.
            mIsPlayrLastThreeSound = true;
            this.gameObject.SetActive(false);
            this.mStartChangeTime = -1;
        }
        #endregion

        /// <summary>
        /// Fill below 0.25 is blue, 0.25 to 0.5 blends blue to yellow, 0.5 to 0.625 is yellow,
        /// 0.625 to 0.75 blends yellow to red, and 0.75 and above is red.
        /// </summary>
        public void UpdateColor()
        {
            if (mCutTimeImage2.fillAmount >= 0.75f)
            {//red
                mCutTimeImage2.color = redColor;
            }
            else if (mCutTimeImage2.fillAmount >= 0.5f)
            {
                mCutTimeImage2.color = yellowColor;
                // The factor reaches 1 at 0.75; fill 0.6875 gives 0.0625 * 8 = 0.5, halfway
                // between yellow and red.
                mCutTimeImage2.color =
                    Color.Lerp(yellowColor, redColor, 
                    mCutTimeImage2.fillAmount < 0.625f ? 0 : (mCutTimeImage2.fillAmount - 0.625f) * 8f);
            }
            else
            {
                mCutTimeImage2.color = blueColor;
                mCutTimeImage2.color = Color.Lerp(blueColor, yellowColor, mCutTimeImage2.fillAmount < 0.25f ? 0 : (mCutTimeImage2.fillAmount - 0.25f) * 4f);
            }
        }

        private void OnDestroy()
        {
            this.mCutTimeImage2 = null;
        }
    }
}
