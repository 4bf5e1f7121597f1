using UnityEngine;

namespace Game5
{
    /// <summary>
    /// The seat calls that UIGame5Player makes and the poker view had no method for: the turn
    /// timer, the bet of this turn, the best cards, discards and clearing the seat.
    /// </summary>
    public partial class UIGame5PlayerPoker
    {
        /// <summary>The squeeze page of the hidden pair (the third and the fourth card).</summary>
        public const string CheckCardPagePath = "Prefabs/Game5/Game5CheckCardPage";

        /// <summary>
        /// A drag on the face-down fourth card opens the squeeze page on the hand's last two cards,
        /// for the time the squeeze lasts.
        /// </summary>
        public void OpenCheckCardPage()
        {
            if (mHandCardFromServer == null || mHandCardFromServer.Count < 4 || UIManager.IsPageOpen("Game5CheckCardPage"))
            {
                return;
            }
            GameObject page = UIManager.OpenPage(CheckCardPagePath);
            if (page != null)
            {
                page.GetComponent<UIGame5CheckCardPage>().Fill(new[] { mHandCardFromServer[2], mHandCardFromServer[3] }, mWaitCuopaiTime * 1000);
            }
        }

        /// <summary>The fourth card shown by the table: the squeeze ends and the card turns face up.</summary>
        public void ShowFourthCard(int card)
        {
            UIManager.ClosePage(CheckCardPagePath);
            SetPaizhuozi(true, card);
        }

        /// <summary>Empties the seat's cards, results and timer.</summary>
        public void ClearPanel()
        {
            ResetCard();
            ResetPokerAnimation();
            HideDiDiCutdown();
            ShowPokerTypeAndFee(string.Empty);
        }

        /// <summary>A history seat with no player: no name, no cards.</summary>
        public void ClearHistoryPlayer()
        {
            ClearPanel();
            SetNickName(string.Empty);
        }

        /// <summary>The chips this seat has bet this turn, shown in front of it while it plays.</summary>
        public void RefleshBetScores(long betScores, bool isPlaying, bool isAni)
        {
            if (mPlayerChip == null)
            {
                return;
            }
            if (isPlaying && betScores > 0)
            {
                mPlayerChip.ShowSelfState(PLAYER_CHIP_TYPE.Partake, betScores, !isAni);
            }
            else
            {
                mPlayerChip.HideTableChips();
            }
        }

        /// <summary>The turn timer: fTime seconds from now.</summary>
        public void StartTimer(float fTime, int cardIndex, bool show, bool isTurn)
        {
            SetDiDiCutdown((int)fTime, (int)fTime);
        }

        /// <summary>A watcher's view shows the seat's bet state only.</summary>
        public void SetPanelEffectImage(int betState)
        {
            SetBetState((TPBetState)betState, 0);
        }

        /// <summary>The best cards of the hand shown open after fTime seconds.</summary>
        public void GameBestResult(int[] bestCards, bool isSelf, float fTime, bool isGotoChangeClothes)
        {
            ShowImage(bestCards, true, fTime);
        }

        /// <summary>The two pair values of the hand on the card point texts.</summary>
        public void setValues(int fen, int bi)
        {
            if (mCardPointText != null && mCardPointText.Length > 1)
            {
                mCardPointText[0].text = fen.ToString();
                mCardPointText[1].text = bi.ToString();
            }
        }

        /// <summary>The seat's turn bet flies to the table.</summary>
        public void PlayCoinFromPlayer(UIGame5PlayerChip.CoinBeginPosType beginPos, bool isDirect)
        {
            if (mPlayerChip != null)
            {
                mPlayerChip.HideTableChips();
            }
        }

        /// <summary>Chips won fly to the seat.</summary>
        public void PlayCoinEndPos()
        {
            SetGetJettonBg();
        }

        public void ResetDiscardTimer()
        {
            HideDiDiCutdown();
        }

        /// <summary>
        /// The card type worked out when the hand opened at the result, under the head, where the
        /// fourth card's type shows; a fee due later still replaces it.
        /// </summary>
        public void ShowResultCardType()
        {
            if (mCardTypeAndFee != null)
            {
                mCardTypeAndFee.text = mSpecialWinText;
            }
        }

        /// <summary>A card thrown away: it leaves the hand.</summary>
        public void PlayDiscard(bool isSelf, int cardIndex)
        {
            if (cardIndex >= 0 && cardIndex < mOpenPokerArray.Length)
            {
                mOpenPokerArray[cardIndex].gameObject.SetActive(false);
            }
            if (cardIndex >= 0 && cardIndex < mUnOpenPokerArray.Length)
            {
                mUnOpenPokerArray[cardIndex].gameObject.SetActive(false);
            }
        }

        /// <summary>The result comes: the seat's cards are reset, the tiles dealt it face down too; the hands that open show in their place.</summary>
        public void SetDiscardPlayerReady()
        {
            ResetCard();
            mSendCardAnimation.HideCards();
        }

        /// <summary>A fold: the seat turns grey and shows the fold state.</summary>
        public void ShowGiveUp()
        {
            SetHeadGray(true);
            SetBetState(TPBetState.enTPBetState_FOLD, 0);
        }

        /// <summary>The round is over for the table: cards and timer go.</summary>
        public void ResetBoard()
        {
            HideDiDiCutdown();
            ResetCard();
        }

        public Transform GetPanelTransform()
        {
            return mHandCardRoot == null ? transform : mHandCardRoot.transform;
        }
    }
}
