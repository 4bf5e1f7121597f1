/*
 * Runs the Game12 betting table view. It wraps one UIGame12TableChipsItem, passes button and
 * callback calls on to it, and moves the table images, texts and chip roots between a default
 * layout and a banker-grab layout. Init must run before the other public methods, because they all
 * go through CurTableChipsItem and only Init sets it. Table clicks come back from the item through
 * onTableClickEvent and go to UIGame12Root as bets. GetBetChipsSprite picks a chip sprite for a
 * bet total from the chip values UIGame12Root reports.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game12
{
	public class UIGame12TableChips : MonoBehaviour 
	{
		[SerializeField] UIGame12TableChipsItem mTableChipsItem;
		[SerializeField] RectTransform mTableImgH;
		[SerializeField] RectTransform mTableImgV;
		[SerializeField] RectTransform mTableTextH;
		[SerializeField] RectTransform mTableTextV;
		
		[SerializeField]Sprite[] mChipsSprite;
		[SerializeField] Sprite mErrorBetSprite;

		/// <summary>
		/// Each array holds the move, rotate and scale tweens, at indexes 0, 1 and 2, as
		/// SetTableChipsLocation stores them. KillTextweeners stops all twelve slots.
		/// </summary>
		Tweener[] TableTweenersH = new Tweener[3];
		Tweener[] TableTweenersV = new Tweener[3];
		Tweener[] TableChipsTweenersH = new Tweener[3];
		Tweener[] TableChipsTweenersV = new Tweener[3];

		//-----------------------------------
		UIGame12TableChipsItem CurTableChipsItem;
		//-----------------------------------
		private void Start()
		{
            
        }
        public void Init()
		{
			// The other methods reach the item only through this field, so calling them before
			// Init finds it null.
			CurTableChipsItem = mTableChipsItem;
			if (CurTableChipsItem != null) {
				CurTableChipsItem.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				CurTableChipsItem.gameObject.SetActive (true);
				CurTableChipsItem.Init ();
				// Sends the item's table clicks to OnClickTable, which passes valid ones to
				// UIGame12Root.
				CurTableChipsItem.onTableClickEvent = OnClickTable;
                CurTableChipsItem.ClearAllButton();
            }
		}

		public void InitTable()
		{
			Init ();
		}

		public void OnBtnClickDownMuzzle()
		{
			// False and true are passed straight to the item's SetChipScale. OnDownMuzzle and
			// OnUpMuzzle do the same.
			CurTableChipsItem.SetChipScale(false);
		}

		public void OnBtnClickUpMuzzle()
		{
			CurTableChipsItem.SetChipScale(true);
		}

		public void OnBtnClickUp()
		{
			// OnClickUp makes the same call.
			CurTableChipsItem.ResetWillBetCount();
		}

		public void OnClickUp()
		{
			CurTableChipsItem.ResetWillBetCount();
		}
    
		public void SelClickMuzzle(int mBetMuzzleIndex)
		{
			// OnSelClickMuzzle makes the same call, always with true.
			CurTableChipsItem.Highlight(mBetMuzzleIndex,true);
		}
		public void ResetMuzzle()
		{
			// ResetMuzzle and OnResetMuzzle both reset the highlight, while RefreshMuzzle and
			// OnRefreshMuzzle both clear it.
			CurTableChipsItem.ResetHighlight (); 
		}
		public void OnResetMuzzle()
		{
			CurTableChipsItem.ResetHighlight ();
		}
		public void RefreshMuzzle()
		{
			CurTableChipsItem.ClearHighlight();
		}
		public void OnRefreshMuzzle()
		{
			CurTableChipsItem.ClearHighlight();
		}
    
		public void ResetTable(bool isGrabBanker,bool mIsBetState)
		{
			// Kill(false) stops running layout tweens where they are, without jumping to their end
			// values, so they don't fight the new targets.
			KillTextweeners ();
			// When isGrabBanker is false, every target falls back to the origin, zero rotation and
			// unit scale.
			Vector2 TweenerPosH = isGrabBanker ? UIGame12Const.TableHPos : Vector2.zero;
			Vector2 TweenerPosV = isGrabBanker ? UIGame12Const.TableVPos : Vector2.zero;
			// The rotation is a Vector2, so it becomes a Vector3 with z set to 0 when passed on.
			Vector2 TweenerRotationH = isGrabBanker ? UIGame12Const.TableHRotation : Vector2.zero;
			Vector3 TweenerScaleH = isGrabBanker ? UIGame12Const.TableHLocalScale : Vector3.one;
			Vector3 TweenerScaleV = isGrabBanker ? UIGame12Const.TableVLocalScale : Vector3.one;


			// The image and the text of one direction share one tween array, so each later call
			// overwrites the slots written by the earlier one.
			SetTableChipsLocation (mTableImgH, TweenerPosH, TweenerRotationH,
				TweenerScaleH, TableTweenersH, mIsBetState);
			SetTableChipsLocation (mTableTextH, TweenerPosH, TweenerRotationH,
				TweenerScaleH, TableTweenersH, mIsBetState);
			SetTableChipsLocation (CurTableChipsItem.getAllBetPos(), TweenerPosH, TweenerRotationH,
				TweenerScaleH, TableChipsTweenersH, mIsBetState);

			// The vertical group gets Vector3.zero as its angles, so its rotation is always reset.
			SetTableChipsLocation (mTableImgV, TweenerPosV, Vector3.zero, TweenerScaleV, TableTweenersV, mIsBetState);
			SetTableChipsLocation (mTableTextV, TweenerPosV, Vector3.zero, TweenerScaleV, TableTweenersV, mIsBetState);
			SetTableChipsLocation (CurTableChipsItem.getBetRootPos(), TweenerPosV, Vector3.zero, TweenerScaleV, TableChipsTweenersV, mIsBetState);
			CurTableChipsItem.zhuomian(isGrabBanker);
		}
        
		/// <summary>
		/// In bet state the transform animates to the target over UIGame12Const.TableTweenTime and
		/// the tweens fill indexes 0 to 2. Otherwise the values are set at once and the array is
		/// left unchanged.
		/// </summary>
		void SetTableChipsLocation(RectTransform mTableTransform,Vector2 mPos,Vector3 mRotation,Vector3 mScale,Tweener[] mTableTweeners,bool mIsBetState)
		{
			if (mIsBetState) {
				mTableTweeners [0] = mTableTransform.DOLocalMove (mPos, UIGame12Const.TableTweenTime);
				mTableTweeners [1] = mTableTransform.DOLocalRotate (mRotation, UIGame12Const.TableTweenTime);
				mTableTweeners [2] = mTableTransform.DOScale (mScale, UIGame12Const.TableTweenTime);
			} else {
				mTableTransform.localPosition = mPos;
				mTableTransform.localRotation = Quaternion.Euler (mRotation.x, mRotation.y, mRotation.z);
				mTableTransform.localScale = mScale;
			}
		}
		//-----------------------------------
		void OnClickTable(int mChipIndex)
		{
			// A negative index is only logged and never reaches UIGame12Root.
			if (mChipIndex < 0) {
				Debug.LogError ("bet index error : " + mChipIndex);
			}
			else
			{
				UIGame12Root.GetInstance().OnTableBet(mChipIndex);
			}
		}

		void KillTextweeners()
		{
			TableTweenersH [0].Kill (false);
			TableTweenersH [1].Kill (false);
			TableTweenersH [2].Kill (false);

			TableTweenersV [0].Kill (false);
			TableTweenersV [1].Kill (false);
			TableTweenersV [2].Kill (false);

			TableChipsTweenersH [0].Kill (false);
			TableChipsTweenersH [1].Kill (false);
			TableChipsTweenersH [2].Kill (false);

			TableChipsTweenersV [0].Kill (false);
			TableChipsTweenersV [1].Kill (false);
			TableChipsTweenersV [2].Kill (false);
		}
        //----------------------
        private void OnDestroy()
		{
			// Drops every held reference when the component is destroyed.
			mTableImgH = null;
			mTableImgV = null;
			mTableTextH = null;
			mTableTextV = null;
			mChipsSprite = null;
			mErrorBetSprite = null;
			CurTableChipsItem = null;
			TableTweenersH= null;
			TableTweenersV= null;
			TableChipsTweenersH= null;
			TableChipsTweenersV= null;
		}

		//------------------------------
		//UI按钮事件
		//------------------------------
		public void OnDownMuzzle()
		{
			CurTableChipsItem.SetChipScale(false);
		}

		public void OnUpMuzzle()
		{
			CurTableChipsItem.SetChipScale(true);
		}

		//------------------------------
		//UI回调
		//------------------------------
		public void OnSelClickMuzzle(int mBetMuzzleIndex)
		{
			CurTableChipsItem.Highlight(mBetMuzzleIndex,true);
		}

		public void RefreshPlayerBetValue(int mBetDbIndex,long mOldBetValue,long mNewBetValue,long mBetMaxValue,bool mIsNoBet = false)
		{
			// UpdatePlayerBetValue passes the same arguments to the same call.
			CurTableChipsItem.BetSucess (mBetDbIndex,mOldBetValue,mNewBetValue,mBetMaxValue,mIsNoBet);
		}

		public void UpdatePlayerBetValue(int mBetDbIndex,long mOldBetValue,long mNewBetValue,long mBetMaxValue,bool mIsNoBet = false)
		{
			CurTableChipsItem.BetSucess (mBetDbIndex,mOldBetValue,mNewBetValue,mBetMaxValue,mIsNoBet);
		}

		/// <summary>
		/// Maps the total of the old and new bet to a chip sprite. The error sprite is used for
		/// no-bet, sprite 0 for an empty total, and the last sprite for a total below the smallest
		/// chip or a current chip not found among the checked values.
		/// </summary>
		public Sprite GetBetChipsSprite(long mOldBetValue,long mNewBetValue,Image mImgChips,bool mIsNoBet=false)
		{
			if (mIsNoBet == true) {
				return mErrorBetSprite;
			}
			int OldSpriteIndex = 0;
			for (int i = 0; i < mChipsSprite.Length; i++) {
				if (mImgChips.sprite == mChipsSprite [i]) {
					OldSpriteIndex = i;
					break;
				}
			}
			int SpriteIndex = -1;
			if(UIGame12Root.GetInstance().GetBetChipValues() == null)
				return mChipsSprite [0];
			// A value of -1 counts as no bet, so old -1 and new 40 give a total of 40.
			mOldBetValue = mOldBetValue==-1? 0 : mOldBetValue;
			mNewBetValue = mNewBetValue==-1? 0 : mNewBetValue;
			long BetValueSum = mOldBetValue + mNewBetValue;
			if (BetValueSum == 0)
				return mChipsSprite [0];
			// The last sprite is also returned by the current-chip check further down.
			if (BetValueSum < UIGame12Root.GetInstance().GetBetChipValues()[0])
				return mChipsSprite [mChipsSprite.Length - 1];

			bool Condition1 = true;
			
			if (UIGame12Root.GetInstance().GetBetChipValues() != null) {
				// Only the brackets up to values[Length-2] are tested. With values
				// {10,50,100,500}, a total of 60 falls in [50,100) and gives index 1, while totals
				// of 100 or more match no bracket.
				for (int i = 0; i < UIGame12Root.GetInstance().GetBetChipValues().Length - 2; i++) {
					if (UIGame12Root.GetInstance().GetBetChipValues() [i] <= BetValueSum && BetValueSum < UIGame12Root.GetInstance().GetBetChipValues() [i + 1])
						SpriteIndex = i;
					if (UIGame12Root.GetInstance().GetCurChipValue() == UIGame12Root.GetInstance().GetBetChipValues() [i])
						Condition1 = false;
				}
				// A total that matches no bracket takes index Length-2, which is 2 in the example
				// above.
				SpriteIndex = SpriteIndex == -1 ? (SpriteIndex = UIGame12Root.GetInstance().GetBetChipValues().Length - 2) : SpriteIndex;
				if (UIGame12Root.GetInstance().GetCurChipValue() == UIGame12Root.GetInstance().GetBetChipValues() [UIGame12Root.GetInstance().GetBetChipValues().Length - 2])
					Condition1 = false;
			}
				
			// Condition1 stays true only when the current chip value equals none of values[0] to
			// values[Length-2]. In the example, a current chip of 500 therefore gets the last
			// sprite.
			if (Condition1 == true) {
				return mChipsSprite [mChipsSprite.Length - 1];
			}
			return mChipsSprite [SpriteIndex];
		}

		public Sprite GetTableChipsSprite(long mOldBetValue,long mNewBetValue,Image mImgChips,bool mIsNoBet=false)
		{
			return GetBetChipsSprite (mOldBetValue, mNewBetValue, mImgChips, mIsNoBet);
		}

		//------------------------------
		public void ResetTableWithMuzzleNoState(bool isGrabBanker,bool mIsBetState)
		{
			// Runs the same steps as ResetTable, with the same targets and tween arrays.
			KillTextweeners ();
			Vector2 TweenerPosH = isGrabBanker ? UIGame12Const.TableHPos : Vector2.zero;
			Vector2 TweenerPosV = isGrabBanker ? UIGame12Const.TableVPos : Vector2.zero;
			Vector2 TweenerRotationH = isGrabBanker ? UIGame12Const.TableHRotation : Vector2.zero;
			Vector3 TweenerScaleH = isGrabBanker ? UIGame12Const.TableHLocalScale : Vector3.one;
			Vector3 TweenerScaleV = isGrabBanker ? UIGame12Const.TableVLocalScale : Vector3.one;


			SetTableChipsLocation (mTableImgH, TweenerPosH, TweenerRotationH,
				TweenerScaleH, TableTweenersH, mIsBetState);
			SetTableChipsLocation (mTableTextH, TweenerPosH, TweenerRotationH,
				TweenerScaleH, TableTweenersH, mIsBetState);
			SetTableChipsLocation (CurTableChipsItem.getAllBetPos(), TweenerPosH, TweenerRotationH,
				TweenerScaleH, TableChipsTweenersH, mIsBetState);

			SetTableChipsLocation (mTableImgV, TweenerPosV, Vector3.zero, TweenerScaleV, TableTweenersV, mIsBetState);
			SetTableChipsLocation (mTableTextV, TweenerPosV, Vector3.zero, TweenerScaleV, TableTweenersV, mIsBetState);
			SetTableChipsLocation (CurTableChipsItem.getBetRootPos(), TweenerPosV, Vector3.zero, TweenerScaleV, TableChipsTweenersV, mIsBetState);
			CurTableChipsItem.zhuomian(isGrabBanker);
		}
    }
}
