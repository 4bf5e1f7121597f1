/*
 * Shows one row of the BanderQ room list and sends the player into that room when the row is
 * clicked. Init fills the row from a room record: it sets the ID, player count and money texts,
 * alternates the background sprite by row position and shrinks the font when amounts are large.
 * RenserMRoomList later updates only the player count from the stored record.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UIRoomBanderQPageItem : MonoBehaviour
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


    //房间数据

    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    private enRoomType mRoomtype = enRoomType.enRoomType_Smallest;

    public UIRoomBanderQPage.RoomInfo mFixRoomInfo;

    void Update()
    {

    }

    /// <summary>
    /// Adding the listener here and removing it in OnDisable keeps exactly one handler attached
    /// across enable and disable cycles.
    /// </summary>
    void OnEnable()
    {
        ////增加监听
        mPlayItemButton.onClick.AddListener(OnClickPlayItemButton);
    }

    void OnDisable()
    {
        ////去掉监听
        mPlayItemButton.onClick.RemoveListener(OnClickPlayItemButton);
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

    void Start()
    {

    }

    public void RenserMRoomList()
    {
        if (mFixRoomInfo != null)
        {
            mTableMemberCountText.text = mFixRoomInfo.playerCount + "/" + mFixRoomInfo.playerLimit;
        }
    }

    void OnClickPlayItemButton()
    {
        //播放按钮声音
        SoundManager.GetInstance().PlayEffect(SoundPath.BANDERQ_UICLICK);
        //去房间
        LobbyManager.GetInstance().EnterRoom(mGameID, mRoomID, -1);

    }

    public void Init(string gameID, UIRoomBanderQPage.RoomInfo fixRoomInfo, int i)
    {
        mFixRoomInfo = fixRoomInfo;
        mGameID = gameID;
        mRoomID = fixRoomInfo.roomId; ;
        mRoomtype = (enRoomType)fixRoomInfo.gameCoinType;
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        // Requires the room ID to have an integer from its third character on; otherwise Substring
        // or int.Parse throws and the rest of Init does not run.
        int num = int.Parse(mRoomID.Substring(2));
        string str = string.Empty;
        str = mRoomID.ToString();
        mTableText.text = str;
        mTableMemberCountText.text = fixRoomInfo.playerCount + "/" + fixRoomInfo.playerLimit;
        // Even positions use btnList[0] and odd positions use btnList[1], so btnList needs at
        // least two sprites.
        if (i % 2 == 0)
        {
            this.transform.GetComponent<Image>().sprite = btnList[0];
        }
        else
        {
            this.transform.GetComponent<Image>().sprite = btnList[1];
        }
        mBounderText.text = MoneyFormat.Format(fixRoomInfo.topCoin);
        mMinText.text = MoneyFormat.Format(fixRoomInfo.lowerLimit);
        mMaxText.text = MoneyFormat.Format(fixRoomInfo.toppestLimit);
        // Font size tiers: if topCoin is over 10,000,000 all three texts use size 14. Otherwise,
        // if any of the three amounts is over 1,000,000 they use 16, and if none is they use 20.
        // For example, a topCoin of 5,000,000 gives 16.
        if (fixRoomInfo.topCoin > 10000000)
        {
            mMinText.fontSize = 14;
            mMaxText.fontSize = 14;
            mBounderText.fontSize = 14;
        }

        else if (fixRoomInfo.lowerLimit > 1000000 || fixRoomInfo.toppestLimit > 1000000 || fixRoomInfo.topCoin > 1000000)
        {
            mMinText.fontSize = 16;
            mMaxText.fontSize = 16;
            mBounderText.fontSize = 16;
        }
        else
        {
            mMinText.fontSize = 20;
            mMaxText.fontSize = 20;
            mBounderText.fontSize = 20;
        }
    }
}
