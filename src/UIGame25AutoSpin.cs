/*
 * Turns presses on a button into spin, auto-spin and stop actions on UIGame25Root. A press records
 * its start time, and Update measures how long it has been held. On release, a hold of three
 * seconds or more toggles auto-spin, and on the object named "ButtonSpin" it also starts a spin
 * with the auto-start sound. A shorter press starts a spin on "ButtonSpin" or, on any other
 * object, requests a stop if the root is idle. HandlePointerDown and HandlePointerUp repeat the
 * same logic, and every release ends with ButtonSetActive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGame25AutoSpin : MonoBehaviour, IPointerDownHandler,IPointerUpHandler

{
    /// <summary>
    /// Holds the time the current press began, or -1 when no press is being timed; Update measures
    /// the hold only while this is set.
    /// </summary>
    private float downTime = -1f;
    /// <summary>
    /// Holds the last measured hold length in seconds. It stops growing once it reaches 3, because
    /// Update then clears downTime.
    /// </summary>
    private float upTime = -1f;
    
    /// <summary>
    /// Keeps the press start separately from downTime, because downTime is cleared at 3 s and on
    /// release, while this value still feeds the stop check.
    /// </summary>
    private float StartTime = -1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        downTime = Time.time;
        StartTime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        downTime = -1f;
        // upTime is refreshed only per frame in Update, so the hold is judged as of the last frame
        // before release. It is reset to -1 afterwards so the next press starts clean.
        if (upTime >= 3)
        {
            if (this.name == "ButtonSpin")
            {
                UIGame25Root.GetInstance().AutoSpin();
                SoundManager.GetInstance().PlayEffect(LocManager.GetInstance(). GetText(LocTextKey.NostrumGems_GAME_AUTOSTART));
            }
            // The toggle runs on every object, after the optional spin on ButtonSpin.
            if (UIGame25Root.GetInstance().IsAutoSpin())
            {
                UIGame25Root.GetInstance().SetAutoSpin(false);
            }

            else
            {
                UIGame25Root.GetInstance().SetAutoSpin(true);
            }
            
            upTime = -1;
        }

        else
        {
            if (this.name == "ButtonSpin")
            {
                UIGame25Root.GetInstance().AutoSpin();
                SoundManager.GetInstance().PlayEffect(LocManager.GetInstance(). GetText(LocTextKey.NostrumGems_GAME_START));
            }

            else if(UIGame25Root.GetInstance().stop == UIGame25Root.StopState.idle && Time.time-StartTime <= 3)
            {
                UIGame25Root.GetInstance().stop = UIGame25Root.StopState.noClick;
                UIGame25Root.GetInstance().StopCall();
            }
        }

        UIGame25Root.GetInstance().ButtonSetActive();
    }
    /// <summary>
    /// Performs the same hold measurement as Update.
    /// </summary>
    void UpdataTime()
    {
        if (downTime != -1)
        {
            upTime = Time.time - downTime;
            if (upTime >= 3)
            {
                downTime = -1;
                
            }
        }
    }

    /// <summary>
    /// Has the same logic as OnPointerUp and can be called directly with an event.
    /// </summary>
    public void HandlePointerUp(PointerEventData eventData)
    {
        downTime = -1f;
        if (upTime >= 3)
        {
            if (this.name == "ButtonSpin")
            {
                UIGame25Root.GetInstance().AutoSpin();
                SoundManager.GetInstance().PlayEffect(LocManager.GetInstance(). GetText(LocTextKey.NostrumGems_GAME_AUTOSTART));
            }
            if (UIGame25Root.GetInstance().IsAutoSpin())
            {
                UIGame25Root.GetInstance().SetAutoSpin(false);
            }

            else
            {
                UIGame25Root.GetInstance().SetAutoSpin(true);
            }
            
            upTime = -1;
        }

        else
        {
            if (this.name == "ButtonSpin")
            {
                UIGame25Root.GetInstance().AutoSpin();
                SoundManager.GetInstance().PlayEffect(LocManager.GetInstance(). GetText(LocTextKey.NostrumGems_GAME_START));
            }

            else if(UIGame25Root.GetInstance().stop == UIGame25Root.StopState.idle && Time.time-StartTime <= 3)
            {
                UIGame25Root.GetInstance().stop = UIGame25Root.StopState.noClick;
                UIGame25Root.GetInstance().StopCall();
            }
        }

        UIGame25Root.GetInstance().ButtonSetActive();
    }
    void InitButtonSet()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if(downTime != -1)
        {
            upTime = Time.time - downTime;
            if (upTime >= 3)
            {
                downTime = -1;
                
            }
        }
    }

    /// <summary>
    /// Does the same as OnPointerDown.
    /// </summary>
    public void HandlePointerDown(PointerEventData eventData)
    {
        downTime = Time.time;
        StartTime = Time.time;
    }
}
