/*
 * Shows the connection-error notice once, after the page has been active for more than three
 * seconds; the timer is set in Awake and set again in Start.
 */
using UnityEngine;


public class UINetworkPage : MonoBehaviour
{
    float mStartTimer;
    /// <summary>
    /// Becomes true when the notice opens; nothing here clears it, so the notice opens at most once
    /// per component.
    /// </summary>
    bool mTimeoutShown;

    void Awake()
    {
        this.mStartTimer = Time.time;
    }

    void Update()
    {
        // Once three seconds have passed this opens the timeout dialog a single time.
        if (!this.mTimeoutShown && Time.time - this.mStartTimer > 3f)
        {
            this.mTimeoutShown = true;
            Debug.LogError("abc");
            // The notice key is the language id's integer value converted to a string.
            GameManager.ShowNotice(((int)LanguageId.KEY_LOGINPAGE_CONNECT_ERROR).ToString(), GameManager.BOXTIPTYPE.enType_Box);
        }
    }



    void Start ()
    {
        this.mStartTimer = Time.time;
    }

    void Preload()
    {
	
    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
       
    }

    void OnDestroy()
    {
      
    }

    public void Clean()
    {
       
    }
}
