/*
 * Switches the screen between landscape and portrait and shows the matching one of two UI roots.
 * SetScreenMode and SetScreenModeToOutSide run the same steps. Each resolves any unassigned root
 * by child path, choosing between two hierarchy layouts by whether a child named Canvas_H exists.
 * Each then sets Screen.orientation and the autorotate flags, stores the choice under the
 * PlayerPrefs key Screen (1 landscape, 2 portrait) and toggles the roots. OnEnable reads the key
 * back, so the last choice is restored whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public partial class UIWhirlSet : MonoBehaviour
{
    [SerializeField] GameObject m_HorizontalGo;
    [SerializeField] GameObject m_VerticalGo;
    /// <summary>
    /// First Camera found each time the object is enabled.
    /// </summary>
    Camera cam;

    public void SetScreenMode(bool screen)
    {

        // Without a Canvas_H child the roots live under CanvasH and CanvasV; each path must exist,
        // because Find returns null for a missing path and reading .gameObject on it throws.
        if (transform.Find("Canvas_H") == null)//场景3特殊获取组件
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("CanvasH/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("CanvasV/Root_V").gameObject;
            }
        }
        else//其他场景
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("Canvas_H/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("Canvas_H (1)/Root_V").gameObject;
            }
        }
       
        if (screen)
        {
            // Locks to landscape by allowing only the two landscape autorotations; the portrait
            // branch does the reverse.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            // Stored so that OnEnable can restore this mode the next time.
            PlayerPrefs.SetInt("Screen", 1);
        }
        else
        {
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            PlayerPrefs.SetInt("Screen", 2);
        }
        // After each call exactly one of the two roots is active.
        m_HorizontalGo.SetActive(screen);
        m_VerticalGo.SetActive(!screen);

    }

    void OnEnable()
    {
        cam = FindObjectOfType<Camera>();
        // Any stored value other than 2, including the 0 returned when the key was never set,
        // selects landscape.
        if (PlayerPrefs.GetInt("Screen") == 2)
        {
            SetScreenMode(false);
        }
        else
        {
            SetScreenMode(true);
        }
    }


    #region//外部调用 
    /// <summary>
    /// Performs the same root lookup, orientation change, PlayerPrefs write and root switch as
    /// SetScreenMode.
    /// </summary>
    public void SetScreenModeToOutSide(bool screen)
    {
        if (transform.Find("Canvas_H") == null)//场景3特殊获取组件
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("CanvasH/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("CanvasV/Root_V").gameObject;
            }
        }
        else//其他场景
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("Canvas_H/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("Canvas_H (1)/Root_V").gameObject;
            }
        }
        if (screen)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            PlayerPrefs.SetInt("Screen", 1);
        }
        else
        {
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            PlayerPrefs.SetInt("Screen", 2);
        }
        m_HorizontalGo.SetActive(screen);
        m_VerticalGo.SetActive(!screen);
    }
    #endregion
}
