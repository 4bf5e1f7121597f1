/*
 * Static helpers shared by game screens. They open the bank page, read and write the sound-mute
 * preference, and tween numbers into text labels with DOTween. They also format floating values
 * with two decimals and truncate them to long. Several helpers come in pairs with identical bodies
 * under two names. The mute setting lives in PlayerPrefs under SharedKeys.SoundMute, where 1 means
 * muted, and the setters ask SoundManager to apply it at once.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.UI;
using DG.Tweening;
using FenbeNex;
using VALNORO.Common;
using UnityEngine.Serialization;
using VALNORO;
using Game16;
using LobbyUIItems;
using Game18;

internal static class OriginalExtend
{
	internal static readonly int MaxCount = 3;

	internal static readonly float DefaultDuration = 1f;

	internal static readonly float LongDuration = 3f;

	internal static readonly float NumberTweenTime = 0.25f;

	internal static readonly float LongNumberTweenTime = 3f;

	internal static readonly float ShortDuration = 0.5f;

	internal static readonly float FadeInTime = 0.5f;

	internal static readonly float FadeOutTime = 0.5f;

	internal static readonly float ShowTime = 1f;

	internal static readonly float MoveTime = 0.5f;

	internal static readonly long BaseAmount = 80L;

	internal static void OpenBank(bool par)
	{
		// The store-or-bank page opens when the app identifier differs from
		// LoginManager.NORMAL_APP_LIVE_ID or when running as a Windows player; otherwise the other
		// bank page opens.
		if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || (Application.platform == RuntimePlatform.WindowsPlayer))
		{
			GameObject gameObject = UIManager.OpenPage(UIManager.GetStoreOrBankPagePath(), false);
			// If the page does not open or lacks the expected component, the call does nothing
			// more.
			if (gameObject != null)
			{
				UIBankPageForVertical component = gameObject.GetComponent<UIBankPageForVertical>();
				if (component != null)
				{
					component.OpenBankPage(par, true, string.Empty, false);
				}
			}
		}
		else
		{
			GameObject gameObject2 = UIManager.OpenPage(UIManager.GetBankGartaroPagePath(), false);
			if (gameObject2 != null)
			{
				UIBankGartaroPage component2 = gameObject2.GetComponent<UIBankGartaroPage>();
				if (component2 != null)
				{
					component2.OpenBankPage(par, true, string.Empty);
				}
			}
		}
	}

	internal static Tweener TweenImageNumberText(UIGame18ImageNumberText target, long nSourceValue, long nEndValue, float fTime)
	{
		// The getter returns the captured start value, so the tween counts from nSourceValue and
		// writes each step as plain digits without money formatting.
		Tweener tweener = DOTween.To(() => nSourceValue, (long value) => target.text = value.ToString(), nEndValue, fTime);
		return tweener;
	}

	internal static long DoubleToLong(double a)
	{
		long result = 0;
		// The cast truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
		result = (long)a;
		return result;
	}

	internal static string FormatDouble(double a)
	{
		// "N2" gives two decimals with the current culture's group separators: 1234.5 shows as
		// 1,234.50 in an English culture.
		return a.ToString("N2");
	}

	internal static string FormatFloat(float a)
	{
		return a.ToString("N2");
	}

	internal static long FloatToLong(float a)
	{
		long result = 0;
		result = (long)a;
		return result;
	}

	internal static bool IsSoundOn()
	{
		int @int = PlayerPrefs.GetInt(SharedKeys.SoundMute, 0);
		// A missing key reads as 0, so sound is on by default; any stored value of 1 or above
		// counts as muted.
		return @int <= 0;
	}

	internal static void SetSoundMuted(bool par)
	{
		// true stores 1 (muted) and false stores 0.
		int value = (!par) ? 0 : 1;
		PlayerPrefs.SetInt(SharedKeys.SoundMute, value);
		MonoSingleton<SoundManager>.GetInstance().ApplyMuteSetting();
	}

	/// <summary>
	/// Type 1 gives 4, type 2 gives 5, and any other value, including 0 and negatives, gives 6;
	/// GetCountByType returns the same.
	/// </summary>
	internal static int GetCountForType(int a_val)
	{
		if (a_val == 1)
		{
			return 4;
		}
		if (a_val == 2)
		{
			return 5;
		}
		return 6;
	}

	internal static int GetCountByType(int type)
	{
		switch (type)
		{
			case 1:
				return 4;
			case 2:
				return 5;
			default:
				return 6;
		}
	}

	/// <summary>
	/// Same branches and pages as OpenBank.
	/// </summary>
	internal static void OpenBankPage(bool par)
	{
		if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || (Application.platform == RuntimePlatform.WindowsPlayer))
		{
			GameObject gameObject = UIManager.OpenPage(UIManager.GetStoreOrBankPagePath(), false);
			if (gameObject != null)
			{
				UIBankPageForVertical component = gameObject.GetComponent<UIBankPageForVertical>();
				if (component != null)
				{
					component.OpenBankPage(par, true, string.Empty, false);
				}
			}
		}
		else
		{
			GameObject gameObject2 = UIManager.OpenPage(UIManager.GetBankGartaroPagePath(), false);
			if (gameObject2 != null)
			{
				UIBankGartaroPage component2 = gameObject2.GetComponent<UIBankGartaroPage>();
				if (component2 != null)
				{
					component2.OpenBankPage(par, true, string.Empty);
				}
			}
		}
	}

	internal static bool IsAudioOn()
	{
		int @int = PlayerPrefs.GetInt(SharedKeys.SoundMute, 0);
		return @int <= 0;
	}

	internal static void SetAudioMuted(bool a)
	{
		int value = (!a) ? 0 : 1;
		PlayerPrefs.SetInt(SharedKeys.SoundMute, value);
		MonoSingleton<SoundManager>.GetInstance().ApplyMuteSetting();
	}

	internal static string ToMoneyString(this double a)
	{
		return a.ToString("N2");
	}

	internal static string ToMoneyString(this float value)
	{
		return value.ToString("N2");
	}

	internal static Tweener DOImageNumber(this Game18.UIGame18ImageNumberText target, long startValue, long endValue, float duration)
	{
		Tweener tweener = DOTween.To(() => startValue, (long value) => target.text = value.ToString(), endValue, duration);
		return tweener;
	}

	/// <summary>
	/// Counts a Text from startValue to endValue through MoneyFormat.Format; takes 3 seconds when longTween is
	/// set, otherwise NumberTweenTime (0.25 s).
	/// </summary>
	internal static DG.Tweening.Tweener DONumber(this UnityEngine.UI.Text text, long startValue, long endValue, bool longTween = false)
	{
		// The 3-second literal equals LongNumberTweenTime but is not read from it, so changing
		// that field does not change this duration.
		float t_pTime = longTween ? 3f : NumberTweenTime;
		DG.Tweening.Tweener tweener = DOTween.To(() => startValue, (long value) => text.text = MoneyFormat.Format(value), endValue, t_pTime);
		return tweener;
	}

	/// <summary>
	/// Non-extension form of DONumber with the same body.
	/// </summary>
	internal static DG.Tweening.Tweener TweenNumberText(UnityEngine.UI.Text text, long startValue, long endValue, bool longTween = false)
	{
		float t_pTime = longTween ? 3f : NumberTweenTime;
		DG.Tweening.Tweener tweener = DOTween.To(() => startValue, (long value) => text.text = MoneyFormat.Format(value), endValue, t_pTime);
		return tweener;
	}

	/// <summary>
	/// Truncates toward zero, like FloatToLong.
	/// </summary>
	internal static long ToLong(this float a)
	{
		long result = 0;
		result = (long)a;
		return result;
	}

	internal static long ToLong(this double a)
	{
		long result = 0;
		result = (long)a;
		return result;
	}
}
