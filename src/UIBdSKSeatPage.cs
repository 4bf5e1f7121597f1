/*
 * Runs a quick-seat dialog where the player picks a table-limit tab and a player-limit tab, then
 * asks LobbyManager for a quick start. The same controls exist twice: a horizontal set under
 * Root_h and a vertical set under Root_v. OpenQuickSeatPage wires both sets to the same handlers,
 * and Update shows one root or the other from the Y scale of the scene object named TableButton.
 * The chosen tab indexes are static, so they outlive the page and are shared by every instance.
 * OpenQuickSeatPage must run before a search, since it stores the game id that the search sends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBdSKSeatPage : MonoBehaviour
{
	private void Start()
	{
		// GameObject.Find returns null when no active object has this name, and Update would then
		// throw on every frame when it reads the scale.
		this.RenRoom = GameObject.Find("TableButton");
		// Head count sent by the search; RefreshPlayerTapBar sets it again from the player-limit
		// index.
		this.people = 6;
	}

	/// <summary>
	/// Stores the game id, hooks every tab, search and close button in both layouts, and highlights
	/// the saved selections. It then asks LobbyManager for open-table info unless info is already
	/// cached for this same id. Each call adds listeners without removing earlier ones.
	/// </summary>
	public void OpenQuickSeatPage(string id)
	{
		this.mGameId = id;
		for (int i = 0; i < this.mTableLimitTapBar.Length; i++)
		{
			// The loop index is copied for the closure, because capturing i itself would make
			// every listener read its final value. The button's GameObject name, not its position,
			// is parsed as the selected index, so names must be integer strings or int.Parse
			// throws. Each name should also equal its array position, or the highlight will not
			// land on the clicked tab.
			int j = i;
			this.mTableLimitTapBar[i].onClick.AddListener(delegate()
			{
				this.OnClickButton(int.Parse(this.mTableLimitTapBar[j].gameObject.name));
			});
		}
		// Same pattern for the player-limit tabs, routed to OnClickButton1.
		for (int k = 0; k < this.mPlayerLimitTapBar.Length; k++)
		{
			int l = k;
			this.mPlayerLimitTapBar[k].onClick.AddListener(delegate()
			{
				this.OnClickButton1(int.Parse(this.mPlayerLimitTapBar[l].gameObject.name));
			});
		}
		// Vertical-layout copies of both tab bars feed the same handlers, so both layouts share
		// one selection.
		for (int m = 0; m < this.mTableLimitTapBar_v.Length; m++)
		{
			int n = m;
			this.mTableLimitTapBar_v[m].onClick.AddListener(delegate()
			{
				this.OnClickButton(int.Parse(this.mTableLimitTapBar_v[n].gameObject.name));
			});
		}
		for (int num = 0; num < this.mPlayerLimitTapBar_v.Length; num++)
		{
			int o = num;
			this.mPlayerLimitTapBar_v[num].onClick.AddListener(delegate()
			{
				this.OnClickButton1(int.Parse(this.mPlayerLimitTapBar_v[o].gameObject.name));
			});
		}
		this.mSearchBtn.onClick.AddListener(delegate()
		{
			this.OnSearchButtonClick();
		});
		this.mCloseButton.onClick.AddListener(delegate()
		{
			this.OnCloseButtonClick();
		});
		this.mSearchBtn_v.onClick.AddListener(delegate()
		{
			this.OnSearchButtonClick();
		});
		this.mCloseButton_v.onClick.AddListener(delegate()
		{
			this.OnCloseButtonClick();
		});
		this.RefreshTableTapBar();
		this.RefreshPlayerTapBar();
		// Example: with info already cached for id "12", reopening with "12" sends no request.
		// Opening with "15" first sets the game id and then requests.
		if (MonoSingleton<LobbyManager>.GetInstance().GetCacheOpenThingsInfo() == null || MonoSingleton<LobbyManager>.GetInstance().GetCacheRequestOpenGameID().CompareTo(id) != 0)
		{
			MonoSingleton<LobbyManager>.GetInstance().SetGameID(id);
			MonoSingleton<LobbyManager>.GetInstance().RequestOpenThingsInfo(this.mGameId);
		}
	}

	/// <summary>
	/// Performs exactly the same steps as OpenQuickSeatPage.
	/// </summary>
	public void OpenQuickSeatPageOld(string id)
	{
		this.mGameId = id;
		for (int i = 0; i < this.mTableLimitTapBar.Length; i++)
		{
			int j = i;
			this.mTableLimitTapBar[i].onClick.AddListener(delegate()
			{
				this.OnClickButton(int.Parse(this.mTableLimitTapBar[j].gameObject.name));
			});
		}
		for (int k = 0; k < this.mPlayerLimitTapBar.Length; k++)
		{
			int l = k;
			this.mPlayerLimitTapBar[k].onClick.AddListener(delegate()
			{
				this.OnClickButton1(int.Parse(this.mPlayerLimitTapBar[l].gameObject.name));
			});
		}
		for (int m = 0; m < this.mTableLimitTapBar_v.Length; m++)
		{
			int n = m;
			this.mTableLimitTapBar_v[m].onClick.AddListener(delegate()
			{
				this.OnClickButton(int.Parse(this.mTableLimitTapBar_v[n].gameObject.name));
			});
		}
		for (int num = 0; num < this.mPlayerLimitTapBar_v.Length; num++)
		{
			int o = num;
			this.mPlayerLimitTapBar_v[num].onClick.AddListener(delegate()
			{
				this.OnClickButton1(int.Parse(this.mPlayerLimitTapBar_v[o].gameObject.name));
			});
		}
		this.mSearchBtn.onClick.AddListener(delegate()
		{
			this.OnSearchButtonClick();
		});
		this.mCloseButton.onClick.AddListener(delegate()
		{
			this.OnCloseButtonClick();
		});
		this.mSearchBtn_v.onClick.AddListener(delegate()
		{
			this.OnSearchButtonClick();
		});
		this.mCloseButton_v.onClick.AddListener(delegate()
		{
			this.OnCloseButtonClick();
		});
		this.RefreshTableTapBar();
		this.RefreshPlayerTapBar();
		if (MonoSingleton<LobbyManager>.GetInstance().GetCacheOpenThingsInfo() == null || MonoSingleton<LobbyManager>.GetInstance().GetCacheRequestOpenGameID().CompareTo(id) != 0)
		{
			MonoSingleton<LobbyManager>.GetInstance().SetGameID(id);
			MonoSingleton<LobbyManager>.GetInstance().RequestOpenThingsInfo(this.mGameId);
		}
	}

	private void Update()
	{
		// After a search, both search buttons stay disabled until one second of real time has
		// passed; then both are re-enabled.
		if (this.mNextShowSearchButtonTime > 0f && Time.realtimeSinceStartup > this.mNextShowSearchButtonTime)
		{
			// -1 means no cooldown is pending; a positive value is a deadline in
			// realtimeSinceStartup seconds.
			this.mNextShowSearchButtonTime = -1f;
			this.mSearchBtn.enabled = true;
			this.mSearchBtn_v.enabled = true;
		}
		// Exact float comparisons: a Y scale of 1 shows the horizontal root and 0 shows the
		// vertical root. Any value in between leaves whichever root was last active.
		if (this.RenRoom.transform.localScale.y == 1f)
		{
			this.Root_h.SetActive(true);
			this.Root_v.SetActive(false);
		}
		else if (this.RenRoom.transform.localScale.y == 0f)
		{
			this.Root_v.SetActive(true);
			this.Root_h.SetActive(false);
		}
	}

	private void RefreshPlayerTapBar()
	{
		// Both known indexes give six players; any other index keeps the previous value of people.
		switch (UIBdSKSeatPage.sPlayerLimitIndex)
		{
		case 0:
			this.people = 6;
			break;
		case 1:
			this.people = 6;
			break;
		}
		// In each layout, highlights the tab whose array position equals the static index and
		// shows every other tab unselected.
		for (int i = 0; i < this.mPlayerLimitTapBar.Length; i++)
		{
			this._SetTapBarButtonState(this.mPlayerLimitTapBar[i], i == UIBdSKSeatPage.sPlayerLimitIndex);
		}
		for (int j = 0; j < this.mPlayerLimitTapBar_v.Length; j++)
		{
			this._SetTapBarButtonState(this.mPlayerLimitTapBar_v[j], j == UIBdSKSeatPage.sPlayerLimitIndex);
		}
	}

	/// <summary>
	/// Selected look: child "Image" shown and child "Text" black. Unselected: image hidden and text
	/// white. Missing children are skipped, but a "Text" child without a Text component throws.
	/// </summary>
	private void _SetTapBarButtonState(UnityEngine.UI.Button pBtn, bool pState)
	{
		Transform transform = pBtn.transform.Find("Image");
		if (transform != null)
		{
			if (pState)
			{
				transform.gameObject.SetActive(true);
			}
			else
			{
				transform.gameObject.SetActive(false);
			}
		}
		Transform transform2 = pBtn.transform.Find("Text");
		if (transform2 != null)
		{
			if (pState)
			{
				transform2.GetComponent<Text>().color = this.mTextChooseBlack;
			}
			else
			{
				transform2.GetComponent<Text>().color = this.mTextUnChooseWhite;
			}
		}
	}

	private void OnCloseButtonClick()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLOSE));
		UIManager.ClosePage(UIManager.SaKongSeat);
	}

	private void RefreshTableTapBar()
	{
		for (int i = 0; i < this.mTableLimitTapBar.Length; i++)
		{
			this._SetTapBarButtonState(this.mTableLimitTapBar[i], i == UIBdSKSeatPage.sTableLimitIndex);
		}
		for (int j = 0; j < this.mTableLimitTapBar_v.Length; j++)
		{
			this._SetTapBarButtonState(this.mTableLimitTapBar_v[j], j == UIBdSKSeatPage.sTableLimitIndex);
		}
	}

	private void OnSearchButtonClick()
	{
		this.mSearchBtn.enabled = false;
		this.mSearchBtn_v.enabled = false;
		// Disables both search buttons for one second of real time, so repeated taps cannot send
		// several quick-start requests; Update re-enables them.
		this.mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLICK));
		// The table argument is the tab index plus two, so the first tab (index 0) sends 2 and the
		// third sends 4. The head count comes from people.
		MonoSingleton<LobbyManager>.GetInstance().RequestQuickStart(this.mGameId, UIBdSKSeatPage.sTableLimitIndex + 2, this.people, -1);
	}

	/// <summary>
	/// Stores the clicked table-limit index in the shared static, plays the click sound and redraws
	/// the highlights.
	/// </summary>
	private void OnClickButton(int pIndex)
	{
		Debug.LogError("onClick:" + pIndex);
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLICK));
		UIBdSKSeatPage.sTableLimitIndex = pIndex;
		this.RefreshTableTapBar();
	}

	/// <summary>
	/// Player-limit counterpart of OnClickButton; RefreshPlayerTapBar then also updates people.
	/// </summary>
	private void OnClickButton1(int pIndex)
	{
		Debug.LogError("onClick:" + pIndex);
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderSKSoundId.BANDERSK_UICLICK));
		UIBdSKSeatPage.sPlayerLimitIndex = pIndex;
		this.RefreshPlayerTapBar();
	}

	/// <summary>
	/// Static, so the last chosen tabs persist after the page closes and apply to the next
	/// instance; both start at 0.
	/// </summary>
	public static int sTableLimitIndex = 0;

	public static int sPlayerLimitIndex;

	[SerializeField]
	private UnityEngine.UI.Button mSearchBtn;

	[SerializeField]
	private UnityEngine.UI.Button[] mTableLimitTapBar;

	[SerializeField]
	private UnityEngine.UI.Button[] mPlayerLimitTapBar;

	[SerializeField]
	private UnityEngine.UI.Button mCloseButton;

	[SerializeField]
	private UnityEngine.UI.Button mSearchBtn_v;

	[SerializeField]
	private UnityEngine.UI.Button[] mTableLimitTapBar_v;

	[SerializeField]
	private UnityEngine.UI.Button[] mPlayerLimitTapBar_v;

	[SerializeField]
	private UnityEngine.UI.Button mCloseButton_v;

	private GameObject RenRoom;

	[SerializeField]
	private GameObject Root_h;

	[SerializeField]
	private GameObject Root_v;

	private string mGameId;

	/// <summary>
	/// Text colors for selected and unselected tabs, both fully opaque.
	/// </summary>
	private Color mTextChooseBlack = new Color(0f, 0f, 0f, 1f);

	private Color mTextUnChooseWhite = new Color(1f, 1f, 1f, 1f);

	private int people;

	private float mNextShowSearchButtonTime = -1f;
}
