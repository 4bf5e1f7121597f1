/*
 * Shows one game item's download state in a Unity UI and forwards progress to the shared page
 * through UIDoItemDownPageScp. Init or Setup first resolves the item's game id, from the
 * serialized field or by parsing the GameObject name. It then picks a state from the local game
 * list and the initiator check, and applies it through one of the status methods. Later calls move
 * the item between the three states, drive the fill image and percent text, and answer whether a
 * download is still needed. All of these read and write the single _enCurItemStatus field.
 */
using System;
using System.Linq;
using GameUtils;
using Logic;
using Orders;
using UnityEngine;
using UnityEngine.UI;

internal sealed partial class UIDoItemDownScp : MonoBehaviour
{
	/// <summary>
	/// The three display states; the NeedDownload default is what Init and Setup fall back to when
	/// no other check applies.
	/// </summary>
	private enum ItemStatus
	{
		HavenDownload,
		NeedDownload,
		StartDownload
	}

	[SerializeField]
	private SharedKeys.GameName m_EnGameName;

	[SerializeField]
	private GameObject m_DownloadUIRootGo;

	[SerializeField]
	private GameObject m_DownloadNeedRootGo;

	[SerializeField]
	private GameObject m_DownLoadingRootGo;

	[SerializeField]
	private Image m_DownloadProgressImg;

	[SerializeField]
	private Text m_DownloadProgressText;

	[SerializeField]
	private ParticleSystem m_ItemDefaultPS;

	[SerializeField]
	private UIDoItemDownScp.ItemStatus _enCurItemStatus = UIDoItemDownScp.ItemStatus.NeedDownload;

	private Action _tryDownloadCallback;

	private bool _bIsDownloadInitiator;

