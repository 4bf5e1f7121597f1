/*
 * Lets the player choose how much money to bring to a table, between a minimum and a maximum, when
 * entering a room, sitting down or adding chips. OpenTakeCoinPage stores the context and limits
 * and seeds mTakeMoney. The add and sub buttons, the scrollbar and the keypad overlay each change
 * mTakeMoney, then refresh the bar, the text and the main button. Pressing the main button opens a
 * bank page when the amount exceeds the balance. Otherwise it sends the request that matches
 * mOpenType and closes the page. Start must have run to wire the controls.
 */
using ClientProto;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITakeCoinPage : MonoBehaviour
{
	/// <summary>
	/// Values for mOpenType; each one selects which request HandleBuyEvent sends.
	/// </summary>
	public const int OPENTYPE_ENTER_ROOM = 0;

	public const int OPENTYPE_SITDOWN = 1;

	public const int OPENTYPE_ADDCHIPS = 2;

	[SerializeField]
	private Text mAllMoneyText;

	[SerializeField]
	private Text mTakeMoneyText;

	[SerializeField]
	private Scrollbar mTakeScrollBar;

	[SerializeField]
	private ButtonPointerDown mScrollClickBar;

	[SerializeField]
	private Button mAddBtn;

	[SerializeField]
	private Button mSubBtn;

	[SerializeField]
	private Button mBuyBtn;

	[SerializeField]
	private Button mCloseBtn;

	[SerializeField]
	private Image mDragMark;

	[SerializeField]
	private Text mMinMaxText;

	[SerializeField]
	private Text mBuyBtnText;

	[SerializeField]
	private Sprite mBuySprite;

	[SerializeField]
	private Sprite mAddSprite;

	[SerializeField]
	private Sprite mGraySprite;

	[SerializeField]
	private Button mShowInputBtn;

	[SerializeField]
	private UITakeCoinInputNumPage mInputNumPage;

	private int mOpenType;

	private int mChairId = -1;

	private string mGameId = string.Empty;

	private string mRoomId = string.Empty;

	/// <summary>
	/// Balance passed in as allValue; an mTakeMoney above it switches the main button into buy
	/// mode.
	/// </summary>
	private long mAllMoney;

	private long mMinMoney;

	private long mMaxMoney;

	/// <summary>
	/// Step for the add and sub buttons and the snapping grid of the scrollbar, derived from the
	/// raw maxValue.
	/// </summary>
	private long mStepMinMoney;

	private long mTakeMoney;

	private bool mIsBuyNow;

	/// <summary>
	/// Frame in which mTakeMoney was last set by code. The scrollbar handler ignores callbacks in
	/// that frame, so the value just set is not recomputed from the bar's float.
	/// </summary>
	private int mAddSubFrameCount = -1;

	private void HandleSubEvent()
	{
		// Clamps only at the lower bound, e.g. with min 100 and step 10, a take of 105 drops to 95
		// and is raised back to 100.
		this.mTakeMoney -= this.mStepMinMoney;
		if (this.mTakeMoney <= this.mMinMoney)
		{
			this.mTakeMoney = this.mMinMoney;
		}
		this.mAddSubFrameCount = Time.frameCount;
		this.UpdateBarValue();
		this.UpdateShowText();
		this.UpdateBuyBtnShow();
	}

	private void HandleBuyEvent()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND_INDEX.SOUND_COMMON);
		// In buy mode a bank page opens only for a non-chips account with the cashier shown, and
		// only if the build is not the live app id or runs as a Windows player. Otherwise the
		// press does nothing and the page stays open.
		if (this.mIsBuyNow)
		{
			if (MonoSingleton<LoginManager>.GetInstance().IsCashierShown() && !MonoSingleton<LoginManager>.GetInstance().IsChipsAccount())
			{
				if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
				{
					GameObject gameObject = LobbyManager.createPage(LobbyManager.UIBankPageKey);
					if (gameObject != null)
					{
						// LoginManager.IsBankRequireRule chooses which of two bank page components
						// opens; both are given mRoomId.
						if (LoginManager.IsBankRequireRule)
						{
							UIBankPageForVertical component = gameObject.GetComponent<UIBankPageForVertical>();
							if (component != null)
							{
								component.OpenBankPage(true, false, this.mRoomId, false);
							}
						}
						else
						{
							UIBankPage component2 = gameObject.GetComponent<UIBankPage>();
							if (component2 != null)
							{
								component2.OpenBankPage(true, false, this.mRoomId);
							}
						}
					}
				}
			}
		}
		else
		{
			// If the chosen chair is already taken in either game root, a notice is shown and the
			// page closes without sending anything.
			if (UIGame4Root.GetInstance() != null && UIGame4Root.GetInstance().IsSitdownBusy(this.mChairId))
			{
				UIGame4Root.GetInstance().ShowNotice(MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_SEAT_HAVE_PLAYER));
				UIManager.ClosePage(base.name);
				return;
			}
			if (UIGame5Root.GetInstance() != null && UIGame5Root.GetInstance().IsSitdownBusy(this.mChairId))
			{
				UIGame5Root.GetInstance().ShowNotice(MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_SEAT_HAVE_PLAYER));
				UIManager.ClosePage(base.name);
				return;
			}
			// Sit-down sends a JSON request with the chair, the room and the take-in amount. When
			// the game 5 root exists, its sit-down mask is shown first.
			if (this.mOpenType == 1)
			{
				if (UIGame5Root.GetInstance() != null)
				{
					UIGame5Root.GetInstance().ShowSitDownMask(true);
				}
				CS_CMD_ROOM_SITDOWN cS_CMD_ROOM_SITDOWN = new CS_CMD_ROOM_SITDOWN();
				cS_CMD_ROOM_SITDOWN.cmd = 29;
				cS_CMD_ROOM_SITDOWN.body = new CS_CMD_ROOM_SITDOWN_body();
				cS_CMD_ROOM_SITDOWN.body.chair = this.mChairId;
				cS_CMD_ROOM_SITDOWN.body.roomid = this.mRoomId;
				cS_CMD_ROOM_SITDOWN.body.takeInJetton = this.mTakeMoney;
				string str = JsonUtility.ToJson(cS_CMD_ROOM_SITDOWN);
				LMNetManager.SendRequest(str, false);
			}
			else if (this.mOpenType == 0)
			{
				Debug.LogError("SendRoomEnter:" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
				MonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(this.mGameId, this.mRoomId, this.mTakeMoney);
			}
			else if (this.mOpenType == 2)
			{
				MonoSingleton<LobbyManager>.GetInstance().SendChipsAdd(this.mGameId, this.mTakeMoney);
			}
			// Reached for every open type, including values other than 0, 1 and 2, which send
			// nothing.
			UIManager.ClosePage(base.name);
		}
	}

	public void OpenTakeCoinPage(long allValue, long minValue, long maxValue, string gameid, string roomid, int opentype, int chairId = -1, bool sendInputMoney = true, long selfChips = 0L)
	{
		this.mRoomId = roomid;
		this.mGameId = gameid;
		this.mOpenType = opentype;
		this.mChairId = chairId;
		this.mAllMoney = allValue;
		this.mMinMoney = minValue;
		// When adding chips, the chips already on the table raise the floor, e.g. min 500 with
		// selfChips 800 gives mMinMoney 800.
		if (opentype == 2 && selfChips > this.mMinMoney)
		{
			this.mMinMoney = selfChips;
		}
		// For a non-chips account with the cashier shown, the maximum may exceed the balance, so
		// the player can pick more than allValue and be offered the bank. The live app id and the
		// add-chips case still cap at the balance.
		if (!MonoSingleton<LoginManager>.GetInstance().IsChipsAccount() && MonoSingleton<LoginManager>.GetInstance().IsCashierShown())
		{
			this.mMaxMoney = maxValue;
			if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID || opentype == 2)
			{
				this.mMaxMoney = ((allValue >= maxValue) ? maxValue : allValue);
			}
		}
		else
		{
			this.mMaxMoney = ((allValue >= maxValue) ? maxValue : allValue);
		}
		// Integer division: maxValue 2000 gives a step of 10, and any maxValue under 400 gives 1.
		this.mStepMinMoney = Math.Max(1L, maxValue / 200L);
		// Shows the raw minValue and maxValue, not the adjusted mMinMoney and mMaxMoney.
		this.mMinMaxText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKEMONEY_MIN_MAX_NOTICE) + MoneyFormat.Format(minValue) + "/" + MoneyFormat.Format(maxValue);
		// Starts at the smaller of balance and maximum, raised to minValue, e.g. all 300, min 500
		// and max 2000 give 500.
		this.mTakeMoney = ((allValue >= maxValue) ? maxValue : allValue);
		if (this.mTakeMoney < minValue)
		{
			this.mTakeMoney = minValue;
		}
		// Displays the balance minus the chips already on the table.
		this.mAllMoneyText.text = MoneyFormat.Format(allValue - selfChips);
		this.mAddSubFrameCount = Time.frameCount;
		// A range with no width leaves nothing to choose, and UpdateBarValue would divide by it,
		// so the page closes before any refresh.
		if (this.mMaxMoney <= this.mMinMoney)
		{
			UIManager.ClosePage(base.name);
			return;
		}
		this.UpdateBarValue();
		this.UpdateShowText();
		this.UpdateBuyBtnShow();
		// Tells the server that amount input is open, with the game id and the chair.
		if (sendInputMoney)
		{
			CS_OPEN_INPUT_MONEY cS_OPEN_INPUT_MONEY = new CS_OPEN_INPUT_MONEY
			{
				cmd = 87,
				gameid = gameid,
				sitNum = chairId
			};
			string str = JsonUtility.ToJson(cS_OPEN_INPUT_MONEY);
			LMNetManager.SendRequest(str, false);
		}
	}

	private void HandleCloseEvent()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND_INDEX.SOUND_COMMON_BACK);
		UIManager.ClosePage(base.name);
	}

	private void UpdateBuyBtnShow()
	{
		// Buy mode depends only on comparing the amount with the balance. The sprite then depends
		// on whether buying is offered for this account.
		if (this.mTakeMoney > this.mAllMoney)
		{
			this.mIsBuyNow = true;
		}
		else
		{
			this.mIsBuyNow = false;
		}
		if (this.mIsBuyNow)
		{
			if (MonoSingleton<LoginManager>.GetInstance().IsCashierShown() && !MonoSingleton<LoginManager>.GetInstance().IsChipsAccount())
			{
				this.mBuyBtn.GetComponent<Image>().sprite = this.mBuySprite;
				this.mBuyBtnText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKECOIN_BTN_BUY);
			}
			else
			{
				this.mBuyBtn.GetComponent<Image>().sprite = this.mGraySprite;
				this.mBuyBtnText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKECOIN_BTN_ADD);
			}
		}
		else
		{
			this.mBuyBtn.GetComponent<Image>().sprite = this.mAddSprite;
			this.mBuyBtnText.text = MonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKECOIN_BTN_ADD);
		}
	}

	private void OnDisable()
	{
	}

	private void OnEnable()
	{
	}

	private void HandleAddEvent()
	{
		// Clamps only at the upper bound; the lower bound is kept by HandleSubEvent.
		this.mTakeMoney += this.mStepMinMoney;
		if (this.mTakeMoney >= this.mMaxMoney)
		{
			this.mTakeMoney = this.mMaxMoney;
		}
		this.mAddSubFrameCount = Time.frameCount;
		this.UpdateBarValue();
		this.UpdateShowText();
		this.UpdateBuyBtnShow();
	}

	private void UpdateShowText()
	{
		this.mTakeMoneyText.text = MoneyFormat.Format(this.mTakeMoney);
	}

	private void Update()
	{
	}

	private void HandleScorllBarEvent(float value)
	{
		Debug.LogError(string.Concat(new object[]
		{
			"HandleScorllBarEvent:",
			value,
			":",
			this.mMaxMoney,
			":",
			this.mMinMoney,
			":",
			this.mStepMinMoney,
			":",
			this.mMinMoney,
			":",
			this.mAddSubFrameCount,
			":",
			Time.frameCount
		}));
		// Skips the callback that fires when UpdateBarValue sets the scrollbar value in the same
		// frame.
		if (this.mAddSubFrameCount != Time.frameCount)
		{
			long num = 0L;
			// The top end maps exactly to mMaxMoney, which may not lie on the step grid above
			// mMinMoney.
			if (value == 1f)
			{
				num = this.mMaxMoney;
			}
			else
			{
				// Snaps down to the step grid above the minimum. For example, with min 100, max
				// 2000, step 10 and value 0.5: 0.5*1900=950, 950/10*10=950, plus 100 gives 1050.
				num = (long)(value * (this.mMaxMoney - this.mMinMoney)) / this.mStepMinMoney * this.mStepMinMoney + this.mMinMoney;
			}
			this.mTakeMoney = num;
			this.UpdateShowText();
			this.UpdateBuyBtnShow();
			this.UpdateDragMarkSize(value);
		}
	}

	private void UpdateBarValue()
	{
		this.mAddSubFrameCount = Time.frameCount;
		// Position of mTakeMoney within the range as 0..1, e.g. a take of 1050 with min 100 and
		// max 2000 gives 0.5. It needs mMaxMoney to be greater than mMinMoney.
		float num = (float)((this.mTakeMoney - this.mMinMoney) / (double)(this.mMaxMoney - this.mMinMoney));
		Debug.LogError("nowValue:" + num);
		this.mTakeScrollBar.value = num;
		this.UpdateDragMarkSize(num);
	}

	public void UpdateDragMarkSize(float valuex)
	{
		// Stretches the drag mark's width to the same fraction of the scrollbar's width and keeps
		// its height.
		this.mDragMark.GetComponent<RectTransform>().sizeDelta = new Vector2(valuex * this.mTakeScrollBar.GetComponent<RectTransform>().sizeDelta.x, this.mDragMark.GetComponent<RectTransform>().sizeDelta.y);
	}

	private void OnDestroy()
	{
	}

	private void HandleShowInputEvent()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND_INDEX.SOUND_COMMON);
		// Cleared on every show so the keypad starts empty.
		this.mInputNumPage.ResetShowTextToZero();
		this.mInputNumPage.gameObject.SetActive(true);
	}

	/// <summary>
	/// Also serves as the keypad's OK callback. The value is clamped to mMaxMoney and then to
	/// mMinMoney, so an empty or zero entry becomes the minimum.
	/// </summary>
	public void UpdateMoneyDrag(long moneyValue)
	{
		this.mTakeMoney = moneyValue;
		if (this.mTakeMoney >= this.mMaxMoney)
		{
			this.mTakeMoney = this.mMaxMoney;
		}
		if (this.mTakeMoney <= this.mMinMoney)
		{
			this.mTakeMoney = this.mMinMoney;
		}
		this.mAddSubFrameCount = Time.frameCount;
		this.UpdateBarValue();
		this.UpdateShowText();
		this.UpdateBuyBtnShow();
	}

	private void Start()
	{
		this.mAddBtn.onClick.AddListener(new UnityAction(this.HandleAddEvent));
		this.mSubBtn.onClick.AddListener(new UnityAction(this.HandleSubEvent));
		this.mCloseBtn.onClick.AddListener(new UnityAction(this.HandleCloseEvent));
		this.mBuyBtn.onClick.AddListener(new UnityAction(this.HandleBuyEvent));
		this.mTakeScrollBar.onValueChanged.AddListener(new UnityAction<float>(this.HandleScorllBarEvent));
		this.mScrollClickBar.onPointDown = new ButtonPointerDown.Callback(this.HandlScrollPointDownEvent);
		this.mInputNumPage.Init();
		// Keypad results go through the same clamping and refresh as the other inputs.
		this.mInputNumPage.onInputOk = new UITakeCoinInputNumPage.OnInputOk(this.UpdateMoneyDrag);
		this.mShowInputBtn.onClick.AddListener(new UnityAction(this.HandleShowInputEvent));
	}

	public void HandlScrollPointDownEvent(PointerEventData eventDataDrag)
	{
		// A press on the click bar is passed to the scrollbar as a drag, so the bar's value
		// follows the pointer.
		this.mTakeScrollBar.OnDrag(eventDataDrag);
		Debug.LogError(string.Concat(new object[]
		{
			"eventDataDrag:",
			eventDataDrag.delta,
			":",
			eventDataDrag.position,
			":",
			eventDataDrag.pressPosition,
			":",
			eventDataDrag.scrollDelta
		}));
	}
}
