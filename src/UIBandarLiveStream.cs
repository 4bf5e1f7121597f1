using UMP;
using UnityEngine;

/// <summary>
/// Live video of a Bandar table (games 8-11): the table's stream address from its game status is
/// handed to the video player (UniversalMediaPlayer), which plays it.
/// </summary>
public class UIBandarLiveStream : MonoBehaviour
{
    UniversalMediaPlayer m_UMPPlayer;

    /// <summary>
    /// Runs once, after the table's objects are created.
    /// </summary>
    internal void MyStart()
    {
        m_UMPPlayer = GetComponent<UniversalMediaPlayer>();
        if (m_UMPPlayer == null)
        {
            m_UMPPlayer = gameObject.AddComponent<UniversalMediaPlayer>();
        }
    }

    /// <summary>
    /// Only a changed address resets the media and starts it again.
    /// </summary>
    internal void SetUrlParams(string url, bool isNetaddr)
    {
        if (string.IsNullOrEmpty(url) || m_UMPPlayer.path.CompareTo(url) == 0)
        {
            return;
        }
        m_UMPPlayer.SetMedia(url, isNetaddr);
        m_UMPPlayer.Play();
    }
}
