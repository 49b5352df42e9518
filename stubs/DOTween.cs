// Stand-in for DOTween (DG.Tweening): each tween moves its value linearly over its duration as
// Engine.Frame advances, on scaled time unless SetUpdate(true).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Component target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal bool unscaled;

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                tween.elapsed += tween.unscaled ? unscaledDeltaTime : deltaTime;
                // Progress is linear in elapsed time here, while DOTween's default ease is
                // OutQuad.
                float progress = tween.duration > 0f ? Math.Min(1f, tween.elapsed / tween.duration) : 1f;
                tween.apply(progress);
                if (progress >= 1f)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target) => DOTween.tweens.RemoveAll(tween => tween.target == target);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.x;
            return To(target, duration, progress =>
            {
                Vector3 position = target.localPosition;
                position.x = Mathf.Lerp(start, endValue, progress);
                target.localPosition = position;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return To(target, duration, progress => target.localScale = Vector3.Lerp(start, endValue, progress));
        }

        // Shakes about the start scale, fading out, and ends back on it.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato)
        {
            // DOTween's DOPunchScale also takes an elasticity argument, which is absent here.
            Vector3 start = target.localScale;
            return To(target, duration, progress => target.localScale = start + punch * (Mathf.Sin(progress * Mathf.PI * vibrato) * (1f - progress)));
        }

        static Tweener To(Component target, float duration, Action<float> apply)
        {
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            DOTween.tweens.Add(tween);
            return tween;
        }
    }
}
