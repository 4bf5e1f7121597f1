/*
 * Fills the attached Text from LocManager, refreshing on Start, on each enable, and on every
 * setter call. A positive locID takes precedence over locType. "<br>" is turned into newlines, and
 * a null or empty result clears the text.
 */
using UnityEngine;
using UnityEngine.UI;


public class UGUIGame5LocText : MonoBehaviour
{
    public int locID;
    public LanguageId locType;

    public void Refresh()
    {
        var text = string.Empty;
        if (locID > 0)
            text = MonoSingleton<LocManager>.GetInstance().GetText((LanguageId) locID);
        else
            text = MonoSingleton<LocManager>.GetInstance().GetText(locType);
        if (text != null && text.Length > 0)
            GetComponent<Text>().text = text.Replace("<br>", "\n");
        else
            GetComponent<Text>().text = string.Empty;
    }

    public void SetLocID(int iD)
    {
        locID = iD;
        Refresh();
    }

    public void SetLocType(LanguageId type)
    {
        // SetLocType writes into locID, so a positive value overrides locType on later refreshes.
        locID = (int) type;
        Refresh();
    }

    private void Start()
    {
        Refresh();
    }

    private void OnEnable()
    {
        Refresh();
    }
}
