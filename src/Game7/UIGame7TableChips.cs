/*
 * Manages a betting table UI that can show one of three chip-table items. Init chooses the item
 * from the table type, hides the other two and routes the item's number and extern bet clicks to
 * UIGame7Root. Later calls such as bet updates, highlights, clearing and bet status go to that
 * chosen item through CurTableChipsItem, so Init must run before them. TableTo3D moves the table
 * images and the item between flat and 3D transforms, either at once or by DOTween. GetChipsImg
 * picks a chip sprite by comparing a bet total with the blind steps held by UIGame7Root.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game7 {
    public class UIGame7TableChips : MonoBehaviour {

        [SerializeField]    private GameObject     mTableMaskGo;
        [SerializeField]    private GameObject     mTableFrameGoH;
        [SerializeField]    private GameObject     mTableFrameGoV;
        [SerializeField]    private GameObject     mTableShaodwGo;

        [SerializeField]    private UIGame7TableChipsItem    mTableChipsItem24;
        [SerializeField]    private UIGame7TableChipsItem    mTableChipsItem36;
        [SerializeField]    private UIGame7TableChipsItem    mTableChipsItem50;

        [SerializeField]    private RectTransform mTableImgH;
        [SerializeField]    private RectTransform mTableImgV;

        [SerializeField]    private GameObject   mHighLightGo;

        [SerializeField]    private Sprite[]   mChipsSprite;
        [SerializeField]    private Sprite     mErrorBetSprite;
        [SerializeField]    private Sprite     mBlueBkgSprite;

        [SerializeField]    private Sprite mBorderFullSprite;
        [SerializeField]    private Sprite mBorderTornHSprite;
        [SerializeField]    private Sprite mBorderTornVSprite;

        private UIGame7TableChipsItem CurTableChipsItem;

        /// <summary>
        /// Returns the error sprite when is_error is set. Otherwise it compares the bet total with
        /// the ascending blind ranges in UIGame7Root.CurAllBlind. PreImg is read before any other
        /// check, so it must not be null.
        /// </summary>
        public Sprite GetChipsImg(long bet_count, long avg_bet_length, Image PreImg, bool is_error = false) {
            if (is_error) {
                return mErrorBetSprite;
            }
            int pre_index = 0;
            for (int i = 0; i < mChipsSprite.Length; i++) {
                if (PreImg.sprite == mChipsSprite[i]) {
                    pre_index = i;
                    break;
                }
            }
            int cur_index = -1;
            // With no blind list, the first sprite is used whatever the bet.
            if (UIGame7Root.Instance.CurAllBlind == null) {
                return mChipsSprite[0];
            }
            // A count of -1 is treated as zero, so two -1 inputs give the first sprite below.
            bet_count = (bet_count == -1)?0:bet_count;
            avg_bet_length = (avg_bet_length == -1) ? 0 : avg_bet_length;
            long betLen = bet_count + avg_bet_length;
            if (betLen == 0) {
                return mChipsSprite[0];
            } else if (betLen < UIGame7Root.Instance.CurAllBlind[0]) {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            bool isCalculate = true;
            if (UIGame7Root.Instance.CurAllBlind != null) {
                // The loop stops before index Length-2, so the highest range checked is [Length-3,
                // Length-2) and the last blind is never compared. Example: blinds {10,20,50,100}
                // check i=0 and i=1; a total of 25 gives cur_index 1 (20<=25<50); a total of 60
                // matches nothing and falls to index 2 below.
                for (int i = 0; i < UIGame7Root.Instance.CurAllBlind.Length - 2; i++) {
                    if (UIGame7Root.Instance.CurAllBlind[i] <= betLen && betLen < UIGame7Root.Instance.CurAllBlind[i+1]) {
                        cur_index = i;
                    } 
                    // isCalculate turns false when CurOneChips equals any blind except the last
                    // one. The last index is never tested, either here or at the check after the
                    // loop.
                    if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[i]) {
                        isCalculate = false;
                    }
                }
                if (cur_index == -1) { 
                    cur_index = UIGame7Root.Instance.CurAllBlind.Length - 2;
                }
                if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[UIGame7Root.Instance.CurAllBlind.Length-2]) {
                    isCalculate = false;
                }
            }
            // If CurOneChips matched no checked blind, for example it equals the last blind, the
            // last sprite is returned whatever the range. Otherwise cur_index, at most
            // CurAllBlind.Length-2, indexes mChipsSprite, so that array must be at least that
            // long.
            if (isCalculate)
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            else {
                return mChipsSprite[cur_index];
            }
        }

        /// <summary>
        /// When tweening, slot 0 holds the move, slot 1 the rotation and slot 2 the scale, all over
        /// UIGame7Config.TweenTime, so StopTween and TableTo3D can reach them later. Without
        /// tweening the values are applied at once.
        /// </summary>
        private void TableTo3DTween(RectTransform target,Vector2 po, Vector3 ro, Vector3 scale,Tweener[] tweeners,bool isTween) {
            if (isTween) {
                tweeners[0] = target.DOLocalMove(po,UIGame7Config.TweenTime);
                tweeners[1] = target.DOLocalRotate(ro,UIGame7Config.TweenTime);
                tweeners[2] = target.DOScale(scale,UIGame7Config.TweenTime);
            } else {
                target.localPosition = po;
                target.localRotation = Quaternion.Euler(ro.x, ro.y, ro.z);
                target.localScale = scale;
            }
        }

        /// <summary>
        /// Each array holds the move, rotate and scale tweens of the table image or the chips item,
        /// for one axis, H or V.
        /// </summary>
        private Tweener[] TableTweenersH = new Tweener[3];
        private Tweener[] TableTweenersV = new Tweener[3];
        private Tweener[] TableChipsTweenersH = new Tweener[3];
        private Tweener[] TableChipsTweenersV = new Tweener[3];

        public void ShowTableMask()
        {
            mTableMaskGo.SetActive(true);
        }

        /// <summary>
        /// Only the H parts receive rotationH; the V parts keep zero rotation. rotationH is a
        /// Vector2, so it reaches TableTo3DTween with a zero z.
        /// </summary>
        public void TableTo3D(bool is3d,bool isTween)
        {
            // Killing the earlier tweens first stops two transitions from driving the same
            // transforms.
            StopTween();

            Vector2 postionH =  is3d ? UIGame7Config.Table3DPositionH : Vector2.zero;
            Vector2 postionV = is3d ? UIGame7Config.Table3DPositionV : Vector2.zero;
            // rotationH is declared as Vector2, so only the x and y of the configured rotation are
            // kept.
            Vector2 rotationH = is3d ? UIGame7Config.Table3DRotationH : Vector2.zero;
            Vector3 scaleH = is3d ? UIGame7Config.Table3DScaleH : Vector3.one;
            Vector3 scaleV = is3d ? UIGame7Config.Table3DScaleV : Vector3.one;

            TableTo3DTween(mTableImgH,postionH,rotationH,scaleH,TableTweenersH,isTween);
            TableTo3DTween(CurTableChipsItem.GetHorizontalRect(), postionH, rotationH, scaleH, TableChipsTweenersH,isTween);

            TableTo3DTween(mTableImgV,postionV, Vector3.zero, scaleV, TableTweenersV,isTween);
            TableTo3DTween(CurTableChipsItem.GetVerticalRect(), postionV, Vector3.zero, scaleV, TableChipsTweenersV,isTween);

            // The frames, shadow and mask switch only when the V chips' scale tween finishes,
            // after the motion. If a later TableTo3D kills that tween first, this callback does
            // not run and the later call sets them instead.
            if(isTween){
                TableChipsTweenersV[2].OnComplete(delegate {
                    mTableFrameGoH.gameObject.SetActive(is3d);
                    mTableFrameGoV.gameObject.SetActive(is3d);
                    mTableShaodwGo.gameObject.SetActive(is3d);
                    mTableMaskGo.gameObject.SetActive(!is3d);
                });
            } else {
                mTableFrameGoH.gameObject.SetActive(is3d);
                mTableFrameGoV.gameObject.SetActive(is3d);
                mTableShaodwGo.gameObject.SetActive(is3d);
                mTableMaskGo.gameObject.SetActive(!is3d);
            }

            // This runs at once, even while the tweens are still playing.
            CurTableChipsItem.Set3DSpecialTransform(is3d);
        }

        /// <summary>
        /// Does the same as ClearAllChips.
        /// </summary>
        public void ClearData() {
            CurTableChipsItem.ClearAllBet();
        }

        #region 按钮点击
        /// <summary>
        /// Set as the chosen item's onNumberClickEvent in Init. A negative index is logged and
        /// dropped.
        /// </summary>
        private void HandleNumberBetClick(int index) {
            if (index < 0) {
                Debug.LogError("bet index error : " + index);
                return;
            }
            UIGame7Root.Instance.SendNumberClickBet(index);
        }

        /// <summary>
        /// Set as the chosen item's onExternClickEvent in Init, and checks the index in the same
        /// way.
        /// </summary>
        private void HanldeExternBetClick(int index) {
            if (index < 0) {
                Debug.LogError("bet index error : " + index);
                return;
            }
            UIGame7Root.Instance.SendExternClickBet(index);
        }
        #endregion

        /// <summary>
        /// Kills all twelve tweens: move, rotate and scale for the H and V table images and for the
        /// H and V chips item.
        /// </summary>
        private void StopTween()
        {
            TableTweenersH[0].Kill();
            TableTweenersH[1].Kill();
            TableTweenersH[2].Kill();
            TableTweenersV[0].Kill();
            TableTweenersV[1].Kill();
            TableTweenersV[2].Kill();
            TableChipsTweenersH[0].Kill();
            TableChipsTweenersH[1].Kill();
            TableChipsTweenersH[2].Kill();
            TableChipsTweenersV[0].Kill();
            TableChipsTweenersV[1].Kill();
            TableChipsTweenersV[2].Kill();
        }

        #region 游戏事件


        public void HideTableMask()
        {
            mTableMaskGo.SetActive(false);
        }

        /// <summary>
        /// Passes the bet values to the chosen item. GetChipsImg treats betCount and betAvgLen of
        /// -1 as zero.
        /// </summary>
        public void SetOneBet(int no, long oneBetCnt,long betCount,long betAvgLen,bool isError = false) {
            CurTableChipsItem.SetOneBetCount(no, oneBetCnt,betCount,betAvgLen,isError);
        }

        public void StartBet() {
            CurTableChipsItem.SetBetStatus(true);
        }


        public void ClearAllChips() {
            CurTableChipsItem.ClearAllBet();
        }

        public void RemoveAllBlueImg() {
            CurTableChipsItem.RemoveAllBlueImg();
        }

        public Sprite GetBlueSprite() {
            return mBlueBkgSprite;
        }

        public void RemoveHighLight()
        {
            CurTableChipsItem.RemoveAllHighLight();
        }
        #endregion



        void Start() {
        }



        /// <summary>
        /// The frame sprites change only when both frame objects are assigned. T36 uses the torn H
        /// and V borders; every other type uses the full border.
        /// </summary>
        public void Init(enTableType tb){

            UIGame7TableChipsItem unlightTable = null;
            UIGame7TableChipsItem unlightTable2 = null;

            if (mTableFrameGoH != null && mTableFrameGoV != null)
            {
                Image noneleft = mTableFrameGoH.transform.GetComponent<Image>();
                Image nonetop = mTableFrameGoV.transform.GetComponent<Image>();

                Sprite templeft = mBorderFullSprite;
                Sprite temptop = mBorderFullSprite;


                if (tb == enTableType.T36)
                {
                    templeft = mBorderTornHSprite;
                    temptop = mBorderTornVSprite;
                }


                if (noneleft)
                { 
                    noneleft.sprite = templeft;
                }
                if (nonetop)
                {
                    nonetop.sprite = temptop;
                }
            }
            // T24 and T36 are matched by name, and any other value selects the 50 item.
            if (tb == enTableType.T24) {
                CurTableChipsItem = mTableChipsItem24;				

                unlightTable = mTableChipsItem36;
                unlightTable2 = mTableChipsItem50;
            } else if (tb == enTableType.T36) {
                CurTableChipsItem = mTableChipsItem36;


                unlightTable = mTableChipsItem24;
                unlightTable2 = mTableChipsItem50;
                // For T36 the shadow Image component is turned off. Nothing here turns it back on,
                // and TableTo3D toggles only the shadow GameObject.
                if (mTableShaodwGo != null)
                {
                    Image shadow = mTableShaodwGo.transform.GetComponent<Image>();
                    if (shadow != null)
                    {
                        shadow.enabled = false;
                    }
                }
            } else {
                CurTableChipsItem = mTableChipsItem50;


                unlightTable = mTableChipsItem36;
                unlightTable2 = mTableChipsItem24;
            }

            if (unlightTable != null) {
                unlightTable.gameObject.SetActive(false);
            }

            if (unlightTable2 != null) {
                unlightTable2.gameObject.SetActive(false);
            }

            if (CurTableChipsItem != null) {
                // The scale is reset to 1 before the item is shown and initialised. The click
                // delegates are assigned, not added, so a second Init replaces the earlier
                // handlers.
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                CurTableChipsItem.onNumberClickEvent = new UIGame7TableChipsItem.OnClickDelegate(HandleNumberBetClick);
                CurTableChipsItem.onExternClickEvent = new UIGame7TableChipsItem.OnClickDelegate(HanldeExternBetClick);
            }

        }

        /// <summary>
        /// Drops every reference and the tweener arrays, so any method called after this would fail
        /// on a null.
        /// </summary>
        void OnDestroy()
        {
            mTableChipsItem24 = null;
            mTableChipsItem36 = null;
            mTableChipsItem50 = null;

            mTableImgH = null;
            mTableImgV = null;
            mChipsSprite = null;
            mErrorBetSprite = null;
            CurTableChipsItem = null;

            TableTweenersH = null;
            TableTweenersV = null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;

            mHighLightGo =null;
            mTableMaskGo = null;
            mTableFrameGoH = null;
            mTableFrameGoV = null;
            mTableShaodwGo = null;
        }

        public void StopBet()
        {
            CurTableChipsItem.SetBetStatus(false);
        }

        /// <summary>
        /// Passes the shared highlight object and the value to the chosen item, always with true as
        /// the third argument.
        /// </summary>
        public void SetValueHighLight(int val)
        {
            CurTableChipsItem.SetHighLightImage(mHighLightGo, val, true);
        }
    }
}
