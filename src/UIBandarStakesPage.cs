using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Bandar tables' bet page (DaDu, BandarQ, ADuQ and SaKong open it from their seat): picks a
/// stake between the table's minimum and the lower of its maximum and the seat's chips, sends it
/// as the game's bet (sub 2) and closes; it closes by itself when the bet countdown runs out.
/// </summary>
public class UIBandarStakesPage : MonoBehaviour
{
	[SerializeField]
	private Slider mSlider;

	[SerializeField]
	private Text mStakeText;

	[SerializeField]
	private Text mTimeText;

	[SerializeField]
	private Button mBetBtn;

	[SerializeField]
	private Button mCloseBtn;

	private int mMin;

	private int mMax;

	private void Awake()
	{
		this.mBetBtn.onClick.AddListener(this.OnBetClick);
		this.mCloseBtn.onClick.AddListener(this.Close);
		this.mSlider.onValueChanged.AddListener((float value) => this.mStakeText.text = MoneyFormat.Format(this.GetStake()));
	}

	/// <summary>
	/// min and max are the table's bet limits, gold the seat's chips, seconds what is left of the
	/// bet countdown.
	/// </summary>
	public void RefreshStakeBtn(int min, int max, long gold, int seconds)
	{
		this.mMin = min;
		this.mMax = (int)System.Math.Min(max, gold);
		this.mSlider.value = 0f;
		this.mStakeText.text = MoneyFormat.Format(this.GetStake());
		this.mBetBtn.interactable = this.mMax >= this.mMin;
		this.StopAllCoroutines();
		this.StartCoroutine(this.CountDown(seconds));
	}

	public int GetStake()
	{
		if (this.mMax <= this.mMin)
		{
			return this.mMin;
		}
		return this.mMin + Mathf.RoundToInt(this.mSlider.value * (this.mMax - this.mMin));
	}

	private IEnumerator CountDown(int seconds)
	{
		for (int i = seconds; i > 0; i--)
		{
			this.mTimeText.text = i.ToString();
			yield return new WaitForSeconds(1f);
		}
		this.Close();
	}

	private void OnBetClick()
	{
		DaduProto.CS_SUBS_SEND_BET bet = new DaduProto.CS_SUBS_SEND_BET();
		bet.betCount = this.GetStake();
		UIManager.SendGameMessage(enMSGID.CMD_GAME_MESSAGE, MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody().gameid, 2, JsonUtility.ToJson(bet));
		this.Close();
	}

	private void Close()
	{
		UIManager.ClosePage(base.gameObject.name);
	}
}
