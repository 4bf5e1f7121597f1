using DG.Tweening;
using UnityEngine;

/// <summary>
/// The tweens the Five Dragon New buttons play: a menu opening or closing by scale, and the stop
/// icon turning while auto spins run.
/// </summary>
internal static class UIHelper
{
	/// <summary>Scales the object from one scale to another over the time.</summary>
	internal static Tweener GetScaleTween(RectTransform target, Vector3 from, Vector3 to, float time)
	{
		target.localScale = from;
		return target.DOScale(to, time);
	}

	/// <summary>Turns the object round once a second, over and over, until the tween is killed;
	/// onComplete (may be null) is called if it is completed.</summary>
	internal static Tweener GetRotateTween(RectTransform target, TweenCallback onComplete)
	{
		Tweener tweener = target.DOLocalRotate(new Vector3(0f, 0f, -180f), 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
		if (onComplete != null)
		{
			tweener.OnComplete(onComplete);
		}
		return tweener;
	}
}
