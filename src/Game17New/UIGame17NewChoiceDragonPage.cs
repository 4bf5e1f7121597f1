/*
 * Runs a dragon-selection screen that exists in two layouts, horizontal and vertical, and keeps
 * both in step. Start binds every button in both arrays to OnChoiceDragonClicked by its position,
 * and that handler passes the matching Game17Def.vFiveDragonTypes entry to
 * UIGame17NewRoot.Instance.SelectDragon. ResetChoice restarts looping flicker tweens and shows the
 * free-game count. PlayChoiceAnimation runs a timed coroutine that marks the chosen button, plays
 * full-screen particles, hides both UI roots and then calls back. LateUpdate records the particle
 * time so OnOrientationChanged can resume the effect in the other layout at the same point.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game17;

namespace Game17New
{
	public sealed class UIGame17NewChoiceDragonPage : MonoBehaviour
	{
		private void Start()
		{
			if (this.m_ChoiceDragonButton != null)
			{
				for (int index = 0; index < this.m_ChoiceDragonButton.Length; index++)
				{
					// The loop variable is shared across iterations, so each closure needs its own
					// copy; otherwise every button would report the final index.
					int buttonIndex = index;
					this.m_ChoiceDragonButton[index].onClick.AddListener(delegate()
					{
						this.OnChoiceDragonClicked(buttonIndex);
					});
				}
			}
			if (this.m_ChoiceDragonButtonV != null)
			{
				for (int index = 0; index < this.m_ChoiceDragonButtonV.Length; index++)
				{
					int buttonIndex = index;
					this.m_ChoiceDragonButtonV[index].onClick.AddListener(delegate()
					{
						this.OnChoiceDragonClicked(buttonIndex);
					});
				}
			}
			if (this.m_whirlScp != null)
			{
				this.m_whirlScp.AddOrientationChangeListener(this.OnOrientationChanged);
			}
			// Both effects start stopped and hidden, so LateUpdate records nothing until
			// ChoiceAnimation enables them.
			this.m_FullScreenPSH.Stop();
			this.m_FullScreenPSH.gameObject.SetActive(false);
			this.m_FullScreenPSV.Stop();
			this.m_FullScreenPSV.gameObject.SetActive(false);
			this.psPlaybackTime = 0f;
		}

		/// <summary>
		/// The horizontal system is checked first. While both play, as ChoiceAnimation makes them,
		/// the horizontal time is the one stored.
		/// </summary>
		private void LateUpdate()
		{
			if (this.m_FullScreenPSH.gameObject.activeSelf && this.m_FullScreenPSH.isPlaying)
			{
				this.psPlaybackTime = this.m_FullScreenPSH.time;
				return;
			}
			if (this.m_FullScreenPSV.gameObject.activeSelf && this.m_FullScreenPSV.isPlaying)
			{
				this.psPlaybackTime = this.m_FullScreenPSV.time;
			}
		}

		/// <summary>
		/// The saved time is only carried over if the layout being left has its effect active.
		/// Simulate with restart true resets the target system and advances it to psPlaybackTime,
		/// and Play continues from there.
		/// </summary>
		private void OnOrientationChanged(UIWhirlScp.WindowsMode orientation)
		{
			if (orientation == UIWhirlScp.WindowsMode.Vertical)
			{
				if (this.m_FullScreenPSH.gameObject.activeSelf)
				{
					this.m_FullScreenPSH.Stop();
					this.m_FullScreenPSV.Simulate(this.psPlaybackTime, false, true);
					this.m_FullScreenPSV.Play();
					return;
				}
			}
			else if (this.m_FullScreenPSV.gameObject.activeSelf)
			{
				this.m_FullScreenPSV.Stop();
				this.m_FullScreenPSH.Simulate(this.psPlaybackTime, false, true);
				this.m_FullScreenPSH.Play();
			}
		}

		private void OnChoiceDragonClicked(int index)
		{
			// Out-of-range indices are ignored, so button arrays longer than Game17Def.vFiveDragonTypes leave the
			// extra buttons inert.
			if (index < 0 || index >= Game17Def.vFiveDragonTypes.Length)
			{
				return;
			}
			UIGame17NewRoot.Instance.SelectDragon(Game17Def.vFiveDragonTypes[index]);
		}

		/// <summary>
		/// StartButtonFlicker also hides both middle dragon images. StopAnimation then halts any
		/// choice sequence that is still running.
		/// </summary>
		internal void ResetChoice(int freeGameCount)
		{
			this.StartButtonFlicker();
			this.StopAnimation();
			this.ShowFreeGameCount(freeGameCount);
		}

		/// <summary>
		/// Stopping the coroutine midway keeps whatever state its earlier steps set, such as hidden
		/// UI roots or active particles.
		/// </summary>
		internal void StopAnimation()
		{
			if (this._curAniCor != null)
			{
				base.StopCoroutine(this._curAniCor);
			}
			if (this._curAniCorV != null)
			{
				base.StopCoroutine(this._curAniCorV);
			}
		}

		internal void ShowFreeGameCount(int count)
		{
			// Unity's implicit bool check is false for a missing or destroyed component. A count
			// of 0 or less hides the label, but its text is still set.
			if (this.m_FreeGameAllowTimeAtSelectText)
			{
				this.m_FreeGameAllowTimeAtSelectText.gameObject.SetActive(count > 0);
				this.m_FreeGameAllowTimeAtSelectText.text = count.ToString();
			}
			if (this.m_FreeGameAllowTimeAtSelectTextV)
			{
				this.m_FreeGameAllowTimeAtSelectTextV.gameObject.SetActive(count > 0);
				this.m_FreeGameAllowTimeAtSelectTextV.text = count.ToString();
			}
		}

		internal void PlayChoiceAnimation(string dragonName, Action onComplete)
		{
			// The loop condition ends the search at the first match. The found position also
			// indexes the buttons and m_DragonSpt, so those arrays must follow vFiveDragonTypes
			// order.
			int index = -1;
			for (int index2 = 0; index2 < Game17Def.vFiveDragonTypes.Length && index == -1; index2++)
			{
				if (dragonName == Game17Def.vFiveDragonTypes[index2])
				{
					index = index2;
				}
			}
			this._curAniCor = base.StartCoroutine(this.ChoiceAnimation(index, onComplete));
		}

		private void StartButtonFlicker()
		{
			this.m_MidDragonSptH.gameObject.SetActive(false);
			this.m_MidDragonSptV.gameObject.SetActive(false);
			// Old tweens are killed first so that repeated resets do not stack several endless
			// loops on the same image.
			if (this._btnFlickTwLst.Count > 0)
			{
				this._btnFlickTwLst.ForEach(UIGame17NewChoiceDragonPage.KillTween);
				this._btnFlickTwLst.Clear();
			}
			for (int index = 0; index < this.m_ChoiceDragonButton.Length; index++)
			{
				// Each button must have children named "image_bg" and "image_text" that carry
				// Image components. This gives two tweens per button, so 5 horizontal and 5
				// vertical buttons give 20 list entries.
				this._btnFlickTwLst.Add(this.CreateFlickTween(this.m_ChoiceDragonButton[index].transform.Find("image_bg").GetComponent<Image>()));
				this._btnFlickTwLst.Add(this.CreateFlickTween(this.m_ChoiceDragonButton[index].transform.Find("image_text").GetComponent<Image>()));
			}
			for (int index = 0; index < this.m_ChoiceDragonButtonV.Length; index++)
			{
				this._btnFlickTwLst.Add(this.CreateFlickTween(this.m_ChoiceDragonButtonV[index].transform.Find("image_bg").GetComponent<Image>()));
				this._btnFlickTwLst.Add(this.CreateFlickTween(this.m_ChoiceDragonButtonV[index].transform.Find("image_text").GetComponent<Image>()));
			}
		}

		private DG.Tweening.Tweener CreateFlickTween(Image image)
		{
			image.color = this._btnDefaultCol;
			// The colour snaps to white, waits 0.5s, then fades linearly to grey over 1.5s and
			// yoyos forever. One white-grey-white cycle takes 3s.
			return image.DOColor(this._btnFlickCol, 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetDelay(0.5f);
		}

		private static void KillTween(DG.Tweening.Tweener tween)
		{
			// Kill(false) leaves the image at its current colour rather than jumping to the
			// tween's end value.
			tween.Kill(false);
		}

		private IEnumerator ChoiceAnimation(int dragonIndex, Action onComplete)
		{
			this._btnFlickTwLst.ForEach(UIGame17NewChoiceDragonPage.KillTween);
			this._btnFlickTwLst.Clear();
			// The loop is bounded by the horizontal array but uses the same index on the vertical
			// and off-image arrays, so those must be at least as long. Unchosen buttons go grey
			// and show their off overlay.
			for (int index = 0; index < this.m_ChoiceDragonButton.Length; index++)
			{
				bool isChosen = index == dragonIndex;
				Color color = isChosen ? this._btnDefaultCol : this._btnFlickCol;
				this.m_ChoiceDragonButton[index].transform.Find("image_bg").GetComponent<Image>().color = color;
				this.m_ChoiceDragonButton[index].transform.Find("image_text").GetComponent<Image>().color = color;
				this.m_ChoiceDragonButtonV[index].transform.Find("image_bg").GetComponent<Image>().color = color;
				this.m_ChoiceDragonButtonV[index].transform.Find("image_text").GetComponent<Image>().color = color;
				this.m_DragonOffImgGoH[index].SetActive(!isChosen);
				this.m_DragonOffImgGoV[index].SetActive(!isChosen);
			}
			this.m_MidDragonSptH.sprite = this.m_DragonSpt[dragonIndex];
			this.m_MidDragonSptH.gameObject.SetActive(true);
			this.m_MidDragonSptV.sprite = this.m_DragonSpt[dragonIndex];
			this.m_MidDragonSptV.gameObject.SetActive(true);
			// Timeline: 1s with the dragon shown, then 2s of particles, then 1s with the roots
			// hidden before cleanup, for 4s in total.
			yield return new WaitForSeconds(1f);

			this.m_FullScreenPSH.gameObject.SetActive(true);
			this.m_FullScreenPSH.Play();
			this.m_FullScreenPSV.gameObject.SetActive(true);
			this.m_FullScreenPSV.Play();
			yield return new WaitForSeconds(2f);

			// The roots are hidden while the particles still cover the screen; nothing here shows
			// them again.
			this.m_UIRootH.SetActive(false);
			this.m_UIRootV.SetActive(false);
			yield return new WaitForSeconds(1f);

			this.m_FullScreenPSH.Stop();
			this.m_FullScreenPSH.gameObject.SetActive(false);
			this.m_FullScreenPSV.Stop();
			this.m_FullScreenPSV.gameObject.SetActive(false);
			if (onComplete != null)
			{
				onComplete();
			}
		}

		[SerializeField]
		private UIWhirlScp m_whirlScp;

		[SerializeField]
		private Sprite[] m_DragonSpt;

		[Header("Horizontal")]
		[SerializeField]
		private Image m_MidDragonSptH;

		[SerializeField]
		private Button[] m_ChoiceDragonButton;

		[SerializeField]
		private GameObject[] m_DragonOffImgGoH;

		[SerializeField]
		private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectText;

		[SerializeField]
		private GameObject m_UIRootH;

		[SerializeField]
		private ParticleSystem m_FullScreenPSH;

		[Header("Vertical")]
		[Space(10f)]
		[SerializeField]
		private Image m_MidDragonSptV;

		[SerializeField]
		private Button[] m_ChoiceDragonButtonV;

		[SerializeField]
		private GameObject[] m_DragonOffImgGoV;

		[SerializeField]
		private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectTextV;

		[SerializeField]
		private GameObject m_UIRootV;

		[SerializeField]
		private ParticleSystem m_FullScreenPSV;

		private Color _btnDefaultCol = Color.white;

		/// <summary>
		/// Half-intensity opaque grey, the far end of the flicker and the colour of unchosen
		/// buttons.
		/// </summary>
		private Color _btnFlickCol = new Color(0.5f, 0.5f, 0.5f, 1f);

		private Coroutine _curAniCor;

		private Coroutine _curAniCorV;

		private List<DG.Tweening.Tweener> _btnFlickTwLst = new List<DG.Tweening.Tweener>();

		/// <summary>
		/// Written each frame by LateUpdate and read by OnOrientationChanged. It is reset to 0 only
		/// in Start.
		/// </summary>
		public float psPlaybackTime;
	}
}
