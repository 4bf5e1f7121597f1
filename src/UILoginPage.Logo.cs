using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public partial class UILoginPage
{
    /// <summary>Shows the logo of the address the login reply stored, when there is one.</summary>
    IEnumerator GetLogoConfiger()
    {
        string logoUrl = PlayerPrefs.GetString(SharedKeys.LogoUrl, string.Empty);
        m_URLLogo.SetActive(false);
        if (string.IsNullOrEmpty(logoUrl))
        {
            yield break;
        }
        UnityWebRequest request = UnityWebRequest.Get(logoUrl);
        yield return request.SendWebRequest();
        m_URLLogo.SetActive(request.result == UnityWebRequest.Result.Success);
        m_GetLogoCor = null;
    }
}
