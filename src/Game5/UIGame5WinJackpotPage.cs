using UnityEngine;
using UnityEngine.UI;

/// <summary>The Domino jackpot win banner: shows the amount won, then closes after the given time.</summary>
public class UIGame5WinJackpotPage : MonoBehaviour
{
    [SerializeField]
    private Text mContentText;

    public void SetJackpotText(long amount, float duration)
    {
        gameObject.SetActive(true);
        if (mContentText != null)
        {
            mContentText.text = amount.ToString("N0");
        }
        CancelInvoke("Close");
        Invoke("Close", duration);
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }
}
