/*
 * Replaces up to five scene images with sprites supplied for the current game, but only when the
 * login manager reports that scene images should change. The game id defaults to the active
 * scene's name when it is left empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Swaps the scene art only when ShouldChangeSceneImages returns true at Start.
/// </summary>
public sealed class UISpecialChangeImgScp : MonoBehaviour
{
    [Header("horizontal")][SerializeField]
    private Image m_ChangeBgImg;

    [SerializeField]
    private Image m_ChangeTable0Img;

    [SerializeField]
    private Image m_ChangeTable1Img;

    [SerializeField]
    private Image m_ChangeChairImg;

    [Header("Vertical")][SerializeField]
    private Image m_ChangeBgImgV;

    [SerializeField]
    private string m_GameId = string.Empty;

    private void Start()
    {
        if (string.IsNullOrEmpty(m_GameId))
        {
            m_GameId = SceneManager.GetActiveScene().name;
        }

        if (MonoSingleton<LoginManager>.GetInstance().ShouldChangeSceneImages())
        {
            SetChangeInfo();
        }
    }

    private void SetChangeInfo()
    {
        //loadsomething for special,then change
        Sprite[] spts = MonoSingleton<Boot>.GetInstance().ShowChangeImg(m_GameId);
        // The returned array is read by position: 0 background, 1 and 2 tables, 3 chair, 4
        // vertical background; an unassigned Image or a null sprite keeps the current art.
        if(m_ChangeBgImg != null && spts[0] != null){
            m_ChangeBgImg.sprite = spts[0];			
		}

		if(m_ChangeTable0Img != null && spts[1] != null){
            m_ChangeTable0Img.sprite = spts [1];			
		}

        if(m_ChangeTable1Img != null && spts[2] != null){
            m_ChangeTable1Img.sprite = spts [2];		
		}

		if(m_ChangeChairImg != null && spts[3] != null){
            m_ChangeChairImg.sprite = spts [3];			
		}

        if(m_ChangeBgImgV != null && spts[4] != null)
        {
            m_ChangeBgImgV.sprite = spts [4];
        }
    }
}
