/*
 * Keeps one of four child data pages (payout, statistic, history, limit) visible at a time and
 * tracks it in CurShowingPage. MyStart must run before the other methods, because it collects the
 * pages, initialises statistics and hides all four. ShowDataPage, SpecialOpen and OpenDefaultPage
 * choose the visible page, and SetData sends data to the page that matches the enum value.
 */
using UnityEngine;

namespace Game7
{
	public class UIGame7DataBase : MonoBehaviour
	{
		public enum enDataPageType
		{
			Payout,
			Statistic,
			History,
			Limit
		}

		private UIGame7DataPayout mDataPayout;

		private UIGame7DataStatistic mDataStatistic;

		private UIGame7DataHistory mDataHistory;

		private UIGame7DataPayout mDataLimit;

		/// <summary>
		/// The page now shown, or null when none is shown; it is compared by reference against the
		/// four page fields.
		/// </summary>
		private UIGame7DataBase CurShowingPage;

		public bool ShowDataPage(enDataPageType type, bool repeatClose)
		{
			UIGame7DataBase page = null;
			// The previous page is hidden before the new one is picked, so in the toggle case
			// below that page is already closed when false is returned.
			if (CurShowingPage != null)
			{
				CurShowingPage.Close();
			}
			switch (type)
			{
				case enDataPageType.Payout:
					page = mDataPayout;
					break;
				case enDataPageType.Statistic:
					page = mDataStatistic;
					break;
				case enDataPageType.History:
					page = mDataHistory;
					break;
				case enDataPageType.Limit:
					page = mDataLimit;
					break;
			}
			// With repeatClose, asking for the page already showing toggles it off. For example,
			// with History showing, ShowDataPage(History, true) hides History, clears
			// CurShowingPage and returns false.
			if (repeatClose)
			{
				if (CurShowingPage != page)
				{
					CurShowingPage = page;
				}
				else
				{
					CurShowingPage = null;
					return false;
				}
			}
			else
			{
				CurShowingPage = page;
			}
			CurShowingPage.Show();
			return true;
		}

		/// <summary>
		/// Opens a page without toggling, and only when nothing is showing; otherwise it returns
		/// false and changes nothing.
		/// </summary>
		public bool SpecialOpen(enDataPageType type)
		{
			if (CurShowingPage == null)
			{
				ShowDataPage(type, false);
				return true;
			}
			return false;
		}

		public void ClearData()
		{
			mDataHistory.ClearData();
		}

		public bool CurPageIsHistory
		{
			get
			{
				return CurShowingPage == mDataHistory;
			}
		}

		public void CloseAllPage()
		{
			CurShowingPage = null;
			mDataHistory.Close();
			mDataStatistic.Close();
			mDataPayout.Close();
			mDataLimit.Close();
		}

		private void OnDestroy()
		{
			mDataPayout = null;
			mDataStatistic = null;
			mDataHistory = null;
			mDataLimit = null;
			CurShowingPage = null;
		}

		public void MyStart()
		{
			mDataPayout = GetComponentInChildren<UIGame7DataPayout>();
			mDataStatistic = GetComponentInChildren<UIGame7DataStatistic>();
			mDataHistory = GetComponentInChildren<UIGame7DataHistory>();
			// Index 1 is the second UIGame7DataPayout in child order, used as the limit page; the
			// first one is the payout page.
			mDataLimit = GetComponentsInChildren<UIGame7DataPayout>()[1];
			mDataStatistic.Init();
			mDataPayout.Close();
			mDataStatistic.Close();
			mDataHistory.Close();
			mDataLimit.Close();
		}

		public void OpenDefaultPage()
		{
			// Falls back to the payout page only when no page is showing and the root reports
			// scene status 0.
			if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == 0)
			{
				CurShowingPage = mDataPayout;
				CurShowingPage.Show();
			}
		}

		public void SetData(enDataPageType type, object data)
		{
			switch (type)
			{
				case enDataPageType.Payout:
					mDataPayout.SetData(data);
					break;
				case enDataPageType.Statistic:
					mDataStatistic.SetData(data);
					break;
				case enDataPageType.History:
					mDataHistory.SetData(data);
					break;
				case enDataPageType.Limit:
					mDataLimit.SetData(data);
					break;
			}
		}

		public bool CurIsHistoryPageOpen() { return CurShowingPage == mDataHistory; }
		public bool CurIsStatisticPageOpen() { return CurShowingPage == mDataStatistic; }

		void Show() { gameObject.SetActive(true); }
		void Close() { gameObject.SetActive(false); }
	}
}
