/*
 * Shows a localized string in the UI Text on the same GameObject, refreshing on Start, OnEnable,
 * each setter, onLocLanguageChange and onLocUpdateResource. A positive locID takes priority;
 * otherwise the locType field is looked up through the LocManager singleton.
 */
using UnityEngine;

public class UGUIGame10LocText : MonoBehaviour
{
    /// <summary>
    /// Every setter writes here, so once it is positive, locType is ignored.
    /// </summary>
    public int locID;
    public LocalizationID locType;

    void Start()
    {
        updateText();
        
    }

    void OnEnable()
    {
        updateText();  
        
    }


    public void setLocType(LocalizationID lid)
    {
        // Writes locID, not locType; if lid casts to zero or below, the lookup falls back to the
        // locType field.
        locID = (int)lid;
        updateText();
    }




    public void updateText()
    {
        string destName = string.Empty;

        // Example: locID 0 with locType set uses locType's text.
        if (locID > 0)
        {
            destName = MonoSingleton<LocManager>.GetInstance().GetText((LocalizationID)locID);
        }
        else
        {
            destName = MonoSingleton<LocManager>.GetInstance().GetText(locType);
        }


        // A null or empty result clears the text rather than leaving stale text; "<br>" markers
        // become newlines.
        if (destName != null && destName.Length > 0)
        {
            GetComponent<UnityEngine.UI.Text>().text = destName.Replace("<br>","\n");
        }
        else
        {
            GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        }
    }

    public void setLocInt(int did)
    {
        locID = did;
        updateText();
    }

    /// <summary>
    /// Repeats updateText's lookup and assignment.
    /// </summary>
    public void setLoc()
    {
        string destName = string.Empty;

        if (locID > 0)
        {
            destName = MonoSingleton<LocManager>.GetInstance().GetText((LocalizationID)locID);
        }
        else
        {
            destName = MonoSingleton<LocManager>.GetInstance().GetText(locType);
        }


        if (destName != null && destName.Length > 0)
        {
            GetComponent<UnityEngine.UI.Text>().text = destName.Replace("<br>", "\n");
        }
        else
        {
            GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        }
    }

    void onLocLanguageChange()
    {
        updateText();
    }

    void onLocUpdateResource()
    {
        updateText();
    }

    public void setLocIDValue(int id)
    {
        locID = id;
        updateText();
    }

    public void setLocTypeValue(LocalizationID lid)
    {
        locID = (int)lid;
        updateText();
    }
}
