/*
 * A lobby row for one room. Setup or SetupForClickEvent copies a RoomInfo into fields and fills
 * the texts. UpdateUI and OnRoomMemberChanged redraw only the member count from the stored
 * RoomInfo. While the row is enabled, a click plays the button sound and asks LobbyManager to
 * enter the room, using the IDs saved by Setup, so Setup must run before the row can be clicked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPointGameHallPageItem : MonoBehaviour
{
	public void OnRoomMemberChanged()
	{
		// Reads the stored RoomInfo, so the count changes only if that object was updated or Setup
		// ran again; usersNum 3 and usersCapcity 9 give "3/9".
		this.mTableMemberCountText.text = string.Concat(new object[]
		{
			this.mFixRoomInfo.usersNum,
			"/",
			this.mFixRoomInfo.usersCapcity
		});
	}

	private void AddButtonClickListener()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.ButtonClick);
		// Before Setup runs, both IDs are still empty strings.
		MonoSingleton<LobbyManager>.GetInstance().EnterRoom(this.mGameID, this.mRoomID, -1L);
	}

	private void Awake()
	{
	}

	private void OnDestroy()
	{
		this.mRoomPageItemButton = null;
		this.mIndexText = null;
		this.mTableMemberCountText = null;
		this.mBlindText = null;
		this.mMinMaxText = null;
	}

	private void OnEnable()
	{
		// Added on every enable and removed on every disable, so re-enabling the row does not
		// stack click handlers.
		this.mRoomPageItemButton.onClick.AddListener(new UnityAction(this.AddButtonClickListener));
	}

	private void RemoveButtonClickListener()
	{
		this.mRoomPageItemButton.onClick.AddListener(new UnityAction(this.AddButtonClickListener));
	}

	private void JoinRoom()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundType.ButtonClick);
		MonoSingleton<LobbyManager>.GetInstance().EnterRoom(this.mGameID, this.mRoomID, -1L);
	}

	public void Setup(string gameId, UIPointGameHallPage.RoomInfo item)
	{
		this.mFixRoomInfo = item;
		this.mGameID = gameId;
		this.mRoomID = item.roomId;
		this.mRoomtype = (RoomType)item.bossNum;
		// roomId must be a decimal integer string; int.Parse throws otherwise, and no text below
		// is set.
		int num = int.Parse(this.mRoomID);
		string text = string.Empty;
		// Pads to three digits: 7 becomes "007", 42 becomes "042", and 123 stays "123".
		if (num < 10)
		{
			text = "00" + num.ToString();
		}
		else if (num >= 10 && num < 100)
		{
			text = "0" + num.ToString();
		}
		else
		{
			text = num.ToString();
		}
		this.mIndexText.text = text;
		this.mTableMemberCountText.text = string.Concat(new object[]
		{
			item.usersNum,
			"/",
			item.usersCapcity
		});
		this.mBlindText.text = MoneyFormat.Format(item.bigBlind, 1);
		long minCoin = item.minCoin;
		long maxCoin = item.maxCoin;
		this.mMinMaxText.text = MoneyFormat.Format(minCoin, 1) + "/" + MoneyFormat.Format(maxCoin, 1);
		// Set in both branches, so a row set up again for a room that is not new hides the marker.
		if (item.isNewRoom)
		{
			this.mFastImg.gameObject.SetActive(true);
		}
		else
		{
			this.mFastImg.gameObject.SetActive(false);
		}
	}

	private void RelaeseUI()
	{
		this.mRoomPageItemButton = null;
		this.mIndexText = null;
		this.mTableMemberCountText = null;
		this.mBlindText = null;
		this.mMinMaxText = null;
	}

	private void DetachButtonClickListener()
	{
		this.mRoomPageItemButton.onClick.RemoveListener(new UnityAction(this.AddButtonClickListener));
	}

	public void SetupForClickEvent(string gameId, UIPointGameHallPage.RoomInfo item)
	{
		this.mFixRoomInfo = item;
		this.mGameID = gameId;
		this.mRoomID = item.roomId;
		this.mRoomtype = (RoomType)item.bossNum;
		// Same three-digit padding as Setup, for example 5 becomes "005".
		int num = int.Parse(this.mRoomID);
		string text = string.Empty;
		if (num < 10)
		{
			text = "00" + num.ToString();
		}
		else if (num >= 10 && num < 100)
		{
			text = "0" + num.ToString();
		}
		else
		{
			text = num.ToString();
		}
		this.mIndexText.text = text;
		this.mTableMemberCountText.text = string.Concat(new object[]
		{
			item.usersNum,
			"/",
			item.usersCapcity
		});
		this.mBlindText.text = MoneyFormat.Format(item.bigBlind, 1);
		long minCoin = item.minCoin;
		long maxCoin = item.maxCoin;
		this.mMinMaxText.text = MoneyFormat.Format(minCoin, 1) + "/" + MoneyFormat.Format(maxCoin, 1);
		if (item.isNewRoom)
		{
			this.mFastImg.gameObject.SetActive(true);
		}
		else
		{
			this.mFastImg.gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		// A fresh delegate still removes the one added in OnEnable, because delegates with the
		// same target and method compare equal.
		this.mRoomPageItemButton.onClick.RemoveListener(new UnityAction(this.AddButtonClickListener));
	}

	private void Start()
	{
	}

	public void UpdateUI()
	{
		this.mTableMemberCountText.text = string.Concat(new object[]
		{
			this.mFixRoomInfo.usersNum,
			"/",
			this.mFixRoomInfo.usersCapcity
		});
	}

	[SerializeField]
	private Button mRoomPageItemButton;

	[SerializeField]
	private Text mIndexText;

	[SerializeField]
	private Text mTableMemberCountText;

	[SerializeField]
	private Text mBlindText;

	[SerializeField]
	private Text mMinMaxText;

	[SerializeField]
	private GameObject mFastImg;

	/// <summary>
	/// Holds the gameId from the last Setup call.
	/// </summary>
	private string mGameID = string.Empty;

	private string mRoomID = string.Empty;

	/// <summary>
	/// Public, so a caller can change usersNum in place and then call UpdateUI.
	/// </summary>
	public UIPointGameHallPage.RoomInfo mFixRoomInfo;

	private RoomType mRoomtype = RoomType.enRoomType_Smallest;
}
