/*
 * Shows a short text notice and grows its image's vertical scale to 1 over a quarter second. The
 * page then closes itself through UIManager once mCloseCD seconds have passed since Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UITipsPage : MonoBehaviour
{
	[SerializeField]
	private Text mContentText;

	[SerializeField]
	private Image mContentImage;

	private float mCloseCD = 1f;

	private float mStartPlayTime;

	public void OpenTipsPage(string content, float closeTime = 1f)
	{
		this.mContentText.text = content;
		this.mCloseCD = closeTime;
		this.mContentImage.rectTransform.DOScaleY(1f, 0.25f).SetEase(Ease.OutQuad).OnComplete(delegate
		{
		});
		Debug.LogError("OpenTipsPage:" + content + closeTime.ToString());
	}

	private void OnDestroy()
	{
		this.mContentText = null;
		this.mContentImage = null;
	}

	private void OnDisable()
	{
	}

	private void OnEnable()
	{
	}

	private void Update()
	{
		// Timing starts in Start, not in OpenTipsPage; closeTime defaults to one second.
		if (Time.time - this.mStartPlayTime > this.mCloseCD)
		{
			UIManager.ClosePage(UIManager.GetTipsPagePath());
		}
	}

	private void Start()
	{
		this.mStartPlayTime = Time.time;
	}
}
