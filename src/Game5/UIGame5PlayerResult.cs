/*
 * Drives a player's end-of-round win display: a win text object, a light background, a particle
 * effect and a special-win panel whose child images mark a named combination. ShowWinner and
 * ShowNormalResult both pass through WinSequencce. It picks the image by comparing the given text
 * with localized strings from LocManager, then hands the same text to WinMusic for the matching
 * sound. ResetWinText and ResetResult hide the text, background and panel and stop the particles.
 * GetCpWinTypeStr separately turns a numeric pot-result flag into an English label.
 */
namespace Game5
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame5PlayerResult : MonoBehaviour
    {
        /// <summary>
        /// WinSequencce indexes these by the LanguageId key the text matches: 0 QIUQIU, 1
        /// BIG_SERIES, 2 SMALL_SERIES, 3 TWIN_SERIES, 4 SIX_GOD. A matched text therefore needs at
        /// least five entries here.
        /// </summary>
        [SerializeField]
        private Image[] mWinTextImg;
        [SerializeField]
        private GameObject mWinTextGameObject;
        [SerializeField]
        private GameObject mWinParticale;
        [SerializeField]
        private GameObject mSpecialWinTextGo;
        [SerializeField]
        private GameObject mLightBgGo;

        private int mOriginalWinTextSize = -1;
        private int mOriginalSpecialWinTextSize = -1;

        /// <summary>
        /// The trailing numbers are the flags GetCpWinTypeStr maps onto each label.
        /// </summary>
        public const string TYPE_WIN_SINGLE = "Winner";//1
        public const string TYPE_WIN_SPLIT_POT = "Split Pot Winner";//2
        public const string TYPE_WIN_BIG_CHIP = "Big Chip Winner";//3
        public const string TYPE_WIN_SIDE_POT = "Side Pot Winner";//4
        public const string TYPE_WIN_SPLIT_SIDE_POT = "Split Side Pot Winner";//5
        public const string TYPE_WIN_MAIN = "Main Pot Winner";//6
        public const string TYPE_WIN_SPLIT_MAIN_POT = "Split Main Pot Winner";//7


        private void OnEnable()
        {
        }

        /// <summary>
        /// Hides the win text, light background and special panel and halts the particles, skipping
        /// any field left unassigned. When the particle object is assigned, it is expected to carry
        /// a ParticleSystem, since that component is used without a check here.
        /// </summary>
        public void ResetWinText()
        {
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(false);
            }
            if (mLightBgGo != null)
            {
                mLightBgGo.SetActive(false);
            }

            if (mWinParticale != null)
            {
                mWinParticale.GetComponent<ParticleSystem>().Stop();
                mWinParticale.SetActive(false);
            }

            if (mSpecialWinTextGo != null)
            {
                mSpecialWinTextGo.SetActive(false);
            }
        }

        void Start()
        {
        }
        private void OnDisable()
        {
        }

        /// <summary>
        /// Clears the serialized references. Each display step here is behind a null check, so a
        /// call arriving after destruction changes nothing on screen.
        /// </summary>
        private void OnDestroy()
        {
            mWinTextGameObject = null;
            mLightBgGo = null;
            mWinParticale = null;
            mSpecialWinTextGo = null;
        }

        /// <summary>
        /// Same steps as ResetWinText; either one clears the display before the next round.
        /// </summary>
        public void ResetResult()
        {
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(false);
            }
            if (mLightBgGo != null)
            {
                mLightBgGo.SetActive(false);
            }

            if (mWinParticale != null)
            {
                mWinParticale.GetComponent<ParticleSystem>().Stop();
                mWinParticale.SetActive(false);
            }

            if (mSpecialWinTextGo != null)
            {
                mSpecialWinTextGo.SetActive(false);
            }
        }

        /// <summary>
        /// Maps a flag from 1 to 7 onto the labels declared above. Any other value, including 0,
        /// negatives or anything above 7, falls back to TYPE_WIN_SINGLE. For example, 5 returns
        /// "Split Side Pot Winner" and 9 returns "Winner".
        /// </summary>
        public static string GetCpWinTypeStr(int winTypeFlag)
        {
            if (winTypeFlag == 7) {
                return TYPE_WIN_SPLIT_MAIN_POT;
            } else if (winTypeFlag == 6) {
                return TYPE_WIN_MAIN;
            } else if (winTypeFlag == 5) {
                return TYPE_WIN_SPLIT_SIDE_POT;
            } else if (winTypeFlag == 4) {
                return TYPE_WIN_SIDE_POT;
            } else if (winTypeFlag == 3) {
                return TYPE_WIN_BIG_CHIP;
            } else if (winTypeFlag == 2) {
                return TYPE_WIN_SPLIT_POT;
            } else if (winTypeFlag == 1) {
                return TYPE_WIN_SINGLE;
            } else {
                return TYPE_WIN_SINGLE;
            }
        }

        /// <summary>
        /// Same mapping as GetCpWinTypeStr, under another name.
        /// </summary>
        public static string GetWinTypeStr(int winTypeFlag)
        {
            return GetCpWinTypeStr(winTypeFlag);
        }

        /// <summary>
        /// 是否显示赢家
        /// </summary>
        public void ShowWinner(bool show, string specialWinText = null)
        {
            // When shown, WinSequencce runs first, so the special panel and its image are settled
            // before the win text and light background appear.
            if (show)
            {
                WinSequencce(specialWinText);// 文字显示

                if (mWinTextGameObject != null)
                {
                    mWinTextGameObject.SetActive(true);
                }
                if (mLightBgGo != null)
                {
                    mLightBgGo.SetActive(true);
                }
            }
            else
            {
                // Hiding covers the text, light background and special panel but leaves the
                // particle effect as it is; ResetResult or ResetWinText stops that.
                if (mWinTextGameObject != null)
                {
                    mWinTextGameObject.SetActive(false);
                }
                if (mLightBgGo != null)
                {
                    mLightBgGo.SetActive(false);
                }
                if (mSpecialWinTextGo != null)
                {
                    mSpecialWinTextGo.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Passes straight to ShowWinner.
        /// </summary>
        public void ShowWinnerState(bool show, string specialWinText = null)
        {
            ShowWinner(show, specialWinText);
        }

        /// <summary>
        /// Unlike ShowWinner, this chooses the special text itself from winType and also starts the
        /// particle effect.
        /// </summary>
        public void ShowNormalResult(int winType, string specialWinText = null)
        {
            if (mWinTextGameObject != null)
            {
                mWinTextGameObject.SetActive(true);
            }
            if (mLightBgGo != null)
            {
                mLightBgGo.SetActive(true);
            }

            string str = string.Empty;
            // Only 2 to 5 name a combination. Any other winType leaves the text empty, which makes
            // WinSequencce hide the special panel and play no sound. Example: winType 4 yields the
            // TWIN_SERIES text, so image 3 shows and the twin series sound plays.
            switch (winType)
            {
                case 2:
                    str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                    break;
                case 3:
                    str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                    break;
                case 4:
                    str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                    break;
                case 5:
                    str = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD);
                    break;
                default:
                    str = string.Empty;
                    break;
            }

            WinSequencce(str);// 文字显示

            if (mWinParticale != null)
            {
                mWinParticale.SetActive(true);
                ParticleSystem pa = mWinParticale.GetComponent<ParticleSystem>();
                // The component is checked here, so an object without a ParticleSystem is still
                // shown without error.
                if (pa != null)
                {
                    pa.Play();
                }
            }
        }

        /// <summary>
        /// Passes straight to ShowNormalResult.
        /// </summary>
        public void ShowResult(int winType, string specialWinText = null)
        {
            ShowNormalResult(winType, specialWinText);
        }

        /// <summary>
        /// 赢时 文字显示
        /// </summary>
        private void WinSequencce(string specialWinText)
        {
            // Null or empty text hides the special panel. Otherwise the panel is shown only if it
            // is assigned; with no panel, neither the images nor the sound are handled.
            if (!string.IsNullOrEmpty(specialWinText))
            {
                if (mSpecialWinTextGo != null)
                {
                    mSpecialWinTextGo.SetActive(true);
                    // Every image is hidden first so that at most one stays visible after the
                    // matching below. Text matching none of the five keys leaves all of them
                    // hidden.
                    for (int i = 0; i < mWinTextImg.Length; i++)
                    {
                        mWinTextImg[i].gameObject.SetActive(false);
                    }

                    // Matching compares against LocManager's current text for each key. Callers
                    // must therefore pass text obtained from the same GetText in the same
                    // language; a string from another language matches nothing.
                    if (specialWinText == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_QIUQIU))
                    {
                        mWinTextImg[0].gameObject.SetActive(true);
                    }
                    else if (specialWinText == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES))
                    {
                        mWinTextImg[1].gameObject.SetActive(true);
                    }
                    else if (specialWinText == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES))
                    {
                        mWinTextImg[2].gameObject.SetActive(true);
                    }
                    else if (specialWinText == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES))
                    {
                        mWinTextImg[3].gameObject.SetActive(true);
                    }
                    else if (specialWinText == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD))
                    {
                        mWinTextImg[4].gameObject.SetActive(true);
                    }

                    // The sound is chosen from the same text. The QIUQIU text shows an image but
                    // has no branch in WinMusic, so it plays nothing.
                    WinMusic(specialWinText);
                }
            }
            else
            {
                if (mSpecialWinTextGo != null)
                {
                    mSpecialWinTextGo.SetActive(false);
                }
            }

        }
        /// <summary>
        /// 胜利 音效
        /// </summary>
        private void WinMusic(string specialWinText)
        {
            // Plays one effect for each of the three series texts and the six-god text; any other
            // text plays nothing.
            if (specialWinText == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_SMALL_SERIES));
            }
            else if (specialWinText == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_BI_SERIES));
            }
            else if (specialWinText == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_TWIN_SERIES));
            }
            else if (specialWinText == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_SIX_GOD));
            }
        }
    }
}
