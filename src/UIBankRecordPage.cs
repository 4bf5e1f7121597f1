/*
 * Shows bank records in two steps. OpenBankRecordPage stores the click type, listens on the record
 * command that type selects, shows the wait page and asks for page 1. OnRecords closes the wait
 * page, clears the rows and builds one row per record, showing a row's click control only in a day
 * list. OnDisable drops the listener, so the page has to be opened again after it is disabled.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bank day records: one row per day (date and total); a click on a row (UIBankRecordPageWlClick)
/// asks for that day's records, which replace the rows.
/// </summary>
public class UIBankRecordPage : MonoBehaviour
{
    [SerializeField] private Button mBackButton;
    [SerializeField] private GameObject mItemTemplate;
    [SerializeField] private GameObject mItemContent;

    private UIBankRecordPageWlClick.eClickType mClickType;

    /// <summary>
    /// Adding and removing the listener both go through this property, so mClickType must not
    /// change between OpenBankRecordPage and OnDisable, or the removal targets the other command.
    /// </summary>
    private int RecordCmd
    {
        get { return mClickType == UIBankRecordPageWlClick.eClickType.NumberGame ? (int)enMSGID.CMD_BANK_DAY_RECORD_NUMBERGAME : (int)enMSGID.CMD_BANK_DAY_RECORD; }
    }

    void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClick);
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
        LMNetManager.RemoveEventListener((enMSGID)RecordCmd, new LMNetManager.dMessageHandler(OnRecords));
    }

    /// <summary>Opens the page on the list of days.</summary>
    internal void OpenBankRecordPage(UIBankRecordPageWlClick.eClickType clickType)
    {
        mClickType = clickType;
        LMNetManager.AddEventListener((enMSGID)RecordCmd, new LMNetManager.dMessageHandler(OnRecords));
        UIManager.OpenPage(UIManager.WaitTipsPage, false);
        if (clickType == UIBankRecordPageWlClick.eClickType.NumberGame)
            MonoSingleton<LobbyManager>.GetInstance().NtfReplaySPagesSeperate(RecordCmd, string.Empty, 1);
        else
            MonoSingleton<LobbyManager>.GetInstance().NtfReplaySPages(RecordCmd, string.Empty, 1);
    }

    /// <summary>Days (empty date) get clickable rows; a day's records do not.</summary>
    private void OnRecords(MNetMsg msg)
    {
        UIManager.ClosePage(UIManager.WaitTipsPage);
        SC_CMD_BANK_DAY_RECORD reply = msg.Parse<SC_CMD_BANK_DAY_RECORD>();
        // Rows are cleared before the null check, so an empty reply leaves an empty list rather
        // than the old rows.
        for (int i = mItemContent.transform.childCount - 1; i >= 0; i--)
            GameObject.Destroy(mItemContent.transform.GetChild(i).gameObject);
        if (reply.body == null || reply.body.records == null)
            return;
        // An empty or null date marks the day list; a reply for one day carries its date, and its
        // rows get no click control.
        bool isDayList = string.IsNullOrEmpty(reply.body.date);
        for (int i = 0; i < reply.body.records.Length; i++)
        {
            GameObject row = Instantiate(mItemTemplate);
            row.SetActive(true);
            row.transform.SetParent(mItemContent.transform);
            // SetParent keeps the world position by default, which can change the scale; resetting
            // it keeps each row at the template's size.
            row.transform.localScale = Vector3.one;
            row.transform.Find("time").GetComponent<Text>().text = reply.body.records[i].time;
            row.transform.Find("amount").GetComponent<Text>().text = reply.body.records[i].nominal;
            UIBankRecordPageWlClick click = row.GetComponentInChildren<UIBankRecordPageWlClick>(true);
            if (click != null)
            {
                click.SetClickType(mClickType);
                click.gameObject.SetActive(isDayList);
            }
        }
    }

    private void OnBackClick()
    {
        LobbyManager.destroyPage(LobbyManager.UIBankRecordPageKey);
    }
}
