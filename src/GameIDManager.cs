/*
 * Fills a header panel's three Text fields with the ante, player id and device time, and records
 * the current room type when data is reset. Its click and apply handlers here do nothing; they are
 * virtual so derived classes can override them.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameIDManager : MonoBehaviour {

    [HideInInspector]
    public int curRoomType;
    public Text anteText;
    public Text dTimee;
    public Text pId;

    public virtual void ClickNoZhuZiButtonEvent(int roomType)
    {

    }

    /// <summary>
    /// ante is formatted by MoneyFormat before display, while the player id and device time
    /// are shown as given.
    /// </summary>
    public virtual void InitIdData(int ante, string playerId,string deviceTime)
    {
        anteText.text = MoneyFormat.Format(ante);
        pId.text = playerId;
        dTimee.text = deviceTime;
        // anchoredPosition is relative to the anchors and is overwritten on every call, replacing
        // any placement set in the scene.
        dTimee.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
    }

    public virtual void JiTouApplyEvent(int roomType)
    {
    }

    public virtual void FourApplyEvent(int roomType)
    {
    }

    public virtual void ClickNormallyEvent()
    {
    }
    public virtual void Click5050Event()
    {
    }
  
    public virtual void ClickZhiXuanEvent()
    {
    }

    public virtual void ClickZuXuanEvent()
    {
    }

    public virtual void ClickDqxEvent()
    {
    }

    public virtual void ClickKbjEvent()
    {
    }

    public virtual void ClickFourAll(LotteryProto.oneRoom fourAll)
    {
    }

    //清除所有数字
    public virtual void ResetAllData(int roomType)
    {
        // An override that skips base leaves curRoomType unchanged.
        curRoomType = roomType;
    }

    public virtual void ClickNagaEvent(int count)
    {

    }

    public virtual void ClickFirstEvent(bool b)
    {
    }

    public virtual void ClickShioDefaultEvent()
    {
       
    }
}
