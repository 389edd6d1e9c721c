// Stand-in for DOTween's shortcut extensions that the game's scripts call: each changes its target
// over the given time, driven by the frame loop, and stops when the target is destroyed.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
    }

    public static class ShortcutExtensions
    {
        static Tweener Run(UnityEngine.Object target, float duration, Action<float> sample)
        {
            float elapsed = 0f;
            Engine.AddTicker(delegate
            {
                if (target == null)
                {
                    return false;
                }
                elapsed += Time.deltaTime;
                // Progress is linear here, whereas DOTween eases with OutQuad by default; a
                // duration of zero or less jumps straight to the end on the first tick.
                float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
                sample(t);
                return t < 1f;
            });
            // The returned Tweener is empty, so nothing can be chained on it or used to control
            // the tween, unlike DOTween's, which supports callbacks, easing and killing.
            return new Tweener();
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            float start = target.color.a;
            return Run(target, duration, t => target.color = WithAlpha(target.color, Mathf.Lerp(start, endValue, t)));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float start = target.color.a;
            return Run(target, duration, t => target.color = WithAlpha(target.color, Mathf.Lerp(start, endValue, t)));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.eulerAngles;
            return Run(target, duration, t => target.rotation = Quaternion.Euler(
                Mathf.LerpAngle(start.x, endValue.x, t), Mathf.LerpAngle(start.y, endValue.y, t), Mathf.LerpAngle(start.z, endValue.z, t)));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return Run(target, duration, t => target.position = Vector3.Lerp(start, endValue, t));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.position.x;
            return Run(target, duration, t => target.position = new Vector3(Mathf.Lerp(start, endValue, t), target.position.y, target.position.z));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return Run(target, duration, t => target.localPosition = Vector3.Lerp(start, endValue, t));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.y;
            return Run(target, duration, t => target.localPosition = new Vector3(target.localPosition.x, Mathf.Lerp(start, endValue, t), target.localPosition.z));
        }

        static Color WithAlpha(Color c, float a)
        {
            return new Color(c.r, c.g, c.b, a);
        }
    }
}
