/*
 * Drives a quick-seat page laid out twice, horizontally and vertically, with mirrored controls.
 * OpenQuickSeatPage wires every button: a tab click parses the button's GameObject name into a
 * static table or player index, and both layouts are repainted from those shared indices. Search
 * sends a quick-start request built from the game id, the table index plus two and the player
 * count, then disables both search buttons for one second until Update turns them back on. Update
 * also picks which layout root is active from the y scale of an object that Start finds by name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBdADQSeatPage : MonoBehaviour
	{




	[SerializeField]
	Button mSearchBtn;

	[SerializeField]
	Button[] mTableLimitTapBar;

	[SerializeField]
	Button[] mPlayerLimitTapBar;

	[SerializeField]
	Button mCloseButton;

 	[SerializeField]
 	Button mSearchBtn_v;

 	[SerializeField]
 	Button[] mTableLimitTapBar_v;

 	[SerializeField]
 	Button[] mPlayerLimitTapBar_v;

 	[SerializeField]
 	Button mCloseButton_v;
    /// <summary>
    /// Found by name in Start; Update reads its y scale to decide which layout root is shown.
    /// </summary>
    GameObject RenRoom;

    [SerializeField]
    GameObject Root_h;

    [SerializeField]
    GameObject Root_v;

	/// <summary>
	/// Static, so the choice is shared by all instances and survives between openings of the page;
	/// it is sent to the server as index plus two.
	/// </summary>
	static public int sTableLimitIndex = 0;


	Color mTextChooseBlack = new Color(0f,0f,0f,1f);
	Color mTextUnChooseWhite = new Color(1f,1f,1f,1f);

	string mGameId;

	/// <summary>
	/// Tabs are matched by array position, while clicks set the index from the GameObject name, so
	/// the highlight follows the click only when the names equal the positions.
	/// </summary>
	void RefreshTableLimitState ()
	{
		for (int i = 0; i < mTableLimitTapBar.Length; i++)
		{
			SetTapPresses (mTableLimitTapBar[i], i == sTableLimitIndex);
		}

		for (int i = 0; i < mTableLimitTapBar_v.Length; i++)
		{
			SetTapPresses (mTableLimitTapBar_v[i], i == sTableLimitIndex);
		}
	}

	/// <summary>
	/// Index 0 maps to 5 players and 1 to 9; any other index leaves people at its previous value
	/// before both layouts are repainted.
	/// </summary>
	void RefreshPlayerLimitState ()
	{
        switch(sPlayerLimitIndex)
        {
            case 0:
                people = 5;
                break;
            case 1:
                people = 9;
                break;
        }
		for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
		{
			SetTapPresses (mPlayerLimitTapBar[i], i == sPlayerLimitIndex);
		}

		for (int i = 0; i < mPlayerLimitTapBar_v.Length; i++)
		{
			SetTapPresses (mPlayerLimitTapBar_v[i], i == sPlayerLimitIndex);
		}
	}

	int people;
	/// <summary>
	/// people is set to 5 and then re-derived from the static index, so a 9-player choice made in
	/// an earlier opening is kept.
	/// </summary>
	void Start()
	{
		
		 RenRoom= GameObject.Find("TableButton");
		people = 5;
		RefreshPlayerLimitState ();
	}
	/// <summary>
	/// A pressed tab shows its child "Image" and paints its child "Text" black; an unpressed one
	/// hides the image and paints the text white; a missing child is skipped.
	/// </summary>
	void SetTapPresses (Button button, bool presses) 
	{
		Transform tran = button.transform.Find ("Image");
		if (tran != null)
		{
			if (presses)
			{
				tran.gameObject.SetActive (true);
			}
			else
			{
				tran.gameObject.SetActive (false);
			}
		}

		Transform textTran = button.transform.Find ("Text");
		if (textTran != null)
		{
			if (presses)
			{
				textTran.GetComponent<Text> ().color = mTextChooseBlack;
			}
			else
			{
				textTran.GetComponent<Text> ().color = mTextUnChooseWhite;
			}
		}
	}


	
	/// <summary>
	/// -1 means no re-enable is pending; a positive value is the realtime deadline, which is not
	/// affected by Time.timeScale.
	/// </summary>
	float mNextShowSearchButtonTime = -1f;
	
	// Update is called once per frame
	void Update () 
	{
		// Re-enables the search buttons of both orientations, one second after a search.
		if (mNextShowSearchButtonTime > 0f && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
		{
			mNextShowSearchButtonTime = -1f;

			
			mSearchBtn.enabled = true;
			mSearchBtn_v.enabled = true;
		}




        // Exact comparisons: a y scale of 1 shows the horizontal root, 0 shows the vertical one,
        // and any value in between leaves both roots as they are.
        if (RenRoom.transform.localScale.y == 1f)
        {

            Root_h.SetActive(true);

            Root_v.SetActive(false);
        }
        else if (RenRoom.transform.localScale.y == 0f)
        {

            Root_v.SetActive(true);

            Root_h.SetActive(false);
        }
    }

	//人数选择
    public static int sPlayerLimitIndex = 0;


    public void OpenQuickSeatPage(string data)
	{
		mGameId = data;

		for (int i = 0; i < mTableLimitTapBar.Length; i++)
		{
			Button tapButton = mTableLimitTapBar[i];
			// The lambda captures the per-iteration tapButton rather than i, so each listener
			// reads its own button; a button named "1" sets the index to 1, and a non-numeric name
			// makes int.Parse throw on click.
			mTableLimitTapBar[i].onClick.AddListener (() => 
				{
					int index = int.Parse (tapButton.gameObject.name);
					Debug.LogError("onClick:" + index);
					MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));
					sTableLimitIndex = index;
					RefreshTableLimitState ();
				});
		}

		for (int i = 0; i < mPlayerLimitTapBar.Length; i++)
		{
			Button tapButton = mPlayerLimitTapBar[i];
			mPlayerLimitTapBar[i].onClick.AddListener (() => 
				{
					int index = int.Parse (tapButton.gameObject.name);
					Debug.LogError("onClick:" + index);
					MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));
					sPlayerLimitIndex = index;
					RefreshPlayerLimitState ();
				});
		}

		for (int i = 0; i < mTableLimitTapBar_v.Length; i++)
		{
			Button tapButton = mTableLimitTapBar_v[i];
			mTableLimitTapBar_v[i].onClick.AddListener (() => 
				{
					int index = int.Parse (tapButton.gameObject.name);
					Debug.LogError("onClick:" + index);
					MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));
					sTableLimitIndex = index;
					RefreshTableLimitState ();
				});
		}

		for (int i = 0; i < mPlayerLimitTapBar_v.Length; i++)
		{
			Button tapButton = mPlayerLimitTapBar_v[i];
			mPlayerLimitTapBar_v[i].onClick.AddListener (() => 
				{
					int index = int.Parse (tapButton.gameObject.name);
					Debug.LogError("onClick:" + index);
					MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));
					sPlayerLimitIndex = index;
					RefreshPlayerLimitState ();
				});
		}




		// Both search buttons are disabled together so neither layout can send a second request
		// within the one-second window.
		mSearchBtn.onClick.AddListener (() => 
			{
				mSearchBtn.enabled = false;
				mSearchBtn_v.enabled = false;
				mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;

				MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));
				// Example: table tab 0 and player tab 1 send table value 2 and 9 players.
				MonoSingleton<LobbyManager>.GetInstance().RequestQuickStart(mGameId, sTableLimitIndex + 2, people, -1);
			});

		mCloseButton.onClick.AddListener (() => 
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLOSE));
				UIManager.ClosePage(UIManager.BandarADuQSeat);
			});




		mSearchBtn_v.onClick.AddListener (() => 
			{
				mSearchBtn.enabled = false;
				mSearchBtn_v.enabled = false;
				mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;

				MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLICK));
				MonoSingleton<LobbyManager>.GetInstance().RequestQuickStart(mGameId, sTableLimitIndex + 2, people, -1);
			});

		mCloseButton_v.onClick.AddListener (() => 
			{
				MonoSingleton<SoundManager>.GetInstance().PlayEffect( MonoSingleton<LocManager>.GetInstance().GetSoundName(BanderADuQSoundId.BANDERADuQ_UICLOSE));
				UIManager.ClosePage(UIManager.BandarADuQSeat);
			});


		// Repaints both layouts from the stored indices so the page opens with the previous
		// choices highlighted.
		RefreshTableLimitState ();
		RefreshPlayerLimitState ();
		// The open-things request goes out, and the game id is stored, only when no game id is
		// cached or the cached one differs from data; reopening the same game skips both.
		if(MonoSingleton<LobbyManager>.GetInstance().GetCacheRequestOpenGameID() == null || MonoSingleton<LobbyManager>.GetInstance().GetCacheRequestOpenGameID().CompareTo(data) != 0)
		{
			MonoSingleton<LobbyManager>.GetInstance().SetGameID(data);
			MonoSingleton<LobbyManager>.GetInstance().RequestOpenThingsInfo(mGameId);
		}
	}
}
