/*
 * Closes the wait overlay through UIManager eight seconds after Start; OpenWaitTipsPage does
 * nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIWaitTipsPage : MonoBehaviour
{
	private float mOpenTime;

	private void Start()
	{
		this.mOpenTime = Time.time;
	}

	private void Update()
	{
		if (Time.time - this.mOpenTime > 8f)
		{
			UIManager.ClosePage(UIManager.WaitTipsPage);
		}
	}

	private void OnDestroy()
	{
	}

	private void OnDisable()
	{
	}

	private void OnEnable()
	{
	}

	public void OpenWaitTipsPage()
	{
	}
}
