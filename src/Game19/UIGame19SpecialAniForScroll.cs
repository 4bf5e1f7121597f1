/*
 * Animates three ScrollRect columns of dragon images by swapping sprite frames and horizontal
 * scale as each column's vertical position changes. Each column reads from a strip of dragon types
 * whose first three slots hold what is currently shown and whose last three hold the result, so a
 * normalized position of 0 shows the current types and 1 shows the result types. Init must run
 * first: it sizes the caches and draws the starting state. After that, FixedUpdate polls each
 * ScrollRect and calls RefreshScroll only when its vertical position has changed. The setters
 * rebuild the strips but do not redraw; the next position change does.
 */
namespace Game19
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    internal sealed class UIGame19SpecialAniForScroll : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] m_DragonSptGold;
        [SerializeField]
        private Sprite[] m_DragonSptBlue;
        [SerializeField]
        private Sprite[] m_DragonSptGray;
        [SerializeField]
        private Sprite[] m_DragonSptRed;
        [SerializeField]
        private ScrollRect[] m_ScrollTarget;
        /// <summary>
        /// Flat per-column image list indexed column * m_PerScrollImgCount + row; m_ScrollImgV is a
        /// second set indexed the same way and given identical sprites and scales.
        /// </summary>
        [SerializeField]
        private Image[] m_ScrollImg;
        [SerializeField]
        private Image[] m_ScrollImgV;
        private int[] _scrollChildCountCache;
        private float[] _curScrollPositionValueCache;
        /// <summary>
        /// Fraction of the 0..1 scroll range taken by one content child, i.e. 1 / childCount,
        /// recomputed whenever the child count changes.
        /// </summary>
        private float[] _scrollPerItemOffset;
        private int[][] _scrollCurShowDragonTypeData;
        /// <summary>
        /// Per-column strip of dragon types: slots 0..2 are the shown types, the last three are the
        /// result types, and any slots between are kept from a strip passed to
        /// SetFakeDragonTypeData.
        /// </summary>
        private int[][] _scrollFakeDragonTypeData;
        private int[][] _scrollWinDragonTypeData;
        [SerializeField]
        private int m_FPS = 60;
        [SerializeField]
        private int m_PerScrollImgCount = 3;
        [SerializeField]
        private AnimationCurve m_ScaleCurver1 = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 1f), new Keyframe(1f, 1f) });
        [SerializeField]
        private AnimationCurve m_ScaleCurver2 = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 1f), new Keyframe(1f, 1f) });
        /// <summary>
        /// Public mirrors of the three strips, reassigned on every FillFakeDragonTypeData call.
        /// </summary>
        public int[] m_FakeFake0;
        public int[] m_FakeFake1;
        public int[] m_FakeFake2;

        /// <summary>
        /// Expects three columns with at least three types each. It uses the same types for both
        /// ends of every strip, so the initial draw shows the given types at any position.
        /// </summary>
        internal void Init(int[][] dragonTypeData)
        {
            Debug.Log("------" + base.gameObject.name);
            this._scrollChildCountCache = new int[this.m_PerScrollImgCount];
            this._curScrollPositionValueCache = new float[this.m_PerScrollImgCount];
            this._scrollPerItemOffset = new float[this.m_PerScrollImgCount];
            this._scrollCurShowDragonTypeData = new int[3][];
            this._scrollFakeDragonTypeData = new int[3][];
            this.CheckDragonTypeData(dragonTypeData);
            this._scrollCurShowDragonTypeData = dragonTypeData;
            for (int i = 0; i < 3; i++)
            {
                this.FillFakeDragonTypeData(i, this._scrollCurShowDragonTypeData[i], this._scrollCurShowDragonTypeData[i]);
                this.RefreshScroll(i, this.m_ScrollTarget[i].normalizedPosition);
            }
        }

        /// <summary>
        /// Returns the middle row of each column (rows 1, 4 and 7 in the flat lists), first from
        /// m_ScrollImg and then from m_ScrollImgV.
        /// </summary>
        internal UnityEngine.GameObject[][] GetCenterImageObjects() =>
            new GameObject[][] { new GameObject[] { this.m_ScrollImg[1].gameObject, this.m_ScrollImg[4].gameObject, this.m_ScrollImg[7].gameObject }, new GameObject[] { this.m_ScrollImgV[1].gameObject, this.m_ScrollImgV[4].gameObject, this.m_ScrollImgV[7].gameObject } };

        private void FillFakeDragonTypeData(int column, int[] curShowTypes, int[] winTypes)
        {
            // A strip shorter than six slots is replaced, so a short array from
            // SetFakeDragonTypeData is discarded; a longer one is written into in place.
            if ((this._scrollFakeDragonTypeData[column] == null) || (this._scrollFakeDragonTypeData[column].Length < 6))
            {
                this._scrollFakeDragonTypeData[column] = new int[6];
            }
            Array.Copy(winTypes, 0, this._scrollFakeDragonTypeData[column], this._scrollFakeDragonTypeData[column].Length - 3, 3);
            Array.Copy(curShowTypes, 0, this._scrollFakeDragonTypeData[column], 0, 3);
            this.m_FakeFake0 = this._scrollFakeDragonTypeData[0];
            this.m_FakeFake1 = this._scrollFakeDragonTypeData[1];
            this.m_FakeFake2 = this._scrollFakeDragonTypeData[2];
        }

        /// <summary>
        /// Types 1, 2 and 3 map to the blue, gray and red frame sets. Any other value, including 0,
        /// gives a fresh array of nulls the length of the gold set, and RefreshScroll then hides
        /// those images.
        /// </summary>
        private Sprite[] GetDragonSprites(int dragonType)
        {
            switch (dragonType)
            {
                case 1:
                    return this.m_DragonSptBlue;

                case 2:
                    return this.m_DragonSptGray;

                case 3:
                    return this.m_DragonSptRed;
            }
            return new Sprite[this.m_DragonSptGold.Length];
        }

        private Sprite[][] GetColumnSprites(int column, float position)
        {
            Sprite[][] spriteArray;
            int length = this._scrollFakeDragonTypeData[column].Length - 3;
            // Maps the 0..1 scroll position onto a start slot in the fake strip; length is strip
            // length minus 3, so a 6-slot strip gives starts 0..3, e.g. position 0.5 gives slot 2.
            int startIndex = Mathf.RoundToInt(position * length);
            int index = startIndex;
            spriteArray = new Sprite[this.m_PerScrollImgCount][];
            try
            {
                // Fills rows from the last upward, so the start slot lands on the bottom row. With
                // a six-slot strip at position 0, rows 2, 1 and 0 get slots 0, 1 and 2; at
                // position 1 they get slots 3, 4 and 5.
                for (int i = this.m_PerScrollImgCount - 1; i >= 0; i--)
                {
                    spriteArray[i] = this.GetDragonSprites(this._scrollFakeDragonTypeData[column][index]);
                    int nextIndex = index + 1;
                    index = nextIndex;
                    index = (nextIndex >= this._scrollFakeDragonTypeData[column].Length) ? 0 : index;
                }
            }
            catch
            {
                // Any failure, such as a negative position rounding to a negative slot, falls back
                // to three references to the gold frame set.
                Debug.Log("error at get dragon type -------" + index);
                spriteArray = new Sprite[][] { this.m_DragonSptGold, this.m_DragonSptGold, this.m_DragonSptGold };
            }
            return spriteArray;
        }

        private void UpdateScrollIfMoved(int column, Vector2 position)
        {
            if ((this._curScrollPositionValueCache != null) && (this._curScrollPositionValueCache.Length > column))
            {
                // Unchanged positions are skipped, so the sprites are only reassigned when the
                // column actually moved.
                if (Mathf.Abs((float)(this._curScrollPositionValueCache[column] - position.y)) != 0f)
                {
                    this.RefreshScroll(column, position);
                }
            }
        }

        private Tuple<Sprite[], float[]> GetFrameSpritesAndScales(int column, float position)
        {
            Sprite[] spriteArray = new Sprite[this.m_PerScrollImgCount];
            // Progress within the current item. For example, with 4 children the offset is 0.25,
            // so a position of 0.3 gives 0.05 / 0.25 = 0.2.
            float progress = Mathf.Clamp01(((float)(position % this._scrollPerItemOffset[column])) / this._scrollPerItemOffset[column]);
            Sprite[][] columnSprites = this.GetColumnSprites(column, position);
            AnimationCurve curve = this.GetScaleCurve(column);
            // Rows are spaced evenly through the frame set. With 30 frames and 3 rows, the step is
            // 10, and a progress of 0.2 gives frames 6, 16 and 26. A progress of 0.9 gives 27,
            // then 37 wrapped to 7, then 17.
            int step = columnSprites[0].Length / this.m_PerScrollImgCount;
            int index = (int)(columnSprites[0].Length * progress);
            int[] frameIndices = new int[this.m_PerScrollImgCount];
            frameIndices[0] = index;
            spriteArray[0] = columnSprites[0][index];
            for (int i = 1; i < this.m_PerScrollImgCount; i++)
            {
                index += step;
                index = (index >= columnSprites[i].Length) ? (index - columnSprites[i].Length) : index;
                frameIndices[i] = index;
                spriteArray[i] = columnSprites[i][index];
            }
            float[] scales = new float[this.m_PerScrollImgCount];
            for (int j = 0; j < this.m_PerScrollImgCount; j++)
            {
                // Each row's x-scale comes from the curve sampled at its frame's fraction of the
                // set, e.g. frame 6 of 30 samples at 0.2. The default flat curves give 1.
                scales[j] = curve.Evaluate((float)frameIndices[j] / columnSprites[j].Length);
            }
            return new Tuple<Sprite[], float[]>(spriteArray, scales);
        }

        private AnimationCurve GetScaleCurve(int column)
        {
            // The middle column uses m_ScaleCurver1; columns 0 and 2 share m_ScaleCurver2.
            if (column == 1)
            {
                return this.m_ScaleCurver1;
            }
            return this.m_ScaleCurver2;
        }

        private void RefreshScroll(int column, Vector2 position)
        {
            Tuple<Sprite[], float[]> tuple;
            // The child count starts cached at 0, so the first refresh of a non-empty column
            // always computes its per-item offset.
            if (this._scrollChildCountCache[column] != this.m_ScrollTarget[column].content.childCount)
            {
                this._scrollChildCountCache[column] = this.m_ScrollTarget[column].content.childCount;
                this._scrollPerItemOffset[column] = 1f / this._scrollChildCountCache[column];
            }
            // Cached before drawing so that UpdateScrollIfMoved compares against this position on
            // the next poll.
            this._curScrollPositionValueCache[column] = position.y;
            int imageStart = column * this.m_PerScrollImgCount;
            if (((tuple = this.GetFrameSpritesAndScales(column, position.y)) != null) && (tuple.Item1 != null))
            {
                for (int i = 0; i < tuple.Item1.Length; i++)
                {
                    this.m_ScrollImg[imageStart + i].sprite = tuple.Item1[i];
                    this.m_ScrollImg[imageStart + i].gameObject.transform.localScale = new Vector3(tuple.Item2[i], 1f, 1f);
                    // An image whose frame is null is disabled so that the empty slot is hidden.
                    if (this.m_ScrollImg[imageStart + i].sprite == null)
                    {
                        this.m_ScrollImg[imageStart + i].enabled = false;
                    }
                    else
                    {
                        this.m_ScrollImg[imageStart + i].enabled = true;
                    }
                    this.m_ScrollImgV[imageStart + i].sprite = tuple.Item1[i];
                    this.m_ScrollImgV[imageStart + i].gameObject.transform.localScale = new Vector3(tuple.Item2[i], 1f, 1f);
                    if (this.m_ScrollImgV[imageStart + i].sprite == null)
                    {
                        this.m_ScrollImgV[imageStart + i].enabled = false;
                    }
                    else
                    {
                        this.m_ScrollImgV[imageStart + i].enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// A null array is ignored. Otherwise both ends of the strip get the same types, which
        /// replaces any result types set earlier.
        /// </summary>
        internal void SetCurShowDragonTypeData(int column, int[] dragonTypes)
        {
            if (dragonTypes != null)
            {
                this._scrollCurShowDragonTypeData[column] = dragonTypes;
                this.FillFakeDragonTypeData(column, this._scrollCurShowDragonTypeData[column], this._scrollCurShowDragonTypeData[column]);
            }
        }

        internal void CheckDragonTypeData(int[][] dragonTypeData)
        {
            if (dragonTypeData != null)
            {
            }
        }

        internal void SetWinDragonTypeData(int[][] winDragonTypeData)
        {
            // From the second call on, the previous result becomes the shown state. Clone copies
            // only the outer array, so the inner column arrays are shared with the old result.
            if (this._scrollWinDragonTypeData != null)
            {
                this._scrollCurShowDragonTypeData = this._scrollWinDragonTypeData.Clone() as int[][];
            }
            this._scrollWinDragonTypeData = winDragonTypeData;
            for (int i = 0; i < 3; i++)
            {
                this.FillFakeDragonTypeData(i, this._scrollCurShowDragonTypeData[i], this._scrollWinDragonTypeData[i]);
            }
        }

        /// <summary>
        /// Must follow SetWinDragonTypeData, since it reads the result array for this column. The
        /// ends of the given strip are then overwritten with the shown and result types.
        /// </summary>
        internal void SetFakeDragonTypeData(int column, int[] fakeDragonTypes)
        {
            this._scrollFakeDragonTypeData[column] = fakeDragonTypes;
            this.FillFakeDragonTypeData(column, this._scrollCurShowDragonTypeData[column], this._scrollWinDragonTypeData[column]);
        }

        /// <summary>
        /// Polling runs before Init too, but UpdateScrollIfMoved does nothing until the position
        /// cache exists.
        /// </summary>
        private void FixedUpdate()
        {
            this.UpdateScrollIfMoved(0, this.m_ScrollTarget[0].normalizedPosition);
            this.UpdateScrollIfMoved(1, this.m_ScrollTarget[1].normalizedPosition);
            this.UpdateScrollIfMoved(2, this.m_ScrollTarget[2].normalizedPosition);
        }

        /// <summary>
        /// The numeric values match the codes used by GetDragonSprites: Blue 1, Gray 2, Red 3.
        /// DragonEnd equals the count of real types.
        /// </summary>
        internal enum DragonType
        {
            Gold,
            Blue,
            Gray,
            Red,
            DragonEnd
        }
    }
}
