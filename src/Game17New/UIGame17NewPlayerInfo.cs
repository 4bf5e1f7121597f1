/*
 * Shows one player's avatar, name and chip balance on two parallel layouts, a horizontal one and a
 * vertical one, and keeps them in step by writing each value to both sets of widgets. The balance
 * is held in _curChipsCount in raw units. Add and reduce calls change it, play a sound and usually
 * animate the label, while the WithoutRefresh variants change it silently until RefreshChips or
 * UpdateChips runs. A server figure can be parked with SetServerChips or StoreServerChips and
 * later copied over the local balance. Shown figures are the balance divided by the root's coin
 * ratio and passed through GetAlignNum, and the label background is resized to fit the text.
 */
namespace Game17New
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    internal sealed partial class UIGame17NewPlayerInfo : MonoBehaviour
    {
        /// <summary>
        /// Widgets of the horizontal layout; m_PlayerTextBg exists only here, so background fitting
        /// follows the horizontal texts alone.
        /// </summary>
        [Header("Horizontal")]
        [SerializeField]
        private GameObject m_PlayerRoot;
        [SerializeField]
        private Image m_PlayerHeadImg;
        [SerializeField]
        private UnityEngine.UI.Image m_PlayerChipsImg;
        [SerializeField]
        private Text m_PlayerChipsText;
        [SerializeField]
        private Text m_PlayerNameText;
        [SerializeField]
        private RectTransform m_PlayerTextBg;
        /// <summary>
        /// Widgets of the vertical layout, which mirror the horizontal ones and are null-checked in
        /// some methods but not in others.
        /// </summary>
        [Header("Vertical")]
        [SerializeField]
        private GameObject m_PlayerRootV;
        [SerializeField]
        private Image m_PlayerHeadImgV;
        [SerializeField]
        private UnityEngine.UI.Image m_PlayerChipsImgV;
        [SerializeField]
        private Text m_PlayerChipsTextV;
        [SerializeField]
        private Text m_PlayerNameTextV;
        /// <summary>
        /// Latest balance reported by the server, stored apart from the local balance so that local
        /// add and reduce effects are not overwritten until a sync method copies it across.
        /// </summary>
        private long _curChipsCountFromServer;

        /// <summary>
        /// Local balance in raw units; every add, reduce and spend check works on this value.
        /// </summary>
        private long _curChipsCount;

        /// <summary>
        /// Value the labels end on: the raw balance divided by the coin ratio and aligned, shared
        /// by both layouts and by the tween completion callbacks.
        /// </summary>
        private long _chipsCountForShow;

        private string _curIcon = string.Empty;

        /// <summary>
        /// Running number tweens; Update uses a non-null horizontal tweener as the sign that the
        /// label width is still changing.
        /// </summary>
        private Tweener _textJumpTweener;
        private Tweener _textJumpTweenerV;
        /// <summary>
        /// True only for amounts from zero up to the current balance, e.g. with 500 chips, 500
        /// passes, 501 fails and -1 fails.
        /// </summary>
        internal bool HasEnoughChips(long amount)
        {
            if (amount >= 0L && amount <= this._curChipsCount)
            {
                return true;
            }
            return false;
        }
        internal void HidePlayer()
        {
            if (null != m_PlayerRoot)
            {
                m_PlayerRoot.SetActive(false);
            }
            if (null != m_PlayerRootV)
            {
                m_PlayerRootV.SetActive(false);
            }
        }
        /// <summary>
        /// Positive amounts play the win sound, raise the balance and animate the labels; zero or
        /// negative amounts only write the two log lines.
        /// </summary>
        internal void IncreaseChips(long amount)
        {
            Debug.Log(SharedKeys.FormatLog(1, "before add chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
            if (amount > 0L)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(Game017Sound.FIVEDRAGON_CREDIT_WIN);
                this._curChipsCount += amount;
                this.PlayChipsJump();
            }
            Debug.Log(SharedKeys.FormatLog(2, "after add chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
        }
        /// <summary>
        /// Like IncreaseChips but leaves the labels untouched, so the new balance appears only
        /// after RefreshChips or UpdateChips.
        /// </summary>
        internal void IncreaseChipsWithoutRefresh(long amount)
        {
            Debug.Log(SharedKeys.FormatLog(1, "before add chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
            if (amount > 0L)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(Game017Sound.FIVEDRAGON_CREDIT_WIN);
                this._curChipsCount += amount;
            }
            Debug.Log(SharedKeys.FormatLog(2, "after add chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
        }
        internal void HidePlayerRoot()
        {
            if (null != m_PlayerRoot)
            {
                m_PlayerRoot.SetActive(false);
            }
            if (null != m_PlayerRootV)
            {
                m_PlayerRootV.SetActive(false);
            }
        }
        /// <summary>
        /// A null or empty icon maps to head id 0; any other string goes through int.Parse, which
        /// throws on non-numeric text. The vertical head is set only when a sprite loaded and the
        /// horizontal head image exists.
        /// </summary>
        internal void SetIcon(string
       icon)
        {
            int id = 0;
            string text = icon;
            if (text == null || (text != null && text.Length == 0))
            {
                id = 0;
            }
            else
            {
                id = int.Parse(text);
            }
            Sprite photoSprite = UIManager.LoadHeadSprite(id);
            if (null != photoSprite && null != this.m_PlayerHeadImg)
            {
                this.m_PlayerHeadImg.sprite = photoSprite;
                if (null != this.m_PlayerHeadImgV)
                {
                    this.m_PlayerHeadImgV.sprite = photoSprite;
                }
            }
        }
        /// <summary>
        /// Any running tweens are killed first so that two animations never write the same label at
        /// once; Kill(false) skips their OnComplete callbacks.
        /// </summary>
        private void PlayChipsJump()
        {
            if (null != this._textJumpTweener)
            {
                this._textJumpTweener.Kill(false);
            }
            if (null != this._textJumpTweenerV)
            {
                this._textJumpTweenerV.Kill(false);
            }
            // Converts the raw balance into display units, e.g. 12345 raw chips with a coin ratio
            // of 100 divide to 123 before alignment.
            this._chipsCountForShow = Const17New.GetAlignNum(this._curChipsCount / UIGame17NewRoot.Instance.GetCoinRatio());
            long d = 0L;
            // The start value is read back from the horizontal label with commas removed, e.g.
            // "1,234" gives 1234; if parsing fails, d is 0 and the count runs up from zero. The
            // vertical label starts from the same value.
            long.TryParse(this.m_PlayerChipsText.text.Replace(",", string.Empty), out d);
            if (this.m_PlayerChipsText)
            {
                this._textJumpTweener = OriginalExtend.TweenNumberText(this.m_PlayerChipsText, d, this._chipsCountForShow, false).OnComplete(this.OnChipsJumpComplete);
            }
            if (this.m_PlayerChipsTextV)
            {
                this._textJumpTweenerV = OriginalExtend.TweenNumberText(this.m_PlayerChipsTextV, d, this._chipsCountForShow, false).OnComplete(this.OnChipsJumpCompleteV);
            }
        }
        /// <summary>
        /// Positive amounts play the change sound and lower the balance, clamped at zero, e.g. 30
        /// chips minus 50 gives 0, not -20.
        /// </summary>
        internal void DecreaseChips(long amount)
        {
            Debug.Log(SharedKeys.FormatLog(1, "before reduce chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
            if (amount > 0L)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(Game017Sound.FIVEDRAGON_CREDIT_CHANGE);
                this._curChipsCount -= amount;
                if (this._curChipsCount < 0L)
                {
                    this._curChipsCount = 0L;
                }
                this.PlayChipsJump();
            }
            Debug.Log(SharedKeys.FormatLog(2, "after reduce chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
        }
        internal void SetHeadIcon(
       string icon)
        {
            int id = 0;
            string text = icon;
            if (text == null || (text != null && text.Length == 0))
            {
                id = 0;
            }
            else
            {
                id = int.Parse(text);
            }
            Sprite photoSprite = UIManager.LoadHeadSprite(id);
            if (null != photoSprite && null != this.m_PlayerHeadImg)
            {
                this.m_PlayerHeadImg.sprite = photoSprite;
                if (null != this.m_PlayerHeadImgV)
                {
                    this.m_PlayerHeadImgV.sprite = photoSprite;
                }
            }
        }

        /// <summary>
        /// Kills the tweens and writes the final formatted value to both labels at once, then
        /// refits the background because no Update pass follows.
        /// </summary>
        private void SetChipsImmediately()
        {
            this._chipsCountForShow = Const17New.GetAlignNum(this._curChipsCount / UIGame17NewRoot.Instance.GetCoinRatio());
            if (null != this._textJumpTweener)
            {
                this._textJumpTweener.Kill(false);
            }
            if (null != this._textJumpTweenerV)
            {
                this._textJumpTweenerV.Kill(false);
            }
            if (this.m_PlayerChipsText != null)
            {
                this.m_PlayerChipsText.text = MoneyFormat.Format(this._chipsCountForShow);
            }
            if (this.m_PlayerChipsTextV != null)
            {
                this.m_PlayerChipsTextV.text = MoneyFormat.Format(this._chipsCountForShow);
            }
            this.FitTextBackground();
        }
        /// <summary>
        /// Shows both roots, stores icon and balance, and writes the name to both layouts before
        /// drawing the balance without animation.
        /// </summary>
        internal void InitPlayerInfo(
       string icon,
       long chips,
       string playerName)
        {
            this.ShowPlayer();
            this._curIcon = icon;
            this._curChipsCount = chips;
            this.SetIcon(this._curIcon);
            this.m_PlayerNameText.text = playerName;
            if (null != this.m_PlayerNameTextV)
            {
                this.m_PlayerNameTextV.text = playerName;
            }
            this.RefreshChips(false);
        }
        /// <summary>
        /// While the horizontal tween runs, the label width changes every frame; refitting only on
        /// every fifth frame limits the layout work.
        /// </summary>
        private void Update()
        {
            if (null != this._textJumpTweener && Time.frameCount % 5 == 0)
            {
                this.FitTextBackground();
            }
        }
        /// <summary>
        /// Replaces the local balance with the last stored server value, discarding any local
        /// changes made since, then redraws.
        /// </summary>
        internal void SyncChipsFromServer(bool animate)
        {
            this._curChipsCount = this._curChipsCountFromServer;
            this.RefreshChips(animate);
        }
        /// <summary>
        /// Chips and name are shown exclusively: showing chips hides the names and the other way
        /// round, which decides which branch FitTextBackground takes. The background is not
        /// refitted here.
        /// </summary>
        internal void SetChipsVisible(bool visible)
        {
            this.m_PlayerChipsImg.gameObject.SetActive(visible);
            this.m_PlayerChipsImgV.gameObject.SetActive(visible);
            this.m_PlayerChipsText.gameObject.SetActive(visible);
            this.m_PlayerChipsTextV.gameObject.SetActive(visible);
            this.m_PlayerNameText.gameObject.SetActive(!visible);
            this.m_PlayerNameTextV.gameObject.SetActive(!visible);
        }
        internal void ShowPlayerRoot()
        {
            if (null != m_PlayerRoot)
            {
                m_PlayerRoot.SetActive(true);
            }
            if (null != m_PlayerRootV)
            {
                m_PlayerRootV.SetActive(true);
            }
        }

        /// <summary>
        /// Clearing the tweener stops the Update refits; the final text is written again so the
        /// label ends on the exact formatted target.
        /// </summary>
        private void OnChipsJumpComplete()
        {
            this._textJumpTweener = null;
            this.m_PlayerChipsText.text = MoneyFormat.Format(this._chipsCountForShow);
        }

        /// <summary>
        /// Same effect as IncreaseChips: sound, raise and animate for positive amounts only.
        /// </summary>
        internal void AddChips(long
       amount)
        {
            Debug.Log(SharedKeys.FormatLog(1, "before add chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
            if (amount > 0L)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(Game017Sound.FIVEDRAGON_CREDIT_WIN);
                this._curChipsCount += amount;
                this.PlayChipsJump();
            }
            Debug.Log(SharedKeys.FormatLog(2, "after add chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
        }

        /// <summary>
        /// Same effect as DecreaseChips, including the clamp at zero.
        /// </summary>
        internal void ReduceChips(long amount)
        {
            Debug.Log(SharedKeys.FormatLog(1, "before reduce chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
            if (amount > 0L)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(Game017Sound.FIVEDRAGON_CREDIT_CHANGE);
                this._curChipsCount -= amount;
                if (this._curChipsCount < 0L)
                {
                    this._curChipsCount = 0L;
                }
                this.PlayChipsJump();
            }
            Debug.Log(SharedKeys.FormatLog(2, "after reduce chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
        }

        /// <summary>
        /// Only records the server figure; nothing changes on screen until SyncChipsFromServer or
        /// ApplyServerChips copies it.
        /// </summary>
        internal void SetServerChips(long chips)
        {
            this._curChipsCountFromServer = chips;
        }
        internal void SetupPlayerInfo(string
       icon, long
       chips, string
       playerName)
        {
            this.ShowPlayer();
            this._curIcon = icon;
            this._curChipsCount = chips;
            this.SetIcon(this._curIcon);
            this.m_PlayerNameText.text = playerName;
            if (null != this.m_PlayerNameTextV)
            {
                this.m_PlayerNameTextV.text = playerName;
            }
            this.RefreshChips(false);
        }
        /// <summary>
        /// Picks between the animated count from the current label value and an immediate write of
        /// the final value.
        /// </summary>
        internal void UpdateChips(bool animate = false)
        {
            if (animate)
            {
                this.PlayChipsJump();
                return;
            }
            this.SetChipsImmediately();
        }
        internal void AddChipsWithoutRefresh(long amount)
        {
            Debug.Log(SharedKeys.FormatLog(1, "before add chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
            if (amount > 0L)
            {
                MonoSingleton<SoundManager>.GetInstance().PlayEffect(Game017Sound.FIVEDRAGON_CREDIT_WIN);
                this._curChipsCount += amount;
            }
            Debug.Log(SharedKeys.FormatLog(2, "after add chips count is " + amount.ToString() + " total is " + this._curChipsCount.ToString()));
        }
        internal void ShowPlayer()
        {
            if (null != m_PlayerRoot)
            {
                m_PlayerRoot.SetActive(true);
            }
            if (null != m_PlayerRootV)
            {
                m_PlayerRootV.SetActive(true);
            }
        }
        /// <summary>
        /// Same exclusive chips-or-name toggle as SetChipsVisible.
        /// </summary>
        internal void ShowChips(bool visible)
        {
            this.m_PlayerChipsImg.gameObject.SetActive(visible);
            this.m_PlayerChipsImgV.gameObject.SetActive(visible);
            this.m_PlayerChipsText.gameObject.SetActive(visible);
            this.m_PlayerChipsTextV.gameObject.SetActive(visible);
            this.m_PlayerNameText.gameObject.SetActive(!visible);
            this.m_PlayerNameTextV.gameObject.SetActive(!visible);
        }
        /// <summary>
        /// Called after setup and sync; animate false is used on setup so a new player's balance
        /// appears at once.
        /// </summary>
        internal void RefreshChips(bool animate = false)
        {
            if (animate)
            {
                this.PlayChipsJump();
                return;
            }
            this.SetChipsImmediately();
        }
        internal void StoreServerChips(long chips)
        {
            this._curChipsCountFromServer = chips;
        }

        /// <summary>
        /// Vertical counterpart of OnChipsJumpComplete; it clears only the vertical tweener, which
        /// Update does not check.
        /// </summary>
        private void OnChipsJumpCompleteV()
        {
            this._textJumpTweenerV = null;
            this.m_PlayerChipsTextV.text = MoneyFormat.Format(this._chipsCountForShow);
        }
        /// <summary>
        /// Sizes the background to whichever horizontal text is active, with chips taking priority.
        /// For chips the text gets preferredWidth plus 5 and the background 80 more, e.g. 120 gives
        /// 125 and 205. For the name the padding is 40, e.g. 120 gives 125 and 165. If neither text
        /// is active, nothing changes.
        /// </summary>
        private void FitTextBackground()
        {
            if (this.m_PlayerChipsText.gameObject.activeSelf)
            {
                Vector2 sizeDelta = this.m_PlayerChipsText.rectTransform.sizeDelta;
                sizeDelta.x = this.m_PlayerChipsText.preferredWidth + 5f;
                this.m_PlayerChipsText.rectTransform.sizeDelta = sizeDelta;
                this.m_PlayerTextBg.sizeDelta = new Vector2(sizeDelta.x + 80f, this.m_PlayerTextBg.sizeDelta.y);
                return;
            }
            if (this.m_PlayerNameText.gameObject.activeSelf)
            {
                Vector2 sizeDelta2 = this.m_PlayerNameText.rectTransform.sizeDelta;
                sizeDelta2.x = this.m_PlayerNameText.preferredWidth + 5f;
                this.m_PlayerNameText.rectTransform.sizeDelta = sizeDelta2;
                this.m_PlayerTextBg.sizeDelta = new Vector2(sizeDelta2.x + 40f, this.m_PlayerTextBg.sizeDelta.y);
                return;
            }
        }
        /// <summary>
        /// Same rule as HasEnoughChips: the amount must lie between zero and the current balance
        /// inclusive.
        /// </summary>
        internal bool CanSpendChips(long amount)
        {
            if (amount >= 0L && amount <= this._curChipsCount)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as SyncChipsFromServer: the stored server balance overwrites the local one, then
        /// both labels redraw.
        /// </summary>
        internal void ApplyServerChips(bool animate)
        {
            this._curChipsCount = this._curChipsCountFromServer;
            this.RefreshChips(animate);
        }
    }
}
