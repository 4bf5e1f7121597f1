/*
 * Fills one room-list row from a room info object and enters that room when its button is clicked.
 * Init sets the texts and picks a background sprite from the room id's parity. SetRoomInfo later
 * refreshes only the member count. OnEnable and OnDisable pair the click listener.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIRoomBanderDaDuPageItem : MonoBehaviour
{
    [SerializeField]
    private Button mPlayItemButton;
    [SerializeField]
    private Text mTableText;
    [SerializeField]
    private Text mTableMemberCountText;
    [SerializeField]
    private Text mBounderText;
    [SerializeField]
    private Text mMinText;
    [SerializeField]
    private Text mMaxText;
    [SerializeField]
    private Sprite[] btnList;
    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    private MahjongRoomType mRoomtype = MahjongRoomType.enRoomType_Smallest;

    public UIRoomBanderDaDuPage.RoomInfo mFixRoomInfo;
    public void Init(string gameID, UIRoomBanderDaDuPage.RoomInfo mFixRoomInfo)
    {
        this.mFixRoomInfo = mFixRoomInfo;
        mGameID = gameID;
        mRoomID = mFixRoomInfo.roomId;
        mRoomtype = (MahjongRoomType)mFixRoomInfo.roomType;

        // The room id from its third character on must parse as an integer, or int.Parse throws.
        int i = int.Parse(mRoomID.Substring(2));
        string tableID = string.Empty;
        tableID = mRoomID.ToString();

        // Even numbers get btnList[1] and odd numbers btnList[0]: a suffix of 7 picks btnList[0].
        if (i % 2 == 0)
        {
            transform.GetComponent<Image>().sprite = btnList[1];
        }
        else
        {
            transform.GetComponent<Image>().sprite = btnList[0];
        }
        mTableText.text = tableID;
        mTableMemberCountText.text = mFixRoomInfo.curPeople + "/" + mFixRoomInfo.totalPeople;
        mBounderText.text = MoneyFormat.Format(mFixRoomInfo.reset2y);

        mMinText.text = MoneyFormat.Format(mFixRoomInfo.limitMin);
        mMaxText.text = MoneyFormat.Format(mFixRoomInfo.limitMax);
        // If any one of the three values exceeds 1,000,000, all three texts shrink to 18 together.
        // For example, limitMax 2,000,000 with the others small still gives 18 throughout.
        if (mFixRoomInfo.limitMin > 1000000 || mFixRoomInfo.limitMax > 1000000 || mFixRoomInfo.reset2y > 1000000)
        {
            mMinText.fontSize = 18;
            mMaxText.fontSize = 18;
            mBounderText.fontSize = 18;
        }
        else
        {
            mMinText.fontSize = 20;
            mMaxText.fontSize = 20;
            mBounderText.fontSize = 20;
        }
    }

    public void SetRoomInfo()
    {

        // Rereads the people counts from the stored room info, so the count only changes if that
        // object was updated after Init.
        if (mFixRoomInfo != null)
        {
            mTableMemberCountText.text = mFixRoomInfo.curPeople + "/" + mFixRoomInfo.totalPeople;
        }
    }

    // Use this for initialization
    void Start()
    {
          
    }


    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        mPlayItemButton = null;
        mBounderText = null;
        mMaxText = null;
        mMinText = null;
        mTableMemberCountText = null;
        mTableText = null;
    }

    void OnEnable()
    {
        // Adding on enable and removing on disable keeps one listener attached per active period.
        mPlayItemButton.onClick.AddListener(OnClickPlayItem);
    }

    private void OnClickPlayItem()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SoundName.SE_CLICK);
        // Uses the game and room ids stored by Init.
        MonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameID, mRoomID, -1);
    }

    void OnDisable()
    {
        mPlayItemButton.onClick.RemoveListener(OnClickPlayItem);
    }
}