	/// <summary>
	/// Always hides the download root and starts the default particle, then hides the particle
	/// again for the two not-yet-downloaded states, so only HavenDownload leaves it visible. Unlike
	/// ShowStatus, it never shows m_DownloadUIRootGo.
	/// </summary>
	private void SetStatus(UIDoItemDownScp.ItemStatus status)
	{
		if (m_DownloadUIRootGo != null)
		{
			m_DownloadUIRootGo.SetActive(false);
		}
		if (m_ItemDefaultPS != null)
		{
			m_ItemDefaultPS.gameObject.SetActive(true);
			m_ItemDefaultPS.Play();
		}
		if (status == UIDoItemDownScp.ItemStatus.HavenDownload)
		{
			UIDoItemDownPageScp.mUninit();
		}
		else if (status == UIDoItemDownScp.ItemStatus.NeedDownload)
		{
			UIDoItemDownPageScp.mUninit();
			if (m_DownloadNeedRootGo != null)
			{
				m_DownloadNeedRootGo.SetActive(true);
			}
			if (m_DownLoadingRootGo != null)
			{
				m_DownLoadingRootGo.SetActive(false);
			}
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(false);
			}
		}
		else if (status == UIDoItemDownScp.ItemStatus.StartDownload)
		{
			if (m_DownloadNeedRootGo != null)
			{
				m_DownloadNeedRootGo.SetActive(false);
			}
			if (m_DownLoadingRootGo != null)
			{
				m_DownLoadingRootGo.SetActive(true);
			}
			// Entering StartDownload resets the bar, so a later SetProgress starts from an empty
			// fill.
			SetProgress(0f);
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(false);
			}
		}
		_enCurItemStatus = status;
	}

	internal void MarkDownloaded()
	{
		SetStatus(UIDoItemDownScp.ItemStatus.HavenDownload);
	}

	/// <summary>
	/// Must run before the download and progress methods, because it sets _enCurItemStatus and may
	/// rewrite m_EnGameName.
	/// </summary>
	internal void Init()
	{
		_enCurItemStatus = UIDoItemDownScp.ItemStatus.NeedDownload;
		if (m_EnGameName == SharedKeys.GameName.Forever)
		{
			int result = 1019;
			// On a parse failure, TryParse writes 0 to result, replacing the 1019 start value, so
			// the range check below then decides on 0. For a name such as "1005", the id is taken
			// only when it is above Forever's value and below 1019.
			int.TryParse(base.gameObject.name, out result);
			if (m_EnGameName < (SharedKeys.GameName)result && result < 1019)
			{
				m_EnGameName = (SharedKeys.GameName)result;
			}
			else
			{
				m_EnGameName = SharedKeys.GameName.End;
			}
		}
		if (m_EnGameName == SharedKeys.GameName.End)
		{
			if (m_DownloadUIRootGo != null)
			{
				m_DownloadUIRootGo.SetActive(false);
			}
			// On an unresolved id, the page is released and the item is left showing the
			// NeedDownload state.
			UIDoItemDownPageScp.mUninit();
			Debug.LogError(("Init download item error. Item name is " + base.gameObject.name));
			SetStatus(_enCurItemStatus);
		}
		else
		{
			if (IsDownloaded())
			{
				_enCurItemStatus = UIDoItemDownScp.ItemStatus.HavenDownload;
			}
			// This check runs after IsDownloaded, so an item that is both downloaded and the
			// initiator ends in StartDownload.
			if (IsDownloadInitiator())
			{
				_enCurItemStatus = UIDoItemDownScp.ItemStatus.StartDownload;
			}
			SetStatus(_enCurItemStatus);
		}
	}

	/// <summary>
	/// Clamps to [0,1] before display. For example, 0.423 fills 42.3% and shows "43%" because of
	/// the ceiling, 1.7 shows "100%", and -0.2 shows "0%".
	/// </summary>
	private void ShowProgress(float progress)
	{
		progress = Mathf.Clamp01(progress);
		if (m_DownloadProgressImg != null)
		{
			m_DownloadProgressImg.fillAmount = progress;
		}
		if (m_DownloadProgressText != null)
		{
			m_DownloadProgressText.text = Mathf.CeilToInt(progress * 100f).ToString() + "%";
		}
		UIDoItemDownPageScp.mOnPercentage(progress);
	}

	internal void OnDownloadComplete()
	{
		SetStatus(UIDoItemDownScp.ItemStatus.HavenDownload);
	}

	/// <summary>
	/// Entering StartDownload resets the bar to 0 first, so the SetProgress call on the next line
	/// must come after it.
	/// </summary>
	private void UpdateProgress(float progress)
	{
		if (_enCurItemStatus != UIDoItemDownScp.ItemStatus.StartDownload)
		{
			SetStatus(UIDoItemDownScp.ItemStatus.StartDownload);
		}
		SetProgress(progress);
	}

	/// <summary>
	/// Returns false only once the item is downloaded. In NeedDownload it stores the callback and
	/// confirms at once with OK, without waiting for user input. In StartDownload it returns true
	/// and keeps the earlier callback.
	/// </summary>
	internal bool TryDownload(string itemName, Action callback)
	{
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.HavenDownload)
		{
			return false;
		}
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.NeedDownload)
		{
			_tryDownloadCallback = callback;
			OnDownloadConfirmed(MessageBoxResult.OK);
			return true;
		}
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.StartDownload)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Follows the same steps as SetStatus, so the download root stays hidden in every state.
	/// </summary>
	private void ChangeStatus(UIDoItemDownScp.ItemStatus status)
	{
		if (m_DownloadUIRootGo != null)
		{
			m_DownloadUIRootGo.SetActive(false);
		}
		if (m_ItemDefaultPS != null)
		{
			m_ItemDefaultPS.gameObject.SetActive(true);
			m_ItemDefaultPS.Play();
		}
		if (status == UIDoItemDownScp.ItemStatus.HavenDownload)
		{
			UIDoItemDownPageScp.mUninit();
		}
		else if (status == UIDoItemDownScp.ItemStatus.NeedDownload)
		{
			UIDoItemDownPageScp.mUninit();
			if (m_DownloadNeedRootGo != null)
			{
				m_DownloadNeedRootGo.SetActive(true);
			}
			if (m_DownLoadingRootGo != null)
			{
				m_DownLoadingRootGo.SetActive(false);
			}
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(false);
			}
		}
		else if (status == UIDoItemDownScp.ItemStatus.StartDownload)
		{
			if (m_DownloadNeedRootGo != null)
			{
				m_DownloadNeedRootGo.SetActive(false);
			}
			if (m_DownLoadingRootGo != null)
			{
				m_DownLoadingRootGo.SetActive(true);
			}
			SetProgress(0f);
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(false);
			}
		}
		_enCurItemStatus = status;
	}

	/// <summary>
	/// Runs the same resolution and state choice as Init, including the Forever name parse and the
	/// End fallback.
	/// </summary>
	internal void Setup()
	{
		_enCurItemStatus = UIDoItemDownScp.ItemStatus.NeedDownload;
		if (m_EnGameName == SharedKeys.GameName.Forever)
		{
			int result = 1019;
			int.TryParse(base.gameObject.name, out result);
			if (m_EnGameName < (SharedKeys.GameName)result && result < 1019)
			{
				m_EnGameName = (SharedKeys.GameName)result;
			}
			else
			{
				m_EnGameName = SharedKeys.GameName.End;
			}
		}
		if (m_EnGameName == SharedKeys.GameName.End)
		{
			if (m_DownloadUIRootGo != null)
			{
				m_DownloadUIRootGo.SetActive(false);
			}
			UIDoItemDownPageScp.mUninit();
			Debug.LogError(("Init download item error. Item name is " + base.gameObject.name));
			SetStatus(_enCurItemStatus);
		}
		else
		{
			if (IsDownloaded())
			{
				_enCurItemStatus = UIDoItemDownScp.ItemStatus.HavenDownload;
			}
			if (IsDownloadInitiator())
			{
				_enCurItemStatus = UIDoItemDownScp.ItemStatus.StartDownload;
			}
			SetStatus(_enCurItemStatus);
		}
	}

	/// <summary>
	/// Also reports the clamped value to UIDoItemDownPageScp.mOnPercentage, so the page and the
	/// item show the same value.
	/// </summary>
	private void SetProgress(float progress)
	{
		progress = Mathf.Clamp01(progress);
		if (m_DownloadProgressImg != null)
		{
			m_DownloadProgressImg.fillAmount = progress;
		}
		if (m_DownloadProgressText != null)
		{
			m_DownloadProgressText.text = Mathf.CeilToInt(progress * 100f).ToString() + "%";
		}
		UIDoItemDownPageScp.mOnPercentage(progress);
	}

	/// <summary>
	/// Exact, case-sensitive match of the GameObject name against the ids the GameManager singleton
	/// reports as local.
	/// </summary>
	private bool IsInDownloadedList()
	{
		return MonoSingleton<GameManager>.GetInstance().GetLocalGameIds().Any((string x) => x.Equals(base.gameObject.name));
	}

	/// <summary>
	/// Unlike SetStatus, it shows the download root for NeedDownload and StartDownload. It plays
	/// the particle only for HavenDownload, so the particle and the download UI are never visible
	/// together.
	/// </summary>
	private void ShowStatus(UIDoItemDownScp.ItemStatus status)
	{
		if (status == UIDoItemDownScp.ItemStatus.HavenDownload)
		{
			if (m_DownloadUIRootGo != null)
			{
				m_DownloadUIRootGo.SetActive(false);
			}
			UIDoItemDownPageScp.mUninit();
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(true);
				m_ItemDefaultPS.Play();
			}
		}
		else if (status == UIDoItemDownScp.ItemStatus.NeedDownload)
		{
			if (m_DownloadUIRootGo != null)
			{
				m_DownloadUIRootGo.SetActive(true);
			}
			UIDoItemDownPageScp.mUninit();
			if (m_DownloadNeedRootGo != null)
			{
				m_DownloadNeedRootGo.SetActive(true);
			}
			if (m_DownLoadingRootGo != null)
			{
				m_DownLoadingRootGo.SetActive(false);
			}
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(false);
			}
		}
		else if (status == UIDoItemDownScp.ItemStatus.StartDownload)
		{
			if (m_DownloadUIRootGo != null)
			{
				m_DownloadUIRootGo.SetActive(true);
			}
			if (m_DownloadNeedRootGo != null)
			{
				m_DownloadNeedRootGo.SetActive(false);
			}
			if (m_DownLoadingRootGo != null)
			{
				m_DownLoadingRootGo.SetActive(true);
			}
			SetProgress(0f);
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(false);
			}
		}
		_enCurItemStatus = status;
	}

	/// <summary>
	/// Same rules as TryDownload: it returns false only for HavenDownload, and it replaces the
	/// stored callback only in NeedDownload.
	/// </summary>
	internal bool RequestDownload(string itemName, Action callback)
	{
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.HavenDownload)
		{
			return false;
		}
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.NeedDownload)
		{
			_tryDownloadCallback = callback;
			OnDownloadConfirmed(MessageBoxResult.OK);
			return true;
		}
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.StartDownload)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True while the item is waiting for a download or is downloading, and false once it is
	/// downloaded.
	/// </summary>
	internal bool NeedsDownload()
	{
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.HavenDownload)
		{
			return false;
		}
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.NeedDownload)
		{
			return true;
		}
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.StartDownload)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gives the same answer as NeedsDownload: true for both NeedDownload and StartDownload.
	/// </summary>
	internal bool IsDownloadPending()
	{
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.HavenDownload)
		{
			return false;
		}
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.NeedDownload)
		{
			return true;
		}
		if (_enCurItemStatus == UIDoItemDownScp.ItemStatus.StartDownload)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Init and Setup use this match to choose HavenDownload, and it is recomputed from GameManager
	/// on each call.
	/// </summary>
	private bool IsDownloaded()
	{
		return MonoSingleton<GameManager>.GetInstance().GetLocalGameIds().Any((string x) => x.Equals(base.gameObject.name));
	}

	/// <summary>
	/// Follows the same steps as ShowStatus, including the progress reset when it enters
	/// StartDownload.
	/// </summary>
	private void DisplayStatus(UIDoItemDownScp.ItemStatus status)
	{
		if (status == UIDoItemDownScp.ItemStatus.HavenDownload)
		{
			if (m_DownloadUIRootGo != null)
			{
				m_DownloadUIRootGo.SetActive(false);
			}
			UIDoItemDownPageScp.mUninit();
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(true);
				m_ItemDefaultPS.Play();
			}
		}
		else if (status == UIDoItemDownScp.ItemStatus.NeedDownload)
		{
			if (m_DownloadUIRootGo != null)
			{
				m_DownloadUIRootGo.SetActive(true);
			}
			UIDoItemDownPageScp.mUninit();
			if (m_DownloadNeedRootGo != null)
			{
				m_DownloadNeedRootGo.SetActive(true);
			}
			if (m_DownLoadingRootGo != null)
			{
				m_DownLoadingRootGo.SetActive(false);
			}
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(false);
			}
		}
		else if (status == UIDoItemDownScp.ItemStatus.StartDownload)
		{
			if (m_DownloadUIRootGo != null)
			{
				m_DownloadUIRootGo.SetActive(true);
			}
			if (m_DownloadNeedRootGo != null)
			{
				m_DownloadNeedRootGo.SetActive(false);
			}
			if (m_DownLoadingRootGo != null)
			{
				m_DownLoadingRootGo.SetActive(true);
			}
			SetProgress(0f);
			if (m_ItemDefaultPS != null)
			{
				m_ItemDefaultPS.gameObject.SetActive(false);
			}
		}
		_enCurItemStatus = status;
	}

	/// <summary>
	/// If the first progress report arrives before the item is in StartDownload, it first switches
	/// the panels and resets the bar, and then applies the reported value.
	/// </summary>
	private void OnProgress(float progress)
	{
		if (_enCurItemStatus != UIDoItemDownScp.ItemStatus.StartDownload)
		{
			SetStatus(UIDoItemDownScp.ItemStatus.StartDownload);
		}
		SetProgress(progress);
	}
}
