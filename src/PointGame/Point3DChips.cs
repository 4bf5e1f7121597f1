/*
 * Keeps one seat's bet amount and shows it as stacks of 3D chip meshes, an optional UI money label
 * and a CHECK/FOLD label, and animates chips flying off the table. Init must run first because it
 * creates the shared lists and stores the controller. Setting the amount through AddChipCount or
 * UpdateSay goes to _UpdateChip, which asks the controller's CalcChipsHeap for a jagged mesh array
 * (one row per heap). _UpdateFlyChip then reuses or creates MeshFilters and places them from a
 * shared position cache, so chips that already exist keep their spot. The ChipFlyStart overloads
 * lower the total, and _FlyChip builds temporary clones for the removed amount and tweens each
 * heap to a target. ChipStopFly ends a fly at any point, destroys the clones, redraws the stacks
 * and fires the pending callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


namespace PointGame
{
    /// <summary>
    /// 3D筹码显示管理
    /// </summary>
    sealed class Point3DChips : MonoBehaviour
    {
        #region SerializeField
        /// <summary>
        /// Heap i is placed i times this vector from heap 0, so with the default (-0.17,0,0) heap 2
        /// starts at x = -0.34.
        /// </summary>
        [SerializeField]
        private Vector3 m_HeapClipValue = new Vector3(-0.17f, 0, 0);        //每个筹码堆之间的距离
        /// <summary>
        /// When true, _GetOffset multiplies the x and y of the stacking step by random factors,
        /// which scatters chips within a stack.
        /// </summary>
        [SerializeField]
        private bool m_IsNeedMessy = false;                                 //是否需要随机摆放筹码
        [SerializeField]
        private GameObject m_ChipsPrefab = null;                            //筹码Prefab
        /// <summary>
        /// Step between chips in one stack: chip j sits j times this offset above the heap base,
        /// jittered when messy placement is on.
        /// </summary>
        [SerializeField]
        private Vector3 m_CollectOffset = Vector3.zero;                     //筹码堆叠偏移
        [SerializeField]
        private TextMesh m_CheckAndFoldShowText = null;                     //显示看牌还是弃牌的
        [SerializeField]
        private Text m_UIChipsText = null;
        [SerializeField]
        private GameObject m_UIChipsRootGo = null;
        #endregion

        #region Field
        /// <summary>
        /// Logical bet amount; the 3D stacks and the UI text are always redrawn from a value passed
        /// in, usually this one.
        /// </summary>
        private long _curTotalChipsCount = 0;                 //当前显示数值
        /// <summary>
        /// Overwritten as an out value by CalcChipsHeap on every _UpdateChip call.
        /// </summary>
        private long[] _chipsValAry = null;                   //用来显示的最小筹码数值辅助数据
        private int _topGoIndex = 0;                          //最高筹码堆索引
        private float _flyCacheTime = 0.1f;                   //缓存时间
        private float _flyTime1 = 0.3f;                       //一级飞行动画时间
        private float _flyTime2 = 0.5f;                       //非一级动画飞行时间
        private float _flyDelay = 0.2f;                       //飞行动画延迟时间
        private Point3DController _3DCtr = null;              //主控制器
        /// <summary>
        /// Visible chips: outer index is the heap, inner index the chip from the bottom up; entry
        /// [0][0] is the reference chip for Get3DChips and GetFirstChipPos.
        /// </summary>
        private List<List<MeshFilter>> _chipsGoLst = null;           //存储筹码
        /// <summary>
        /// Temporary clones for one fly animation; _DestroyFlyChip destroys them rather than hiding
        /// them.
        /// </summary>
        private List<List<MeshFilter>> _chipsGoForFlyLst = null;     //飞行筹码
        /// <summary>
        /// Cached local position per heap and chip, read and written for both the visible and the
        /// fly lists, so fly clones start exactly where the visible chips at the same index sit.
        /// </summary>
        private List<List<Vector3>> _chipsPstLst = null;             //存储所有筹码堆的位置信息
        /// <summary>
        /// Indexed by heap in _FlyChip (heap i flies to element i), so it needs at least as many
        /// entries as the flown amount has heaps.
        /// </summary>
        private Vector3[] _flyTargetPst = null;               //存储飞行动画每个分量的目标位置
        private Coroutine _flyCor = null;                     //保存飞行动画的协程，方便外部直接控制取消操作
        private List<Tweener> _flyTweenerLst = null;          //飞行动画辅助Timer
        /// <summary>
        /// Set only when an animated fly starts; invoked once with true and then cleared, whether
        /// the coroutine finishes or ChipStopFly interrupts it.
        /// </summary>
        private FlyCallback _callback = null;                 //保存回调方法
        #endregion

        #region Private Method
        /// <summary>
        /// 获取坐标偏移值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Vector3 _GetOffset(float value = 1f)
        {
            Vector3 toRet = m_CollectOffset;
            if (m_IsNeedMessy)
            {//需要随机打散
                // Random.Range on floats returns a value in [-value, value], so with value 1 a
                // step of (0.01,0.02,0) can become for example (-0.005,0.014,0); z is never
                // jittered.
                toRet.x *= UnityEngine.Random.Range(-value, value);
                toRet.y *= UnityEngine.Random.Range(-value, value);
            }
            return toRet;
        }

        /// <summary>
        /// 创建一个筹码辅助Prefab
        /// </summary>
        private MeshFilter _CreateChip()
        {
            // Clones the template as its sibling and resets the local transform, so placement
            // comes only from the positions _UpdateFlyChip writes; the caller assigns the mesh.
            GameObject go = GameObject.Instantiate(m_ChipsPrefab, m_ChipsPrefab.transform.parent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            go.transform.localScale = Vector3.one;
            return go.GetComponent<MeshFilter>();
        }

        /// <summary>
        /// 更新说话状态显示文字
        /// </summary>
        /// <param name="t"></param>
        private void _UpdateSayText(PointPokerType t)
        {
            if (null != m_CheckAndFoldShowText)
            {
                // Only FOLD and CHECK produce visible text; every other action clears the label.
                switch (t)
                {
                    case PointPokerType.MIN_BLIND:
                    case PointPokerType.BIG_BLIND:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                    case PointPokerType.CALL:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                    case PointPokerType.FOLD:
                        m_CheckAndFoldShowText.text = "FOLD";
                        break;
                    case PointPokerType.CHECK:
                        m_CheckAndFoldShowText.text = "CHECK";
                        break;
                    case PointPokerType.NONE:
                    case PointPokerType.RIASE:
                    case PointPokerType.ALLIN:
                    default:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                }
            }
        }

        /// <summary>
        /// 更新筹码
        /// </summary>
        /// <param name="source"></param>
        private void _UpdateFlyChip(Mesh[][] source, List<List<MeshFilter>> mfLst)
        {
            // source[i] is heap i and source[i][j] is the mesh of chip j in that heap.
            if (source == null)
                return;
            if (null == mfLst)
                mfLst = new List<List<MeshFilter>>();

            for (int i = 0; i < source.Length; i++)
            {//更新显示筹码
                if (mfLst.Count <= i)
                    mfLst.Add(new List<MeshFilter>());

                // Missing chips are created, while surplus chips are only hidden so a later larger
                // amount can reuse them.
                if (source[i].Length > mfLst[i].Count)
                {
                    for (int j = mfLst[i].Count; j < source[i].Length; j++)
                    {
                        mfLst[i].Add(_CreateChip());
                    }
                }
                else
                {
                    for (int j = source[i].Length; j < mfLst[i].Count; j++)
                    {
                        if (null != mfLst[i][j])
                            mfLst[i][j].gameObject.SetActive(false);
                    }
                }

                // Keeps the cache in step with heap sizes; trimmed tail entries mean chips added
                // back later get freshly computed positions.
                if (_chipsPstLst.Count <= i)
                {//增加堆
                    _chipsPstLst.Add(new List<Vector3>());
                }
                else if (_chipsPstLst[i].Count > source[i].Length)
                {//消除缓存
                    _chipsPstLst[i].RemoveRange(source[i].Length, _chipsPstLst[i].Count - source[i].Length);
                }

                // Example without messy placement: step (0,0.01,0), heap 1, chip 3 gives
                // (0,0.03,0) + (-0.17,0,0) = (-0.17,0.03,0).
                for (int j = 0; j < source[i].Length; j++)
                {
                    if (_chipsPstLst[i].Count <= j)
                    {//增加
                        mfLst[i][j].transform.localPosition = _GetOffset() * j + m_HeapClipValue * i;
                        _chipsPstLst[i].Add(mfLst[i][j].transform.localPosition);
                    }
                    else
                    {//读取
                        // Reusing the stored position keeps an existing chip from moving, or being
                        // re-jittered, when the amount changes.
                        mfLst[i][j].transform.localPosition = _chipsPstLst[i][j];
                    }

                    mfLst[i][j].gameObject.SetActive(true);
                    mfLst[i][j].mesh = source[i][j];
                    // The name encodes heap and chip index.
                    mfLst[i][j].name = i.ToString() + "-" + j.ToString();
                }
            }

            // Heaps beyond the current count stay in the list, hidden, for later reuse.
            for (int i = source.Length; i < mfLst.Count; i++)
            {//隐藏多余的堆
                mfLst[i].ForEach(a => { if (null != a) a.gameObject.SetActive(false); });
            }
        }

        private void _UpdateChip(long cacheValue)
        {
            //1.UI显示
            if (null != m_UIChipsText && null != m_UIChipsRootGo)
            {//UI显示
                // A zero amount hides the UI root; any other amount shows it with MoneyFormat
                // text.
                if (cacheValue == 0)
                {
                    m_UIChipsRootGo.SetActive(false);
                }
                else
                {
                    m_UIChipsRootGo.SetActive(true);
                    m_UIChipsText.text = MoneyFormat.Format(cacheValue);
                }
            }

            //2.3D显示
            Mesh[][] temp = null;
            // A non-positive top index from CalcChipsHeap means there is nothing to draw.
            int topIndex = _3DCtr.CalcChipsHeap(cacheValue, out _chipsValAry, out temp);

            if (topIndex <= 0)
            {
                // Hides every visible chip and drops cached positions so the next amount is laid
                // out from scratch.
                _chipsGoLst.ForEach(a => a.ForEach(b => b.gameObject.SetActive(false)));
                _chipsPstLst.Clear();

                _topGoIndex = -1;
                return;
            }
            else
            {
                _UpdateFlyChip(temp, _chipsGoLst);
            }

            _topGoIndex = temp.Length - 1;
        }

        private IEnumerator _FlyChip(long count)
        {
            // Leftover clones and tweens from an earlier fly are removed before new ones are
            // built.
            _DestroyFlyChip();
            _DestroyFlyTweener();

            //1.缓存筹码
            yield return new WaitForSeconds(_flyCacheTime);

            //2.缓存到流出筹码位置，主要为了拿到缓存3D筹码位置
            GameObject chipGo = null;
            long[] flyValue;
            Mesh[][] temp;
            // Builds clones for the amount that leaves; through the shared cache they land on top
            // of the stacks they represent.
            int flyTopIndex = _3DCtr.CalcChipsHeap(count, out flyValue, out temp);

            _UpdateFlyChip(temp, _chipsGoForFlyLst);

            // The caller already lowered the total, so this redraws the stacks that remain, with
            // the clones covering the part that leaves.
            _UpdateChip(_curTotalChipsCount);

            //3.缓存筹码流出
            if (_chipsGoForFlyLst.Count > 0)
            {//开始筹码流出效果
                Vector3 m_Target = _chipsGoLst[0][0].transform.InverseTransformPoint(m_CollectOffset);
                float delayOffset = 0;
                for (int i = 0; i < _chipsGoForFlyLst.Count; i++)
                {
                    // Spreads start times over _flyDelay: with 4 chips the step is 0.05, so chips
                    // start at 0, 0.05, 0.1 and 0.15 seconds.
                    delayOffset = _flyDelay / _chipsGoForFlyLst[i].Count;
                    // After reversing, the top chip comes first and gets zero delay, so a stack
                    // peels off from the top.
                    _chipsGoForFlyLst[i].Reverse();
                    for (int j = 0; j < _chipsGoForFlyLst[i].Count; j++)
                    {
                        chipGo = _chipsGoForFlyLst[i][j].gameObject;
                        _flyTweenerLst.Add(_ChipFlyToTarget(chipGo, _flyTargetPst[i], _flyTime2, delayOffset * j));
                    }
                }
                // Covers the longest tween, since every delay is below _flyDelay and each move
                // lasts _flyTime2.
                yield return new WaitForSeconds(_flyTime2 + _flyDelay);
            }

            if (_callback != null)
            {
                _callback(true);
                // Cleared before ChipStopFly runs, so the callback fires only once.
                _callback = null;
            }

            // Kills tweens, destroys the clones and redraws from the current total.
            ChipStopFly();
            yield break;
        }

        private Tweener _ChipFlyToTarget(GameObject go, Vector3 target, float needTime, float delay = 0f)
        {
            Ease ease = Ease.InQuad;

            // DOMove works in world space, and InQuad starts slowly and accelerates; the tween is
            // returned so it can be killed later.
            Tweener tween = go.transform.DOMove(target, needTime).SetEase(ease).SetDelay(delay);

            return tween;
        }

        private void _DestroyFlyChip()
        {
            if (_chipsGoForFlyLst.Count > 0)
            {
                for (int i = 0; i < _chipsGoForFlyLst.Count; i++)
                {
                    for (int j = 0; j < _chipsGoForFlyLst[i].Count; j++)
                        UnityEngine.Object.Destroy(_chipsGoForFlyLst[i][j].gameObject);
                }
                _chipsGoForFlyLst.Clear();
            }
        }

        private void _DestroyFlyTweener()
        {
            // Tweens are killed before their target clones are destroyed in ChipStopFly.
            _flyTweenerLst.ForEach(a => a.Kill());
            _flyTweenerLst.Clear();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="ctr"></param>
        internal void Init(Point3DController ctr)
        {
            // Must run before any other member, since _UpdateChip and the fly code use the lists
            // and controller set here.
            _curTotalChipsCount = 0;
            _topGoIndex = 0;
            
            _3DCtr = ctr;
            _chipsGoLst = new List<List<MeshFilter>>();
            _chipsGoForFlyLst = new List<List<MeshFilter>>();
            _chipsPstLst = new List<List<Vector3>>();
            _flyTweenerLst = new List<Tweener>();

            if (null != m_CheckAndFoldShowText)
                m_CheckAndFoldShowText.text = string.Empty;

            //获取默认筹码，并全部添加到管理列表中
            MeshFilter[] chipGos = base.gameObject.GetComponentsInChildren<MeshFilter>();
            // Child MeshFilters already under this object become heap 0, which provides the [0][0]
            // reference chip.
            _chipsGoLst.Add(new List<MeshFilter>(chipGos));
        }

        /// <summary>
        /// 获取3D筹码位置
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        internal Vector3[] Get3DChips(int count)
        {
            // Returns a single zero vector when nothing is asked for or no chip exists.
            if (count <= 0 || _chipsGoLst.Count <= 0 || _chipsGoLst[0].Count <= 0)
                return new Vector3[] { Vector3.zero };

            List<Vector3> toRet = new List<Vector3>();
            int childCount = 0;
            Vector3 localSavePos = Vector3.zero;
            Vector3 worldPos = Vector3.zero;

            // Takes at most one point per existing heap from visible chips.
            int meshCount = Mathf.Min(count, _chipsGoLst.Count);
            for (int i = 0; i < meshCount; i++)
            {
                // Stops at the first heap that has no active chip.
                if (_chipsGoLst[i].Exists(a => null != a && a.gameObject.activeSelf))
                {
                    childCount = _chipsGoLst[i].FindLastIndex(a => null != a && a.gameObject.activeSelf);
                    localSavePos = _chipsGoLst[i][childCount].transform.localPosition;
                    // Shifts the top active chip by one stacking step, reads its world position,
                    // then restores it, giving the point where the next chip would sit.
                    _chipsGoLst[i][childCount].transform.localPosition += _GetOffset();
                    worldPos = _chipsGoLst[i][childCount].transform.position;
                    toRet.Add(worldPos);
                    _chipsGoLst[i][childCount].transform.localPosition = localSavePos;
                }
                else
                    break;
            }
            // Pads missing points using chip [0][0] shifted by i heap steps; for count 3 with one
            // active heap, entries 1 and 2 are one and two heap offsets from it.
            if (toRet.Count < count)
            {
                for (int i = toRet.Count; i < count; i++)
                {
                    localSavePos = _chipsGoLst[0][0].transform.localPosition + m_HeapClipValue * i;
                    worldPos = _chipsGoLst[0][0].transform.parent.InverseTransformPoint(localSavePos);
                    localSavePos = _chipsGoLst[0][0].transform.localPosition;
                    // The same move-read-restore pattern turns a local heap offset into a world
                    // position.
                    _chipsGoLst[0][0].transform.localPosition += m_HeapClipValue * i;
                    worldPos = _chipsGoLst[0][0].transform.position;
                    toRet.Add(worldPos);
                    _chipsGoLst[0][0].transform.localPosition = localSavePos;
                }
            }
            return toRet.ToArray();
        }

        internal Vector3 GetFirstChipPos()
        {
            // Assumes heap 0 holds at least one chip.
            return _chipsGoLst[0][0].gameObject.transform.position;
        }

        internal long GetChipCount()
        {
            return _curTotalChipsCount;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// 增加筹码
        /// </summary>
        /// <param name="count"></param>
        internal void AddChipCount(long count)
        {
            // Negative amounts are ignored; zero still triggers a redraw.
            if (count < 0)
                return;

            _curTotalChipsCount += count;

            _UpdateChip(_curTotalChipsCount);
            // Adding chips clears any CHECK/FOLD text.
            _UpdateSayText(PointPokerType.NONE);
        }


        /// <summary>
        /// 更新说话状态和筹码数量
        /// </summary>
        /// <param name="t"></param>
        internal void UpdateSay(PointPokerType t, long c)
        {
            _UpdateSayText(t);
            // Unlike AddChipCount, this replaces the total rather than adding to it.
            _curTotalChipsCount = c;
            _UpdateChip(c);
        }

        /// <summary>
        /// 激活
        /// </summary>
        internal void Show3D()
        {
            gameObject.SetActive(true);
            // The UI root is shown even for a zero amount; the next _UpdateChip hides it again in
            // that case.
            if (null != m_UIChipsRootGo)
                m_UIChipsRootGo.SetActive(true);
            if (null != m_CheckAndFoldShowText)
                m_CheckAndFoldShowText.text = string.Empty;
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        internal void Hide3D()
        {
            gameObject.SetActive(false);
            if (null != m_UIChipsRootGo)
                m_UIChipsRootGo.SetActive(false);
            if (null != m_CheckAndFoldShowText)
                m_CheckAndFoldShowText.text = string.Empty;
        }
        /// <summary>
        /// 筹码飞行
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        internal bool ChipFlyStart(long count, bool isAnim, Vector3[] target, FlyCallback callback)
        {
            // count is the amount that stays: a total of 500 with count 200 flies 300 and leaves
            // 200.
            long tempCount = _curTotalChipsCount - count;

            // Rejects a count above the total (difference below zero) and a negative count
            // (difference above the total).
            if (tempCount < 0 || tempCount > _curTotalChipsCount)
                return false;

            _curTotalChipsCount = count;

            _flyTargetPst = target;

            long[] cc;
            Mesh[][] m;
            int topIndex = _3DCtr.CalcChipsHeap(tempCount, out cc, out m);
            if (isAnim)
            {
                _callback = callback;

                // A running fly is stopped so only one coroutine drives the clones.
                if (null != _flyCor)
                    StopCoroutine(_flyCor);

                _flyCor = StartCoroutine(_FlyChip(tempCount));
            }
            else
            {
                // Without animation the stacks jump straight to the remaining amount and the
                // callback receives false.
                _UpdateChip(_curTotalChipsCount);
                if (null != callback)
                    callback(false);
            }
            return true;
        }

        /// <summary>
        /// 筹码飞舞
        /// </summary>
        /// <param name="isAnim"></param>
        /// <param name="targetPst"></param>
        internal void ChipFlyStart(bool isAnim, Vector3[] target, FlyCallback callback)
        {
            // This overload flies the whole total; with nothing to fly it clears the seat and
            // reports false.
            if (_curTotalChipsCount <= 0)
            {
                _UpdateSayText(PointPokerType.NONE);
                CleanAllChip();

                if (null != callback)
                    callback(false);
                return;
            }

            _flyTargetPst = target;

            long count = _curTotalChipsCount;

            // Zeroing first makes _FlyChip's redraw hide all visible chips while the clones take
            // their place.
            _curTotalChipsCount = 0;

            if (isAnim)
            {
                _callback = callback;

                if (null != _flyCor)
                    StopCoroutine(_flyCor);

                _flyCor = StartCoroutine(_FlyChip(count));
            }
            else
            {
                _UpdateChip(0);
                if (null != callback)
                    callback(false);
            }
        }

        /// <summary>
        /// 提前终止飞行
        /// </summary>
        internal void ChipStopFly()
        {
            // Can be called whether or not a fly is running.
            if (null != _flyCor)
            {
                StopCoroutine(_flyCor);
                _flyCor = null;
            }

            _DestroyFlyTweener();
            _DestroyFlyChip();

            // Redraws from the current total so the stacks match the amount left.
            _UpdateChip(_curTotalChipsCount);

            // An interrupted animated fly still reports true.
            if (_callback != null)
            {
                _callback(true);
                _callback = null;
            }
        }

        /// <summary>
        /// 清理所有筹码
        /// </summary>
        internal void CleanAllChip()
        {
            // Ending the fly first lets it redraw and fire its callback before the total is reset.
            ChipStopFly();

            _curTotalChipsCount = 0;
            _topGoIndex = 0;

            if (null != m_CheckAndFoldShowText)
                m_CheckAndFoldShowText.text = string.Empty;

            // A fresh position cache means the next amount is laid out from scratch.
            _chipsPstLst = new List<List<Vector3>>();

            // Drawing zero hides every chip and the UI root.
            _UpdateChip(0);
        }
        #endregion

        /// <summary>
        /// Receives true after an animated fly ends or is stopped, and false when the move happened
        /// without animation or there was nothing to fly.
        /// </summary>
        internal delegate void FlyCallback(bool isDirect);
    
        /// <summary>Turns the chip group to face the middle of the table.</summary>
        internal void SetGroupDir()
        {
            // Keeping this object's own y makes the turn happen only around the vertical axis, so
            // the group faces the controller's position without tilting.
            if (this._3DCtr != null)
            {
                Vector3 mid = this._3DCtr.transform.position;
                this.transform.LookAt(new Vector3(mid.x, this.transform.position.y, mid.z));
            }
        }
    }
}
