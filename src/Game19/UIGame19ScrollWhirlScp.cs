#if UNITY_EDITOR
using System.Linq;
#endif
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// Ui game19 scroll whirl scp.
    /// UI控制器，控制滚轴，游戏画面
    /// </summary>
    internal sealed class UIGame19ScrollWhirlScp : MonoBehaviour
    {
        internal enum enWhirlStatus
        {
            None,
            /// <summary>
            /// 滚轮滚动中
            /// </summary>
            Scrolling,
            /// <summary>
            /// 滚动结束
            /// </summary>
            ScrollEnd,
            /// <summary>
            /// 结算
            /// </summary>
            Settlement,
        }

        /// <summary>
        /// fgui实现滚轮功能
        /// </summary>
        /// <param name="type">Type.</param>
        internal delegate void _ScrollStatusChange(enWhirlStatus type);

        /// <summary>
        /// 滚轮赢钱后回调赢钱数量事件.
        /// </summary>
        /// <param name="totalWin">Total win.</param>
        internal delegate void _ScrollWinEvent(long totalWin, long destWin);

        /// <summary>
        /// 图标播放动画事件.
        /// </summary>
        /// <returns><c>true</c>, if scroll ani event was ond played, <c>false</c> otherwise.</returns>
        /// <param name="roolIndex">Index.</param>
        internal delegate bool _PlayScrollAniEvent(int roolIndex, UIGame19FrameAnimation.enFeedType type);

        /// <summary>
        /// 播放声音事件
        /// </summary>
        /// <param name="clip">Clip.</param>
        /// <param name="isLoop">If set to <c>true</c> is loop.</param>
        internal delegate void _PlaySound(EnSoundType clip, bool isLoop = false);

        #region 公共变量

        /// <summary>
        /// 滚轮状态改变时的监听者.
        /// </summary>
        internal _ScrollStatusChange onScrollStatusChangeEvent;

        /// <summary>
        /// 滚轮赢钱后回调赢钱数量事件.
        /// 若连续赢多次则返回总赢钱数量.
        /// </summary>
        internal _ScrollWinEvent onScrollWinEvent;

        /// <summary>
        /// 特殊图标到达时，播放滚动动画事件.
        /// </summary>
        internal _PlayScrollAniEvent onPlayScrollAniEvent;

        /// <summary>
        /// 播放声音事件.
        /// </summary>
        internal _PlaySound onPlaySound;

        /// <summary>
        /// 停止声音事件.
        /// </summary>
        internal _PlaySound onStopSound;

        /// <summary>
        /// 停止到停止帧动画事件.
        /// </summary>
        internal Action onStopFrameAniEvent;

        /// <summary>
        /// 播放大奖动画事件.
        /// </summary>
        internal Action onBigWinAniPlay;

        /// <summary>
        /// 停止大奖动画事件.
        /// </summary>
        internal Action onBigWinAniStop;
        #endregion

        #region

        // 滚轮走完的图标信息
        private Dictionary<int, string[]> _scrollSymbolDic;
        // 随机数控制
        private System.Random _rdmNum;
        // 当前返回的中奖线上的图标数据
        private int[][] _curWinSymbol;
        // 当前中奖信息线路数据
        private int[] _curWinPayLineInfo;
        // 当前赢钱总额
        private long _lCurTotalWin;
        // 当前中奖线路的在倍数表中的下标
        private int _iCurWinType;
        private enWhirlStatus[] _enCurWhirlStatus = new enWhirlStatus[3] { enWhirlStatus.None, enWhirlStatus.None, enWhirlStatus.None };

        // 3个滚轴的初始vel
        public float v1;

        public float v2;

        public float v3;
        #endregion

        #region

        // 滚轴回弹时的回屎时间
        public float raise0;

        // 滚轴回弹时的目标值 也就是将回弹动画纳入初始的动画过度中不再播放该动画 而将数据拼凑成符合规律的动画过程
        public float raise1;
        // 滚轴开始滚动时 的转向回弹值
        public float roll0;

        // 滚轴滚动的目标值
        public float roll1 = 1.005f;

        // 滚轴下落时的位置
        public float down0 = 0.005f;

        // 滚轴回弹开始时的位置
        public float down1 = 0.005f;

        public float downAxisY = -120f;

        // 轴滚轴开始滚动时 候的回弹时间
        public float timeRaise;

        // 滚轴开始滚动时 候的回弹时间
        public float timeDown;

        // 每个滚轴下滚动1个的滚动速度
        public float[] timeRoll = { 9, 9, 9 };

        // 滚轴回弹结束的回弹动画
        public float timeRebound = 1.3f;
        // 滚轴停止时的速度动画
        public float timeClip = 0.5f;

        /// <summary>
        /// 回弹系数 回弹时间*回弹系数等于实际回弹动画
        /// </summary>
        public int quanshu = 1;
        // UI动画结束时候的对象值
        public float[] _scrollEndValue;
        // UI动画开始时候的对象值
        public float[] _scrollStartValue;
        // UI动画
        private List<Tweener> _curTweenerList;
        // 每个滚轴的动画
        private List<Tweener>[] _tweenerForScrollLst;
        // 赢钱逻辑执行的携程
        Coroutine _doThingsForWinCor;
        // 当前滚动1组需要滚动的滚轴数量
        public int _curStopScrollCount = 0;
        // 自动停止滚轮的携程
        Coroutine _autoStopCor;

        private int _iWindCount;
        #endregion

        #region public property

        /// <summary>
        /// Gets the current status.
        /// </summary>
        /// <value>The current status.</value>
        internal enWhirlStatus CurrentStatus
        {
            get { return (enWhirlStatus)Mathf.Min((int)_enCurWhirlStatus[0], (int)_enCurWhirlStatus[1], (int)_enCurWhirlStatus[2]); }
        }

        #endregion

        #region Config
        // 滑动滚轴时的中间动画 也就是取巧动作
        public float _eachWhirlTime = 12;
        // 每2个滚轮之间的延迟
        public float _eachDelayTime = 0.4f;

        // 缩放比例
        private Vector3 _cubeFilkDefeatSize = Vector3.one;

        private Vector3 _cubeFickPlaySize = new Vector3(1.1f, 1.1f, 1.1f);

        // 闪烁颜色变化动画，表示图表赢钱了
        private float _cubeFlickerTime = 0.02f;

        private float _cubeFlickerTimeDelay = 0.16f;

        private float _cubeFlickerWaiteTime = 0.5f;

        // 闪烁次数
        private int _cubeFlickerTimes = 5;

        private int[][] _reelSymbolData = new int[][] { new int[] { 7, 13, 23, 3 }, new int[] { 6, 14, 22, 4 }, new int[] { 8, 15, 20, 2 } };

        private int _reelMaxFakeCount = 15;

        public Ease _reallEase = Ease.InCubic;

        // 自动停止滚轮前的等待时间
        private float _eachScrollStopClipTime = 3f;

        [Header("Config")]
        [SerializeField]
        private float m_ItemScale = 1;
        [SerializeField]
        private float m_ItemScaleV = 1;

        [SerializeField]
        private Color m_ItemFLickShowCol = Color.white;
        [SerializeField]
        private Color m_ItemFlickHideCol = new Color(1f,1f,1f,0f);
        #endregion

        #region Resource

        [Header("Resource")]
        [SerializeField]
        private Sprite[] m_BothScrollIcon;

        #endregion

        #region Scroll

        [Header("Scroll")]
        [SerializeField]
        private ScrollRect[] m_Scroll;

        [SerializeField]
        private ScrollRect[] m_ScrollV;

        #endregion

        #region scroll new listener

        [Header("New Scroll Listener")]
        [SerializeField]
        private UIGame19SpecialAniForScroll m_NewAniForScroll;

        [SerializeField]
        private UIGame19ScrollReal m_NewAniForScroll2;

        #endregion

        #region WinAni

        [Header("Win Ani")]
        [SerializeField]
        private GameObject m_WinRoot;

        [SerializeField]
        private Game18.UIGame18ImageNumberText m_WinText;

        [SerializeField]
        private Button m_WinSkipButton;

        [SerializeField]
        private GameObject m_WinRootV;

        [SerializeField]
        private Game18.UIGame18ImageNumberText m_WinTextV;

        [SerializeField]
        private Button m_WinSkipButtonV;

        [TooltipAttribute("Index must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]
        private GameObject[] m_WinTypeRoot;

        [SerializeField]
        private GameObject[] m_WinTypeRootV;

        #endregion

        // StatusA
        private string _whrilingStatusText = "Playing 243 ways with a bet multiplier of {0}...";

        // Game over
        private string _whrilingOverText = "Game Over";

        // Good luck
        private string _whrilingLuckText = "Good Luck";

        // Symbol Win {0} X {1} X {2}
        private string _whrilingSymbolThreeText = "Symbol_Win Pays {0} x {1} x {2}";

        // Symbol Win {0} X {1}
        private string _whrilingSymbolTwoText = "Symbol_Win Pays {0} x {1}";

        // Free Spin Pays {0}
        private string _whrilingSpinText = "Free Spin Pays {0}";

        // Press button to start the bonus!
        private string _whrilingStartText = "PRESS BUTTON TO START THE BONUS!";

        /// <summary>
        /// Start this instance.
        /// </summary>
        internal void MyStart()
        {
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = enWhirlStatus.None;
            }
            _tweenerForScrollLst = new List<Tweener>[] { new List<Tweener>(), new List<Tweener>(), new List<Tweener>() };
            int seed = BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0);
            _rdmNum = new System.Random(seed);
            _scrollStartValue = new float[3];
            _scrollEndValue = new float[3] { 1, 1, 1 };
            _scrollSymbolDic = new Dictionary<int, string[]>();
            _curTweenerList = new List<Tweener>();
            // 生成3组测试数据
            int[][] testData = new int[][] { new int[3], new int[3], new int[3] };
            for (int i = 0; i < testData.Length; i++) {
                for (int j = 0; j < testData[i].Length; j++) {
                    testData [i] [j] = _rdmNum.Next (1, 4);
                }
            }

            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.MyStart();
                m_NewAniForScroll2.SymbolSprites = m_BothScrollIcon;
                m_NewAniForScroll2.onStatusChange += OnScrollStatusChange;
            }

            // 测试一下
            InitEndValues(testData);

            _scrollStartValue = _scrollEndValue.Clone() as float[];

            // 恢复3个滚轴为初始状态
            ResetScrollPosition(0);
            ResetScrollPosition(1);
            ResetScrollPosition(2);

            if(m_WinRoot != null) m_WinRoot.gameObject.SetActive(false);

            if(m_WinRootV != null) m_WinRootV.gameObject.SetActive(false);

            if (m_WinSkipButton != null)
            {
                m_WinSkipButton.onClick.AddListener(OnSkipClick);
            }

            if (m_WinSkipButtonV != null)
            {
                m_WinSkipButtonV.onClick.AddListener(OnSkipClick);
            }
        }

        /// <summary>
        /// 低速向上滚动
        /// 滚动慢动作- -反弹- -快速向下滚动- -停止滚动
        /// </summary>
        /// <param name="a">Root index.</param>
        /// <param name="b">Scroll.</param>
        /// <param name="c">Time.</param>
        /// <param name="d">Callback.</param>
        private void PlayRaiseScroll(int a, ScrollRect b, float c, TweenCallback d = null)
        {
            // 反方向滚动的系数值
            var v = (timeRoll[a] + c) / quanshu;
            var w = (1 - 0.2f)*v*0;
            Tweener f = null;
            f = DOTween.To(x => {
                b.verticalNormalizedPosition = x;
            }, 0.2f, roll1, w).SetEase(Ease.Linear).OnComplete(()=>{
                _enCurWhirlStatus[a] = enWhirlStatus.ScrollEnd;
                if (_tweenerForScrollLst[a].Contains(f))
                {
                    _tweenerForScrollLst[a].Remove(f);
                }
                f = null;

                float g = c - w;
                g = g <= 0 ? 0 : g;
                int h = 1;
                if(g<v){
                    v = g;
                }

                Tweener j = null;
                j = DOTween.To(x => {
                    b.verticalNormalizedPosition = x;
                        }, roll0,roll1,v).SetEase(Ease.Linear).SetLoops(h).OnComplete(() => {
                    if (_tweenerForScrollLst[a].Contains(j))
                    {
                        _tweenerForScrollLst[a].Remove(j);
                    }
                    j = null;
                    b.verticalNormalizedPosition = down0;

                    OnWhirlCompleted(a);
                    float k = timeDown;
                    ScrollDown(a, b, k, timeDown + timeRebound, d);
                });

                _tweenerForScrollLst[a].Add(j);
            });
            _tweenerForScrollLst[a].Add(f);
        }

        #region

        /// <summary>
        /// 停止滚轮.
        /// </summary>
        /// <returns>The scroll stop.</returns>
        private IEnumerator AutoStopScroll()
        {
            yield return new WaitForSeconds(_eachScrollStopClipTime);

            for (int i = 0; i < 3; i++)
            {
                if (_enCurWhirlStatus[i] == enWhirlStatus.Scrolling)
                {
                    UIGame19Root.Instance.Data_RequestHoldReel(i, false);
                    break;
                }
            }

            _autoStopCor = null;

        }

        private void InitEndValues(int[][] a)
        {
            for (int i = 0; i < _scrollEndValue.Length; i++)
            {
                if (a[i][1] == 0)
                {
                    a[i][1] = a[i][0];
                    _scrollEndValue[i] = 1.0f / (_reelMaxFakeCount + 6) * 0.15f;
                }
                else
                {
                    _scrollEndValue[i] = 0.0f;
                }
            }
        }

        private IEnumerator DoThingsForWin()
        {
            yield return new WaitForSeconds(0.5f);

            if(_iCurWinType == 1){
                if (onBigWinAniPlay != null)
                    onBigWinAniPlay.Invoke ();

                if (onPlaySound != null)
                    onPlaySound.Invoke (EnSoundType.SUPERDRAGON_WINBIG);
            }else{
                if (onPlaySound != null)
                    onPlaySound.Invoke (EnSoundType.SUPERDRAGON_WIN);
            }

            if(m_WinRoot != null) m_WinRoot.SetActive (true);

            if(m_WinRootV != null) m_WinRootV.SetActive (true);

            if(m_WinText != null) m_WinText.text = "0";

            if(m_WinTextV != null) m_WinTextV.text = "0";

            float t_time = 0;

            if(m_WinText != null){
                long mMaxScore = OriginalExtend.DoubleToLong(_lCurTotalWin / UIGame19Root.Instance.RoomType);

                _curTweenerList.Add (OriginalExtend.TweenImageNumberText(m_WinText, 0, mMaxScore, Game19Const.WinCountUpSeconds));

                if(m_WinTextV != null){
                    _curTweenerList.Add (OriginalExtend.TweenImageNumberText(m_WinTextV, 0, mMaxScore, Game19Const.WinCountUpSeconds));
                }

                t_time += Game19Const.WinCountUpSeconds;
            }

            var tmp_instances = m_NewAniForScroll2.GetPayLineCells ();

            PlayWinType (_iCurWinType);

            for (int wc = 0; wc < _cubeFlickerTimes; wc++) {
                if(tmp_instances != null){
                    if (tmp_instances[0] != null) {
                        for (int ta = 0; ta < tmp_instances[0].Length; ta++) {
                            _curTweenerList.Add (FlickerObject (tmp_instances[0][ta], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                    }
                    if (tmp_instances[1] != null) {
                        for (int tb = 0; tb < tmp_instances[1].Length; tb++) {
                            _curTweenerList.Add (FlickerObject (tmp_instances[1][tb], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                    }
                }
                t_time -= _cubeFlickerWaiteTime;
                yield return new WaitForSeconds(_cubeFlickerWaiteTime);
            }

            // 等待赢钱数字滚动结束
            if (t_time > 0.0f) {
                yield return new WaitForSeconds (t_time);
            }

            FinishSettlement ();

            yield return new WaitForSeconds (Game19Const.WinCountUpSeconds);
            
            if(m_WinText != null) m_WinText.text = "0";
            if(m_WinTextV != null) m_WinTextV.text = "0";

            if(m_WinRoot != null) m_WinRoot.SetActive (false);

            if(m_WinRootV != null) m_WinRootV.SetActive (false);

            StopWinType ();
        }
        #endregion

        #region  色块变换

        // 照顾设计可能用抛物线修改
        private Tweener FlickerObject (GameObject a, Color b, Color c) {
            Image d = a.GetComponent<Image> ();
            var e = FlickerImage (d, b, c);
            return e;
        }
        private Tweener FlickerImage (Image a, Color b, Color c) {
            Tweener d = null;
            if (a != null) {
                d = a.DOColor (b, _cubeFlickerTime).OnComplete (() => {
                    a.DOColor (c, _cubeFlickerTime).OnComplete (() => {
                        a.color = c;
                    }).SetDelay (_cubeFlickerTimeDelay);
                });
            }
            return d;
        }
        #endregion

        private int GetMaxFakeCount()
        {
            int t_idx = _reelMaxFakeCount;
            return t_idx;
        }

        /// <summary>
        /// 负责播放中间过程的滚轮动画 需要根据返回的真值来确定中奖情况 以便设置相应的数值为真值
        /// </summary>
        /// <param name="a">Root index.</param>
        /// <param name="b">Scroll.</param>
        /// <param name="c">C.</param>
        /// <param name="d">D.</param>
        /// <param name="e">Callback.</param>
        private void PlayRoll(int a, ScrollRect b, float c, float d, TweenCallback e = null)
        {
            _enCurWhirlStatus[a] = enWhirlStatus.Scrolling;
            var f = c - d;
            float g = d;

            var h = 0.0f;
            if (f >= _eachWhirlTime)
            {
                h = 0;
            }
            else
            {
                h = _eachWhirlTime - f;
            }

            var i = _eachWhirlTime - h;
            i = i - timeRaise;

            var j = timeRoll [a] + g;
            // 得到每次滚动的系数
            var k = j / quanshu;
            var l = 0.0f;
            l = i > j ? 0 : j - i;

            int m = Mathf.CeilToInt (l / k);

            m = m > quanshu ? quanshu : m;
            // 如果需要的值小于unit 还是来一个回弹
            k = m <= 0 ? 0 : k;

            b.verticalNormalizedPosition = raise1;
            float n = _scrollStartValue[a];
            Tweener o = null;
            o = DOTween.To(x => {
                b.verticalNormalizedPosition = x;
            },n,roll1,k).SetEase(_reallEase).SetLoops(m).OnComplete(()=>{

                if (_tweenerForScrollLst[a].Contains(o))
                {
                    _tweenerForScrollLst[a].Remove(o);
                }
                i = i - j;
                l = i > timeDown ? 0 : timeDown - h;
                i = i <= 0 ? 0 : i;
                b.verticalNormalizedPosition = down0;

                OnWhirlCompleted(a);
                ScrollDown(a, b, l, i, e);
            });
            _tweenerForScrollLst[a].Add(o);
        }

        private void ScrollDown(int a, ScrollRect b, float c, float d, TweenCallback e = null)
        {
            if (onPlaySound != null)
                onPlaySound.Invoke(EnSoundType.SUPERDRAGON_REELSTOP);

            //滚轮向下滚动时间到了
            if (_curStopScrollCount >= 2 && c >= 0 && onStopSound != null)
            {
                onStopSound.Invoke(EnSoundType.SUPERDRAGON_REELSTART);
            }

            _enCurWhirlStatus[a] = enWhirlStatus.ScrollEnd;

            b.verticalNormalizedPosition = down0;
            c = d < timeRebound ? timeRebound - d : 0;
            c = d <= 0 ? 0 : c;
            b.verticalNormalizedPosition = down1;

            Tweener f = null;
            f = DOTween.To(
                x => {
                    b.verticalNormalizedPosition = x;
                },
                down1, _scrollEndValue[a], c).SetLoops(1).SetEase(Ease.OutCubic).OnComplete(() => {
                    //指定值为最终值
                    b.verticalNormalizedPosition = _scrollEndValue[a];

                    _scrollStartValue[a] = _scrollEndValue[a];

                    OnWhirlCompleted(a);

                    if (_tweenerForScrollLst[a].Contains(f))
                    {
                        _tweenerForScrollLst[a].Remove(f);
                    }
                    _curStopScrollCount++;
                    if (_curStopScrollCount >= 3)
                    {
                        OnAllScrollEnd();
                    }
                    //执行回调

                    if (e != null)
                    {
                        e();
                    }
                });
            
             _tweenerForScrollLst[a].Add(f);
        }

        /// <summary>
        /// 恢复滚轴位置.
        /// </summary>
        /// <param name="a">Root index.</param>
        private void ResetScrollPosition(int a)
        {
            m_Scroll[a].verticalNormalizedPosition = _scrollStartValue [a];
        }

        /// <summary>
        /// Raises the status change.
        /// </summary>
        /// <param name="a">Current index.</param>
        /// <param name="b">Status.</param>
        private void OnScrollStatusChange(int a, UIGame19ScrollReal.enState b){
            switch (b) {
            case UIGame19ScrollReal.enState.Default:
                //滚轮静止
                break;
            case UIGame19ScrollReal.enState.StartAccelerate:
                //滚轮启动
                break;
            case UIGame19ScrollReal.enState.FullSpeed:
                break;
            case UIGame19ScrollReal.enState.StartSlowdown:
                // 滚轮向下滚动时间到了
                if (onPlaySound != null)
                    onPlaySound.Invoke (EnSoundType.SUPERDRAGON_REELSTOP);
    
                if (_curStopScrollCount >= 2 && onStopSound != null)
                {
                    onStopSound.Invoke (EnSoundType.SUPERDRAGON_REELSTART);
                }
                break;
            case UIGame19ScrollReal.enState.ScrollEnd:
                //滚动结束回弹
                _enCurWhirlStatus [a] = enWhirlStatus.ScrollEnd;
                _curStopScrollCount++;
                if (_curStopScrollCount >= 3) {
                    OnAllScrollEnd ();
                }
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// 开始滚动滚轮.
        /// </summary>
        /// <param name="a">A.</param>
        internal void StartScroll(long a)
        {
            long t_total = UIGame19Root.Instance.LastServerTimestamp;
            float t_diff = t_total - a;
            if (onPlaySound != null)
                onPlaySound.Invoke(EnSoundType.SUPERDRAGON_REELSTART, true);

            PrepareScroll();
            _iWindCount = 0;
            m_NewAniForScroll2.StartReels(t_diff);
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = enWhirlStatus.Scrolling;
            }
            _curStopScrollCount = 0;
            if (_autoStopCor != null)
            {
                StopCoroutine(_autoStopCor);
            }
            _autoStopCor = StartCoroutine(AutoStopScroll());
            if (onScrollStatusChangeEvent != null)
                onScrollStatusChangeEvent.Invoke(CurrentStatus);
        }

        /// <summary>
        /// 当停止滚动滚轮时的操作
        /// </summary>
        /// <param name="scrollIndex">整型数组 0 1 2；用于指定停止那几个滚轮.</param>
        internal void StopScroll(params int[] scrollIndex)
        {
            if (scrollIndex == null)
            {
                return;
            }
            if (_autoStopCor != null)
            {
                StopCoroutine(_autoStopCor);
            }
            _curStopScrollCount = 0;

            int j = -1;
            // 停止对应索引的滚轮
            // 如果当前滚轮状态是滚动状态则去除
            for (int i = 0; i < scrollIndex.Length; i++) {
                j = scrollIndex[i];
                if (_enCurWhirlStatus[j] == enWhirlStatus.Scrolling)
                {
                    var t_scrollLst = _tweenerForScrollLst[j];
                    t_scrollLst.ForEach(x => x.Kill());
                    m_NewAniForScroll2.SlowStopReel(j);
                }
                else
                {
                    _curStopScrollCount++;
                }
            }

            _autoStopCor = StartCoroutine(AutoStopScroll());
        }

        /// <summary>
        /// 滚轮打开完毕.
        /// </summary>
        /// <param name="a">Root index.</param>
        private void OnWhirlCompleted (int a)
        {
        }

        /// <summary>
        /// 引擎返回中奖线路时.
        /// </summary>
        /// <param name="a">Pay info.</param>
        internal void SetWinPayInfo(int[] a, long b, int c)
        {
            _curWinPayLineInfo = a;
            _lCurTotalWin = b;
            _iCurWinType = c;
        }

        /// <summary>
        /// 引擎返回中奖线路时.
        /// </summary>
        /// <param name="a">Pay lines.</param>
        internal void SetWinSymbols(int[][] a)
        {
            _curWinSymbol = a;
            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.SetWinSymbols (_curWinSymbol);
            }
        }

        private void SetItemScale(ScrollRect a, int b, Vector2 c){
            if (a == null || b >= a.content.childCount) {
                return;
            }
            int iIndex = a.content.childCount - b - 1;
            a.content.GetChild (iIndex).GetChild (0).localScale = c;
        }

        internal void FormatSymbolWin(long a, int b, int c)
        {
            c = Mathf.Clamp(c, 0, 10);
            string t_text = string.Empty;
            long t_win = 0L;
            if (b <= 0)
            {
                t_text = string.Format(_whrilingSymbolTwoText, a.ToString(), c.ToString());
                t_win = a * c;
            }
            else
            {
                t_text = string.Format(_whrilingSymbolThreeText, a.ToString(), b.ToString(), c.ToString());
                t_win = a * c * b;
            }
        }

        /// <summary>
        /// 所有滚轮停止后进入结算.
        /// </summary>
        private void OnAllScrollEnd()
        {
            if (_curWinSymbol != null)
            {
                for (int i = 0; i < _enCurWhirlStatus.Length; i++)
                {
                    _enCurWhirlStatus[i] = enWhirlStatus.Settlement;
                }

                if (onScrollStatusChangeEvent != null)
                    onScrollStatusChangeEvent.Invoke(CurrentStatus);

                if (_curWinPayLineInfo == null || _curWinPayLineInfo.Length == 0)
                {
                    FinishSettlement();
                }
                else
                {
                    if (_doThingsForWinCor != null)
                    {
                        StopCoroutine(_doThingsForWinCor);
                    }
                    _doThingsForWinCor = StartCoroutine(DoThingsForWin());
                }
            }
        }

        internal void SetScrollPosition(int a, float b)
        {
            m_Scroll[a].normalizedPosition = new Vector2(0, b);
        }

        internal string GetStatusText(string a)
        {
            string t_text = string.Empty;
            return t_text;
        }

        private void PlayWinType(int a)
        {
            int t_idx = 0;
            if (m_WinTypeRoot != null && m_WinTypeRoot.Length > a && m_WinTypeRoot[a] != null)
            {
                m_WinTypeRoot[a].transform.localScale = _cubeFickPlaySize;
                t_idx = m_WinTypeRoot[a].transform.parent.childCount;
                m_WinTypeRoot[a].transform.SetSiblingIndex(t_idx);
            }

            if (m_WinTypeRootV != null && m_WinTypeRootV.Length > a && m_WinTypeRootV[a] != null)
            {
                m_WinTypeRootV[a].transform.localScale = _cubeFickPlaySize;
                t_idx = m_WinTypeRootV[a].transform.parent.childCount;
                m_WinTypeRootV[a].transform.SetSiblingIndex(t_idx);
            }

            if (onPlayScrollAniEvent != null)
                onPlayScrollAniEvent.Invoke(a, UIGame19FrameAnimation.enFeedType.Fire);
        }

        private void StopWinType () {
            if (m_WinTypeRoot != null)
            {
                for (int i = 0; i < m_WinTypeRoot.Length; i++)
                {
                    if (m_WinTypeRoot[i] != null) {
                        m_WinTypeRoot[i].transform.localScale = _cubeFilkDefeatSize;
                    }
                }
            }

            if (m_WinTypeRootV != null)
            {
                for (int i = 0; i < m_WinTypeRootV.Length; i++)
                {
                    if (m_WinTypeRootV[i] != null) {
                        m_WinTypeRootV[i].transform.localScale = _cubeFilkDefeatSize;
                    }
                }
            }

            if (onStopFrameAniEvent != null)
                onStopFrameAniEvent.Invoke();
        }

        private void SetCenterIcons(int a, ScrollRect b, Sprite c = null, Sprite d = null, Sprite e = null, bool f = false){
            // 更新显示的3个图标
            int i = 0;
            try
            {
                UIGame19ScrollWhirlItem[] t_ImageArray = b.content.GetComponentsInChildren<UIGame19ScrollWhirlItem>();

                b.verticalNormalizedPosition = _scrollStartValue[a];

                t_ImageArray[0].sprite = c;
                t_ImageArray[1].sprite = d;
                t_ImageArray[2].sprite = e;
            }
            catch (Exception ex)
            {
                Debug.Log(SharedKeys.FormatLog(4, ex.Message + " " + i + " " + b.name));
            }
        }

        /// <summary>
        /// 停止所有动画和声音
        /// </summary>
        internal void StopAll()
        {
            if (onStopSound != null)
            {
                onStopSound.Invoke(EnSoundType.SUPERDRAGON_REELSTART);
                onStopSound.Invoke(EnSoundType.SUPERDRAGON_REELSTOP);
                onStopSound.Invoke(EnSoundType.SUPERDRAGON_WIN);
                onStopSound.Invoke(EnSoundType.SUPERDRAGON_WINBIG);
                onStopSound.Invoke(EnSoundType.SUPERDRAGON_COINFLY);
            }

            if (_tweenerForScrollLst != null)
            {
                for (int i = 0; i < _tweenerForScrollLst.Length; i++)
                {
                    _tweenerForScrollLst[i].ForEach(x => x.Kill());
                }
            }

            if (_autoStopCor != null)
            {
                StopCoroutine(_autoStopCor);
            }

            if (_doThingsForWinCor != null)
            {
                StopCoroutine(_doThingsForWinCor);
            }

            _curTweenerList.ForEach(x => x.Kill());
            _curTweenerList.Clear();

            if (onBigWinAniStop != null)
                onBigWinAniStop.Invoke();

            DOTween.Kill(gameObject.name);
            StopWinType();
        }

        internal void StopAndReset()
        {
            StopAll();
            ResetScroll();
        }

        /// <summary>
        /// 重置滚动动画
        /// </summary>
        private void ResetScroll()
        {
            for (int i = 0; i < m_Scroll.Length; i++){
                if(m_Scroll[i] != null){
                    m_Scroll[i].verticalNormalizedPosition = _scrollStartValue[i];
                }
            }
            
            ClearWinDisplay();
            
            if(m_WinRoot != null) m_WinRoot.gameObject.SetActive (false);

            if(m_WinRootV != null) m_WinRootV.gameObject.SetActive (false);
            
            var t_2dScrollAni = m_NewAniForScroll2.GetPayLineCells();
            if(t_2dScrollAni != null) {
                if(t_2dScrollAni[0] != null) {
                    for (int i = 0; i < t_2dScrollAni[0].Length; i++) {
                        t_2dScrollAni[0][i].transform.localScale = Vector3.one * m_ItemScale;
                    }
                }
                
                if(t_2dScrollAni[1] != null) {
                    for (int i = 0; i < t_2dScrollAni[1].Length; i++) {
                        t_2dScrollAni[1][i].transform.localScale = Vector3.one * m_ItemScaleV;
                    }
                }
            }
        }

        /// <summary>
        /// 结算结束，回到静止状态并回调赢钱数量
        /// </summary>
        private void FinishSettlement()
        {
            onStopSound.Invoke(EnSoundType.SUPERDRAGON_REELSTART);
            onStopSound.Invoke(EnSoundType.SUPERDRAGON_REELSTOP);

            ClearWinDisplay();

            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = enWhirlStatus.None;
            }

            if (onScrollStatusChangeEvent != null)
                onScrollStatusChangeEvent.Invoke(CurrentStatus);

            if (onScrollWinEvent != null)
                onScrollWinEvent.Invoke(_lCurTotalWin, _lCurTotalWin);
        }

        internal void SkipWin()
        {
            OnSkipClick();
        }

        //玩家点击跳过
        private void OnSkipClick()
        {
            StopAndReset();
            if (CurrentStatus != enWhirlStatus.None)
                FinishSettlement();
        }

        internal void ClearWinDisplay()
        {
        }

        internal void PrepareScroll()
        {
        }

        internal void RefreshScroll()
        {
        }

        private void HideSpecialItem(int a, int b){
            try
            {
                ScrollRect t_scrollRect = m_Scroll[a];
                //获取滚轮中所有对象
                UIGame19ScrollWhirlItem[] t_ImageArray = t_scrollRect.content.GetComponentsInChildren<UIGame19ScrollWhirlItem>();
                t_ImageArray[t_ImageArray.Length - 3 + b].HideSpecial();
            }
            catch (Exception ex)
            {
                Debug.Log("Hide spcial count error!!!!!!!" + ex.Message);
            }
        }

        private int[] RandomSymbols(UIGame19ScrollWhirlItem[] a, UIGame19ScrollWhirlItem[] b, int c, int[] d){
            int[] e = d.Clone () as int[];
            int[] f = new int[c + 3];
            int g = _rdmNum.Next (1, 4);
            for (int i = 3; i < c; i++) {
                a [i].gameObject.SetActive (true); 
                //Random each new Icon for new value.
                int j;
                bool k;
                do {
                    j = _rdmNum.Next (0, 100);
                    if (j < 80) {
                        do {
                            f [i] = _rdmNum.Next (1, 4);
                        } while (f [i] == g);
                    } else {
                        f [i] = g;
                    }
                    k = --e [f [i] - 1] <= 0;
                } while(k);

                g = f [i];
                a [i].sprite = null;
            }
            return f;
        }

        private UIGame19ScrollWhirlItem[] ExpandItems(UIGame19ScrollWhirlItem[] a, int b){
            if (b > a.Length) {
                UIGame19ScrollWhirlItem[] c = new UIGame19ScrollWhirlItem[b];
                a.CopyTo (c, 0);
                for (int i = a.Length; i < b; i++) {
                    GameObject gridTile = c [0].gameObject;
                    GameObject tampObject = GameObject.Instantiate (gridTile, gridTile.transform.parent);
                    tampObject.transform.localScale = Vector3.one;
                    tampObject.transform.rotation = Quaternion.Euler (Vector3.zero);
                    tampObject.transform.SetSiblingIndex (4);
                    c [i] = tampObject.GetComponent<UIGame19ScrollWhirlItem> ();
                }
                a = c.Clone () as UIGame19ScrollWhirlItem[];
            }
            return a;
        }

        private void OnDestroy()
        {
            // 删除所有的事件 绑定的事件
            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.onStatusChange -= OnScrollStatusChange;
            }

            if (m_WinSkipButton != null)
            {
                m_WinSkipButton.onClick.RemoveAllListeners();
            }

            if (m_WinSkipButtonV != null)
            {
                m_WinSkipButtonV.onClick.RemoveAllListeners();
            }

            onScrollStatusChangeEvent = null;
            onScrollWinEvent = null;
        }

        private void Update()
        {
            v1 = m_Scroll[0].verticalNormalizedPosition;
            v2 = m_Scroll[1].verticalNormalizedPosition;
            v3 = m_Scroll[2].verticalNormalizedPosition;
        }
    }
}
