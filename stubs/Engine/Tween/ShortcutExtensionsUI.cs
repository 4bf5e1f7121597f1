// Plain stand-in for DOTween's UI module shortcuts (DG.Tweening.DOTweenModuleUI): colour tweens of
// UnityEngine.UI graphics, with the graphic as the tween's target.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            var t = DOTween.To(() => target.color, x => target.color = x, endValue, duration);
            t.target = target;
            return t;
        }
    }
}
