/*
 * Runs a turn countdown. SetStartCutime or RestartCutime records when the turn began and how long
 * it lasts. Update then grows the fill of mCutTimeImage2 from 0 to 1 with real time, recolors it
 * through ChangeImageColor and plays a warning sound once in the last three seconds. When time is
 * up, it hides the whole object; StopAndHide ends the countdown early.
 */
namespace Game5
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class UIGame5PlayerTimeCutdown : MonoBehaviour
    {
        [SerializeField]
        private Image mCutTimeImage2;

        private float mStartChangeTime;
        private float mTotalTime;
        private bool mIsStartFillAmount;
        private Coroutine mNoticCor;
        /// <summary>
        /// Makes the last-three-seconds sound play once per countdown; the start calls clear it and
        /// StopAndHide sets it.
        /// </summary>
        private bool mIsPlayrLastThreeSound = false;

        private static Color redColor = new Color(0xE5 / 255f, 0x4D / 255f, 0x4D / 255f, 1);
        private static Color yellowColor = new Color(0xEA / 255f, 0xDE / 255f, 0x3E / 255f, 1);
        private static Color blueColor = new Color(0x61 / 255f, 0xEC / 255f, 0x6E / 255f, 1);

        /// <summary>
        /// Uses Time.realtimeSinceStartup, so Time.timeScale does not affect the countdown.
        /// </summary>
        private void Update()
        {
            if (mIsStartFillAmount)
            {
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    mCutTimeImage2.gameObject.SetActive(false);
                    // Deactivating the object also stops Update until the next start call.
                    this.gameObject.SetActive(false);
                }
                else
                {
                    mCutTimeImage2.fillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime * 1f;
                    ChangeImageColor();

                    if (!mIsPlayrLastThreeSound && (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime)) <= 3)
                    {
                        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_TIME_OUT));
                        mIsPlayrLastThreeSound = true;
                        UIGame5Root.GetInstance().PlayActionSound();
                    }
                }
            }
        }
        void Start()
        {

        }

        /// <summary>
        /// Both times are in milliseconds, and totalTime is the time left, so the start is
        /// backdated by the elapsed part. Example: limitTime 15000 and totalTime 12000 give 3 s
        /// elapsed of 15 s and a fill of 0.2, matching what Update computes on the next frame.
        /// limitTime is expected to be above zero, since both fill formulas divide by it.
        /// </summary>
        public void SetStartCutime(int totalTime, int limitTime)
        {
            mStartChangeTime = Time.realtimeSinceStartup - (limitTime - totalTime) / 1000f;
            mTotalTime = limitTime / 1000f;

            this.gameObject.SetActive(true);
            mCutTimeImage2.gameObject.SetActive(true);

            mCutTimeImage2.fillAmount = 1 - totalTime / (float)limitTime * 1f;
            ChangeImageColor();
            mIsStartFillAmount = true;

            mIsPlayrLastThreeSound = false;
        }
        /// <summary>
        /// Identical to SetStartCutime.
        /// </summary>
        public void RestartCutime(int totalTime, int limitTime)
        {
            mStartChangeTime = Time.realtimeSinceStartup - (limitTime - totalTime) / 1000f;
            mTotalTime = limitTime / 1000f;

            this.gameObject.SetActive(true);
            mCutTimeImage2.gameObject.SetActive(true);

            mCutTimeImage2.fillAmount = 1 - totalTime / (float)limitTime * 1f;
            ChangeImageColor();
            mIsStartFillAmount = true;

            mIsPlayrLastThreeSound = false;
        }

        /// <summary>
        /// Marks the sound as played so a hidden timer never triggers it, and kills any DOTween
        /// tweens on the image.
        /// </summary>
        public void StopAndHide()
        {
            mIsStartFillAmount = false;
            mCutTimeImage2.DOKill();
            mIsPlayrLastThreeSound = true;
            this.gameObject.SetActive(false);
            mStartChangeTime = -1f;
        }

        public void HideTimer()
        {
            StopAndHide();
        }

        private void OnDestroy()
        {
            mCutTimeImage2 = null;
        }
        /// <summary>
        /// A fill of 0.75 and above is redColor. From 0.5 it stays yellowColor until 0.625, then
        /// blends to red by (fill - 0.625) * 8, reaching red at 0.75; a fill of 0.6875 gives
        /// halfway. Below 0.5 it stays blueColor until 0.25, then blends to yellow by (fill - 0.25)
        /// * 4, reaching yellow at 0.5.
        /// </summary>
        public void ChangeImageColor()
        {
            if (mCutTimeImage2.fillAmount >= 0.75f)
            {
                mCutTimeImage2.color = redColor;
            }
            else if (mCutTimeImage2.fillAmount >= 0.5f)
            {
                mCutTimeImage2.color = yellowColor;
                mCutTimeImage2.color = Color.Lerp(yellowColor, redColor, mCutTimeImage2.fillAmount < 0.625f ? 0 : (mCutTimeImage2.fillAmount - 0.625f) * 8f);
            }
            else
            {
                mCutTimeImage2.color = blueColor;
                mCutTimeImage2.color = Color.Lerp(blueColor, yellowColor, mCutTimeImage2.fillAmount < 0.25f ? 0 : (mCutTimeImage2.fillAmount - 0.25f) * 4f);
            }
        }

        public void UpdateImageColor()
        {
            ChangeImageColor();
        }
    }
}
