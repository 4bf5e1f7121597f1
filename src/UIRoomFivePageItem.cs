using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the Joker Poker room list (UIRoomFivePage): room number, last player, the room's
/// jackpot and its last hands; Join enters the room, History opens the room's history of hands.
/// </summary>
public class UIRoomFivePageItem : MonoBehaviour
{
	[SerializeField]
	private Text mNoText;
	[SerializeField]
	private Text mNameText;
	[SerializeField]
	private Text mJackpotText;
	[SerializeField]
	private Text mHistoryText;
	[SerializeField]
	private Image mBkg;
	[SerializeField]
	private Button mJoinButton;
	[SerializeField]
	private Button mHistoryButton;

	private int mGameId;
	private int mRoomId;
	private UIRoomFivePage.RoomItemStrct mData;

	void Awake()
	{
		mJoinButton.onClick.AddListener(OnJoin);
		mHistoryButton.onClick.AddListener(OnHistory);
	}

	public void Init(int gameId, UIRoomFivePage.RoomItemStrct data)
	{
		mGameId = gameId;
		mRoomId = data.roomId;
		mData = data;
		mNoText.text = data.roomId.ToString();
		mNameText.text = data.playerName ?? string.Empty;
		mJackpotText.text = MoneyFormat.Format(data.localJackPotScore);
		string history = string.Empty;
		if (data.history != null)
		{
			for (int i = 0; i < data.history.Length; i++)
			{
				history += (i > 0 ? " " : string.Empty) + MoneyFormat.Format(data.history[i].winJetton);
			}
		}
		mHistoryText.text = history;
	}

	/// <summary>The room this row shows.</summary>
	public UIRoomFivePage.RoomItemStrct GetNowGridPoker()
	{
		return mData;
	}

	/// <summary>Alternate rows show the background.</summary>
	public void CellColor(bool even)
	{
		mBkg.enabled = even;
	}

	private void OnHistory()
	{
		GameObject page = UIManager.OpenPage(UIManager.FivejokerRoomHistroyPage, false);
		if (page != null)
		{
			page.GetComponent<UIGame30HistoryPage>().InitHistoryInfo(mRoomId);
		}
	}

	private void OnJoin()
	{
		MonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameId.ToString(), mRoomId.ToString(), -1);
	}
}
