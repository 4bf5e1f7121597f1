/*
 * Shows one room entry in a room list and enters that room when clicked. SetItemInfo copies the
 * room record into the labels and keeps the game and room IDs for the click handler. The click
 * plays a UI sound and asks LobbyManager to enter the room.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIRoomDuominoPageItem : MonoBehaviour
{
    [SerializeField] private Button mRoomPageItemButton;
    [SerializeField] private Text mIndexText;
    [SerializeField] private Text mTableMemberCountText;
    [SerializeField] private Text mBlindText;
    [SerializeField] private Text mMinMaxText;
    [SerializeField] private GameObject mFastImg;
    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    public UIRoomDuominoPage.FixRoomInfo mFixRoomInfo;
    private RoomItemType mRoomtype = RoomItemType.enRoomType_Smallest;

    public void RefreshTable()
    {
        // The counts come from the stored mFixRoomInfo, so that must be updated before this call.
        mTableMemberCountText.text = mFixRoomInfo.curPerson + "/" + mFixRoomInfo.maxPerson;
    }

    private void OnEnable()
    {
        // Adding here and removing in OnDisable keeps one listener per enabled period, so toggling
        // the object does not stack clicks.
        mRoomPageItemButton.onClick.AddListener(OnRoomPageItemButtonClick);
    }

    private void OnRoomPageItemButtonClick()
    {
        MonoSingleton<SoundManager>.GetInstance().PlayEffect(SOUND_TYPE.UI);
        MonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameID, mRoomID, -1L);
    }

    private void OnDisable()
    {
        mRoomPageItemButton.onClick.RemoveListener(OnRoomPageItemButtonClick);
    }

    public void SetItemInfo(string gameId, UIRoomDuominoPage.FixRoomInfo fixInfo)
    {
        mFixRoomInfo = fixInfo;
        mGameID = gameId;
        mRoomID = fixInfo.roomId;
        mRoomtype = (RoomItemType) fixInfo.roomType;
        // int.Parse throws a FormatException if roomId is not numeric.
        var num = int.Parse(mRoomID);
        var text = string.Empty;
        // Pads the room number to three digits: 7 becomes "007", 42 becomes "042", and 123 stays
        // "123".
        if (num < 10)
            text = "00" + num.ToString();
        else if (num >= 10 && num < 100)
            text = "0" + num.ToString();
        else
            text = num.ToString();
        mIndexText.text = text;
        mTableMemberCountText.text = fixInfo.curPerson + "/" + fixInfo.maxPerson;
        mBlindText.text = "Blind:" + MoneyFormat.Format(fixInfo.blind, 1);
        long num2 = fixInfo.minCoin;
        long num3 = fixInfo.maxBet;
        var text2 = "Min/Max:" + MoneyFormat.Format(num2, 1) + "/" + MoneyFormat.Format(num3, 1);
        mMinMaxText.text = text2;
        if (fixInfo.isFast)
            mFastImg.gameObject.SetActive(true);
        else
            mFastImg.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        mRoomPageItemButton = null;
        mIndexText = null;
        mTableMemberCountText = null;
        mBlindText = null;
        mMinMaxText = null;
    }

    private void Start()
    {
    }
}
