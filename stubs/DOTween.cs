// Stand-in for DOTween (DG.Tweening): transform tweens that take their start value when their delay
// ends and run on scaled time each frame; a tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only two eases exist here, unlike DOTween's full set. Linear is applied as is and OutQuad as
    /// k·(2−k).
    /// </summary>
    public enum Ease { Linear, OutQuad }
    public enum RotateMode { Fast }
    public delegate void TweenCallback();

    public class Tweener
    {
        internal static readonly List<Tweener> all = new List<Tweener>();
        readonly Transform target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float delay, elapsed;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        // begin takes the start value and gives what sets the value at a point from 0 to 1.
        internal Tweener(Transform target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            all.Add(this);
        }

        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal static void UpdateAll(float dt)
        {
            foreach (var t in all.ToArray())
            {
                if (!t.target) { all.Remove(t); continue; }
                t.elapsed += dt;
                if (t.elapsed < t.delay) continue;
                // The start value is read only when the delay ends.
                t.apply ??= t.begin();
                float k = t.duration > 0 ? Math.Min(1, (t.elapsed - t.delay) / t.duration) : 1;
                t.apply(t.ease == Ease.Linear ? k : k * (2 - k));
                if (k < 1) continue;
                all.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { var a = t.position; return k => t.position = Vector3.Lerp(a, endValue, k); });

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { var a = t.localPosition; return k => t.localPosition = Vector3.Lerp(a, endValue, k); });

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration) =>
            new Tweener(t, duration, () => { var a = t.localPosition.z; return k => t.localPosition.z = a + (endValue - a) * k; });

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { var a = t.rotation; return k => t.rotation = Quaternion.Slerp(a, Quaternion.Euler(endValue), k); });

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(t, duration, () => { var a = t.localRotation; return k => t.localRotation = Quaternion.Slerp(a, Quaternion.Euler(endValue), k); });

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { var a = t.localScale; return k => t.localScale = Vector3.Lerp(a, endValue, k); });
    }
}
