/*
 * Drives the game 13 betting table by forwarding bet, highlight and buy-frame calls to one
 * UIGame13TableChipsItem, and by moving two table layouts between a rotated pose and a resting
 * pose. Init or InitTable must run first, because they assign CurTableChipsItem, which every
 * forwarding method dereferences; until then the field is null. Table clicks come back from the
 * item through onTableClickEvent, negative indices are dropped, and the rest go to
 * UIGame13Root.Instance.SingleRepeatBet. The two sprite lookups use the blind thresholds and
 * OneChip from UIGame13Root.Instance to pick the chip image for an amount.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game13
{
    public class UIGame13TableChips : MonoBehaviour
    {
        /// <summary>
        /// Same call as ShowMyBet. HideMyBet and HideOwnBet pass false instead.
        /// </summary>
        public void ShowOwnBet()
        {
            CurTableChipsItem.ShowOwnBet(true);
        }

        /// <summary>
        /// Scene reference that Init or InitTable copies into CurTableChipsItem. If it is
        /// unassigned, the current item stays null and the forwarding methods would throw.
        /// </summary>
        [SerializeField] private UIGame13TableChipsItem mTableChipsItem;
        [SerializeField] private RectTransform mTableImgH;
        [SerializeField] private RectTransform mTableImgV;

        [SerializeField] private RectTransform mTableTextH;
        [SerializeField] private RectTransform mTableTextV;

        /// <summary>
        /// Chip images indexed by the threshold bracket of the blind values. The last element also
        /// stands for amounts below the smallest threshold and for the case where OneChip matches
        /// no threshold.
        /// </summary>
        [SerializeField] private Sprite[] mChipsSprite;
        /// <summary>
        /// Returned in place of any chip image when the error flag of a sprite lookup is set.
        /// </summary>
        [SerializeField] private Sprite mErrorBetSprite;


        private UIGame13TableChipsItem CurTableChipsItem;

        /// <summary>
        /// Each array holds the move, rotate and scale tweens (slots 0, 1 and 2) last started for
        /// one layout. The elements stay null until the first animated rotation.
        /// </summary>
        Tweener[] TableTweenersH = new Tweener[3];
        Tweener[] TableTweenersV = new Tweener[3];
        Tweener[] TableChipsTweenersH = new Tweener[3];
        Tweener[] TableChipsTweenersV = new Tweener[3];


        /// <summary>
        /// Forwards all five values unchanged to the current item. ApplyMyBetNum makes the same
        /// call.
        /// </summary>
        public void SetMyBetNum(int ncl, long ncm, long ncn, long nco, bool ncp = false)
        {
            CurTableChipsItem.SetMyBetNum(ncl, ncm, ncn, nco, ncp);
        }


        public void ApplyMyBetNum(int a, long b, long c, long d, bool e = false)
        {
            CurTableChipsItem.SetMyBetNum(a, b, c, d, e);
        }

        public void ShowWinMyHighLight()
        {
            CurTableChipsItem.ShowWinMyHighLight();
        }


        /// <summary>
        /// Kill(false) stops each tween where it is, without jumping to its end value, so the next
        /// rotation starts from the in-between pose. StopTableTweeners has the same body.
        /// </summary>
        private void KillTableTweeners()
        {
            TableTweenersH[0].Kill(false);
            TableTweenersH[1].Kill(false);
            TableTweenersH[2].Kill(false);
            TableTweenersV[0].Kill(false);
            TableTweenersV[1].Kill(false);
            TableTweenersV[2].Kill(false);
            TableChipsTweenersH[0].Kill(false);
            TableChipsTweenersH[1].Kill(false);
            TableChipsTweenersH[2].Kill(false);
            TableChipsTweenersV[0].Kill(false);
            TableChipsTweenersV[1].Kill(false);
            TableChipsTweenersV[2].Kill(false);
        }


        private void StopTableTweeners()
        {
            TableTweenersH[0].Kill(false);
            TableTweenersH[1].Kill(false);
            TableTweenersH[2].Kill(false);
            TableTweenersV[0].Kill(false);
            TableTweenersV[1].Kill(false);
            TableTweenersV[2].Kill(false);
            TableChipsTweenersH[0].Kill(false);
            TableChipsTweenersH[1].Kill(false);
            TableChipsTweenersH[2].Kill(false);
            TableChipsTweenersV[0].Kill(false);
            TableChipsTweenersV[1].Kill(false);
            TableChipsTweenersV[2].Kill(false);
        }


        public void ShowTableLight()
        {
            CurTableChipsItem.ShowTableLightBuying();
        }

        public void HideTableLight()
        {
            CurTableChipsItem.HideTableLightBuying();
        }

        /// <summary>
        /// a picks the rotated pose (true) or the resting pose with zero position, zero rotation
        /// and unit scale (false). b picks a tween over UIGame13Config.TableRotateTime instead of
        /// an instant snap. The H set (image, text and chips rect) takes position, Euler angles and
        /// scale from the H config values. The V set only moves and scales, and it always gets zero
        /// rotation. SetTableRotate matches this except for the two DOKill calls.
        /// </summary>
        public void RotateTable(bool a, bool b)
        {
            KillTableTweeners();
            Vector2 vector = a ? UIGame13Config.TableRotatePosH : Vector2.zero;
            Vector2 vector2 = a ? UIGame13Config.TableRotatePosV : Vector2.zero;
            Vector3 euler = a ? UIGame13Config.TableRotateEulerH : Vector2.zero;
            Vector3 localScale = a ? UIGame13Config.TableRotateScaleH : Vector3.one;
            Vector3 localScale2 = a ? UIGame13Config.TableRotateScaleV : Vector3.one;
            // DOKill stops every tween that targets the image, including ones no longer referenced
            // in TableTweenersH.
            mTableImgH.DOKill(false);
            SetRectTransform(mTableImgH, vector, euler, localScale, TableTweenersH, b);
            // Image and text share TableTweenersH, so after this call the array holds the text's
            // tweens. The image's tweens are then reachable only through DOKill on the image.
            SetRectTransform(mTableTextH, vector, euler, localScale, TableTweenersH, b);
            SetRectTransform(CurTableChipsItem.GetTableChipsRect(), vector, euler, localScale, TableChipsTweenersH, b);
            mTableImgV.DOKill(false);
            SetRectTransform(mTableImgV, vector2, Vector3.zero, localScale2, TableTweenersV, b);
            SetRectTransform(mTableTextV, vector2, Vector3.zero, localScale2, TableTweenersV, b);
            SetRectTransform(CurTableChipsItem.GetTableChipsRect1(), vector2, Vector3.zero, localScale2, TableChipsTweenersV, b);
            // Tells the item which pose is active, after the transforms have been set or their
            // tweens started.
            CurTableChipsItem.TableChipsShow(a);
        }


        public void SetTableRotate(bool ncq, bool ncr)
        {
            KillTableTweeners();
            Vector2 vector = ncq ? UIGame13Config.TableRotatePosH : Vector2.zero;
            Vector2 vector2 = ncq ? UIGame13Config.TableRotatePosV : Vector2.zero;
            Vector3 euler = ncq ? UIGame13Config.TableRotateEulerH : Vector2.zero;
            Vector3 localScale = ncq ? UIGame13Config.TableRotateScaleH : Vector3.one;
            Vector3 localScale2 = ncq ? UIGame13Config.TableRotateScaleV : Vector3.one;
            SetRectTransform(mTableImgH, vector, euler, localScale, TableTweenersH, ncr);
            SetRectTransform(mTableTextH, vector, euler, localScale, TableTweenersH, ncr);
            SetRectTransform(CurTableChipsItem.GetTableChipsRect(), vector, euler, localScale, TableChipsTweenersH, ncr);
            SetRectTransform(mTableImgV, vector2, Vector3.zero, localScale2, TableTweenersV, ncr);
            SetRectTransform(mTableTextV, vector2, Vector3.zero, localScale2, TableTweenersV, ncr);
            SetRectTransform(CurTableChipsItem.GetTableChipsRect1(), vector2, Vector3.zero, localScale2, TableChipsTweenersV, ncr);
            CurTableChipsItem.TableChipsShow(ncq);
        }


        /// <summary>
        /// Called by the item through onTableClickEvent. A negative index is logged and no bet is
        /// placed; any other index goes to SingleRepeatBet. OnTableClicked has the same body.
        /// </summary>
        private void OnTableClick(int a)
        {
            if (a < 0)
            {
                UnityEngine.Debug.LogError("bet index error : " + a);
                return;
            }
            UIGame13Root.Instance.SingleRepeatBet(a);
        }

        public void ShowMyBet()
        {
            CurTableChipsItem.ShowOwnBet(true);
        }

        /// <summary>
        /// Picks the chip image for an amount made of two parts, each counted as 0 when it is -1.
        /// It returns mErrorBetSprite when nck is set, and mChipsSprite[0] when there are no
        /// thresholds or the total is 0. It returns the last sprite when the total is below
        /// BlindShow[0], or when OneChip equals none of BlindShow[0] through BlindShow[Length-2].
        /// Otherwise it returns the index of the bracket that holds the total. BlindShow[Length-1]
        /// is never read.
        /// </summary>
        public Sprite GetBetChipsSprite(long nch, long nci, Image ncj, bool nck = false)
        {
            if (nck)
            {
                return mErrorBetSprite;
            }
            int num2 = -1;
            if (UIGame13Root.Instance.BlindShow == null)
            {
                return mChipsSprite[0];
            }
            nch = ((nch == -1) ? 0L : nch);
            nci = ((nci == -1) ? 0L : nci);
            long num3 = nch + nci;
            if (num3 == 0L)
            {
                return mChipsSprite[0];
            }
            if (num3 < UIGame13Root.Instance.BlindShow[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            bool flag = true;
            if (UIGame13Root.Instance.BlindShow != null)
            {
                // The loop searches brackets j from 0 to Length-3 and keeps the last match.
                // Example: with BlindShow {10, 50, 100, 500} and OneChip 50, a total of 70 matches
                // j = 1 (50 <= 70 < 100), and OneChip clears the flag at j = 1, so the result is
                // mChipsSprite[1]. A total of 300 matches no bracket, so the index becomes 2.
                for (int j = 0; j < UIGame13Root.Instance.BlindShow.Length - 2; j++)
                {
                    if (UIGame13Root.Instance.BlindShow[j] <= num3 && num3 < UIGame13Root.Instance.BlindShow[j + 1])
                    {
                        num2 = j;
                    }
                    if (UIGame13Root.Instance.OneChip == UIGame13Root.Instance.BlindShow[j])
                    {
                        flag = false;
                    }
                }
                // With ascending thresholds, totals at or above BlindShow[Length-2] land here.
                // This index and the read just below need BlindShow to have at least two entries.
                if (num2 == -1)
                {
                    num2 = UIGame13Root.Instance.BlindShow.Length - 2;
                }
                if (UIGame13Root.Instance.OneChip == UIGame13Root.Instance.BlindShow[UIGame13Root.Instance.BlindShow.Length - 2])
                {
                    flag = false;
                }
            }
            // flag stays true only when OneChip matched none of the checked thresholds. In that
            // case the last sprite is used, whatever bracket was found.
            if (flag)
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            return mChipsSprite[num2];
        }

        /// <summary>
        /// Follows exactly the rules and example of GetBetChipsSprite, with a and b as the two
        /// amount parts and d as the error flag.
        /// </summary>
        public Sprite GetChipsSprite(long a, long b, Image c, bool d = false)
        {
            if (d)
            {
                return mErrorBetSprite;
            }
            int num2 = -1;
            if (UIGame13Root.Instance.BlindShow == null)
            {
                return mChipsSprite[0];
            }
            a = ((a == -1) ? 0L : a);
            b = ((b == -1) ? 0L : b);
            var num3 = a + b;
            if (num3 == 0L)
            {
                return mChipsSprite[0];
            }
            if (num3 < UIGame13Root.Instance.BlindShow[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            var flag = true;
            if (UIGame13Root.Instance.BlindShow != null)
            {
                for (int j = 0; j < UIGame13Root.Instance.BlindShow.Length - 2; j++)
                {
                    if (UIGame13Root.Instance.BlindShow[j] <= num3 && num3 < UIGame13Root.Instance.BlindShow[j + 1])
                    {
                        num2 = j;
                    }
                    if (UIGame13Root.Instance.OneChip == UIGame13Root.Instance.BlindShow[j])
                    {
                        flag = false;
                    }
                }
                if (num2 == -1)
                {
                    num2 = UIGame13Root.Instance.BlindShow.Length - 2;
                }
                if (UIGame13Root.Instance.OneChip == UIGame13Root.Instance.BlindShow[UIGame13Root.Instance.BlindShow.Length - 2])
                {
                    flag = false;
                }
            }
            if (flag)
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            return mChipsSprite[num2];
        }

        public void HideMyBet()
        {
            CurTableChipsItem.ShowOwnBet(false);
        }

        public void HideTableLightBuying()
        {
            CurTableChipsItem.HideTableLightBuying();
        }


        public void HideOwnBet()
        {
            CurTableChipsItem.ShowOwnBet(false);
        }

        public void ShowBuyingFrame(int ncs)
        {
            CurTableChipsItem.ShowBuyingFrame(ncs, true);
        }

        public void ShowWinHighLight()
        {
            CurTableChipsItem.ShowWinMyHighLight();
        }

        public void ShowBuyFrame(int a)
        {
            CurTableChipsItem.ShowBuyingFrame(a, true);
        }

        public void ShowTableLightBuying()
        {
            CurTableChipsItem.ShowTableLightBuying();
        }

        /// <summary>
        /// Makes mTableChipsItem the current item, resets its scale to 1, activates it and
        /// initialises it. It then wires its click callback to OnTableClick and starts its chips
        /// skeleton animation. Nothing happens when no item is assigned. Init has the same body.
        /// </summary>
        public void InitTable()
        {
            CurTableChipsItem = mTableChipsItem;
            if (CurTableChipsItem != null)
            {
                CurTableChipsItem.GetComponent<RectTransform>().localScale =
                    new Vector3(1f, 1f, 1f);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                CurTableChipsItem.onTableClickEvent = OnTableClick;
                CurTableChipsItem.ShowChipsAnimSkeleton();
            }
        }

        public void Init()
        {
            CurTableChipsItem = mTableChipsItem;
            if (CurTableChipsItem != null)
            {
                CurTableChipsItem.GetComponent<RectTransform>().localScale =
                    new Vector3(1f, 1f, 1f);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                CurTableChipsItem.onTableClickEvent = OnTableClick;
                CurTableChipsItem.ShowChipsAnimSkeleton();
            }
        }


        private void OnTableClicked(int ncg)
        {
            if (ncg < 0)
            {
                UnityEngine.Debug.LogError("bet index error : " + ncg);
                return;
            }
            UIGame13Root.Instance.SingleRepeatBet(ncg);
        }


        /// <summary>
        /// When f is set, it starts three DOTween tweens lasting UIGame13Config.TableRotateTime and
        /// stores them in e[0], e[1] and e[2], replacing the previous entries. RotateMode.Fast
        /// takes the fastest way to the target angles. Otherwise the transform is set at once, with
        /// the Euler angles turned into a quaternion. ApplyRectTransform has the same body.
        /// </summary>
        private void SetRectTransform(RectTransform a, Vector2 b, Vector3 c, Vector3 d, Tweener[] e, bool f)
        {
            if (f)
            {
                e[0] = a.DOLocalMove(b, UIGame13Config.TableRotateTime, false);
                e[1] = a.DOLocalRotate(c, UIGame13Config.TableRotateTime, RotateMode.Fast);
                e[2] = a.DOScale(d, UIGame13Config.TableRotateTime);
                return;
            }

            a.localPosition = b;
            a.localRotation = Quaternion.Euler(c.x, c.y, c.z);
            a.localScale = d;
        }


        private void ApplyRectTransform(RectTransform nca, Vector2 ncb, Vector3 ncc, Vector3 ncd, Tweener[] nce, bool ncf)
        {
            if (ncf)
            {
                nce[0] = nca.DOLocalMove(ncb, UIGame13Config.TableRotateTime, false);
                nce[1] = nca.DOLocalRotate(ncc, UIGame13Config.TableRotateTime, RotateMode.Fast);
                nce[2] = nca.DOScale(ncd, UIGame13Config.TableRotateTime);
                return;
            }

            nca.localPosition = ncb;
            nca.localRotation = Quaternion.Euler(ncc.x, ncc.y, ncc.z);
            nca.localScale = ncd;
        }
    }
}
