/*
 * Drives one player's end-of-round result display by turning on or off a win text, a light
 * background, a particle effect and a special-hand banner, and by picking which banner image to
 * show. ShowResult, ShowWinResult and HideResult switch these shared objects. The first two both
 * route through UpdateSpecialWinText, which matches a localized hand name against LocManager texts
 * and then passes the same string to PlayeSpecialHandWinSound. Because both matchers compare
 * display text, callers must pass the exact string LocManager returns for the current language.
 * GetWinPotType is a separate static lookup from a numeric pot result to one of the label
 * constants.
 */
namespace PointGame
{   
    using UnityEngine;

    public class UIPointPlayerResult : MonoBehaviour
    {
        #region const
        /// <summary>
        /// Display labels returned by GetWinPotType; they are fixed English strings, not localized
        /// through LocManager.
        /// </summary>
        public const string TYPE_WIN_SINGLE = "Winner";
        public const string TYPE_WIN_SPLIT_POT = "Split Pot Winner";
        public const string TYPE_WIN_BIG_CHIP = "Big Chip Winner";
        public const string TYPE_WIN_SIDE_POT = "Side Pot Winner";
        public const string TYPE_WIN_SPLIT_SIDE_POT = "Split Side Pot Winner";
        public const string TYPE_WIN_MAIN = "Main Pot Winner";
        public const string TYPE_WIN_SPLIT_MAIN_POT = "Split Main Pot Winner";
        #endregion

        /// <summary>
        /// Banner images indexed by UpdateSpecialWinText as 0 qiuqiu, 1 big series, 2 small series,
        /// 3 twin series and 4 six god, so this array must be assigned with at least five entries.
        /// </summary>
        [SerializeField]
        private GameObject[] mWinTextImg;
        [SerializeField]
        private GameObject mWinTextGameObject;
        [SerializeField]
        private GameObject mWinParticale;
        [SerializeField]
        private GameObject mSpecialWinTextGo;
        [SerializeField]
        private GameObject mLightBgGo;

        void Start()
        {

        }

        private int mOriginalWinTextSize = -1;
        private int mOriginalSpecialWinTextSize = -1;


