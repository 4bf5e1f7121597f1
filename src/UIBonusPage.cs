/*
 * Runs the bonus page: while it is enabled, its back button plays a click sound and closes the
 * page through UIManager, and its share button plays a sound and only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBonusPage : MonoBehaviour {
	[SerializeField]
	private Button	mBackButton;

	[SerializeField]
	private Button  mShareButton;

	private void OnDestroy()
	{
		mBackButton = null;
		mShareButton = null;
	}

	void Start () {
		
	}

	void OnEnable()
	{
		// Listeners are added here and removed in OnDisable, so toggling the page never stacks
		// duplicate handlers on either button.
		mBackButton.onClick.AddListener (HandleBackButtonClicked);
		mShareButton.onClick.AddListener (HandleWebGLShareButtonClicked);
	}

	void OnDisable()
	{
		mBackButton.onClick.RemoveListener (HandleBackButtonClicked);
		mShareButton.onClick.RemoveListener (HandleWebGLShareButtonClicked);
	}

	private void HandleBackButtonClicked()
	{
		Debug.Log ("关闭Bonus");
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(ASSET_SOUNDS.BUTTON_CLICK);
		UIManager.ClosePage(UIManager.BonusPage);
	}

	private void HandleWebGLShareButtonClicked()
	{
		MonoSingleton<SoundManager>.GetInstance().PlayEffect(ASSET_SOUNDS.BULL_HONG);
		Debug.Log ("分享");
	}


	public void UpdateUI() {
	}
}
