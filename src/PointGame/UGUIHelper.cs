using PointGame;
using UnityEngine;

namespace PointGame
{
	/// <summary>
	/// Scene singleton that holds the point game's page templates, set in the Inspector. Several
	/// properties are aliases: each pair returns the same field, so changing one field changes both
	/// names.
	/// </summary>
	public class UGUIHelper : MonoSingleton<UGUIHelper>
	{
		public GameObject PointGameHistoryPagePrefab
		{
			get
			{
				return this.m_PointGameHistoryPagePrefab;
			}
		}

		public GameObject RulesPagePrefab
		{
			get
			{
				return this.m_PointGameRulesPagePrefab;
			}
		}

		public GameObject PointGameRulesPagePrefab
		{
			get
			{
				return this.m_PointGameRulesPagePrefab;
			}
		}

		public GameObject JackpotPagePrefab
		{
			get
			{
				return this.m_PointGameJackpotPagePrefab;
			}
		}

		public GameObject PointGameChatPagePrefab
		{
			get
			{
				return this.m_PointGameChatPagePrefab;
			}
		}

		public GameObject ProfilePagePrefab
		{
			get
			{
				return this.m_PointGameProfilePagePrefab;
			}
		}

		public GameObject TopTipPagePrefab
		{
			get
			{
				return this.m_PointGameTopTipPagePrefab;
			}
		}

		public GameObject HistoryPagePrefab
		{
			get
			{
				return this.m_PointGameHistoryPagePrefab;
			}
		}

		/// <summary>
		/// Public static and not readonly, so any code can reassign it.
		/// </summary>
		public static string S_ROOMPAGE_POINTGAME = "PointGameRoomPage";

		public GameObject PointGameProfilePagePrefab
		{
			get
			{
				return this.m_PointGameProfilePagePrefab;
			}
		}

		public GameObject ConfirmPagePrefab
		{
			get
			{
				return this.m_PointGameConfirmPagePrefab;
			}
		}

		/// <summary>
		/// Same as OpenPage; both pass the template straight to UIManager.OpenPageFromPrefab and return
		/// what it returns.
		/// </summary>
		public static GameObject ShowPage(GameObject prefab)
		{
			return UIManager.OpenPageFromPrefab(prefab);
		}

		public static GameObject OpenPage(GameObject prefab)
		{
			return UIManager.OpenPageFromPrefab(prefab);
		}

		public GameObject PagePrefab
		{
			get
			{
				return this.m_PointGamePagePrefab;
			}
		}

		public GameObject PointGameTopTipPagePrefab
		{
			get
			{
				return this.m_PointGameTopTipPagePrefab;
			}
		}

		/// <summary>
		/// Pages are hidden by the GameObject's name, so the name must match the one UIManager
		/// knows. A null page throws before anything is hidden.
		/// </summary>
		public static void HidePage(GameObject page)
		{
			UIManager.ClosePage(page.name);
		}

		/// <summary>
		/// Identical to HidePage, including the lookup by name.
		/// </summary>
		public static void ClosePage(GameObject page)
		{
			UIManager.ClosePage(page.name);
		}

		public GameObject ChatPagePrefab
		{
			get
			{
				return this.m_PointGameChatPagePrefab;
			}
		}

		public GameObject PointGameConfirmPagePrefab
		{
			get
			{
				return this.m_PointGameConfirmPagePrefab;
			}
		}

		public GameObject PointGamePagePrefab
		{
			get
			{
				return this.m_PointGamePagePrefab;
			}
		}

		public GameObject PointGameJackpotPagePrefab
		{
			get
			{
				return this.m_PointGameJackpotPagePrefab;
			}
		}

		/// <summary>
		/// Unassigned template fields stay null, and their getters then return null.
		/// </summary>
		[SerializeField]
		private GameObject m_PointGamePagePrefab;

		[SerializeField]
		private GameObject m_PointGameChatPagePrefab;

		[SerializeField]
		private GameObject m_PointGameConfirmPagePrefab;

		[SerializeField]
		private GameObject m_PointGameHistoryPagePrefab;

		[SerializeField]
		private GameObject m_PointGameJackpotPagePrefab;

		[SerializeField]
		private GameObject m_PointGameProfilePagePrefab;

		[SerializeField]
		private GameObject m_PointGameTopTipPagePrefab;

		[SerializeField]
		private GameObject m_PointGameRulesPagePrefab;

		[SerializeField]
		private GameObject m_InfoDetailPrefab;

		[SerializeField]
		private GameObject m_PointCardPanelPrefab;

		public GameObject GetInfoDetailPrefab()
		{
			return this.m_InfoDetailPrefab;
		}

		/// <summary>The squeeze (check-card) panel, shown over the table.</summary>
		public GameObject GetPointCardPanel()
		{
			return this.m_PointCardPanelPrefab;
		}

		public GameObject getPintuPanel()
		{
			return this.m_PointCardPanelPrefab;
		}

		/// <summary>The table page itself: the view this helper sits on.</summary>
		public GameObject GetPointGamePage()
		{
			return base.gameObject;
		}

		public GameObject GetGamePanel()
		{
			return base.gameObject;
		}

		/// <summary>Opens the page unless a page of that name is already open.</summary>
		public static void SetPointCardPanelOpen(GameObject prefab)
		{
			if (prefab != null && !UIManager.IsPageOpen(prefab.name))
			{
				OpenPage(prefab);
			}
		}

		/// <summary>Puts the open page of that name in front of the other pages.</summary>
		public static void SetTopPanelDepth(GameObject prefab)
		{
			GameObject root = GameObject.Find("DyUIRoot");
			Transform page = (prefab == null || root == null) ? null : root.transform.Find(prefab.name);
			if (page != null)
			{
				page.SetAsLastSibling();
			}
		}

		/// <summary>Shows the page again and lets it take input (after a page over it closed).</summary>
		public static void RefreshPage(GameObject page)
		{
			SetRaycast(page);
		}

		public static void SetRaycast(GameObject page)
		{
			if (page == null)
			{
				return;
			}
			page.SetActive(true);
			foreach (UnityEngine.UI.GraphicRaycaster raycaster in page.GetComponentsInChildren<UnityEngine.UI.GraphicRaycaster>(true))
			{
				raycaster.enabled = true;
			}
		}
	}
}
