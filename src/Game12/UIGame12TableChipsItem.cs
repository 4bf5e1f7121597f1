/*
 * Drives a betting table where each bet area is drawn twice, once in a horizontal layout (the H
 * arrays) and once in a vertical one (the V arrays), and keeps both copies in step by sharing the
 * same index. Init wires each button's click to onTableClickEvent and attaches a press helper,
 * which shows a blue overlay on press and hides it on exit. Bet calls write count, score and
 * multiple texts and a chip sprite supplied by a parent UIGame12TableChips. Highlight calls start
 * looping DOTween pulses kept in one shared list. IsCanClick gates clicks and overlays, and
 * OnDestroy strips listeners and references, so nothing should be called after it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;
using UnityEngine.Events;
using Game7;

namespace Game12
{
    class UIGame12TableChipsItem : MonoBehaviour
    {
        /// <summary>
        /// Child names found with Find; the overlay clones are given IMAGE_BLUE_NAME so later
        /// lookups reuse them instead of creating more, while IMAGE_YELLOW_NAME marks the child
        /// whose placement the overlay copies.
        /// </summary>
        readonly string IMAGE_BLUE_NAME = "Image_Blue";
        readonly string IMAGE_YELLOW_NAME = "Image";

        /// <summary>
        /// Parallel arrays indexed by bet area. The loops are bounded by the H array's length but
        /// index the V arrays with the same value, so every V array must be at least as long as its
        /// H counterpart.
        /// </summary>
        [SerializeField] UnityEngine.UI.Button[] m_TableButtonH;
        [SerializeField] UnityEngine.UI.Button[] m_TableButtonV;

        [SerializeField] GameObject[] m_TableTextRootH;
        [SerializeField] GameObject[] m_TableTextRootV;

        [SerializeField] GameObject[] m_TableLightRootH;
        [SerializeField] GameObject[] m_TableLightRootV;
        /// <summary>
        /// Template cloned lazily by SwitchRace, at most once per light root, to make the blue
        /// press overlay.
        /// </summary>
        [SerializeField] GameObject m_ImageBlueGo;

        /// <summary>
        /// When false, InvokClickEvent drops clicks and OnPressOneBetAreaH shows no overlay;
        /// SetBlur and SetCanClick both write it.
        /// </summary>
        private bool IsCanClick = true;

        /// <summary>
        /// 投的筹码
        /// </summary>
        private long CurWillBetChipsCount;
        /// <summary>
        /// One list for the pulses of every area, so turning any single area off kills the pulses
        /// of all areas.
        /// </summary>
        private List<Tweener> ShanShuoTweener = new List<Tweener>();

        public delegate void OnTableClick(int index);

        public OnTableClick onTableClickEvent;

        enum HighLightICON : int
        {
            Overall = 0,
            Uncomfirmed = 1,
            Comfirmed = 2,
        }

        /// <summary>
        /// Finds or creates the blue overlay under go, then copies the world position, rotation and
        /// sizeDelta of the "Image" child so it covers that child exactly. If "Image" is missing,
        /// imgRT is null and the copy throws, which the caller's try block logs.
        /// </summary>
        private void SwitchRace(GameObject go)
        {
            RectTransform imgBlueRT = go.transform.Find(IMAGE_BLUE_NAME) as RectTransform;
            RectTransform imgRT = go.transform.Find(IMAGE_YELLOW_NAME) as RectTransform;
            if (imgBlueRT == null)
            {
                // The clone is named so the Find above locates it next time, keeping one overlay
                // per light root.
                GameObject imgBlueTempGo = GameObject.Instantiate(m_ImageBlueGo, go.transform);
                imgBlueTempGo.name = IMAGE_BLUE_NAME;
                imgBlueRT = imgBlueTempGo.GetComponent<RectTransform>();
            }
            imgBlueRT.position = imgRT.position;
            imgBlueRT.rotation = imgRT.rotation;
            imgBlueRT.sizeDelta = imgRT.sizeDelta;

            // Both steps are needed because ClearHight deactivates the overlay's GameObject while
            // the exit handlers only disable its Image, and showing it must undo either.
            imgBlueRT.gameObject.SetActive(true);
            imgBlueRT.GetComponent<Image>().enabled = true;
        }

        /// <summary>
        /// Toggles the overlay Image on both layouts at index; a layout that has never been pressed
        /// has no overlay and is skipped.
        /// </summary>
        private void SetBlueEnable(int index, bool enable, Sprite sprite)
        {
            Transform imgBlue = m_TableLightRootH[index].transform.Find(IMAGE_BLUE_NAME);
            if (imgBlue)
            {
                imgBlue.GetComponent<Image>().enabled = enable;
            }
            imgBlue = m_TableLightRootV[index].transform.Find(IMAGE_BLUE_NAME);
            if (imgBlue)
            {
                imgBlue.GetComponent<Image>().enabled = enable;
            }
        }

        /// <summary>
        /// Removes every onClick listener, including those InvokClickEvent lambdas added by
        /// InitButton, and destroys the press helpers; Unity defers the Destroy to the end of the
        /// frame.
        /// </summary>
        void ClearButton2()
        {
            UIGame12TableChipsPress press = null;
            foreach (var button in m_TableButtonH)
            {
                button.onClick.RemoveAllListeners();
                press = button.GetComponent<UIGame12TableChipsPress>();
                if (press != null)
                {
                    Destroy(press);
                }
            }
            foreach (var button in m_TableButtonV)
            {
                button.onClick.RemoveAllListeners();
                press = button.GetComponent<UIGame12TableChipsPress>();
                if (press != null)
                {
                    Destroy(press);
                }
            }
            press = null;
        }

        /// <summary>
        /// Per text root, Text [0] holds count, [1] score and [2] multiple; the chip is the second
        /// Image found in each button's hierarchy. Only the H length is checked, so index must also
        /// be valid for the V arrays.
        /// </summary>
        void SetTextAndColor(int index, bool enable, long count = 0, long score = 0, long multiple = 0, bool bShow = false)
        {
            if (index < 0 || index >= m_TableButtonH.Length) return;

            if (enable)
            {
                // All three zero is handled like enable == false below: the chip turns transparent
                // and all texts are emptied.
                if (count != 0 || score != 0 || multiple != 0)
                {
                    long tempScore = score;
                    long tempMultiple = multiple;
                    // For example, count = 500 with score = -1 and multiple = -1 keeps the chip
                    // sprite and leaves the score and multiple texts untouched, updating only the
                    // count text to MoneyFormat(500).
                    if (score == -1 && multiple == -1 && count > 0)
                    {
                    }
                    else
                    {
                        Image imageChip;
                        imageChip = m_TableButtonH[index].GetComponentsInChildren<Image>()[1];
                        imageChip.color = new Color(1, 1, 1, 1);
                        // The sprite comes from a UIGame12TableChips ancestor, found again on each
                        // call; without one this throws.
                        imageChip.sprite = GetComponentInParent<UIGame12TableChips>().GetBetChipsSprite(tempScore, tempMultiple, imageChip, bShow);
                        imageChip = m_TableButtonV[index].GetComponentsInChildren<Image>()[1];
                        imageChip.color = new Color(1, 1, 1, 1);
                        imageChip.sprite = GetComponentInParent<UIGame12TableChips>().GetBetChipsSprite(tempScore, tempMultiple, imageChip, bShow);
                    }
                    // Each value updates its text only when positive or zero; a negative value,
                    // such as -1, leaves the text already shown.
                    if (count > 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[0].text = MoneyFormat.Format(count);
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[0].text = MoneyFormat.Format(count);
                    }
                    else if (count == 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
                    }
                    if (score > 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[1].text = MoneyFormat.Format(score);
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[1].text = MoneyFormat.Format(score);
                    }
                    else if (score == 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
                    }

                    if (multiple > 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[2].text = MoneyFormat.Format(multiple);
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[2].text = MoneyFormat.Format(multiple);
                    }
                    else if (multiple == 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[2].text = string.Empty;
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[2].text = string.Empty;
                    }
                }
                else
                {
                    m_TableButtonH[index].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                    m_TableTextRootH[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
                    m_TableTextRootH[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
                    m_TableTextRootH[index].GetComponentsInChildren<Text>()[2].text = string.Empty;

                    m_TableButtonV[index].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                    m_TableTextRootV[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
                    m_TableTextRootV[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
                    m_TableTextRootV[index].GetComponentsInChildren<Text>()[2].text = string.Empty;
                }
            }
            else
            {
                m_TableButtonH[index].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                m_TableTextRootH[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
                m_TableTextRootH[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
                m_TableTextRootH[index].GetComponentsInChildren<Text>()[2].text = string.Empty;

                m_TableButtonV[index].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                m_TableTextRootV[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
                m_TableTextRootV[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
                m_TableTextRootV[index].GetComponentsInChildren<Text>()[2].text = string.Empty;
            }
        }

        /// <summary>
        /// Returns the second RectTransform under the first child, since index 0 is that child
        /// itself; getBetRootPos returns the same object.
        /// </summary>
        internal RectTransform getAllBetPos()
        {
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }

        internal RectTransform getBetRootPos()
        {
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }

        /// <summary>
        /// Same effect as SetChipScale: true squashes chip height to 0.8. The vertical chips are
        /// always narrowed to 0.8 in width.
        /// </summary>
        internal void zhuomian(bool flag)
        {
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                m_TableButtonH[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale = new Vector2(1, flag ? 0.8f : 1);
                m_TableButtonV[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale = new Vector2(0.8f, flag ? 0.8f : 1);
            }
        }

        internal void SetChipScale(bool flag)
        {
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                m_TableButtonH[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale = new Vector2(1, flag ? 0.8f : 1);
                m_TableButtonV[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale = new Vector2(0.8f, flag ? 0.8f : 1);
            }
        }

        /// <summary>
        /// Off kills every pulse in the shared list, not only this area's, then hides the root and
        /// "Image" images. On shows them and starts two endless pulses on "Image". Any exception,
        /// such as go being null, is logged instead of thrown.
        /// </summary>
        private void HighLightOneBetArea(GameObject go, bool isOn)
        {
            try
            {
                Transform tran = go.transform;
                Transform imgParent = go.transform.Find("Image");

                if (!isOn)
                {
                    // Rebuilds the list if ClearEvent has nulled it, so a later on call can still
                    // append.
                    if (ShanShuoTweener == null)
                    {
                        ShanShuoTweener = new List<Tweener>();
                    }
                    else
                    {
                        for (int i = 0; i < ShanShuoTweener.Count; i++)
                        {
                            ShanShuoTweener[i].Kill();
                        }
                        ShanShuoTweener.Clear();
                    }

                    if (tran != null)
                    {
                        tran.GetComponent<Image>().enabled = false;
                    }
                    if (imgParent != null)
                    {
                        imgParent.GetComponent<Image>().enabled = false;
                    }
                }
                else
                {
                    // Only the on branch needs both transforms, so a missing "Image" child there
                    // aborts with an error instead of starting half a pulse.
                    if (tran == null || imgParent == null)
                    {
                        Debug.LogError("have error at hight light");
                        return;
                    }

                    tran.GetComponent<Image>().enabled = true;
                    tran.localScale = Vector3.one;

                    imgParent.GetComponent<Image>().enabled = true;
                    // The 0.9 start scale makes the 0.6 s OutQuint tween visibly grow back to 1.
                    // The loops restart forever until an off call or ClearEvent kills them, and
                    // each on call appends two more tweeners.
                    imgParent.localScale = new Vector3(0.9f, 0.9f, 1);
                    ShanShuoTweener.Add(imgParent.transform.DOScale(new Vector3(1, 1, 1), 0.6F).SetLoops(-1).SetEase(Ease.OutQuint));
                    // The getter and setter go through the Image each frame, so the tween drives
                    // that Image's color alpha toward 1.
                    ShanShuoTweener.Add(DOTween.ToAlpha(() => imgParent.GetComponent<Image>().color, x => imgParent.GetComponent<Image>().color = x, 1, 0.6f).SetLoops(-1).SetEase(Ease.OutQuint));
                }
            }
            catch (Exception e)
            {
                Debug.LogError("报错了 ,, " + e.Message);
            }
        }

        /// <summary>
        /// 38 is the fixed number of bet areas accepted; at 38 or above it logs an error, and
        /// negative indexes are ignored silently. Both layouts are changed together.
        /// </summary>
        internal void Highlight(int index, bool isOn)
        {
            if (index >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            if (index < 0)
            {
                return;
            }
            HighLightOneBetArea(m_TableLightRootH[index], isOn);
            HighLightOneBetArea(m_TableLightRootV[index], isOn);
        }

        //玩家下注
        internal void BetSucess(int index, long count, long score, long multiple, bool bShow)
        {
            // Same bounds rule as Highlight; here ShowBet rejects the negative side.
            if (index >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            ShowBet(index, count, score, multiple, bShow);
        }

        /// <summary>
        /// A negative index is ignored silently; otherwise both layouts get the bet values through
        /// SetTextAndColor.
        /// </summary>
        private void ShowBet(int index, long count, long score, long multiple, bool bShow)
        {
            if (index < 0)
            {
                return;
            }
            SetTextAndColor(index, true, count, score, multiple, bShow);
            SetTextAndColor(index, true, count, score, multiple, bShow);
        }

        /// <summary>
        /// Wires the buttons, then empties every area; InitTable does the same.
        /// </summary>
        internal void Init()
        {
            InitButton();
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                SetTextAndColor(i, false, 0, 0, 0, false);
            }
        }

        internal void InitTable()
        {
            InitButton();
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                SetTextAndColor(i, false, 0, 0, 0, false);
            }
        }

        /// <summary>
        /// AddListener does not remove earlier listeners, so each extra call makes a single click
        /// invoke onTableClickEvent once more. The press helpers are reused if present and
        /// reconfigured.
        /// </summary>
        void InitButton()
        {
            UIGame12TableChipsPress press = null;

            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // The copy gives each lambda its own index; capturing i itself would hand every
                // button the loop's final value.
                int tempIndex = i;
                m_TableButtonH[i].onClick.AddListener(() =>
                {
                    InvokClickEvent(tempIndex);
                });

                press = m_TableButtonH[i].GetComponent<UIGame12TableChipsPress>();
                if (press == null)
                    press = m_TableButtonH[i].gameObject.AddComponent<UIGame12TableChipsPress>();
                press.SetIndex(tempIndex);
                press.SetIsV(false);
                press.onTableChipsPress = OnPressOneBetAreaH;
                press.onTableChipsExit = OnExitOneBetAreaH;
            }

            for (int i = 0; i < m_TableButtonV.Length; i++)
            {
                int tempIndex = i;
                m_TableButtonV[i].onClick.AddListener(() =>
                {
                    InvokClickEvent(tempIndex);
                });

                press = m_TableButtonV[i].GetComponent<UIGame12TableChipsPress>();
                if (press == null)
                    press = m_TableButtonV[i].gameObject.AddComponent<UIGame12TableChipsPress>();
                press.SetIndex(tempIndex);
                press.SetIsV(true);
                // The V buttons also use the H-named handlers because those handlers update both
                // layouts at the given index. SetIsV is what tells the helper which layout it sits
                // on.
                press.onTableChipsPress = OnPressOneBetAreaH;
                press.onTableChipsExit = OnExitOneBetAreaH;
            }

            press = null;
        }

        /// <summary>
        /// Empties the texts and chips of every area whose H button exists; highlights and overlays
        /// are left as they are. ClearAllButton does the same.
        /// </summary>
        internal void ClearButton()
        {
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                if (m_TableButtonH[i] == null)
                {
                    continue;
                }
                SetTextAndColor(i, false, 0, 0, 0, false);
            }
        }

        internal void ClearAllButton()
        {
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                if (m_TableButtonH[i] == null)
                {
                    continue;
                }
                SetTextAndColor(i, false, 0, 0, 0, false);
            }
        }

        /// <summary>
        /// Hides the overlay by disabling its Image while leaving its GameObject active. An
        /// out-of-range index is caught and logged.
        /// </summary>
        private void OnExitOneBetAreaH(int index)
        {
            try
            {
                RectTransform imgBlueRT = m_TableLightRootH[index].transform.Find("Image_Blue") as RectTransform;
                if (imgBlueRT != null)
                {
                    imgBlueRT.GetComponent<Image>().enabled = false;
                }
                imgBlueRT = m_TableLightRootV[index].transform.Find("Image_Blue") as RectTransform;
                if (imgBlueRT != null)
                {
                    imgBlueRT.GetComponent<Image>().enabled = false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("number up error " + e.Message);
            }
        }

        /// <summary>
        /// Second RectTransform under the second child; getHightLightPos returns the same object.
        /// </summary>
        internal RectTransform getLightRootPos()
        {
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];
        }

        /// <summary>
        /// Runs the exit behaviour for every area; HideAllBlue is identical.
        /// </summary>
        internal void CloseAllBlue()
        {
            for (int i = 0; i < m_TableLightRootH.Length; i++)
            {
                SetBlueEnable(i, false, null);
            }
        }

        internal void HideAllBlue()
        {
            for (int i = 0; i < m_TableLightRootH.Length; i++)
            {
                SetBlueEnable(i, false, null);
            }
        }

        //清空高亮区域
        internal void ClearHighlight()
        {
            // Stops pulses and hides highlight images on every area. The first off call already
            // empties the shared list, and the later ones only hide images.
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                HighLightOneBetArea(m_TableLightRootH[i], false);
                HighLightOneBetArea(m_TableLightRootV[i], false);
            }
        }
        internal RectTransform getHightLightPos()
        {
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];
        }

        /// <summary>
        /// Called by the press helper of either layout, it shows the overlay on both layouts at
        /// index.
        /// </summary>
        private void OnPressOneBetAreaH(int index)
        {
            if (!IsCanClick)
            {
                return;
            }
            try
            {
                SwitchRace(m_TableLightRootH[index]);
                SwitchRace(m_TableLightRootV[index]);

            }
            catch (Exception e)
            {
                Debug.LogError("number press error " + e.Message);
            }
        }

        /// <summary>
        /// Forwards the area index only while clicks are allowed and a subscriber exists.
        /// </summary>
        private void InvokClickEvent(int index)
        {
            if (!IsCanClick)
            {
                return;
            }
            if (onTableClickEvent != null) onTableClickEvent.Invoke(index);
        }

        /// <summary>
        /// ClearButton2 must run first, since ClearEvent nulls the arrays it walks.
        /// </summary>
        void OnDestroy()
        {
            ClearButton2();
            ClearEvent();
        }
        void ClearEvent()
        {
            // After this every array is null, so any method that loops over or indexes them would
            // throw.
            m_TableButtonH = null;
            m_TableButtonV = null;
            m_TableTextRootH = null;
            m_TableTextRootV = null;
            m_TableLightRootH = null;
            m_TableLightRootV = null;
            m_ImageBlueGo = null;
            onTableClickEvent = null;
            // the endless pulses are killed before their list is dropped
            if (ShanShuoTweener != null) ShanShuoTweener.ForEach(t => t.Kill());
            ShanShuoTweener = null;
        }

        /// <summary>
        /// Like ClearHighlight, but it also deactivates the overlay GameObjects; SwitchRace
        /// reactivates them on the next press. ResetHighlight is identical.
        /// </summary>
        internal void ClearHight()
        {
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                HighLightOneBetArea(m_TableLightRootH[i], false);
                HighLightOneBetArea(m_TableLightRootV[i], false);
                RectTransform imgBlueRT = m_TableLightRootH[i].transform.Find("Image_Blue") as RectTransform;
                if (imgBlueRT != null)
                {
                    imgBlueRT.gameObject.SetActive(false);
                }
                imgBlueRT = m_TableLightRootV[i].transform.Find("Image_Blue") as RectTransform;
                if (imgBlueRT != null)
                {
                    imgBlueRT.gameObject.SetActive(false);
                }
                imgBlueRT = null;
            }
        }

        internal void ResetHighlight()
        {
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                HighLightOneBetArea(m_TableLightRootH[i], false);
                HighLightOneBetArea(m_TableLightRootV[i], false);
                RectTransform imgBlueRT = m_TableLightRootH[i].transform.Find("Image_Blue") as RectTransform;
                if (imgBlueRT != null)
                {
                    imgBlueRT.gameObject.SetActive(false);
                }
                imgBlueRT = m_TableLightRootV[i].transform.Find("Image_Blue") as RectTransform;
                if (imgBlueRT != null)
                {
                    imgBlueRT.gameObject.SetActive(false);
                }
                imgBlueRT = null;
            }
        }

        void Start()
        {
        }

        void OnEnable()
        {
        }

        /// <summary>
        /// Only stops highlights on every area; CurWillBetChipsCount is not touched here.
        /// </summary>
        internal void ResetWillBetCount()
        {
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                HighLightOneBetArea(m_TableLightRootH[i], false);
                HighLightOneBetArea(m_TableLightRootV[i], false);
            }
        }

        /// <summary>
        /// Stores positive amounts as given and clamps everything else to 0, so 200 stays 200 and
        /// -5 becomes 0. SetWillBetChipsCount behaves the same.
        /// </summary>
        internal void SetCurWillBetChipsCount(long betNum)
        {
            if (betNum > 0)
            {
                this.CurWillBetChipsCount = betNum;
            }
            else
            {
                this.CurWillBetChipsCount = 0;
            }

        }

        internal void SetWillBetChipsCount(long betNum)
        {
            if (betNum > 0)
            {
                this.CurWillBetChipsCount = betNum;
            }
            else
            {
                this.CurWillBetChipsCount = 0;
            }
        }

        /// <summary>
        /// Only sets the click gate, the same as SetCanClick; nothing visual changes.
        /// </summary>
        internal void SetBlur(bool isable)
        {
            IsCanClick = isable;
        }

        internal void SetCanClick(bool isable)
        {
            IsCanClick = isable;
        }

        /// <summary>
        /// Same as BetSucess.
        /// </summary>
        internal void OnBetSucess(int index, long count, long score, long multiple, bool bShow)
        {
            if (index >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            ShowBet(index, count, score, multiple, bShow);
        }

        /// <summary>
        /// Same bounds handling and effect as Highlight.
        /// </summary>
        internal void HighLight(int area, bool isOn)
        {
            if (area >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            if (area < 0)
            {
                return;
            }
            HighLightOneBetArea(m_TableLightRootH[area], isOn);
            HighLightOneBetArea(m_TableLightRootV[area], isOn);
        }
    }
}
