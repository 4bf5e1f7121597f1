using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Bandar tables' low-chips tip: after a bet left the seat below the table's minimum it shows
/// the chips left and the minimum, and its add button opens the take-coin page to add chips.
/// </summary>
public class UIBandarTip : MonoBehaviour
{
	[SerializeField]
	private Text mContentText;

	[SerializeField]
	private Button mAddBtn;

	[SerializeField]
	private Button mCloseBtn;

	private long mCoin;

	private long mMinCoin;

	private void Awake()
	{
		this.mAddBtn.onClick.AddListener(this.OnAddClick);
		this.mCloseBtn.onClick.AddListener(() => UIManager.ClosePage(base.gameObject.name));
	}

	/// <summary>
	/// coin: the player's chips off the table; minCoin: the table's minimum; bandarBuy: the chips a
	/// bandar needs; roomId and chair: the seat.
	/// </summary>
	public void Init(long coin, int minCoin, int bandarBuy, int roomId, int chair)
	{
		this.mCoin = coin;
		this.mMinCoin = minCoin;
		this.mContentText.text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH) + " " + MoneyFormat.Format(minCoin);
	}

	private void OnAddClick()
	{
		UIManager.ClosePage(base.gameObject.name);
		GameObject page = UIManager.OpenPage(UIManager.GetTakeCoinPagePath());
		if (page != null)
		{
			// the page takes the new total on the table, up to all the coins (the seat's chips with the
			// coins off the table), from the chips already there
			ClientProto.SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
			long coins = MonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
			page.GetComponent<UITakeCoinPage>().OpenTakeCoinPage(coins, this.mMinCoin, coins, room.gameid, room.roomInfo.roomId, UITakeCoinPage.OPENTYPE_ADDCHIPS, -1, false, coins - this.mCoin);
		}
	}
}
