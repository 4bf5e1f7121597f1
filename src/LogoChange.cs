/*
 * MonoBehaviour exposing two logo GameObject slots, whose Awake compares the app identifier with
 * LoginManager.NORMAL_APP_LIVE_ID and excludes the Windows player.
 */
using UI;
using UnityEngine;
using Terracotta;
using DG.Tweening;

public class LogoChange : MonoBehaviour
{
	private void Awake()
	{
		if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
		{
		}
	}

	public GameObject mGlxLogo;

	public GameObject mOldLogo;
}
