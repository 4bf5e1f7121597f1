/*
 * Plays a chip-gain effect. A chip amount appears at a target point and flies back to the image's
 * resting position over 1.5 seconds. When the flight ends, the player's gold is set to the final
 * amount. The component reparents itself under mFather if needed and remembers which player the
 * current play is for.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UIGame4GetChipsAnimation : MonoBehaviour
{
	[SerializeField]
	private Transform mFather;

	[SerializeField]
	private Transform mTargetTrans;

	[SerializeField]
	private Image mRootImage;

	[SerializeField]
	private Text mChipsText;

	[SerializeField]
	private Text mRealChipsText;

	private string mPlayerId = string.Empty;

	private Vector3 mInitPos = Vector3.zero;

	private void ResizeChipsText()
	{
		// Widens the text box to the text's preferred width plus one unit, keeping the height.
		this.mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(this.mChipsText.preferredWidth + 1f, this.mChipsText.GetComponent<RectTransform>().sizeDelta.y);
	}

	public void Play(long chips, long realChips, UIGame4PlayerPoker player)
	{
		string id = player.GetPlayerId();
		this.mPlayerId = id;
		if (!base.transform.IsChildOf(this.mFather))
		{
			base.GetComponent<RectTransform>().SetParent(this.mFather);
		}
		// Vector3.zero serves as "not yet recorded", so the resting position is read on the first
		// Play. If the resting position is exactly the world origin, it is read again on every
		// call.
		if (this.mInitPos == Vector3.zero)
		{
			this.mInitPos = this.mRootImage.transform.position;
		}
		this.mRootImage.transform.position = this.mTargetTrans.position;
		this.mChipsText.text = MoneyFormat.Format(chips);
		this.ResizeChipsText();
		this.mRootImage.gameObject.SetActive(true);
		this.mRootImage.rectTransform.DOMove(this.mInitPos, 1.5f, false).SetEase(Ease.OutQuad).OnComplete(delegate
		{
			this.mRootImage.gameObject.SetActive(false);
			this.mRootImage.transform.position = this.mInitPos;
			// A later Play overwrites mPlayerId, so gold is applied only if the player still has
			// the id of the most recent play.
			if (player.GetPlayerId() == this.mPlayerId)
			{
				player.SetPlayerGold(realChips);
			}
		});
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		this.mTargetTrans = null;
		this.mRootImage = null;
		this.mChipsText = null;
	}
}
