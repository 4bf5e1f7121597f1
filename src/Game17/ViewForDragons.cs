/*
 * Turns a horizontal ScrollRect into a paged carousel. MyStart has to be called once the item
 * children exist: it caches the scroll rect, subscribes to scroll changes, builds the page
 * positions and dot buttons, and targets _willIndex. Drag end, the arrow buttons, the dots, item
 * clicks and GoToPage change _curIndex and set _isDragEnd. While _isDragEnd is set, Update eases
 * horizontalNormalizedPosition toward that page and then snaps. During any scroll,
 * OnScrollValueChanged works out the focused item and passes its index and fraction to every item
 * and to the dots.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game17
{

    [RequireComponent(typeof(ScrollRect))]
    internal sealed class ViewForDragons : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        [SerializeField]
        private Button m_LeftPageButton;

        [SerializeField]
        private Button m_RightPageButton;

        [SerializeField]
        private GameObject m_PointBtnPrefab;

        [SerializeField]
        private float m_ContenHeight = 500f;

        [SerializeField]
        private bool m_IsOpenRoomPage = true;

        private ScrollRect _scrollRect;
        private RectTransform _scrollContent;

        private float _startX;
        /// <summary>
        /// Fraction of one page that a drag must pass beyond whole pages to turn one more page.
        /// </summary>
        private float _nextPageCount = 0.33f;
        /// <summary>
        /// Lerp factor per second used by Update when easing toward the target page.
        /// </summary>
        private float _recoverSpeed = 4f;

        public int _curIndex;
        public int _willIndex;

        /// <summary>
        /// While true, Update keeps moving the view toward _curIndex; OnBeginDrag clears it so the
        /// finger has control.
        /// </summary>
        private bool _isDragEnd;
        private int _totalCount;
        private ViewForDragonsItem[] _items;
        private Button[] _pointBtns;

        /// <summary>
        /// Normalized x for each page: item i sits at i × _normalizedForOneOffset.
        /// </summary>
        private float[] _normalizedForPage;
        private float _normalizedForOneOffset;

        /// <summary>
        /// A click on an item other than the current page scrolls to it. A click on the page
        /// already shown asks UIRoomSlotMachine to enter that index.
        /// </summary>
        private void OnItemSelected(
          int index)
        {
            if (this._curIndex != index)
            {
                index = Mathf.Clamp(index, 0, this._totalCount);
                this._curIndex = index;
                this._isDragEnd = true;
            }
            else
            {
                if (!(UIRoomSlotMachine.GetInstance() != null))
                    return;
                UIRoomSlotMachine.GetInstance().EnterPlayerByIndex(index);
            }
        }

        /// <summary>
        /// Dot names are their indices, set in Init, so a name that does not parse or falls out of
        /// range is ignored.
        /// </summary>
        private void OnPointButtonClick(string buttonName)
        {
            int result = 0;
            if (!int.TryParse(buttonName, out result) || result < 0 || result >= this._pointBtns.Length)
                return;
            this.HighlightPointButton(result);
            this._curIndex = result;
            this._isDragEnd = true;
        }

        /// <summary>
        /// Marks a dot as selected by scaling its first child to one and every other dot's child to
        /// zero.
        /// </summary>
        private void HighlightPointButton(int index)
        {
            if (this._pointBtns == null || 0 > index || index >= this._pointBtns.Length)
                return;
            for (int i = 0; i < this._pointBtns.Length; ++i)
            {
                if (i != index)
                    this._pointBtns[i].transform.GetChild(0).transform.localScale = Vector3.zero;
                else
                    this._pointBtns[i].transform.GetChild(0).transform.localScale = Vector3.one;
            }
        }

        internal void MyStart()
        {
            this._scrollRect = this.GetComponent<ScrollRect>();
            this._scrollContent = this._scrollRect.content;
            this._scrollContent.anchoredPosition = Vector2.zero;
            this._scrollRect.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<Vector2>(this.OnScrollValueChanged));
            this.Init();
            this._curIndex = this._willIndex;
            this._isDragEnd = true;
        }

        /// <summary>
        /// Sizes the content to item count × first item width. Page i gets position i/(count−1);
        /// for example, 4 items give 0, 1/3, 2/3 and 1. Max(1, …) avoids dividing by zero for a
        /// single item, which then sits at 0. Dots are cloned under the prefab's parent, and the
        /// prefab itself stays as the template.
        /// </summary>
        private void Init()
        {
            this._items = this._scrollContent.GetComponentsInChildren<ViewForDragonsItem>(false);
            if (this._items == null)
                return;
            this._totalCount = this._items.Length;
            float num = this._items[0].gameObject.GetComponent<RectTransform>().sizeDelta.x;
            this._scrollContent.sizeDelta = new Vector2(_totalCount * num, this.m_ContenHeight);
            this._normalizedForOneOffset = 1f / Mathf.Max(1f, _totalCount - 1f);
            this._normalizedForPage = new float[this._items.Length];
            for (int index = 0; index < this._items.Length; ++index)
            {
                this._items[index].Init(index, new ViewForDragonsItem.ClickHandler(this.OnItemSelected));
                this._normalizedForPage[index] = this._normalizedForOneOffset * index;
            }
            this._scrollRect.normalizedPosition = new Vector2(this._normalizedForPage[0], 0.0f);
            for (int index = 0; index < this._items.Length; ++index)
                this._items[index].UpdateFocus(0, 0.0f);
            if (m_PointBtnPrefab != null)
            {
                this._pointBtns = new Button[this._totalCount];
                for (int index = 0; index < this._totalCount; ++index)
                {
                    GameObject go = Object.Instantiate<GameObject>(this.m_PointBtnPrefab, this.m_PointBtnPrefab.transform.parent);
                    go.transform.localScale = Vector3.one;
                    go.SetActive(true);
                    go.name = index.ToString();
                    this._pointBtns[index] = go.GetComponent<Button>();
                    // The lambda captures this dot's own go, so each click reports its own index.
                    this._pointBtns[index].GetComponent<Button>().onClick.AddListener(() => this.OnPointButtonClick(go.name));
                }
                this.HighlightPointButton(0);
            }
        }

        private void OnLeftPageClick()
        {
            --this._curIndex;
            this._curIndex = Mathf.Clamp(this._curIndex, 0, this._totalCount - 1);
            this._isDragEnd = true;
        }

        private void OnRightPageClick()
        {
            ++this._curIndex;
            this._curIndex = Mathf.Clamp(this._curIndex, 0, this._totalCount - 1);
            this._isDragEnd = true;
        }

        private void OnEnable()
        {
            if (m_LeftPageButton != null)
                this.m_LeftPageButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnLeftPageClick));
            if (!(m_RightPageButton != null))
                return;
            this.m_RightPageButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnRightPageClick));
        }

        /// <summary>
        /// RemoveAllListeners clears the runtime listeners that OnEnable adds, so enabling again
        /// does not register the handlers twice.
        /// </summary>
        private void OnDisable()
        {
            if (m_LeftPageButton != null)
                this.m_LeftPageButton.onClick.RemoveAllListeners();
            if (!(m_RightPageButton != null))
                return;
            this.m_RightPageButton.onClick.RemoveAllListeners();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            this._startX = this._scrollRect.horizontalNormalizedPosition;
            this._isDragEnd = false;
        }

        /// <summary>
        /// Turns whole pages dragged into page steps, then adds one more page if the leftover
        /// passes 33% of a page. Example with 4 items (one page = 1/3): a drag from 0 to 0.45 gives
        /// f = 0.45 and int(1.35) = 1 page. The leftover 0.1167 exceeds 0.11, so the index goes
        /// from 0 to 2.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            float f = this._scrollRect.horizontalNormalizedPosition - this._startX;
            if ((double)Mathf.Abs(f) > _normalizedForOneOffset)
                this._curIndex += (int)(f / this._normalizedForOneOffset);
            float num = f % this._normalizedForOneOffset;
            float f1 = this._normalizedForOneOffset * this._nextPageCount;
            if ((double)Mathf.Abs(num) > (double)f1)
            {
                if ((double)num > 0.0)
                    ++this._curIndex;
                else if ((double)num < 0.0)
                    --this._curIndex;
            }
            this._curIndex = Mathf.Clamp(this._curIndex, 0, this._totalCount - 1);
            this._isDragEnd = true;
            this.HighlightPointButton(this._curIndex);
        }

        /// <summary>
        /// Each frame moves a 4×deltaTime share of the remaining distance. Within 0.00375 of the
        /// target, it snaps exactly and stops animating.
        /// </summary>
        private void Update()
        {
            if (!this._isDragEnd)
                return;
            this._curIndex = Mathf.Clamp(this._curIndex, 0, this._totalCount - 1);
            float f = Mathf.Lerp(this._scrollRect.horizontalNormalizedPosition, this._normalizedForPage[this._curIndex], this._recoverSpeed * Time.deltaTime);
            this._scrollRect.horizontalNormalizedPosition = f;
            if ((double)Mathf.Abs(f - this._normalizedForPage[this._curIndex]) > 0.0037500001769512892)
                return;
            this._isDragEnd = false;
            this._scrollRect.horizontalNormalizedPosition = this._normalizedForPage[this._curIndex];
        }

        /// <summary>
        /// Positions at or beyond 0 and 1 are skipped. Otherwise it finds the page gap containing
        /// x, and focus moves to the later item once the fraction through the gap reaches 0.5555.
        /// Example with 4 items: x = 0.5 lies between 1/3 and 2/3, so the fraction is 0.5 and focus
        /// stays on item 1.
        /// </summary>
        private void OnScrollValueChanged(
          Vector2 position)
        {
            float x = position.x;
            if ((double)x <= 0.0 || (double)x >= 1.0)
                return;
            int index1 = 0;
            float num = 0.0f;
            for (int index2 = 1; index2 < this._normalizedForPage.Length; ++index2)
            {
                if (this._normalizedForPage[index2 - 1] < (double)x && (double)x <= this._normalizedForPage[index2])
                {
                    num = (x - this._normalizedForPage[index2 - 1]) / this._normalizedForOneOffset;
                    index1 = (double)num >= 0.55550003051757812 ? index2 : index2 - 1;
                    break;
                }
            }
            for (int index2 = 0; index2 < this._items.Length; ++index2)
                this._items[index2].UpdateFocus(index1, num);
            this.HighlightPointButton(index1);
        }

        /// <summary>
        /// Jumps straight to the page with no easing; Update sees it is already at the target on
        /// the next frame and clears _isDragEnd.
        /// </summary>
        internal void GoToPage(int index)
        {
            this._curIndex = Mathf.Clamp(index, 0, this._totalCount - 1);
            this._isDragEnd = true;
            this._scrollRect.horizontalNormalizedPosition = this._normalizedForPage[this._curIndex];
            this.HighlightPointButton(this._curIndex);
        }

        /// <summary>
        /// Unsubscribes from the scroll rect and clears the dot listeners that Init added.
        /// </summary>
        private void OnDestroy()
        {
            if (_scrollRect != null)
            {
                this._scrollRect.onValueChanged.RemoveListener(new UnityEngine.Events.UnityAction<Vector2>(this.OnScrollValueChanged));
                this._scrollRect = null;
            }
            if (this._pointBtns == null)
                return;
            for (int index = 0; index < this._pointBtns.Length; ++index)
                this._pointBtns[index].onClick.RemoveAllListeners();
            this._pointBtns = null;
        }

        internal int GetCurrentIndex()
        {
            return this._curIndex;
        }
    }
}
