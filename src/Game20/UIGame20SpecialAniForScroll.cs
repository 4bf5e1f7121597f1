/*
 * Drives three ScrollRects by swapping sprites on fixed Image slots instead of moving the
 * content's own items. Setup or Init must run first to store per-scroll type arrays. Update then
 * polls each ScrollRect's vertical normalized position, and when it changes, RefreshScroll asks
 * GetScrollSprites for one sprite and one x scale per image slot. GetDragonSpriteGroups turns the
 * position into a window over a type strip built by FillFakeData, whose first three entries are
 * the shown types and last three the win types, and GetDragonSprites maps each type to a frame
 * array. SetWinType rolls the previous win types into the shown types.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Game20 {
    internal sealed class UIGame20SpecialAniForScroll : MonoBehaviour {
        internal enum DragonType { Gold = 0, Blue = 1, Gray = 2, Red = 3, DragonEnd = 4, }

        [SerializeField] private int m_FPS = 60;
        /// <summary>
        /// Images per scroll. It is also the stride into m_ScrollImg and m_ScrollImgV, so scroll i
        /// owns the slots from i*m_PerScrollImgCount onward, and it sets the length of the
        /// per-scroll caches below.
        /// </summary>
        [SerializeField] private int m_PerScrollImgCount = 3;
        [SerializeField] private UnityEngine.Sprite[] m_DragonSptGold;
        [SerializeField] private UnityEngine.Sprite[] m_DragonSptBlue;
        [SerializeField] private UnityEngine.Sprite[] m_DragonSptGray;
        [SerializeField] private UnityEngine.Sprite[] m_DragonSptRed;
        /// <summary>
        /// Horizontal scale curve for scroll 1; m_ScaleCurver2 serves every other scroll. Both
        /// default to a flat 1, which leaves the images unscaled.
        /// </summary>
        [SerializeField] private UnityEngine.AnimationCurve m_ScaleCurver1 = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        [SerializeField] private UnityEngine.AnimationCurve m_ScaleCurver2 = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        [SerializeField] private ScrollRect[] m_ScrollTarget;
        /// <summary>
        /// RefreshScroll gives m_ScrollImg and m_ScrollImgV the same sprite, scale and enabled
        /// state slot by slot.
        /// </summary>
        [SerializeField] private Image[] m_ScrollImg;
        [SerializeField] private Image[] m_ScrollImgV;

        /// <summary>
        /// These caches are indexed by scroll index, not by image; OnScrollChanged skips any scroll
        /// index beyond their length.
        /// </summary>
        private int[] _scrollChildCountCache;
        private float[] _curScrollPositionValueCache;
        /// <summary>
        /// Share of the normalized position covered by one content child, 1/childCount, recomputed
        /// only when the child count changes.
        /// </summary>
        private float[] _scrollPerItemOffset;

        private int[][] _scrollCurShowDragonTypeData;
        /// <summary>
        /// Per-scroll strip of at least six types: entries 0-2 hold the shown types and the last
        /// three the win types, both written by FillFakeData.
        /// </summary>
        private int[][] _scrollFakeDragonTypeData;
        private int[][] _scrollWinDragonTypeData;

        /// <summary>
        /// Same array references as _scrollFakeDragonTypeData, reassigned on every FillFakeData
        /// call.
        /// </summary>
        public int[] m_FakeFake0;
        public int[] m_FakeFake1;
        public int[] m_FakeFake2;
        /// <summary>
        /// Last position and unrounded strip index seen by GetDragonSpriteGroups.
        /// </summary>
        public float m_CurIndex;
        public float m_CurClip;

        /// <summary>
        /// Stores typeData itself (not a copy) as the shown types, fills each strip with those
        /// types at both ends and draws all three scrolls at their current position. typeData needs
        /// at least three rows of at least three entries.
        /// </summary>
        internal void Setup(int[][] typeData) {
            Debug.Log("------" + gameObject.name);
            _scrollChildCountCache = new int[m_PerScrollImgCount];
            _curScrollPositionValueCache = new float[m_PerScrollImgCount];
            _scrollPerItemOffset = new float[m_PerScrollImgCount];

            _scrollCurShowDragonTypeData = new int[3][];
            _scrollFakeDragonTypeData = new int[3][];

            SetGlobalData(typeData);
            _scrollCurShowDragonTypeData = typeData;
            for (int i = 0; i < 3; i++) {
                // Win types are not known yet, so the shown types fill both halves and scrolling
                // does not change which types are drawn.
                FillFakeData(i, _scrollCurShowDragonTypeData[i], _scrollCurShowDragonTypeData[i]);
                RefreshScroll(i, m_ScrollTarget[i].normalizedPosition);
            }
        }
        /// <summary>
        /// Polled every frame rather than through ScrollRect events; OnScrollChanged ignores calls
        /// made before Setup or Init.
        /// </summary>
        private void Update() {
            OnScrollChanged(0, m_ScrollTarget[0].normalizedPosition);
            OnScrollChanged(1, m_ScrollTarget[1].normalizedPosition);
            OnScrollChanged(2, m_ScrollTarget[2].normalizedPosition);
        }
        /// <summary>
        /// A null array is ignored. The new shown types also replace the win half of the strip, as
        /// in SetShowTypeData.
        /// </summary>
        internal void SetShowType(int scrollIndex, int[] types) {
            if (types == null) return;
            _scrollCurShowDragonTypeData[scrollIndex] = types;
            FillFakeData(scrollIndex, _scrollCurShowDragonTypeData[scrollIndex], _scrollCurShowDragonTypeData[scrollIndex]);
        }
        /// <summary>
        /// Slots 1, 4 and 7 are the middle image of each scroll when m_PerScrollImgCount is 3
        /// (bases 0, 3, 6). GetMiddleImageObjects returns the same objects.
        /// </summary>
        internal UnityEngine.GameObject[][] GetCenterImageObjects() {
            UnityEngine.GameObject[][] result = new UnityEngine.GameObject[][]{
                new UnityEngine.GameObject[]{
                    m_ScrollImg[1].gameObject,
                    m_ScrollImg[4].gameObject,
                    m_ScrollImg[7].gameObject,
                },
                new UnityEngine.GameObject[]{
                    m_ScrollImgV[1].gameObject,
                    m_ScrollImgV[4].gameObject,
                    m_ScrollImgV[7].gameObject,
                },
            };
            return result;
        }
        internal UnityEngine.GameObject[][] GetMiddleImageObjects() {
            UnityEngine.GameObject[][] result = new UnityEngine.GameObject[][]{
                new UnityEngine.GameObject[]{
                    m_ScrollImg[1].gameObject,
                    m_ScrollImg[4].gameObject,
                    m_ScrollImg[7].gameObject,
                },
                new UnityEngine.GameObject[]{
                    m_ScrollImgV[1].gameObject,
                    m_ScrollImgV[4].gameObject,
                    m_ScrollImgV[7].gameObject,
                },
            };
            return result;
        }
        /// <summary>
        /// Same steps as Setup.
        /// </summary>
        internal void Init(int[][] typeData) {
            Debug.Log("------" + gameObject.name);
            _scrollChildCountCache = new int[m_PerScrollImgCount];
            _curScrollPositionValueCache = new float[m_PerScrollImgCount];
            _scrollPerItemOffset = new float[m_PerScrollImgCount];

            _scrollCurShowDragonTypeData = new int[3][];
            _scrollFakeDragonTypeData = new int[3][];

            SetGlobalData(typeData);
            _scrollCurShowDragonTypeData = typeData;
            for (int i = 0; i < 3; i++) {
                FillFakeData(i, _scrollCurShowDragonTypeData[i], _scrollCurShowDragonTypeData[i]);
                RefreshScroll(i, m_ScrollTarget[i].normalizedPosition);
            }
        }
        private void RefreshScroll(int scrollIndex, Vector2 position) {
            // Recomputing only on a count change also picks up children added after Setup.
            if (_scrollChildCountCache[scrollIndex] != m_ScrollTarget[scrollIndex].content.childCount) {
                _scrollChildCountCache[scrollIndex] = m_ScrollTarget[scrollIndex].content.childCount;
                _scrollPerItemOffset[scrollIndex] = 1.0f / _scrollChildCountCache[scrollIndex];
            }

            _curScrollPositionValueCache[scrollIndex] = position.y;
            // First image slot of this scroll; e.g. scroll 2 with three images per scroll writes
            // slots 6, 7 and 8.
            float num = scrollIndex * m_PerScrollImgCount;

            var newValue = GetScrollSprites(scrollIndex, position.y);
            if (newValue != null && newValue.Item1 != null) {
                for (int i = 0; i < newValue.Item1.Length; i++) {
                    m_ScrollImg[(int)num + i].sprite = newValue.Item1[i];
                    // Only x is scaled, with a value from the scroll's curve, so images stretch
                    // horizontally according to their frame position.
                    m_ScrollImg[(int)num + i].gameObject.transform.localScale = new Vector3(newValue.Item2[i], 1, 1);
                    // Type 0 and unknown types yield null sprites, so those slots are hidden
                    // rather than drawn blank.
                    if (m_ScrollImg[(int)num + i].sprite == null) {
                        m_ScrollImg[(int)num + i].enabled = false;
                    }
                    else {
                        m_ScrollImg[(int)num + i].enabled = true;
                    }

                    m_ScrollImgV[(int)num + i].sprite = newValue.Item1[i];
                    m_ScrollImgV[(int)num + i].gameObject.transform.localScale = new Vector3(newValue.Item2[i], 1, 1);
                    if (m_ScrollImgV[(int)num + i].sprite == null) {
                        m_ScrollImgV[(int)num + i].enabled = false;
                    }
                    else {
                        m_ScrollImgV[(int)num + i].enabled = true;
                    }
                }
            }
        }
        private System.Tuple<UnityEngine.Sprite[], float[]> GetScrollSprites(int scrollIndex, float position) {
            UnityEngine.Sprite[] sprs = new UnityEngine.Sprite[m_PerScrollImgCount];

            // Fraction within the current item: with 4 children the offset is 0.25, and position
            // 0.6 gives 0.1 / 0.25 = 0.4.
            float num1 = Mathf.Clamp01(position % _scrollPerItemOffset[scrollIndex] / _scrollPerItemOffset[scrollIndex]);
            var ranArr = GetDragonSpriteGroups(scrollIndex, position);
            var curScaleCurver = GetScaleCurve(scrollIndex);
            // Images are spaced by an equal share of the frame array. E.g. 12 frames and num1 0.4:
            // uintCount is 4, image 0 reads frame 4, image 1 frame 8, and image 2 frame 12, which
            // wraps to 0.
            int uintCount = ranArr[0].Length / m_PerScrollImgCount;
            int index = (int)(ranArr[0].Length * num1);
            int[] eachIndex = new int[m_PerScrollImgCount];
            eachIndex[0] = index;

            sprs[0] = ranArr[0][index];
            for (int i = 1; i < m_PerScrollImgCount; i++) {
                index += uintCount;
                // The wrap subtracts this image's own array length once.
                index = index >= ranArr[i].Length ? index - ranArr[i].Length : index;
                eachIndex[i] = index;

                sprs[i] = ranArr[i][index];
            }
            float[] newScaleArr = new float[m_PerScrollImgCount];
            for (int i = 0; i < m_PerScrollImgCount; i++) {
                // Scale depends on the frame's relative place in its array, so in the example
                // above the images get the curve values at 4/12, 8/12 and 0.
                newScaleArr[i] = curScaleCurver.Evaluate((float)eachIndex[i] / ranArr[i].Length);
            }
            return new Tuple<Sprite[], float[]>(sprs, newScaleArr);
        }
        internal void SetGlobalData(int[][] typeData) {
            if (typeData == null) return;
        }
        private UnityEngine.AnimationCurve GetScaleCurve(int scrollIndex) {
            if (scrollIndex == 1) return m_ScaleCurver1;
            return m_ScaleCurver2;
        }
        /// <summary>
        /// Replaces the strip, then FillFakeData overwrites its first three and last three entries
        /// with the shown and win types. Only the middle entries of a strip longer than six
        /// survive, and a null or shorter one is replaced by a fresh six-entry array. Needs
        /// SetWinType or SetWinTypeData to have run first. SetFakeTypeData does the same.
        /// </summary>
        internal void SetFakeType(int scrollIndex, int[] types) {
            _scrollFakeDragonTypeData[scrollIndex] = types;
            this.FillFakeData(scrollIndex, _scrollCurShowDragonTypeData[scrollIndex], _scrollWinDragonTypeData[scrollIndex]);
        }
        private UnityEngine.Sprite[][] GetDragonSpriteGroups(int scrollIndex, float position) {
            // With the usual 6 entries, clipCount is 3. E.g. position 0.5 rounds to entry 2, and
            // the images then read entries 2, 3 and 4.
            int clipCount = _scrollFakeDragonTypeData[scrollIndex].Length - 3;
            // Position 0 lands on the shown types and position 1 on index clipCount, the win
            // types, so the scroll's range sweeps from one set to the other.
            int index = Mathf.RoundToInt(position * clipCount);
            int tempIndex = index;

            m_CurClip = position;
            m_CurIndex = position * clipCount;
            UnityEngine.Sprite[][] result = new UnityEngine.Sprite[m_PerScrollImgCount][];
            try {
                // Filled from the last image backwards, so the strip entry at index goes to the
                // last image and later entries go to earlier images. The index wraps to 0 past the
                // strip's end.
                for (int i = m_PerScrollImgCount - 1; i >= 0; i--) {
                    result[i] = GetDragonSprites(_scrollFakeDragonTypeData[scrollIndex][tempIndex]);
                    tempIndex++;
                    tempIndex = tempIndex >= _scrollFakeDragonTypeData[scrollIndex].Length ? 0 : tempIndex;
                }
            }
            catch {
                // Any failure in the loop, such as a missing strip, falls back to gold frames for
                // three images.
                Debug.Log("error at get dragon type -------" + tempIndex);
                result = new Sprite[][]{
                    m_DragonSptGold,
                    m_DragonSptGold,
                    m_DragonSptGold,
                };
            }

            return result;
        }
        private void FillFakeData(int scrollIndex, int[] showTypes, int[] winTypes) {
            // A missing strip or one shorter than six is replaced by a zeroed six-entry one;
            // longer strips keep their middle entries.
            if (_scrollFakeDragonTypeData[scrollIndex] == null || _scrollFakeDragonTypeData[scrollIndex].Length < 6) _scrollFakeDragonTypeData[scrollIndex] = new int[6];
            // Only the first three entries of each source are copied; e.g. show {1,2,3} and win
            // {3,3,1} give the strip {1,2,3,3,3,1}.
            Array.Copy(winTypes, 0, _scrollFakeDragonTypeData[scrollIndex], _scrollFakeDragonTypeData[scrollIndex].Length - 3, 3);
            Array.Copy(showTypes, 0, _scrollFakeDragonTypeData[scrollIndex], 0, 3);
            m_FakeFake0 = _scrollFakeDragonTypeData[0];
            m_FakeFake1 = _scrollFakeDragonTypeData[1];
            m_FakeFake2 = _scrollFakeDragonTypeData[2];
        }
        private UnityEngine.Sprite[] GetDragonSprites(int dragonType) {
            // Type 0 and unknown types return a fresh array of null sprites sized like the gold
            // frames, so frame indexing still works but nothing is drawn; type 4 gives the gold
            // frames.
            switch (dragonType) {
                case 0: return new Sprite[m_DragonSptGold.Length];
                case 1: return m_DragonSptBlue;
                case 2: return m_DragonSptGray;
                case 3: return m_DragonSptRed;
                case 4: return m_DragonSptGold;
            }
            return new Sprite[m_DragonSptGold.Length];
        }
        internal void SetFakeTypeData(int scrollIndex, int[] types) {
            _scrollFakeDragonTypeData[scrollIndex] = types;
            this.FillFakeData(scrollIndex, _scrollCurShowDragonTypeData[scrollIndex], _scrollWinDragonTypeData[scrollIndex]);
        }
        internal void SetGlobalTypeData(int[][] typeData) {
            if (typeData == null) return;
        }
        internal void SetShowTypeData(int scrollIndex, int[] types) {
            if (types == null) return;
            _scrollCurShowDragonTypeData[scrollIndex] = types;
            FillFakeData(scrollIndex, _scrollCurShowDragonTypeData[scrollIndex], _scrollCurShowDragonTypeData[scrollIndex]);
        }
        /// <summary>
        /// On calls after the first, the previous win types become the shown types, so the strip
        /// runs from the last result to the new one. On the first call the shown types from Setup
        /// or Init remain. Array.Clone copies only the outer array, so the inner rows stay shared.
        /// SetWinType does the same.
        /// </summary>
        internal void SetWinTypeData(int[][] winTypes) {
            if (_scrollWinDragonTypeData != null) {
                _scrollCurShowDragonTypeData = _scrollWinDragonTypeData.Clone() as int[][];
            }
            _scrollWinDragonTypeData = winTypes;
            for (int i = 0; i < 3; i++) {
                FillFakeData(i, _scrollCurShowDragonTypeData[i], _scrollWinDragonTypeData[i]);
            }
        }
        private void OnScrollChanged(int scrollIndex, Vector2 position) {
            if (_curScrollPositionValueCache == null || _curScrollPositionValueCache.Length <= scrollIndex) return;
            // Exact float comparison: any change in position.y, however small, triggers a redraw.
            if (Mathf.Abs(_curScrollPositionValueCache[scrollIndex] - position.y) == 0) return;
            RefreshScroll(scrollIndex, position);
        }
        internal void SetWinType(int[][] winTypes) {
            if (_scrollWinDragonTypeData != null) {
                _scrollCurShowDragonTypeData = _scrollWinDragonTypeData.Clone() as int[][];
            }
            _scrollWinDragonTypeData = winTypes;
            for (int i = 0; i < 3; i++) {
                FillFakeData(i, _scrollCurShowDragonTypeData[i], _scrollWinDragonTypeData[i]);
            }
        }
    }
}
