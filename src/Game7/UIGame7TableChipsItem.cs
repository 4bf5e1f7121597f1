/*
 * Drives one betting table's cells in two parallel layouts, a horizontal and a vertical copy, so
 * each number cell and each outer-ring cell is updated in step across both. Init wires each
 * button's click and a UIGame7TableChipsPress component for press and release. Clicks become a
 * 1-based number or an enExternalType value, passed out through onNumberClickEvent or
 * onExternClickEvent, while press and release light the cell with the blue sprite of the parent
 * UIGame7TableChips; for outer bets, the numbers that bet covers are lit too. Bet amounts reach
 * the cells through SetOneBetCount and ChangeButtonImage, and SetHighLightImage adds or removes a
 * pulsing frame cloned from a prefab the caller passes in. Number cells are addressed by array
 * index and outer cells by enum value, with GetIndexFromExternalType and GetExternalTypeFromIndex
 * converting between the two.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Game7
{
    /// <summary>
    /// UIGame7在筹码区域的道具类，单元格子类型枚举参见enExternalType
    /// </summary>
    public class UIGame7TableChipsItem : MonoBehaviour
    {
        /// <summary>
        /// Number cells of the horizontal layout; element i is reported to onNumberClickEvent as
        /// i+1, and the same i indexes the vertical array and both number lighting arrays.
        /// </summary>
        [SerializeField]
        Button[] mTableNumberChipsBtnHorizontal;//普通数字筹码：横向
        /// <summary>
        /// Vertical copies of the number cells, in the same order as the horizontal array, so one
        /// index updates both layouts.
        /// </summary>
        [SerializeField]
        Button[] mTableNumberChipsBtnVertical;//普通数字筹码：竖向
        /// <summary>
        /// Outer-ring cells; element i belongs to enExternalType value Begin+1+i, and entries may
        /// be null, which the loops over these arrays check for.
        /// </summary>
        [SerializeField]
        Button[] mTableExternalBtnHorizontal;//外圈下注：横向
        [SerializeField]
        Button[] mTableExternalBtnVertical;//外圈下注：纵向
        
        /// <summary>
        /// Glow targets parallel to the button arrays above and indexed the same way; their Image
        /// takes the blue press sprite, and they also host the Neibu and ShanShuo highlight
        /// children.
        /// </summary>
        [SerializeField]
        Transform[] mTableNumberChipsBtnHorizontalForLighting;
        [SerializeField]
        Transform[] mTableNumberChipsBtnVerticalForLighting;
        [SerializeField]
        Transform[] mTableExternalBtnHorizontalForLighting;
        [SerializeField]
        Transform[] mTableExternalBtnVerticalForLighting;

        enum enTableTextType
        {
            Overall = 0,
            Uncomfirmed,
            Comfirmed
        }

        /// <summary>
        /// Set by SetBetStatus and checked by the click and press handlers; the release handlers
        /// run regardless, so a glow started while betting was open can still be cleared after it
        /// closes.
        /// </summary>
        bool IsCanClick = false;//是否能点击选择筹码

        /// <summary>
        /// Written only by SetCurWillBetChipsCount, which keeps it at zero or above.
        /// </summary>
        long CurWillBetChipsCount = 0;//当前要下注筹码数额

        /// <summary>
        /// These hold the loop tweens from the most recent ShanShuo pulse created by
        /// SetHighLightImageShow; pulses created earlier are not referenced here.
        /// </summary>
        Tweener ShanShuoTweener1;
        Tweener ShanShuoTweener2;

        /// <summary>
        /// Child 0 is read as the horizontal layout and child 1 as the vertical one, so hierarchy
        /// order matters; element 0 of GetComponentsInChildren is the child itself, so element 1 is
        /// its first descendant RectTransform in depth-first order.
        /// </summary>
        public RectTransform GetHorizontalRect()
        {
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }
        #region 事件处理

        /// <summary>
        /// Release on a number cell turns its blue glow off in both layouts; a is the 0-based array
        /// index, not the reported number, and errors are logged rather than thrown.
        /// </summary>
        private void HandleNumberButtonExit(int a)//数字筹码鼠标长按弹起
        {
            try
            {
                SetBlueImageShow(a, true, false);
            }
            catch (Exception e)
            {
                Debug.LogError("number up error " + e.Message);
            }
        }

        /// <summary>
        /// Sets the blue glow of number cell a in both layouts: shown means sprite c at full alpha,
        /// hidden means no sprite at alpha 2/255, nearly but not fully transparent. The Sliced type
        /// is set on each call, so whatever sprite is given stretches by its borders.
        /// </summary>
        private void SetNumberButtonShow(int a, bool b, Sprite c)
        {
            mTableNumberChipsBtnHorizontalForLighting[a].GetComponent<Image>().sprite = b ? c : null;
            mTableNumberChipsBtnHorizontalForLighting[a].GetComponent<Image>().color = b ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, 1f / 255 * 2);
            mTableNumberChipsBtnHorizontalForLighting[a].GetComponent<Image>().type = Image.Type.Sliced;

            mTableNumberChipsBtnVerticalForLighting[a].GetComponent<Image>().sprite = b ? c : null;
            mTableNumberChipsBtnVerticalForLighting[a].GetComponent<Image>().color = b ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, 1f / 255 * 2);
            mTableNumberChipsBtnVerticalForLighting[a].GetComponent<Image>().type = Image.Type.Sliced;
        }

        /// <summary>
        /// 移除按键侦听事件
        /// </summary>
        private void RemoveCliclListener()
        {
            // Undoes AddClickListener: runtime onClick listeners are removed and each press
            // component is destroyed, so the buttons stop reporting clicks, presses and releases.
            // Number arrays are walked without null checks, outer arrays with them.
            UIGame7TableChipsPress _chipsPress = null;
            foreach (var item in mTableNumberChipsBtnHorizontal)
            {
                item.onClick.RemoveAllListeners();
                _chipsPress = item.GetComponent<UIGame7TableChipsPress>();
                if (_chipsPress != null)
                {
                    Destroy(_chipsPress);
                }
            }
            foreach (var item in mTableNumberChipsBtnVertical)
            {
                item.onClick.RemoveAllListeners();
                _chipsPress = item.GetComponent<UIGame7TableChipsPress>();
                if (_chipsPress != null)
                {
                    Destroy(_chipsPress);
                }
            }
            foreach (var item in mTableExternalBtnHorizontal)
            {
                if (item != null)
                {
                    item.onClick.RemoveAllListeners();
                    _chipsPress = item.GetComponent<UIGame7TableChipsPress>();
                    if (_chipsPress != null)
                    {
                        Destroy(_chipsPress);
                    }
                }
            }
            foreach (var item in mTableExternalBtnVertical)
            {
                if (item != null)
                {
                    item.onClick.RemoveAllListeners();
                    _chipsPress = item.GetComponent<UIGame7TableChipsPress>();
                    if (_chipsPress != null)
                    {
                        Destroy(_chipsPress);
                    }
                }
            }
            _chipsPress = null;
        }

        /// <summary>
        /// A press on a number cell lights only that cell, and only while betting is open.
        /// </summary>
        private void HandleNumberButtonPress(int a) //数字筹码鼠标长按按下
        {
            if (!IsCanClick)
                return;

            try
            {
                SetBlueImageShow(a, true, true);
            }
            catch (Exception e)
            {
                Debug.LogError("number press error " + e.Message);
            }
        }

        /// <summary>
        /// Adds (c true) or removes the pulsing highlight on one cell in both layouts, with prefab
        /// a as the template. Values at or past End are logged and dropped, negatives are ignored,
        /// and values between the number range and Begin inclusive match neither branch below.
        /// </summary>
        public void SetHighLightImage(GameObject a, int b, bool c)
        {
            if (b >= (int)enExternalType.End)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            else if (b < 0) { return; }

            // The number range is tested first, so an index that is both below the number count
            // and a valid enum value is handled as a number.
            if (b < mTableNumberChipsBtnHorizontal.Length)
            {
                SetHighLightImageShow(mTableNumberChipsBtnVerticalForLighting[b].GetComponent<RectTransform>(), a, c);
                SetHighLightImageShow(mTableNumberChipsBtnHorizontalForLighting[b].GetComponent<RectTransform>(), a, c);
            }
            else if ((int)enExternalType.Begin < b && b < (int)enExternalType.End)
            {
                int _tempIndex = GetIndexFromExternalType((enExternalType)b);

                SetHighLightImageShow(mTableExternalBtnHorizontalForLighting[_tempIndex].GetComponent<RectTransform>(), a, c);
                SetHighLightImageShow(mTableExternalBtnVerticalForLighting[_tempIndex].GetComponent<RectTransform>(), a, c);
            }
        }

        /// <summary>
        /// 设置当前正在下注筹码数量  用于当预加载数字时能正确显示数量
        /// </summary>
        public void SetCurWillBetChipsCount(long chipsCount)
        {
            // Zero and negative inputs both store 0; for example -50 leaves the count at 0, while
            // 300 stores 300.
            if (chipsCount > 0)
            {
                CurWillBetChipsCount = chipsCount;
            }
            else
            {
                CurWillBetChipsCount = 0;
            }
        }

        private void SetButtonShow(int index, long a, long b, long c, bool d)
        {
            // Routes amounts a, b, c and flag d to ChangeButtonImage for both layouts of one cell,
            // split by index the same way as SetHighLightImage; indices outside both ranges change
            // nothing.
            if (index < 0) { return; }
            if (index < mTableNumberChipsBtnHorizontal.Length)
            {
                ChangeButtonImage(mTableNumberChipsBtnVertical[index], true, a, b, c, d);
                ChangeButtonImage(mTableNumberChipsBtnHorizontal[index], true, a, b, c, d);
            }
            else if ((int)enExternalType.Begin < index && index < (int)enExternalType.End)
            {
                int _tempIndex = GetIndexFromExternalType((enExternalType)index);

                ChangeButtonImage(mTableExternalBtnHorizontal[_tempIndex], true, a, b, c, d);
                ChangeButtonImage(mTableExternalBtnVertical[_tempIndex], true, a, b, c, d);
            }
        }

        private void HandleNumberButtonClick(int index)
        {
            if (!IsCanClick)
                return;

            // The click is reported as index+1, so the first button sends 1; nothing is sent while
            // betting is closed or no handler is attached.
            index++;

            if (onNumberClickEvent != null)
            {
                onNumberClickEvent(index);
            }
        }

        private void HandleExternalButtonClick(int index, bool IsVertical)
        {
            if (!IsCanClick)
                return;

            // An outer click is reported as its enum value, so array index 0 sends Begin+1.
            enExternalType _curExternalType = GetExternalTypeFromIndex(index);
            if (onExternClickEvent != null)
            {
                onExternClickEvent((int)_curExternalType);
            }
        }
        #endregion

        public RectTransform GetVerticalRect()
        {
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];
        }

        #region 控制外部点击
        private void HandleExternalButtonExit(int a)//外圈按钮鼠标长按弹起
        {
            // The array index is shifted to its enum value because SetBlueImageShow switches on
            // enum values; the outer cell's glow and the glows of the numbers it covers are then
            // turned off.
            a = a + (int)enExternalType.Begin + 1;
            try
            {
                SetBlueImageShow(a, false, false);
            }
            catch (Exception e)
            {
                Debug.LogError("number up error " + e.Message);
            }
        }
        #endregion


        private void OnEnable()
        {
        }

        public void SetBetStatus(bool a)
        {
            // true lets clicks and presses be handled; releases are handled either way.
            IsCanClick = a;
        }

        /// <summary>
        /// 设置3D模式界面效果
        /// </summary>
        public void Set3DSpecialTransform(bool a)
        {
            // Only the horizontal layout's chip images are squashed to 80% height in 3D mode and
            // set back to 100% otherwise; the vertical layout is left untouched and null outer
            // entries are skipped.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                mTableNumberChipsBtnHorizontal[i].transform
                    .Find("Image").GetComponent<Image>().rectTransform.localScale = new Vector2(1f, a ? 0.8f : 1f);
            }
            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] != null)
                    mTableExternalBtnHorizontal[i].transform
                        .Find("Image").GetComponent<Image>().rectTransform.localScale = new Vector2(1f, a ? 0.8f : 1f);
            }
        }

        /// <summary>
        /// 设置高亮
        /// </summary>
        private void SetHighLightImageShow(RectTransform a, GameObject b, bool c)
        {
            // Shows or removes a two-part highlight on lighting cell a: a static frame named
            // Neibu, cloned from prefab b without its first child, and a pulsing layer named
            // ShanShuo, cloned from that first child alone. c false tears both down, c true builds
            // whichever part is missing, and any error is caught and logged.
            try
            {
                // Because the parts are found by child name, repeated show calls reuse the
                // existing Neibu and ShanShuo objects instead of stacking new ones.
                Transform imgNeibu = a.Find("Neibu");
                Transform imgShanShuo = a.Find("ShanShuo");

                if (!c)
                {
                    // The tween fields hold the pair started last; each cell's own pair is killed
                    // by its ShanShuo object below.
                    if (ShanShuoTweener1 != null)
                        ShanShuoTweener1.Kill(false);
                    ShanShuoTweener1 = null;

                    if (ShanShuoTweener2 != null)
                        ShanShuoTweener2.Kill(false);
                    ShanShuoTweener2 = null;

                    // Unity's Destroy takes effect at the end of the frame, so a show in the same
                    // frame right after a hide still finds these objects and builds nothing new.
                    if (imgNeibu != null)
                    {
                        Destroy(imgNeibu.gameObject);
                    }
                    if (imgShanShuo != null)
                    {
                        // both layouts pulse the cell; its own tweens go with it
                        DOTween.Kill(imgShanShuo);
                        Destroy(imgShanShuo.gameObject);
                    }
                }
                else
                {
                    // Without a prefab there is nothing to clone, so a show request leaves the
                    // cell as it is.
                    if (b == null)
                    {
                        return;
                    }
                    if (imgNeibu == null)
                    {
                        // The Neibu copy is centred, sized to the cell, left at scale 1 and moved
                        // to sibling index 0, so it renders behind the cell's other children; its
                        // first child is deleted because that child is cloned separately as the
                        // pulse.
                        RectTransform _gb = Instantiate(b).GetComponent<RectTransform>();
                        _gb.SetParent(a);
                        _gb.localPosition = Vector2.zero;
                        _gb.sizeDelta = a.sizeDelta;
                        _gb.pivot = new Vector2(0.5f, 0.5f);
                        _gb.rotation = new Quaternion(0, 0, 0, 0);
                        _gb.localScale = new Vector3(1, 1, 1);
                        _gb.SetSiblingIndex(0);
                        _gb.name = "Neibu";
                        _gb.gameObject.SetActive(true);
                        Destroy(_gb.GetChild(0).gameObject);
                    }
                    if (imgShanShuo == null)
                    {
                        // The pulse is also placed at sibling index 0 after Neibu, so it sits
                        // behind Neibu. It starts at 98% by 92% of the cell with alpha 0, and each
                        // loop scales it to 100% by 102% and fades it to full alpha over
                        // UIGame7Config.TweenShanShuoTime with OutQuint easing, restarting without
                        // end.
                        RectTransform _gb = Instantiate(b.transform.GetChild(0).gameObject).GetComponent<RectTransform>();
                        _gb.SetParent(a);
                        _gb.localPosition = Vector2.zero;
                        _gb.sizeDelta = a.sizeDelta;
                        _gb.pivot = new Vector2(0.5f, 0.5f);
                        _gb.rotation = new Quaternion(0, 0, 0, 0);
                        _gb.localScale = new Vector3(0.98f, 0.92f, 1f);
                        _gb.SetSiblingIndex(0);
                        _gb.name = "ShanShuo";
                        _gb.gameObject.SetActive(true);
                        imgShanShuo = _gb;

                        imgShanShuo.GetComponent<Image>().color = new Color(1, 1, 1, 0);//闪烁的渐隐不透明
                        ShanShuoTweener1 = imgShanShuo.transform.DOScale(new Vector3(1f, 1.02f, 1f), UIGame7Config.TweenShanShuoTime).SetLoops(-1).SetEase(Ease.OutQuint);
                        // The fade is given the ShanShuo transform as its id, the same object the
                        // scale tween targets, which lets the per-cell DOTween.Kill in the hide
                        // branch reach both tweens.
                        ShanShuoTweener2 = DOTween.ToAlpha(() => imgShanShuo.GetComponent<Image>().color, color => imgShanShuo.GetComponent<Image>().color = color, 1, UIGame7Config.TweenShanShuoTime).SetLoops(-1).SetEase(Ease.OutQuint).SetId(imgShanShuo);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("报错了 ,, " + e.Message);
            }
        }
        /// <summary>
        /// 添加按键侦听事件
        /// </summary>
        private void AddClickListener()
        {
            // Wires each cell: onClick calls the click handler, and a UIGame7TableChipsPress,
            // reused if already present, gets the cell's index, whether it is outer, which layout
            // it is in, and the press and release handlers. Those handlers are assigned, so
            // rewiring replaces them, but onClick.AddListener appends, so running this twice
            // without RemoveCliclListener sends each click twice.
            UIGame7TableChipsPress _chipsPress = null;
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                // The lambda captures a fresh copy on each pass; capturing i itself would make
                // every button report the final loop value, because a for-loop variable is shared
                // across iterations.
                int index = i;
                mTableNumberChipsBtnHorizontal[i].onClick.AddListener(() => HandleNumberButtonClick(index));
                _chipsPress = mTableNumberChipsBtnHorizontal[i].GetComponent<UIGame7TableChipsPress>();
                if (_chipsPress == null)
                {
                    _chipsPress = mTableNumberChipsBtnHorizontal[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                _chipsPress.SetIndex(index);
                _chipsPress.SetIsExternal(false);
                _chipsPress.SetIsVertical(false);
                _chipsPress.onTableChipsPress = HandleNumberButtonPress;
                _chipsPress.onTableChipsExit = HandleNumberButtonExit;
            }

            for (int i = 0; i < mTableNumberChipsBtnVertical.Length; i++)
            {
                int index = i;
                // Vertical number buttons get the same index as the horizontal ones, so both
                // layouts report the same number.
                mTableNumberChipsBtnVertical[i].onClick.AddListener(() => HandleNumberButtonClick(index));
                _chipsPress = mTableNumberChipsBtnVertical[i].GetComponent<UIGame7TableChipsPress>();
                if (_chipsPress == null)
                {
                    _chipsPress = mTableNumberChipsBtnVertical[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                _chipsPress.SetIndex(index);
                _chipsPress.SetIsExternal(false);
                _chipsPress.SetIsVertical(true);
                _chipsPress.onTableChipsPress = HandleNumberButtonPress;
                _chipsPress.onTableChipsExit = HandleNumberButtonExit;
            }

            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                int index = i;
                if (mTableExternalBtnHorizontal[i] == null)
                    continue;
                // Outer buttons pass their array index; the click and press handlers convert it to
                // the enum value.
                mTableExternalBtnHorizontal[i].onClick.AddListener(() => HandleExternalButtonClick(index, false));
                _chipsPress = mTableExternalBtnHorizontal[i].GetComponent<UIGame7TableChipsPress>();
                if (_chipsPress == null)
                {
                    _chipsPress = mTableExternalBtnHorizontal[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                _chipsPress.SetIndex(index);
                _chipsPress.SetIsExternal(true);
                _chipsPress.SetIsVertical(false);
                _chipsPress.onTableChipsPress = HandleExternalButtonPress;
                _chipsPress.onTableChipsExit = HandleExternalButtonExit;
            }

            for (int i = 0; i < mTableExternalBtnVertical.Length; i++)
            {
                int index = i;
                if (mTableExternalBtnVertical[i] == null)
                    continue;
                mTableExternalBtnVertical[i].onClick.AddListener(() => HandleExternalButtonClick(index, true));
                _chipsPress = mTableExternalBtnVertical[i].GetComponent<UIGame7TableChipsPress>();
                if (_chipsPress == null)
                {
                    _chipsPress = mTableExternalBtnVertical[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                _chipsPress.SetIndex(index);
                _chipsPress.SetIsExternal(true);
                _chipsPress.SetIsVertical(true);
                _chipsPress.onTableChipsPress = HandleExternalButtonPress;
                _chipsPress.onTableChipsExit = HandleExternalButtonExit;
            }
            _chipsPress = null;
        }

        /// <summary>
        /// 点击按钮 蓝色光亮效果显示
        /// </summary>
        /// <param name="a">编号</param>
        /// <param name="b">true 表示数字下注 false表示外圈下注</param>
        /// <param name="c">显示</param>
        private void SetBlueImageShow(int a, bool b, bool c)
        {
            // The blue sprite is fetched from the nearest UIGame7TableChips parent on every call,
            // including hides, where the show methods discard it.
            Sprite Bluesprite = GetComponentInParent<UIGame7TableChips>().GetBlueSprite();

            if (b)//numbers
            {
                SetNumberButtonShow(a, c, Bluesprite);
            }
            else
            {
                // For outer bets, a is an enum value: the outer cell is lit first, then the switch
                // lights each number cell that bet covers, with number cells tested by 0-based
                // index i.
                SetExternButtonShow(a, c, Bluesprite);
                switch ((enExternalType)a)
                {
                    // Begin, End and unrecognised values light only the outer cell itself.
                    case enExternalType.Begin:
                        break;
                    case enExternalType.Red://红
                        {
                            // A number is lit when UIGame7Config returns exactly Color.red for it
                            // on the current table type; the Black case does the same with
                            // Color.black.
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                Color _tempColr = new Color();
                                _tempColr = UIGame7Config.GetNumberColor(UIGame7Root.Instance.CurTableType, i + 1);//服务器数字从1开始 所以加1
                                if (_tempColr == Color.red)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.Black://黑
                        {
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                Color _tempColr = new Color();
                                _tempColr = UIGame7Config.GetNumberColor(UIGame7Root.Instance.CurTableType, i + 1);//服务器数字从1开始 所以加1
                                if (_tempColr == Color.black)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.Small://小
                        {
                            // Indices below GetTableMidNum form the small half; with a mid value
                            // of 18, indices 0 to 17 are lit, and Big lights from 18 to the end.
                            for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.Big://大
                        {
                            for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.Even://双
                        {
                            // On tables other than T50, odd indices are lit (index 1 stands for
                            // number 2); on T50 the parity is flipped and even indices are lit.
                            // Odd below mirrors this.
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if (i % 2 != 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                                else if (i % 2 == 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.Odd://单
                        {
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if (i % 2 == 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                                else if (i % 2 != 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.TwoToOne1://第一排
                        {
                            // (i+1)%3 == 1 picks numbers 1, 4, 7 and so on; TwoToOne2 and
                            // TwoToOne3 use remainders 2 and 0, giving 2, 5, 8 and 3, 6, 9.
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if ((i + 1) % 3 == 1)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.TwoToOne2://第二排
                        {
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if ((i + 1) % 3 == 2)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.TwoToOne3://第三排
                        {
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if ((i + 1) % 3 == 0)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.BigEven://大双
                        {
                            // Starts at index mid+1 and lights odd indices, or even indices on
                            // T50.
                            for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType) + 1; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if (i % 2 == 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                                else if (i % 2 != 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.BigOdd://大单
                        {
                            // Starts at index mid and lights even indices, or odd indices on T50.
                            for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if (i % 2 != 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                                else if (i % 2 == 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.SmallEven://小双
                        {
                            // Covers indices below mid: odd indices here, even ones on T50;
                            // SmallOdd below takes the opposite parity.
                            for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                            {
                                if (i % 2 == 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                                else if (i % 2 != 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.SmallOdd://小单
                        {
                            for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                            {
                                if (i % 2 != 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                                else if (i % 2 == 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                    SetNumberButtonShow(i, c, Bluesprite);
                                }
                            }
                        }
                        break;
                    case enExternalType.Head0://0头
                        {
                            // Each HeadN case lights the fixed index block 10N to 10N+9, whatever
                            // the size of the number arrays.
                            for (int i = 0; i <= 9; i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.Head1://1头
                        {
                            for (int i = 10; i <= 19; i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.Head2://2头
                        {
                            for (int i = 20; i <= 29; i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.Head3://3头
                        {
                            for (int i = 30; i <= 39; i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.Head4://4头
                        {
                            for (int i = 40; i <= 49; i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.FirstTwelve://第一列
                        {
                            // The three Twelve cases light the fixed index blocks 0 to 11, 12 to
                            // 23 and 24 to 35.
                            for (int i = 0; i < 12; i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.SecondTwelve://第二列
                        {
                            for (int i = 12; i < 24; i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.ThirdTwelve://第三列
                        {
                            for (int i = 24; i < 36; i++)
                            {
                                SetNumberButtonShow(i, c, Bluesprite);
                            }
                        }
                        break;
                    case enExternalType.End:
                        break;
                    default:
                        break;
                }
            }
        }

        #region 筹码鼠标按下按键处理
        private void HandleExternalButtonPress(int a)
        {
            // The array index is shifted to its enum value (index 0 becomes Begin+1); while
            // betting is open, the cell and the numbers it covers are then lit.
            a = a + (int)enExternalType.Begin + 1;
            if (!IsCanClick)
                return;
            try
            {
                //按下壳能看见 弹起后就看不见
                SetBlueImageShow(a, false, true);
            }
            catch (Exception e)
            {
                Debug.LogError("external press error " + e.Message);
            }
        }
        #endregion

        #region  清除下注筹码
        /// <summary>
        /// 清除下注筹码
        /// </summary>
        public void ClearAllBet()
        {
            // Blanks each non-null button in all four arrays: its second Image goes fully
            // transparent and its three amount texts are emptied. Glows and highlights are not
            // touched.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                if (mTableNumberChipsBtnHorizontal[i] == null)
                    continue;

                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[0].text = string.Empty;
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[1].text = string.Empty;
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[2].text = string.Empty;
            }

            for (int i = 0; i < mTableNumberChipsBtnVertical.Length; i++)
            {
                if (mTableNumberChipsBtnVertical[i] == null)
                    continue;

                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[0].text = string.Empty;
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[1].text = string.Empty;
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[2].text = string.Empty;
            }

            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                    continue;

                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[0].text = string.Empty;
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[1].text = string.Empty;
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[2].text = string.Empty;
            }

            for (int i = 0; i < mTableExternalBtnVertical.Length; i++)
            {
                if (mTableExternalBtnVertical[i] == null)
                    continue;

                mTableExternalBtnVertical[i].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[0].text = string.Empty;
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[1].text = string.Empty;
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[2].text = string.Empty;
            }
        }
        #endregion


        #region 清除蓝色特效
        /// <summary>
        /// 清除所有蓝色特效
        /// </summary>
        public void RemoveAllBlueImg()
        {
            // Turns off the blue glows without reading the parent sprite. Number glows are cleared
            // for each lighting index, and outer glows are cleared only where the horizontal
            // button exists, passed as enum values because SetExternButtonShow subtracts Begin+1
            // again.
            for (int i = 0; i < mTableNumberChipsBtnHorizontalForLighting.Length; i++)
            {
                SetNumberButtonShow(i, false, null);
            }
            for (int i = 0; i < mTableExternalBtnHorizontalForLighting.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                    continue;
                SetExternButtonShow(i + (int)enExternalType.Begin + 1, false, null);
            }
        }
        #endregion

        private enExternalType GetExternalTypeFromIndex(int a)
        {
            // Inverse of GetIndexFromExternalType: array index 0 maps to the first enum value
            // after Begin.
            return (enExternalType)(a + 1 + (int)enExternalType.Begin);
        }


        /// <summary>
        /// Updates one button's chip image and its three amount texts from c, d and e; b false, or
        /// all three at zero, hides the image and clears the texts. A count above 0 is shown
        /// through UIGame7Config.GetKg, 0 clears its text, and a negative count leaves that text as
        /// it was.
        /// </summary>
        private void ChangeButtonImage(Button a, bool b, long c = 0, long d = 0, long e = 0, bool f = false)
        {
            if (a == null)
            {
                return;
            }
            if (b && (c != 0 || d != 0 || e != 0))
            {
                long _bigCount = d;
                long _mergeCount = e;
                // With d and e both -1 and c positive, the chip sprite and colour are kept; for
                // example (500, -1, -1) rewrites only text 0. Otherwise the image is made opaque
                // and its sprite is chosen by the parent from d, e, the button's second Image and
                // flag f.
                if (d == -1 && e == -1 && c > 0)
                {
                }
                else
                {
                    a.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    a.transform.Find("Image").GetComponent<Image>().sprite = GetComponentInParent<UIGame7TableChips>().GetChipsImg(_bigCount, _mergeCount, a.GetComponentsInChildren<Image>()[1], f);
                }

                if (c > 0)
                    a.GetComponentsInChildren<Text>()[0].text = UIGame7Config.GetKg(c);
                else if (c == 0)
                    a.GetComponentsInChildren<Text>()[0].text = string.Empty;

                if (d > 0)
                    a.GetComponentsInChildren<Text>()[1].text = UIGame7Config.GetKg(d);
                else if (d == 0)
                    a.GetComponentsInChildren<Text>()[1].text = string.Empty;

                if (e > 0)
                    a.GetComponentsInChildren<Text>()[2].text = UIGame7Config.GetKg(e);
                else if (e == 0)
                    a.GetComponentsInChildren<Text>()[2].text = string.Empty;
            }
            else
            {
                a.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                a.GetComponentsInChildren<Text>()[0].text = string.Empty;
                a.GetComponentsInChildren<Text>()[1].text = string.Empty;
                a.GetComponentsInChildren<Text>()[2].text = string.Empty;
            }
        }


        private void SetExternButtonShow(int a, bool b, Sprite c)
        {
            // a arrives as an enum value and is shifted to the array index before both layouts are
            // set, so Begin+1 becomes 0; the hidden state matches SetNumberButtonShow.
            a -= (int)enExternalType.Begin + 1;
            mTableExternalBtnHorizontalForLighting[a].GetComponent<Image>().sprite = b ? c : null;
            mTableExternalBtnHorizontalForLighting[a].GetComponent<Image>().color = b ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, 1f / 255 * 2);
            mTableExternalBtnHorizontalForLighting[a].GetComponent<Image>().type = Image.Type.Sliced;
            mTableExternalBtnVerticalForLighting[a].GetComponent<Image>().sprite = b ? c : null;
            mTableExternalBtnVerticalForLighting[a].GetComponent<Image>().color = b ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, 1f / 255 * 2);
            mTableExternalBtnVerticalForLighting[a].GetComponent<Image>().type = Image.Type.Sliced;
        }

        private void OnDestroy()
        {
            // Listeners, press components and the highlight pulses are removed while the arrays are
            // still set, because RemoveCliclListener and RemoveAllHighLight walk them.
            RemoveCliclListener();
            RemoveAllHighLight();

            mTableNumberChipsBtnHorizontal = null;
            mTableNumberChipsBtnVertical = null;
            mTableExternalBtnHorizontal = null;
            mTableExternalBtnVertical = null;

            mTableNumberChipsBtnHorizontalForLighting = null;
            mTableNumberChipsBtnVerticalForLighting = null;
            mTableExternalBtnHorizontalForLighting = null;
            mTableExternalBtnVerticalForLighting = null;

            // Dropping the click delegates releases the objects that subscribed to them.
            onExternClickEvent = null;
            onNumberClickEvent = null;

            // The tweens were killed by RemoveAllHighLight above; only the references are dropped here.
            ShanShuoTweener1 = null;
            ShanShuoTweener2 = null;
        }
        private int GetIndexFromExternalType(enExternalType a)
        {
            // Maps an enum value to an array index, so Begin+1 becomes 0; values at or below Begin
            // give negative results.
            return (int)a - (int)enExternalType.Begin - 1;
        }
        #region 数字和外圈下注接口

        /// <summary>
        /// 设置单个下注数额
        /// </summary>
        public void SetOneBetCount(int a, long b, long c, long d, bool e)
        {
            // Values at or past End are logged and dropped here, and SetButtonShow silently drops
            // negatives and indices between the number range and Begin. Arguments b, c and d act
            // as ChangeButtonImage's c, d and e.
            if (a >= (int)enExternalType.End)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            SetButtonShow(a, b, c, d, e);
        }
        #endregion

        /// <summary>
        /// 初始化：添加侦听并清空所有按钮显示
        /// </summary>
        public void Init()
        {
            // Runs after the serialized arrays are set and before any clicks are expected; after
            // wiring, every cell in both layouts starts blank, and ChangeButtonImage skips null
            // outer entries.
            AddClickListener();
            foreach (var item in mTableNumberChipsBtnHorizontal)
            {
                ChangeButtonImage(item, false);
            }
            foreach (var item in mTableNumberChipsBtnVertical)
            {
                ChangeButtonImage(item, false);
            }
            foreach (var item in mTableExternalBtnHorizontal)
            {
                ChangeButtonImage(item, false);
            }
            foreach (var item in mTableExternalBtnVertical)
            {
                ChangeButtonImage(item, false);
            }
        }

        #region mono
        private void Start()
        {

        }
        #endregion
        /// <summary>
        /// 清除所有高亮光
        /// </summary>
        public void RemoveAllHighLight()
        {
            // Strips the Neibu frame and ShanShuo pulse from the lighting cells, counting numbers
            // by the button array length and treating outer cells only where the horizontal button
            // exists. The first call kills the stored tween pair, and later calls find those
            // fields already null.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                if (i < mTableNumberChipsBtnHorizontal.Length)
                {
                    SetHighLightImageShow(mTableNumberChipsBtnVerticalForLighting[i].GetComponent<RectTransform>(), null, false);
                    SetHighLightImageShow(mTableNumberChipsBtnHorizontalForLighting[i].GetComponent<RectTransform>(), null, false);
                }
            }

            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                    continue;

                SetHighLightImageShow(mTableExternalBtnHorizontalForLighting[i].GetComponent<RectTransform>(), null, false);
                SetHighLightImageShow(mTableExternalBtnVerticalForLighting[i].GetComponent<RectTransform>(), null, false);
            }
        }
        /// <summary>
        /// onNumberClickEvent receives the 1-based number position, and onExternClickEvent receives
        /// the enExternalType value as an int; both are cleared in OnDestroy.
        /// </summary>
        public delegate void OnClickDelegate(int a);
        public OnClickDelegate onExternClickEvent;
        public OnClickDelegate onNumberClickEvent;
    }
}
