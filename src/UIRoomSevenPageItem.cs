/*
 * Displays one room row of a list. Setdata writes the room number, the last permit holder's name,
 * four pot amounts and a history line of hand labels, then picks a font size from the line's
 * visible length. Init wires the join and history buttons, and OnDestroy unwires them. Their
 * clicks enter the stored room or open its history page. The Image on a child named Bkg doubles as
 * the row's checked flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class UIRoomSevenPageItem : MonoBehaviour {
	[SerializeField]
	private Text mNoText;
	[SerializeField]
	private Text mNameText;
	[SerializeField]
	private Text mRoyalText;
	[SerializeField]
	private Text mFiveKText;
	[SerializeField]
	private Text mSTRText;
	[SerializeField]
	private Text mFourKText;
	[SerializeField]
	private Text mHistoryText;
	[SerializeField]
	private Button mJoinButton;
	[SerializeField]
	private Sprite mBtnRedSprite;
	[SerializeField]
	private Sprite mBtnGraySprite;

	private int mGameId;
	private int mRoomId;

	/// <summary>
	/// Visible character count of the history line, excluding color tags; UpdateCombTextSize reads
	/// it.
	/// </summary>
	private int mCurTextCount = 0;

	/// <summary>
	/// The last item passed to Setdata, assigned after every display field is written.
	/// </summary>
	public UIRoomSevenPage.Item item { get; set; }

	public int[] highlight { get; private set; }

	/// <summary>
	/// Maps a hand enum value to its short history label; the two non-joker 5K cases and any
	/// unlisted value yield an empty string.
	/// </summary>
	private string GetRoyalRoadCombStr (SevenPokerShortHand type) {
		switch( type ) {
		case SevenPokerShortHand.enShort_royal_fold: return "mROYAL";
		case SevenPokerShortHand.enShort_royal_4bet: return "mROYALf";
		case SevenPokerShortHand.enShort_royal_fold_joker: return "ROYAL";
		case SevenPokerShortHand.enShort_royal_4bet_joker: return "ROYALf";
		case SevenPokerShortHand.enShort_5K_fold: return "";
		case SevenPokerShortHand.enShort_5K_4bet: return "";
		case SevenPokerShortHand.enShort_5K_fold_joker: return "5K";
		case SevenPokerShortHand.enShort_5K_4bet_joker: return "5Kf";
		case SevenPokerShortHand.enShort_staight_flush_fold: return "mSTR";
		case SevenPokerShortHand.enShort_staight_flush_4bet: return "mSTRf";
		case SevenPokerShortHand.enShort_staight_flush_fold_joker: return "STR";
		case SevenPokerShortHand.enShort_staight_flush_4bet_joker: return "STRf";
		case SevenPokerShortHand.enShort_4K_fold: return "m4K";
		case SevenPokerShortHand.enShort_4K_4bet: return "m4Kf";
		case SevenPokerShortHand.enShort_4K_fold_joker: return "4K";
		case SevenPokerShortHand.enShort_4K_4bet_joker: return "4Kf";
		case SevenPokerShortHand.enShort_FULL_HOUSE: return "FUL";
		case SevenPokerShortHand.enShort_JP_JP4K: return "JP4K";
		case SevenPokerShortHand.enShort_JP_JP4Kf: return "JP4Kf";
		case SevenPokerShortHand.enShort_JP_JPSTR: return "JPSTR";
		case SevenPokerShortHand.enShort_JP_JPSTRF: return "JPSTRf";
		case SevenPokerShortHand.enShort_JP_JP5K: return "JP5K";
		case SevenPokerShortHand.enShort_JP_JP5KF: return "JP5Kf";
		case SevenPokerShortHand.enShort_JP_JPROYAL: return "JPROYAL";
		case SevenPokerShortHand.enShort_JP_JPROYALf: return "JPROYALf";
		}	
		return "";
	}

	public void Setdata(int gameId , UIRoomSevenPage.Item item)
	{
		// Reset here because the count only accumulates below; without it a reused row would keep
		// inflating its length estimate.
		this.mCurTextCount = 0;
		this.mGameId = gameId;
		this.mRoomId = item.roomId;
		mNoText.text = item.roomId.ToString();
		// A null or empty holder name selects the red play button and a blank name; otherwise the
		// gray view button and the name are shown.
		if (string.IsNullOrEmpty(item.lastpermitName))
		{
			mJoinButton.GetComponentInChildren<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_PLAY);
			mJoinButton.GetComponent<Image>().sprite = this.mBtnRedSprite;

			mNameText.text = string.Empty;
		}else
		{
			mJoinButton.GetComponentInChildren<Text>().text = MonoSingleton<LocManager>.GetInstance().GetText(LanguageId.KEY_GAME6_VIEW);
			mJoinButton.GetComponent<Image>().sprite = this.mBtnGraySprite;

			mNameText.text = item.lastpermitName;
		}

		mRoyalText.text = MoneyFormat.Format ( item.maxRoyalStraightFlushPot );
		mFiveKText.text = MoneyFormat.Format ( item.max5OfAKindPot );
		mSTRText.text = MoneyFormat.Format ( item.maxStraightFlushPot);
		mFourKText.text = MoneyFormat.Format ( item.max4Kind );
		string str = string.Empty ;
		// Both hand arrays must be non-null; an empty one adds nothing. Each label adds its length
		// plus one separator, then the trailing space is trimmed and subtracted. Example: labels
		// ROYAL and 4K give 6 + 3 - 1 = 8, the length of "ROYAL 4K".
		if (item.lastpermitRoyalStraightFlush.Length > 0) {
			highlight = new int[item.lastpermitRoyalStraightFlush.Length];
			string s = string.Empty;
			for (int i = 0; i < item.lastpermitRoyalStraightFlush.Length; i++) {
				s = GetRoyalRoadCombStr ((SevenPokerShortHand)item.lastpermitRoyalStraightFlush [i]);
				// Every label except the 4K, FUL and JP4K variants is wrapped in red rich-text
				// color tags, which the count ignores.
				if (s.CompareTo ("m4K") != 0 && s.CompareTo ("m4Kf") != 0 && s.CompareTo ("4K") != 0 && s.CompareTo ("4Kf") != 0 && s.CompareTo ("FUL") != 0 && s.CompareTo("JP4K") != 0 && s.CompareTo("JP4Kf") != 0 ) {
					str += "<color=#FF0000FF>" + s + "</color> " ;
                } else {
                    str += s + " ";
                }
				mCurTextCount += s.ToCharArray ().Length + 1;
			}
			str = str.TrimEnd (' ');
			mCurTextCount--;
		}
		// The separator adds 3 visible characters. Continuing the example, STR gives 8 + 3 + 4 - 1
		// = 14 for "ROYAL 4K / STR". With an empty first list, the line starts with the separator.
		if (item.lastApplyPermit.Length > 0) {
			str += " / " ;
			mCurTextCount += 3;
			highlight = new int[item.lastApplyPermit.Length];
			string s = string.Empty;
			for (int i = 0; i < item.lastApplyPermit.Length; i++) {
				s = GetRoyalRoadCombStr ((SevenPokerShortHand)item.lastApplyPermit [i]);
				if (s.CompareTo ("m4K") != 0 && s.CompareTo ("m4Kf") != 0 && s.CompareTo ("4K") != 0 && s.CompareTo ("4Kf") != 0 && s.CompareTo ("FUL") != 0 && s.CompareTo("JP4K") != 0 && s.CompareTo("JP4Kf") != 0) {
					str += "<color=#FF0000FF>" + s + "</color> ";
                } else {
                    str += s + " ";
                }
				mCurTextCount += s.ToCharArray ().Length + 1;
			}
			str = str.TrimEnd (' ');
			mCurTextCount--;
		}

		UpdateCombTextSize ();
		mHistoryText.text = str;

		this.item = item;
	}

	/// <summary>
	/// The checked state lives only in the enabled flag of the Image on the direct child Bkg, which
	/// must exist.
	/// </summary>
	public void SetChecked(bool state) {
		transform.Find ("Bkg").GetComponent<Image> ().enabled = state;
	}

	public bool GetChecked() {
		return transform.Find ("Bkg").GetComponent<Image> ().enabled;
	}

	private void OnDestroy()
	{
        // Listeners are removed before the button reference is cleared, since RemoveButtonEvent
        // dereferences it.
        RemoveButtonEvent();
        this.mNoText = null;
		this.mNameText = null;
		this.mRoyalText = null;
		this.mFiveKText = null;
		this.mSTRText = null;
		this.mFourKText = null;
		this.mJoinButton = null;
        this.highlight = null;
    }
	/// <summary>
	/// Must run before clicks do anything; calling it twice would register each listener twice.
	/// </summary>
	internal void Init()
	{
        SetupButtonEvent();
    }

    private void SetupButtonEvent() {
        mJoinButton.onClick.AddListener(ClickBtnJOin);
        this.mHistoryText.transform.parent.GetComponent<Button>().onClick.AddListener(ClickHistoryButton);
    }

	private void ClickBtnJOin()
	{
		print("enter room : " + name);
		MonoSingleton<SoundManager>.GetInstance ().PlayEffect (SoundType.see_g6_click);
		MonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameId.ToString(), mRoomId.ToString(), -1);
	}

	private void ClickHistoryButton()
	{
		MonoSingleton<SoundManager>.GetInstance ().PlayEffect (SoundType.see_g6_click);
		print("send room id : " + name);
		// The wait tips page opens alongside. The history page only receives the IDs when both its
		// object and its UIGame6HistoryPage component are found.
		GameObject TempPage = UIManager.OpenPage(Game6.UIGame6Config.S_GAME6_HISTORYPAGE,false);
		UIManager.OpenPage(UIManager.WaitTipsPage, false);
		if (TempPage != null)
		{
			Game6.UIGame6HistoryPage p = TempPage.GetComponent<Game6.UIGame6HistoryPage>();
			if (p != null)
			{
				p.OpenHistoryPage(mGameId, mRoomId);
			}
		}
	}

	private void RemoveButtonEvent() {
        mJoinButton.onClick.RemoveListener(ClickBtnJOin);
        this.mHistoryText.transform.parent.GetComponent<Button>().onClick.RemoveListener(ClickHistoryButton);
    }

	private void UpdateCombTextSize() {
		// Longer lines get smaller fonts: a count of 14 gives 20, and 70 gives 16. Counts above
		// 191 leave the previous font size unchanged.
		if (mCurTextCount <= 31) {
			mHistoryText.fontSize = 20;
        } else if (31 < mCurTextCount && mCurTextCount <= 63 ) {
			mHistoryText.fontSize = 18;
        } else if (63 < mCurTextCount && mCurTextCount <= 81 ) {
			mHistoryText.fontSize = 16;
        } else if (81 < mCurTextCount && mCurTextCount <= 88 ) {
			mHistoryText.fontSize = 15;
        } else if (88 < mCurTextCount && mCurTextCount <= 94 ) {
			mHistoryText.fontSize = 14;
        } else if (94 < mCurTextCount && mCurTextCount <= 111 ) {
			mHistoryText.fontSize = 12;
		} else if (111 < mCurTextCount && mCurTextCount <= 191) {
			mHistoryText.fontSize = 10;
		}
	}

}
