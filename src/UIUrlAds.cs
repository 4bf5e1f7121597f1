/*
 * SetUrl stores the address. Open passes it to Application.OpenURL and then closes the page
 * through UIManager, as Close does on its own. Handlers are attached only while the box is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ad box of the login (LoginManager.OnAdUrl): its button opens the ad's address.
/// </summary>
public class UIUrlAds : MonoBehaviour
{
    [SerializeField] private Button mOpenButton;
    [SerializeField] private Button mCloseButton;

    private string mUrl = string.Empty;

    void OnEnable()
    {
        mOpenButton.onClick.AddListener(OnOpenClick);
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    void OnDisable()
    {
        mOpenButton.onClick.RemoveListener(OnOpenClick);
        mCloseButton.onClick.RemoveListener(OnCloseClick);
    }

    public void SetUrl(string url)
    {
        mUrl = url;
    }

    private void OnOpenClick()
    {
        Application.OpenURL(mUrl);
        OnCloseClick();
    }

    private void OnCloseClick()
    {
        UIManager.ClosePage(UIManager.UrlAdsPage);
    }
}