        /// <summary>
        /// Plays the effect sound for a localized hand name; the qiuqiu name and any unmatched
        /// string fall through every branch and play nothing.
        /// </summary>
        private void PlayeSpecialHandWinSound(string key)
        {
            #region auido
            if (key == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_SMALL_SERIES));
            }
            else if (key == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_BI_SERIES));
            }
            else if (key == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_TWIN_SERIES));
            }
            else if (key == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD))
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(DominoSoundId.DOMINO_SIX_GOD));
            }
            #endregion
        }

        #region public method
        //here to hide the result
        public void HideResult()
        {
            // Each reference is null-checked, so any of these four objects may be left unassigned
            // in the Inspector.
            if (this.mWinTextGameObject != null)
            {
                this.mWinTextGameObject.SetActive(false);
            }
            if (this.mLightBgGo != null)
            {
                this.mLightBgGo.SetActive(false);
            }
            if (this.mWinParticale != null)
            {
                this.mWinParticale.SetActive(false);
            }
            if (this.mSpecialWinTextGo != null)
            {
                this.mSpecialWinTextGo.SetActive(false);
            }
        }

        /// <summary>
        /// Picks the banner from a numeric special hand type; the winTypeName argument plays no
        /// part in the result.
        /// </summary>
        public void ShowResult(int specialType, string winTypeName = null)
        {
            if (this.mWinTextGameObject != null)
            {
                this.mWinTextGameObject.SetActive(true);
            }
            if (this.mLightBgGo != null)
            {
                this.mLightBgGo.SetActive(true);
            }
            string keyWinTypeName;
            // Maps 2 to big series, 3 to small series, 4 to twin series and 5 to six god; any
            // other value, such as 0 or 1, yields an empty name, which makes UpdateSpecialWinText
            // hide the banner.
            switch (specialType)
            {
            case 2:
                keyWinTypeName = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                break;
            case 3:
                keyWinTypeName = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                break;
            case 4:
                keyWinTypeName = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                break;
            case 5:
                keyWinTypeName = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD);
                break;
            default:
                keyWinTypeName = string.Empty;
                break;
            }
            UpdateSpecialWinText(keyWinTypeName);
            if (this.mWinParticale != null)
            {
                this.mWinParticale.SetActive(true);
                // Only a ParticleSystem on the particle object itself is played; the object is
                // still activated if it has none.
                ParticleSystem ps = mWinParticale.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    ps.Play();
                }
            }
        }

        /// <summary>
        /// Unlike ShowResult this takes an already localized name and never touches the particle
        /// effect; on a loss it hides the banner directly instead of going through
        /// UpdateSpecialWinText.
        /// </summary>
        public void ShowWinResult(bool isWin, string winTypeName = null)
        {
            if (isWin)
            {
                UpdateSpecialWinText(winTypeName);
                if (this.mWinTextGameObject != null)
                {
                    this.mWinTextGameObject.SetActive(true);
                }
                if (this.mLightBgGo != null)
                {
                    this.mLightBgGo.SetActive(true);
                }
            }
            else
            {
                if (this.mWinTextGameObject != null)
                {
                    this.mWinTextGameObject.SetActive(false);
                }
                if (this.mLightBgGo != null)
                {
                    this.mLightBgGo.SetActive(false);
                }
                if (this.mSpecialWinTextGo != null)
                {
                    this.mSpecialWinTextGo.SetActive(false);
                }
            }
        }

        /// <summary>
        /// A null or empty name hides the banner; any other name shows the banner container even
        /// when no image matches, and still reaches the sound method.
        /// </summary>
        private void UpdateSpecialWinText(string winTypeName)
        {
            if (!string.IsNullOrEmpty(winTypeName))
            {
                if (this.mSpecialWinTextGo != null)
                {
                    this.mSpecialWinTextGo.SetActive(true);
                    // Clears every image first so that at most one stays visible after the match
                    // below.
                    for (int i = 0; i < this.mWinTextImg.Length; i++)
                    {
                        mWinTextImg[i].gameObject.SetActive(false);
                    }

                    // Comparisons are against the localized text, so a name produced under a
                    // different language setting matches nothing and leaves all images hidden.
                    if (winTypeName == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_QIUQIU))
                    {
                        mWinTextImg[0].gameObject.SetActive(true);
                    }
                    else if (winTypeName == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_BIG_SERIES))
                    {
                        mWinTextImg[1].gameObject.SetActive(true);
                    }
                    else if (winTypeName == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SMALL_SERIES))
                    {
                        mWinTextImg[2].gameObject.SetActive(true);
                    }
                    else if (winTypeName == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_TWIN_SERIES))
                    {
                        mWinTextImg[3].gameObject.SetActive(true);
                    }
                    else if (winTypeName == MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME5_WIN_TYPE_SIX_GOD))
                    {
                        mWinTextImg[4].gameObject.SetActive(true);
                    }
                    PlayeSpecialHandWinSound(winTypeName);
                }
            }
            else
            {
                if (this.mSpecialWinTextGo != null)
                {
                    this.mSpecialWinTextGo.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Maps 7 down to 1 onto the label constants; for example, 5 gives "Split Side Pot Winner".
        /// </summary>
        public static string GetWinPotType(int potResult)
        {
            if (potResult == 7)
            {
                return TYPE_WIN_SPLIT_MAIN_POT;
            }
            else if (potResult == 6)
            {
                return TYPE_WIN_MAIN;
            }
            else if (potResult == 5)
            {
                return TYPE_WIN_SPLIT_SIDE_POT;
            }
            else if (potResult == 4)
            {
                return TYPE_WIN_SIDE_POT;
            }
            else if (potResult == 3)
            {
                return TYPE_WIN_BIG_CHIP;
            }
            else if (potResult == 2)
            {
                return TYPE_WIN_SPLIT_POT;
            }
            else if (potResult == 1)
            {
                return TYPE_WIN_SINGLE;
            }
            // Any value outside 1 to 7, including 0 or negatives, falls back to the single winner
            // label.
            return TYPE_WIN_SINGLE;
        }
        #endregion
        private void OnDisable()
        {
        }
        private void OnEnable()
        {
        }
        /// <summary>
        /// Drops the serialized references when the component is destroyed; mWinTextImg is left as
        /// it is.
        /// </summary>
        private void OnDestroy()
        {
            this.mWinTextGameObject = null;
            this.mLightBgGo = null;
            this.mWinParticale = null;
            this.mSpecialWinTextGo = null;
        }
    }

}
