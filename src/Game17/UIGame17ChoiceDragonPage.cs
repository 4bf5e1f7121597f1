/*
 * Drives the dragon-choice page in a horizontal and a vertical layout that are kept in step. Start
 * wires every choice button in both layouts to ChooseDragon, which hands the chosen dragon type to
 * UIGame17Root, and subscribes to orientation changes so the fire particles' sort order is
 * reapplied. ShowPage maps a dragon type to one animation and fire particle per layout and runs a
 * coroutine for each; only the horizontal one plays sound and calls the caller's callback.
 * ResetPage stops those coroutines, stops every animation and particle, and refreshes the
 * free-game count shown in both layouts. The two coroutine handles are the shared state that links
 * ShowPage to the stop path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    public sealed class UIGame17ChoiceDragonPage : MonoBehaviour
    {
        #region UI Variable
        /// <summary>
        /// Source of orientation-change events; when it is unassigned, the sort order is applied
        /// only from OnEnable.
        /// </summary>
        [SerializeField]
        UIWhirlScp m_whirlScp;

        /// <summary>
        /// Button position in either array is used as an index into Game17Def.vFiveDragonTypes, so
        /// button order must match that array's order.
        /// </summary>
        [Header("Horizontal")]
        [SerializeField]
        Button[] m_ChoiceDragonButton;
        [SerializeField]
        UISpriteAnimation m_DragonWhiteAni, m_DragonRedAni, m_DragonBlackAni, m_DragonYellowAni, m_DragonBlueAni;
        [SerializeField]
        ParticleSystem m_DragonFireWhitePS, m_DragonFireRedPS, m_DragonFireBlackPS, m_DragonFireBluePS, m_DragonFireYellowPS;
        [SerializeField]
        Canvas m_DragonCanvas;
        [SerializeField]
        UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectText;

        [Header("Vertical")]
        [Space(10)]
        [SerializeField]
        Button[] m_ChoiceDragonButtonV;
        [SerializeField]
        UISpriteAnimation m_DragonWhiteAniV, m_DragonRedAniV, m_DragonBlackAniV, m_DragonYellowAniV, m_DragonBlueAniV;
        [SerializeField]
        ParticleSystem m_DragonFireWhitePSV, m_DragonFireRedPSV, m_DragonFireBlackPSV, m_DragonFireBluePSV, m_DragonFireYellowPSV;
        [SerializeField]
        Canvas m_DragonCanvasV;
        [SerializeField]
        UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectTextV;
        #endregion

        /// <summary>
        /// Handles of the latest ShowPage coroutines for each layout, kept so
        /// StopAllCoroutinesAnimation can stop them; each ShowPage call overwrites them, so stop
        /// before showing again.
        /// </summary>
        Coroutine _curAniCor;
        Coroutine _curAniCorV;

        #region Unity UI Function
        void Start()
        {
            // 設置角色選擇按鈕
            if (m_ChoiceDragonButton != null)
            {
                for (int i = 0; i < m_ChoiceDragonButton.Length; i++)
                {
                    // The C# for-loop variable is shared across iterations, so without this copy
                    // every listener would see the final value of i instead of its own button
                    // index.
                    int index = i;
                    m_ChoiceDragonButton[i].onClick.AddListener(() =>
                    {
                        ChooseDragon(index);
                    });
                }
            }

            // 設置角色選擇按鈕V
            if (m_ChoiceDragonButtonV != null)
            {
                for (int i = 0; i < m_ChoiceDragonButtonV.Length; i++)
                {
                    int index = i;
                    // Vertical buttons reuse the same indices, so button 2 in either layout
                    // selects vFiveDragonTypes[2].
                    m_ChoiceDragonButtonV[i].onClick.AddListener(() =>
                    {
                        ChooseDragon(index);
                    });
                }
            }

            if(m_whirlScp != null)
            {
                m_whirlScp.AddOrientationChangeListener(Whirl_Change);
            }
        }

        /// <summary>
        /// Runs on every enable, not only the first, so the sort order is reapplied each time the
        /// page is shown again.
        /// </summary>
        private void OnEnable()
        {
            // delay 0.01s call sort order layer
            this.Invoke(nameof(ChangeParticleSystemOrderLayer), 0.01f);
        }
        #endregion

        #region Private function
        /// <summary>
        /// Assigns each horizontal fire particle the horizontal canvas and each vertical one the
        /// vertical canvas through UtilityFunctions.SetParticleSystemOrderLayer.
        /// </summary>
        private void ChangeParticleSystemOrderLayer()
        {
            // The whole method is skipped when the horizontal canvas is missing, including the
            // vertical particles.
            if (m_DragonCanvas == null)
                return;

            // 脫離Canvas，以利調整層級優先度
            if (m_DragonFireWhitePS != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireWhitePS, m_DragonCanvas);
            if (m_DragonFireWhitePSV != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireWhitePSV, m_DragonCanvasV);

            if (m_DragonFireRedPS != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireRedPS, m_DragonCanvas);
            if (m_DragonFireRedPSV != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireRedPSV, m_DragonCanvasV);

            if (m_DragonFireBlackPS != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireBlackPS, m_DragonCanvas);
            if (m_DragonFireBlackPSV != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireBlackPSV, m_DragonCanvasV);

            if (m_DragonFireBluePS != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireBluePS, m_DragonCanvas);
            if (m_DragonFireBluePSV != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireBluePSV, m_DragonCanvasV);
            
            if (m_DragonFireYellowPS != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireYellowPS, m_DragonCanvas);
            if (m_DragonFireYellowPSV != null)
                UtilityFunctions.SetParticleSystemOrderLayer(m_DragonFireYellowPSV, m_DragonCanvasV);
        }
        #endregion

        #region Public Function
        /// <summary>
        /// Calling CompareTo on a null dragonType throws a NullReferenceException; a type matching
        /// no entry leaves all four references null, so both coroutines end at once and action is
        /// never invoked.
        /// </summary>
        internal void ShowPage(string dragonType, Action action)
        {
            UISpriteAnimation CurDragonAnimation = null;
            ParticleSystem CurDragonFireParticle = null;
            UISpriteAnimation CurDragonAnimationV = null;
            ParticleSystem CurDragonFireParticleV = null;

            // Matching uses ordinal-insensitive culture comparison via CompareTo, so the strings
            // must equal an entry of vFiveDragonTypes exactly under the current culture.
            if (dragonType.CompareTo(Game17Def.vFiveDragonTypes[0]) == 0)
            {
                CurDragonAnimation = m_DragonWhiteAni;
                CurDragonFireParticle = m_DragonFireWhitePS;
                CurDragonAnimationV = m_DragonWhiteAniV;
                CurDragonFireParticleV = m_DragonFireWhitePSV;
            }
            else if (dragonType.CompareTo(Game17Def.vFiveDragonTypes[1]) == 0)
            {
                CurDragonAnimation = m_DragonRedAni;
                CurDragonFireParticle = m_DragonFireRedPS;
                CurDragonAnimationV = m_DragonRedAniV;
                CurDragonFireParticleV = m_DragonFireRedPSV;
            }
            else if (dragonType.CompareTo(Game17Def.vFiveDragonTypes[2]) == 0)
            {
                CurDragonAnimation = m_DragonBlackAni;
                CurDragonFireParticle = m_DragonFireBlackPS;
                CurDragonAnimationV = m_DragonBlackAniV;
                CurDragonFireParticleV = m_DragonFireBlackPSV;
            }
            else if (dragonType.CompareTo(Game17Def.vFiveDragonTypes[4]) == 0)
            {
                CurDragonAnimation = m_DragonYellowAni;
                CurDragonFireParticle = m_DragonFireYellowPS;
                CurDragonAnimationV = m_DragonYellowAniV;
                CurDragonFireParticleV = m_DragonFireYellowPSV;
            }
            else if (dragonType.CompareTo(Game17Def.vFiveDragonTypes[3]) == 0)
            {
                CurDragonAnimation = m_DragonBlueAni;
                CurDragonFireParticle = m_DragonFireBluePS;
                CurDragonAnimationV = m_DragonBlueAniV;
                CurDragonFireParticleV = m_DragonFireBluePSV;
            }

            // Only the horizontal coroutine carries the callback and the sound flag, so the
            // callback fires once and the sound plays once even though both layouts animate.
            _curAniCor = StartCoroutine(waitShowAni(CurDragonAnimation, CurDragonFireParticle, action, true));
            _curAniCorV = StartCoroutine(waitShowAni(CurDragonAnimationV, CurDragonFireParticleV,null, false));
        }

        /// <summary>
        /// Stopping comes before the count refresh so no running coroutine can hide particles or
        /// canvases after the page has been reset.
        /// </summary>
        internal void ResetPage(int times)
        {
            StopAllCoroutinesAnimation();
            ShowFreeGameAllowTimesAtSelectPage(times);
        }
        #endregion

        #region private function
        private void ChooseDragon(int index)
        {
            // Indices outside the array are ignored, so extra buttons beyond the number of dragon
            // types do nothing.
            if (index < 0 || index >= Game17Def.vFiveDragonTypes.Length)
                return;

            UIGame17Root.GetInstance().StartGame(Game17Def.vFiveDragonTypes[index]);
        }

        /// <summary>
        /// Stopping a coroutine leaves its particle in whatever state it had, so each particle is
        /// also stopped and its GameObject deactivated here.
        /// </summary>
        internal void StopAllCoroutinesAnimation()
        {
            // StopCoroutine is only called on the stored handles, so coroutines started by earlier
            // ShowPage calls whose handles were overwritten keep running.
            if (_curAniCor != null)
            {
                StopCoroutine(_curAniCor);
            }
            if (_curAniCorV != null)
            {
                StopCoroutine(_curAniCorV);
            }

            if (m_DragonWhiteAni != null)
            {
                m_DragonWhiteAni.Stop();
            }
            if (m_DragonWhiteAniV != null)
            {
                m_DragonWhiteAniV.Stop();
            }
            if (m_DragonFireWhitePS != null)
            {
                m_DragonFireWhitePS.Stop();
                m_DragonFireWhitePS.gameObject.SetActive(false);
            }
            if (m_DragonFireWhitePSV != null)
            {
                m_DragonFireWhitePSV.Stop();
                m_DragonFireWhitePSV.gameObject.SetActive(false);
            }

            if (m_DragonRedAni != null)
            {
                m_DragonRedAni.Stop();
            }
            if (m_DragonRedAniV != null)
            {
                m_DragonRedAniV.Stop();
            }
            if (m_DragonFireRedPS != null)
            {
                m_DragonFireRedPS.Stop();
                m_DragonFireRedPS.gameObject.SetActive(false);
            }
            if (m_DragonFireRedPSV != null)
            {
                m_DragonFireRedPSV.Stop();
                m_DragonFireRedPSV.gameObject.SetActive(false);
            }

            if (m_DragonBlackAni != null)
            {
                m_DragonBlackAni.Stop();
            }
            if (m_DragonBlackAniV != null)
            {
                m_DragonBlackAniV.Stop();
            }
            if (m_DragonFireBlackPS != null)
            {
                m_DragonFireBlackPS.Stop();
                m_DragonFireBlackPS.gameObject.SetActive(false);
            }
            if (m_DragonFireBlackPSV != null)
            {
                m_DragonFireBlackPSV.Stop();
                m_DragonFireBlackPSV.gameObject.SetActive(false);
            }

            if (m_DragonYellowAni != null)
            {
                m_DragonYellowAni.Stop();
            }
            if (m_DragonYellowAniV != null)
            {
                m_DragonYellowAniV.Stop();
            }
            if (m_DragonFireBluePS != null)
            {
                m_DragonFireBluePS.Stop();
                m_DragonFireBluePS.gameObject.SetActive(false);
            }
            if (m_DragonFireBluePSV != null)
            {
                m_DragonFireBluePSV.Stop();
                m_DragonFireBluePSV.gameObject.SetActive(false);
            }

            if (m_DragonBlueAni != null)
            {
                m_DragonBlueAni.Stop();
            }
            if (m_DragonBlueAniV != null)
            {
                m_DragonBlueAniV.Stop();
            }
            if (m_DragonFireYellowPS != null)
            {
                m_DragonFireYellowPS.Stop();
                m_DragonFireYellowPS.gameObject.SetActive(false);
            }
            if (m_DragonFireYellowPSV != null)
            {
                m_DragonFireYellowPSV.Stop();
                m_DragonFireYellowPSV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A count of zero or below hides the text in both layouts, yet the text value is still
        /// written; for example times 3 shows "3", and times 0 hides a text holding "0".
        /// </summary>
        internal void ShowFreeGameAllowTimesAtSelectPage(int times)
        {
            // Unity's bool conversion on a UnityEngine.Object is false both for an unassigned
            // field and for a destroyed object.
            if (m_FreeGameAllowTimeAtSelectText)
            {
                m_FreeGameAllowTimeAtSelectText.gameObject.SetActive(times > 0);
                m_FreeGameAllowTimeAtSelectText.text = times.ToString();
            }

            if (m_FreeGameAllowTimeAtSelectTextV)
            {
                m_FreeGameAllowTimeAtSelectTextV.gameObject.SetActive(times > 0);
                m_FreeGameAllowTimeAtSelectTextV.text = times.ToString();
            }
        }
        #endregion

        #region private Coroutine
        /// <summary>
        /// Timeline with D as DragonShowDelayTime and L as DragonShowAniTimeLen: the sprite
        /// animation starts at once, the fire appears after D, both canvases hide after D + L, the
        /// fire hides and onFinished runs after D + 2L; for D = 1 and L = 2 the callback fires at 5
        /// seconds. Without a particle onFinished runs after D; without an animation it never runs.
        /// </summary>
        private IEnumerator waitShowAni(UISpriteAnimation dragonAnimation, ParticleSystem fireParticle, Action onFinished, bool playSound = false)
        {
            if (dragonAnimation != null)
            {
                // Play is passed true as its argument; the animation is started before the delay,
                // so it is already visible while the fire waits.
                dragonAnimation.Play(true);

                yield return new WaitForSeconds(UIGame17Def.DragonShowDelayTime);

                if (fireParticle != null)
                {
                    if (playSound)
                    {
                        // The sound name is resolved through LocManager each time, then played by
                        // SoundManager at the moment the fire appears.
                        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.FIVEDRAGON_FREEGAME_FIRE));
                    }

                    // The particle's GameObject is activated before Play because
                    // StopAllCoroutinesAnimation deactivates it.
                    fireParticle.gameObject.SetActive(true);

                    fireParticle.Play();
                    yield return new WaitForSeconds(UIGame17Def.DragonShowAniTimeLen);

                    // Both canvases are hidden by whichever coroutine reaches this point, so the
                    // horizontal run also hides the vertical canvas and the reverse.
                    if (m_DragonCanvas != null)
                        m_DragonCanvas.gameObject.SetActive(false);
                    if (m_DragonCanvasV != null)
                        m_DragonCanvasV.gameObject.SetActive(false);

                    yield return new WaitForSeconds(UIGame17Def.DragonShowAniTimeLen);
                    fireParticle.gameObject.SetActive(false);
                }

                onFinished?.Invoke();
            }
        }
        #endregion

        #region event call back
        /// <summary>
        /// Registered in Start; the mode value is not read, as any orientation change reapplies the
        /// particle sort order for both layouts.
        /// </summary>
        private void Whirl_Change(UIWhirlScp.WindowsMode whirlState)
        {
            ChangeParticleSystemOrderLayer();
        }
        #endregion
    }
}
