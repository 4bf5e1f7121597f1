/*
 * One row of the history list: initialize parses a JSON game record and shows its time as
 * month-day and hour:minute, while select and deSelect toggle the highlight image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UIGame14HistoryPageItem : MonoBehaviour
{
    [SerializeField]
    private Image mSelectImage;
    [SerializeField]
    private Text mDateText;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //调用者需要保证不为null
    public void select()
    {
        mSelectImage.gameObject.SetActive(true);
    }

    public void deSelect()
    {
        mSelectImage.gameObject.SetActive(false);
    }

    public void initialize(string itemData)
    {
        Big2Proto.GameHistory gameHistory = JsonUtility.FromJson<Big2Proto.GameHistory>(itemData);
        DateTime dateTimeBase = new DateTime(1970, 1, 1);
        // time is read as seconds since the 1970 epoch, then shifted by a fixed 7 hours, so a time
        // of 3600 displays 08:00.
        dateTimeBase = dateTimeBase.AddSeconds(gameHistory.time);
        dateTimeBase = dateTimeBase.AddHours(7);
        mDateText.text = dateTimeBase.ToString("MM-dd    HH:mm");
    }
}
