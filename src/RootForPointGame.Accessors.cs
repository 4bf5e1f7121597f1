using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The point game's table (Domino QiuQiu on the 3D table, skin 11, game "5"), the rest of the class:
/// the instance, the entered room's ids and stakes, the seat layouts, and what its seats and pages
/// read from it (user-bar choice, chip and card art, number animations, tips, chat page).
/// </summary>
public partial class RootForPointGame : MonoBehaviour
{
	public const string MOVEHIS_KEY_NAME = "{name}";
	public const string MOVEHIS_KEY_MONEY = "{money}";
	public const string MOVEHIS_KEY_CARD = "{card}";
	public const string MOVEHIS_KEY_CARDTYPE = "{cardtype}";
	public const string MOVEHIS_KEY_FEE = "{fee}";
	public const string CHECK_CARD_KEY_TIME = "{time}";

	/// <summary>
	/// Rows are indexed by mMaxPlayer (0..7) and columns by seat (0..6); a 1 shows that seat.
	/// mMaxPlayer outside 0..7 throws IndexOutOfRangeException in SetVirtualPlayerEnable.
	/// </summary>
	public static int[,] mSetOpenSet = new int[8, 7]
	{
		{
			0,
			0,
			0,
			0,
			0,
			0,
			0
		},
		{
			1,
			0,
			0,
			0,
			0,
			0,
			0
		},
		{
			1,
			0,
			0,
			1,
			0,
			0,
			0
		},
		{
			1,
			0,
			0,
			1,
			1,
			0,
			0
		},
		{
			1,
			0,
			0,
			1,
			1,
			1,
			0
		},
		{
			1,
			1,
			0,
			1,
			1,
			0,
			1
		},
		{
			1,
			1,
			1,
			1,
			1,
			1,
			0
		},
		{
			1,
			1,
			1,
			1,
			1,
			1,
			1
		}
	};

	private static RootForPointGame _instance;

	public string mGameID = "5";

	public int mCurSitNum = -1;

	/// <summary>The pre-selected action of the user bar (0 none).</summary>
	public int cUserBarIndex;

	private int mLogicSeq;

	private int mMaxPlayer = 5;

	private int mZhuangJiaChair = -1;

	[SerializeField]
	private Sprite[] mChipsImage;

	[SerializeField]
	private Sprite[] mOpenPokerSprites;

	[SerializeField]
	private Texture[] cardForntTexture;

	[SerializeField]
	private GameObject[] mPlayerFivePtn;

	[SerializeField]
	private GameObject[] mPlayerSevenPtn;

	[SerializeField]
	private Text mMainPotValueText;

	public static RootForPointGame GetInstance()
	{
		return _instance;
	}

	public static RootForPointGame GetRoomData()
	{
		return _instance;
	}

	/// <summary>The page on top, where the other player's info page opens.</summary>
	public static GameObject GetOtherInfoUIMediator()
	{
		return UIManager.GetTopPage();
	}

	private void Awake()
	{
		_instance = this;
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public int GetLogicSeq()
	{
		return this.mLogicSeq;
	}

	public string GetRoomId()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		return room == null ? string.Empty : room.roomInfo.roomId;
	}

	public int GetSmallBlind()
	{
		return (int)this.GetRoomSmallBlind();
	}

	/// <summary>The small blind of the entered room (its FixRoomTexasInfo).</summary>
	public long GetRoomSmallBlind()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		if (room == null || string.IsNullOrEmpty(room.roomInfo.fixRoomPrivate))
		{
			return 0L;
		}
		return JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(room.roomInfo.fixRoomPrivate).smallBlind;
	}

	/// <summary>The seats of the entered room (5 or 7).</summary>
	public int GetRoomSeatCount()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body room = MonoSingleton<LobbyManager>.GetInstance().GetEnterRoomBody();
		return room == null ? this.mMaxPlayer : room.roomInfo.maxmember;
	}

	/// <summary>The anchor of a seat at a five-seat table.</summary>
	public GameObject GetFiveSeatAnchor(int position)
	{
		return this.mPlayerFivePtn[position];
	}

	/// <summary>The anchor of a seat at a seven-seat table.</summary>
	public GameObject GetSevenSeatAnchor(int position)
	{
		return this.mPlayerSevenPtn[position];
	}

	public bool IsBanker(int chair)
	{
		return chair >= 0 && chair == this.mZhuangJiaChair;
	}

	public void SetuserBarIndex(int index)
	{
		this.cUserBarIndex = index;
	}

	public void ShowTip(string text)
	{
		GameObject tips = UIManager.OpenPage(UIManager.GetTipsPagePath());
		if (tips != null)
		{
			tips.GetComponent<UITipsPage>().OpenTipsPage(text, 1f);
		}
	}

	public void oph(string text)
	{
		this.ShowTip(text);
	}

	/// <summary>The chat page shows its chat (true) or the moves (false): the next opening starts there.</summary>
	public void HandleChatModule(bool open)
	{
		this.ClickChatPageIsChat(open);
	}

	/// <summary>A face-up domino tile by its pips (index 0 the back).</summary>
	public Sprite GetOpenPoker(int index)
	{
		return this.mOpenPokerSprites[index];
	}

	public Texture GetOpenMesh(int index)
	{
		return this.cardForntTexture[index];
	}

	public Text getMainPotValueLink(bool sidePot)
	{
		return this.mMainPotValueText;
	}

	/// <summary>The chip picture for an amount: one picture a power of ten, the last for all above.</summary>
	public int getMainPotChipIndex(long count)
	{
		int index = 0;
		for (long value = Math.Max(count, 1L) / 10L; value > 0 && index < this.mChipsImage.Length - 1; value /= 10L)
		{
			index++;
		}
		return index;
	}

	public Sprite getMainPotChipImg(int index)
	{
		return this.mChipsImage[index];
	}

	public Texture GetHeadTexture(string url)
	{
		int headId;
		Sprite head = int.TryParse(url, out headId) ? UIManager.GetHeadSprite(headId) : null;
		return head == null ? null : head.texture;
	}

	public void setChipsText(long count, Text text)
	{
		text.text = MoneyFormat.Format(count);
	}

	public void countChipsTween(long count, Text text, bool padZero, bool format, Action onStep, float duration)
	{
		this.PlayNumberAnimation(count, text, padZero, format, onStep, duration);
	}

	/// <summary>Counts the text from 0 up to the amount over the duration, calling onStep at each step.</summary>
	public void PlayNumberAnimation(long count, Text text, bool padZero, bool format, Action onStep, float duration)
	{
		DOTween.To((float value) =>
		{
			// the table may have been left before the count ends
			if (text == null)
			{
				return;
			}
			long step = (long)value;
			text.text = format ? MoneyFormat.Format(step) : step.ToString();
			if (onStep != null)
			{
				onStep();
			}
		}, 0f, count, duration);
	}
}
