/*
 * Shows one slot-machine entry in a room list. ApplySlotUnit switches between the "has game" and
 * "no game" object groups and writes the player count. For the game whose id matches
 * UIRoomSlotMachine.GameDragonId, it parses the JSON private data and tweens two image-number
 * texts toward the new jackpot values. When m_IsNeedUseFake is set, real jackpot values are
 * ignored: OnEnable seeds both texts with fixed numbers, and StartCountJump chains random count
 * tweens around them until OnDisable kills every tween in the list.
 */
using ClientProto;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    internal sealed class UIRoomSlotMachineItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_HaveGameAndShowRoot;

        [SerializeField]
        private GameObject m_NoGameAndHideRoot;

        [SerializeField]
        private GameObject m_HaveGamePSRootGo;

        [SerializeField]
        private UIGame17ImageNumberText m_TopImgText;

        [SerializeField]
        private UIGame17ImageNumberText m_BotImgText;

        [SerializeField]
        private Text m_TotalPlayerText;

        [SerializeField]
        private bool m_IsNeedUseFake;

        [SerializeField]
        private string m_CurGameId = "-1";

        private Tweener _topTextTweener;

        private Tweener _botTextTweener;

        private List<Tween> _countJumpTweenLst;

        /// <summary>
        /// Counts the shown number from its current text value to value over
        /// Const17New.IntervalForUpdateJackPot seconds, flooring each interpolated float to a whole
        /// number; text that does not parse starts the count at 0.
        /// </summary>
        private void TweenJackpotText(
          UIGame17ImageNumberText target,
          long value,
          Tweener tweener)
        {
            if (tweener != null)
                tweener.Kill(false);
            long result = 0;
            long.TryParse(target.text, out result);
            tweener = DOTween.To(x =>
            {
                long num = (long)Mathf.Floor(x);
                target.text = num.ToString();
            }, result, value, Const17New.IntervalForUpdateJackPot).OnComplete(delegate
            {
                tweener = null;
            });
        }

        internal string GetCurrentGameId()
        {
            return this.m_CurGameId;
        }

        internal void ClearSlot()
        {
            this.SetHasGame(false);
        }

        internal void ApplySlotUnit(
          SoltUnitInfo unitInfo)
        {
            if (unitInfo == null)
            {
                this.SetHasGame(false);
            }
            else
            {
                this.SetHasGame(true);
                if (m_TotalPlayerText != null)
                    this.m_TotalPlayerText.text = unitInfo.playerCnt.ToString();
                // CompareTo returns 0 only for an equal id, so every other game stops after the
                // player count and gets no jackpot tween.
                if (unitInfo.gameId.CompareTo(UIRoomSlotMachine.GameDragonId) != 0)
                    return;
                this.ShowDragonJackpot(unitInfo.privateData);
            }
        }

        /// <summary>
        /// true shows the game root and the effect root and hides the placeholder; false does the
        /// reverse. Each reference is optional and skipped when unassigned.
        /// </summary>
        private void SetHasGame(bool hasGame)
        {
            if (m_NoGameAndHideRoot != null)
                this.m_NoGameAndHideRoot.SetActive(!hasGame);
            if (m_HaveGameAndShowRoot != null)
                this.m_HaveGameAndShowRoot.SetActive(hasGame);
            if (!(m_HaveGamePSRootGo != null))
                return;
            this.m_HaveGamePSRootGo.SetActive(hasGame);
        }

        private void ShowDragonJackpot(
          string privateData)
        {
            // Parsing runs before the fake-mode check, so privateData is read even when the values
            // are then discarded.
            Dragon5SoltInfo dragon5SoltInfo = JsonUtility.FromJson<Dragon5SoltInfo>(privateData);
            if (this.m_IsNeedUseFake)
                return;
            if (m_TopImgText != null)
                this.TweenJackpotText(this.m_TopImgText, dragon5SoltInfo.grandJackpot, this._topTextTweener);
            if (!(m_BotImgText != null))
                return;
            this.TweenJackpotText(this.m_BotImgText, dragon5SoltInfo.majorJackPot, this._botTextTweener);
        }

        /// <summary>
        /// Moves the number by a random step b in [1, 7777776] after a random 0–1 s delay, then
        /// calls itself again on completion. If the value has drifted more than 7777777 from
        /// center, the step points back toward it. Otherwise Range(-3, 7) gives 7 of 10 outcomes up
        /// and 3 down. Example: center 53214795 and current 61000000 differ by 7785205, so b is
        /// negated and the value falls.
        /// </summary>
        private void StartCountJump(
          UIGame17ImageNumberText target,
          int center)
        {
            // A null list means fake mode is off or OnDisable has run, which also ends the
            // recursive chain.
            if (this._countJumpTweenLst == null)
                return;
            int result1 = 0;
            int num1 = 7777777;
            int.TryParse(target.text, out result1);
            int num2 = 0;
            int b = Random.Range(1, num1);
            float delay = Random.Range(0.0f, 1f);
            if (Mathf.Abs(result1 - center) > num1)
            {
                b *= result1 - center > 0 ? -1 : 1;
            }
            else
            {
                num2 = Random.Range(-3, 7);
                num2 = num2 >= 0 ? 1 : -1;
                b *= num2;
            }
            int num3 = result1 + b;
            Tween tween = null;
            tween = DOTween.To(x =>
           {
               int num = Mathf.RoundToInt(x);
               target.text = num.ToString();
           }, result1, num3, Const17New.IntervalForUpdateJackPot).SetEase<Tweener>(Ease.Linear).SetDelay<Tweener>(delay).OnComplete(() =>
                {
                    // Writes the exact end value so the text does not keep a rounded in-between
                    // frame, then swaps this tween out of the list for the next one.
                    target.text = Mathf.RoundToInt(num3).ToString();
                    this._countJumpTweenLst.Remove(tween);
                    this.StartCountJump(target, center);
                });
            this._countJumpTweenLst.Add(tween);
        }

        /// <summary>
        /// Only fake mode creates the tween list, so StartCountJump and OnDisable do nothing
        /// otherwise.
        /// </summary>
        private void OnEnable()
        {
            if (!this.m_IsNeedUseFake)
                return;
            this._countJumpTweenLst = new List<Tween>();
            if (m_TopImgText != null)
            {
                this.m_TopImgText.text = 876354290.ToString();
                this.StartCountJump(this.m_TopImgText, 876354290);
            }
            if (m_BotImgText == null)
                return;
            this.m_BotImgText.text = 53214795.ToString();
            this.StartCountJump(this.m_BotImgText, 53214795);
        }

        private void OnDisable()
        {
            if (this._countJumpTweenLst == null)
                return;
            // Kill(false) does not fire OnComplete, so no new jump is started while the list is
            // torn down.
            foreach (Tween countJumpTween in this._countJumpTweenLst)
                countJumpTween.Kill(false);
            this._countJumpTweenLst = null;
        }
    }
}
