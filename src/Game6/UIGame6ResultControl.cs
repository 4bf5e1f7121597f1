/*
 * Plays a round's result step by step after the server result arrives. SetResultData stores the
 * result and the root and starts a timer. If the root must deal more cards, the cards are revealed
 * via OnShowCard only when that timer ends; otherwise they are revealed at once. Update then fires
 * at most one win callback per second in a fixed order: jackpot, full, murni, shadow, then plain
 * win. It zeroes each amount it reports in the stored result, so each callback fires once, and it
 * ends by asking the root to refresh or by playing the lose sound.
 */
using UnityEngine;

using Poker7Proto;
namespace Game6
{
    public class UIGame6ResultControl : MonoBehaviour
    {
        public ShowDelegate OnShowCard;
        public MurniDelegate mMurniWin;
        public JappyDelegate mJpWin;
        public WinDelegate mFullWin;
        public OnlyWDelegate mOnlyWin;
        public WinDelegate mShadowWin;

        /// <summary>
        /// This result object is changed in place by Update as each win is reported.
        /// </summary>
        SC_SUBS_COMP_CARDS_RES mResultData;
        UIGame6Root mGameRoot;
        bool mIsDoTing = false;
        bool mIsJappyWin = false;
        int mStepIndex = 0;
        /// <summary>
        /// Time.time after which Update runs its next step; -1 until a result is set.
        /// </summary>
        float mNextToThingTime = -1;
        long AllWin;
        long JattenWin;
        long mBigWinCount = 100000;

        bool IsNotWait = false;
        public void Stop()
        {
        }

        public void SetResultData(SC_SUBS_COMP_CARDS_RES data, UIGame6Root curRoot,bool isDirectly=false)
        {
            mResultData = data;
            mGameRoot = curRoot;
            IsNotWait = false;
            isDirectWin = true;
            // Total win is taken before Update zeroes the parts. It later decides between the
            // refresh request and the lose sound.
            AllWin = data.nowPlayer.winJetton + data.nowPlayer.fullWin + data.nowPlayer.jpWin + data.nowPlayer.murniWin + data.nowPlayer.shadowWin;
            JattenWin = data.nowPlayer.winJetton;
            mStepIndex = 0;
            // No cards are on the table yet: deal them all and wait one show-card time per card.
            // With 5 cards the wait is 5 × TWEEN_SHOWCARD_TIME.
            if (curRoot.CurCard == null && data.cardList != null)
            {
                print("执行1");
                isDirectWin = false;
                curRoot.HandCards(6f, data.cardList);
                mNextToThingTime = Time.time + data.cardList.Length * UIGame6Config.TWEEN_SHOWCARD_TIME;
            }
            else if (data.cardList != null && data.cardList.Length > curRoot.CurCard.Length)
            {
                print("执行2" + Time.time);
                mNextToThingTime = Time.time + (data.cardList.Length - curRoot.CurCard.Length) * UIGame6Config.TWEEN_SHOWCARD_TIME;
                isDirectWin = false;
                curRoot.HandCards(6f, data.cardList);
            }
            // No deal was needed, so the cards are revealed now and wins start about one second
            // later.
            if (isDirectWin)
            {
                if (OnShowCard != null)
                {
                    print("执行3");
                    OnShowCard(mResultData.cardList, mResultData.ShowKeyCard);
                }
                 mStepIndex = 0;
                 mNextToThingTime = Time.time + 1;
            }
            mIsDoTing = true;
            mIsJappyWin = false;

            // With isDirectly, the timer is zero, so the first step runs on the next frame.
            mNextToThingTime = isDirectly ? 0 : mNextToThingTime;
        }
        void Update()
        {
            if (mIsDoTing)
            {
                if (mNextToThingTime < Time.time)
                {
                    mStepIndex++;
                    // Each step schedules the next one second later.
                    mNextToThingTime = Time.time + 1;
                    //界面展示完毕开始结算
                    if (!isDirectWin)
                    {
                        isDirectWin = true;
                        if (OnShowCard != null)
                        {
                            OnShowCard(mResultData.cardList, mResultData.ShowKeyCard);
                        }
                        mStepIndex = 0;
                        print("select" + Time.time);
                        return;
                    }
                    else
                    {
                        // Jackpot comes first and is reported together with winJetton. Both are
                        // zeroed, so later steps skip the plain win.
                        if (mResultData.nowPlayer.jpWin > 0)
                        {
                            if (mJpWin != null)
                            {
                                mJpWin(mResultData.cardType, mResultData.jPCardType, mResultData.nowPlayer.jpWin + mResultData.nowPlayer.winJetton);
                            }
                            mResultData.nowPlayer.jpWin = 0;
                            mResultData.nowPlayer.winJetton = 0;
                            mIsJappyWin = true;
                            return;
                        }
                        if (mResultData.nowPlayer.fullWin > 0)
                        {
                            if (mFullWin != null)
                            {
                                mFullWin(mResultData.nowPlayer.fullWin);
                            }
                            mResultData.nowPlayer.fullWin = 0;
                            return;
                        }
                        if (mResultData.nowPlayer.murniWin > 0)
                        {
                            if (mMurniWin != null)
                            {
                                // The murni step passes winJetton without zeroing it, so a later
                                // step still fires mOnlyWin.
                                mMurniWin(mResultData.nowPlayer.murniWin, mResultData.cardType, mResultData.nowPlayer.winJetton);
                            }
                            mResultData.nowPlayer.murniWin = 0;
                            return;
                        }
                        if (mResultData.nowPlayer.shadowWin > 0)
                        {
                            if (mShadowWin != null)
                            {
                                mShadowWin(mResultData.nowPlayer.shadowWin);
                            }
                            mResultData.nowPlayer.shadowWin = 0;
                            mNextToThingTime = Time.time + 1;
                            return;
                        }
                        if (mResultData.nowPlayer.winJetton > 0)
                        {
                            if (mOnlyWin != null)
                            {
                                print("only win");
                                mOnlyWin(mResultData.nowPlayer.winJetton, mResultData.cardType);
                            }
                            // After a jackpot no refresh request is sent. For example, jpWin 500
                            // with winJetton 100 calls mJpWin with 600, and the next step reaches
                            // the else branch with no refresh.
                            if (AllWin > 0 && !mIsJappyWin)
                            {
                                mGameRoot.GameRefreshRequest();
                            }
                            mIsDoTing = false;
                        }
                        else
                        {
                            if (AllWin > 0)
                            {
                                if (!mIsJappyWin)
                                {
                                    mGameRoot.GameRefreshRequest();
                                }
                            }
                            else
                            {
                                // The lose sound plays only when the total of all win parts was
                                // zero.
                                MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(SoundType.SevenPoker_GAME_LOSE));
                            }

                            print("not win");
                            
                            mIsDoTing = false;
                        }
                        // When IsNotWait is set, the next step runs without the one-second wait.
                        mNextToThingTime = IsNotWait ? 0 : mNextToThingTime;
                      
                    }
                    
                }
            }
            
        }

        /// <summary>
        /// False while a card deal is still playing; Update then reveals the cards on its first
        /// step and sets it back to true.
        /// </summary>
        bool isDirectWin = true;

        public delegate void JappyDelegate(int cardType, int jpCardType, long win);
        public delegate void MurniDelegate(long murniWin, int cardType, long winJetton);
        public delegate void OnlyWDelegate(long win, int cardType);
        public delegate void ShowDelegate(int[] cardList, int[] keyCards);
        public delegate void VoidDelegate();
        public delegate void WinDelegate(long win);
    }
}
