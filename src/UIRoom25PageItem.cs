/*
 * A single row in a room list: UpdateItem turns a row record into a RoomItem and hands it to
 * ClearCache. ClearCache sets the number text, the name text and the join and view buttons from
 * the room's bConnected flag. Init must run first, so both buttons call OnJoinButton, which plays
 * a click sound and asks the lobby to enter the stored game and room ids. OnDestroy removes those
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoom25PageItem : MonoBehaviour
{
	[SerializeField]
	private Text mNoText;
    [SerializeField]
    private Text mNameText;
	[SerializeField]
	private Button mJoinButton;
    [SerializeField]
    private Button mViewButton;
    private int mGameId;
	private int mRoomId;
	private int mCurTextCount;

    public UIRoom25Page.RoomItem RoomItem { get; set; }

    public int[] PrevData { get; private set; }

    private string[] cardType = { "FUL", "FUL", "4K", "STR", "5K", "ROYAL", "HROYAL" };

	private void OnDestroy(){
		DisposeButtons ();
		mNoText = null;
        mNameText = null;
        mJoinButton = null;
		PrevData = null;
	}

	internal void Init()
	{
		InitButtons();
	}

	public void ClearCache(int pgameid, UIRoom25Page.RoomItem proomitem)
	{
		mCurTextCount = 0;
		mGameId = pgameid;
        // This id comes from the row's mRoomPlayerId and is the room id that OnJoinButton later
        // sends.
        mRoomId = proomitem.roomId;
        mNoText.text = proomitem.roomId.ToString();
        if (!proomitem.bConnected)
        {
            // The join button stays visible here, but its Button component is off, so it can't be
            // clicked; this assumes a child named Image exists.
            mJoinButton.transform.Find("Image").gameObject.SetActive(true);
            mJoinButton.GetComponent<Button>().enabled = false;
            mViewButton.gameObject.SetActive(true);
            mNameText.text = proomitem.creatorName;

        }
        else
        {
            mJoinButton.transform.Find("Image").gameObject.SetActive(false);
            mJoinButton.GetComponent<Button>().enabled = true;
            mViewButton.gameObject.SetActive(false);
            mNameText.text = string.Empty;
        }
        RoomItem = proomitem;
	}

	private UIRoom25Page.struct_AllLst mItemData;

	/// <summary>
	/// Shows the page's row data: a room a player may join shows the join button, one that is
	/// played shows the view button and its player's name.
	/// </summary>
	public void UpdateItem(int pgameid, UIRoom25Page.struct_AllLst data)
	{
		mItemData = data;
		UIRoom25Page.RoomItem item = new UIRoom25Page.RoomItem();
		item.roomId = data.mRoomPlayerId;
		item.bConnected = data.bIsCanPlay;
		item.creatorName = data.mOwerPlayerName;
		ClearCache(pgameid, item);
	}

	public UIRoom25Page.struct_AllLst GetItemData()
	{
		return mItemData;
	}

	public void SetDimOn(bool bOn)
	{
		// The dim state lives only in this Image component, and IsDimOn reads it back, so there is
		// no separate field to keep in sync.
		GetComponent<Image>().enabled = bOn;
	}

    private void OnJoinButton()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(MonoSingleton<LocManager>.GetInstance().GetSoundName(NostrumGemsSoundId.NostrumGems_GAME_BTN));
        MonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameId.ToString(), mRoomId.ToString(), -1);
    }


    private void InitButtons()
    {
        mJoinButton.onClick.AddListener(OnJoinButton);
        // The view button shares the join handler, so viewing a played room enters it the same way
        // as joining.
        mViewButton.onClick.AddListener(OnJoinButton);
    }

    private void DisposeButtons()
    {
        mJoinButton.onClick.RemoveListener(OnJoinButton);
        mViewButton.onClick.RemoveListener(OnJoinButton);
    }

    public bool IsDimOn()
    {
        return GetComponent<Image>().enabled;
    }
}
