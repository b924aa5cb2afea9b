// A small working replacement of the DOTween plug-in (not the real package): tweens really change
// their targets over the engine's frames, with delays, eases, loops, sequences and callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InSine, OutSine, InOutSine, InExpo, OutExpo, InOutExpo, InOutCirc, InBack, OutBack, OutElastic }
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public class Tween
    {
        internal object target;
        internal float duration, delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal Func<Action<float>> setup;
        internal TweenCallback onStart, onComplete;
        internal bool killed;
        Action<float> apply;
        bool started;
        float elapsed;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

        internal bool TargetGone => target is UnityEngine.Object o && o == null;

        // Moves the tween to a time from its own start; true once it has ended.
        internal virtual bool Goto(float time)
        {
            if (TargetGone) { killed = true; return true; }
            if (time < delay) return false;
            if (!started)
            {
                started = true;
                apply = setup?.Invoke();
                onStart?.Invoke();
            }
            float t = duration <= 0 ? 1 : (time - delay) / duration;
            bool end = loops >= 0 && t >= loops;
            if (end) t = loops;
            float p = t - (float)Math.Floor(t);
            if (end || (p == 0 && t > 0)) p = 1;
            apply?.Invoke(Easing.Apply(ease, p));
            return end;
        }

        internal void Advance(float dt)
        {
            elapsed += dt;
            if (Goto(elapsed)) Finish();
        }

        internal void Finish()
        {
            if (killed) return;
            killed = true;
            onComplete?.Invoke();
        }

        public void Kill(bool complete = false)
        {
            if (complete) Complete();
            killed = true;
        }

        public void Complete()
        {
            if (killed || loops < 0) return;
            Goto(FullDuration);
            Finish();
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        public Sequence Insert(float at, Tween t)
        {
            DOTween.active.Remove(t);
            items.Add((at, t));
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        /// <summary>
        /// SetEase and OnStart have no effect on a Sequence in this stub. This Goto maps time
        /// straight onto the items and never applies the sequence's ease or calls onStart, whereas
        /// real DOTween eases a sequence's timeline and fires its OnStart.
        /// </summary>
        internal override bool Goto(float time)
        {
            if (time < delay) return false;
            float local = time - delay;
            bool end = loops >= 0 && local >= duration * loops;
            if (!end && duration > 0) local %= duration;
            else if (end) local = duration;
            foreach (var (at, t) in items.ToArray()) if (local >= at && t.Goto(local - at)) t.Finish();
            return end;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            EngineHost.Tick += () =>
            {
                foreach (var t in active.ToArray())
                {
                    if (!t.killed) t.Advance(Time.deltaTime);
                    if (t.killed) active.Remove(t);
                }
            };
            EngineHost.Cleared += () => active.Clear();
        }

        internal static T Add<T>(T t, object target, float duration, Func<Action<float>> setup) where T : Tween
        {
            t.target = target;
            t.duration = duration;
            t.setup = setup;
            active.Add(t);
            return t;
        }

        public static Sequence Sequence() => Add(new Sequence(), null, 0, null);

        static Tween[] Of(object target) => active.Where(t => !t.killed && Equals(t.target, target)).ToArray();

        public static int Kill(object target, bool complete = false)
        {
            var found = Of(target);
            foreach (var t in found) t.Kill(complete);
            return found.Length;
        }

        public static int Complete(object target)
        {
            var found = Of(target);
            foreach (var t in found) t.Complete();
            return found.Length;
        }

        public static bool IsTweening(object target) => Of(target).Length > 0;

        /// <summary>
        /// destroy is ignored in this stub. Real DOTween, when it is true, also destroys its own
        /// GameObject and resets its settings.
        /// </summary>
        public static void Clear(bool destroy = false)
        {
            foreach (var t in active) t.killed = true;
            active.Clear();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>
        /// The overshoot argument is ignored here, and the Back eases always use 1.70158. Real
        /// DOTween uses the given overshoot for Back eases.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot = 1.70158f) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(object target, float duration, Func<Action<float>> setup) => DOTween.Add(new Tweener(), target, duration, setup);

        static Tweener Raw(object target, float duration, Func<Action<float>> setup)
        {
            var t = To(target, duration, setup);
            t.ease = Ease.Linear;
            return t;
        }

        static Tweener Move(Transform t, float duration, Func<Vector3, Vector3> end, bool local) => To(t, duration, () =>
        {
            var from = local ? t.localPosition : t.position;
            var to = end(from);
            return p => { var v = Vector3.LerpUnclamped(from, to, p); if (local) t.localPosition = v; else t.position = v; };
        });

        public static Tweener DOMove(this Transform t, Vector3 to, float duration) => Move(t, duration, _ => to, false);
        public static Tweener DOMoveY(this Transform t, float y, float duration) => Move(t, duration, f => new Vector3(f.x, y, f.z), false);
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration) => Move(t, duration, _ => to, true);
        public static Tweener DOLocalMoveX(this Transform t, float x, float duration) => Move(t, duration, f => new Vector3(x, f.y, f.z), true);
        /// <summary>
        /// snapping is ignored in this stub; real DOTween rounds the tweened values to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform t, float y, float duration, bool snapping = false) => Move(t, duration, f => new Vector3(f.x, y, f.z), true);

        static Tweener Scale(Transform t, float duration, Func<Vector3, Vector3> end) => To(t, duration, () =>
        {
            var from = t.localScale;
            var to = end(from);
            return p => t.localScale = Vector3.LerpUnclamped(from, to, p);
        });

        public static Tweener DOScale(this Transform t, Vector3 to, float duration) => Scale(t, duration, _ => to);
        public static Tweener DOScale(this Transform t, float to, float duration) => Scale(t, duration, _ => Vector3.one * to);
        public static Tweener DOScaleX(this Transform t, float x, float duration) => Scale(t, duration, f => new Vector3(x, f.y, f.z));

        public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, to, duration, mode, false);
        public static Tweener DOLocalRotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, to, duration, mode, true);

        static Tweener Rotate(Transform t, Vector3 to, float duration, RotateMode mode, bool local) => To(t, duration, () =>
        {
            var fromQ = local || mode == RotateMode.LocalAxisAdd ? t.localRotation : t.rotation;
            if (mode == RotateMode.LocalAxisAdd) return p => t.localRotation = fromQ * Quaternion.Euler(to * p);
            var from = fromQ.eulerAngles;
            var end = mode == RotateMode.FastBeyond360 ? to : new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
            return p =>
            {
                var q = Quaternion.Euler(Vector3.LerpUnclamped(from, end, p));
                if (local) t.localRotation = q; else t.rotation = q;
            };
        });

        // A punch swings out and back with fewer and fewer swings, ending where it began.
        static Action<float> Punch(Func<Vector3> get, Action<Vector3> set, Vector3 punch, int vibrato)
        {
            var from = get();
            return p => set(from + punch * (Mathf.Sin(p * Mathf.PI * Math.Max(vibrato, 1)) * (1 - p)));
        }

        /// <summary>
        /// elasticity is ignored by all three punches here. In real DOTween it sets how far the
        /// punch swings back past its starting value.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Raw(t, duration, () => Punch(() => t.localPosition, v => t.localPosition = v, punch, vibrato));
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Raw(t, duration, () => Punch(() => t.localScale, v => t.localScale = v, punch, vibrato));
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Raw(t, duration, () => Punch(() => t.localEulerAngles, v => t.localEulerAngles = v, punch, vibrato));

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f) => Raw(t, duration, () =>
        {
            var from = t.localPosition;
            return p => t.localPosition = p >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * strength * (1 - p);
        });

        public static Tweener DOPath(this Transform t, Vector3[] path, float duration) => Raw(t, duration, () =>
        {
            var points = new[] { t.position }.Concat(path).ToArray();
            var lengths = points.Skip(1).Select((v, i) => Vector3.Distance(points[i], v)).ToArray();
            float total = lengths.Sum();
            return p =>
            {
                float d = p * total;
                int i = 0;
                while (i < lengths.Length - 1 && d > lengths[i]) d -= lengths[i++];
                t.position = lengths.Length == 0 ? points[0] : Vector3.LerpUnclamped(points[i], points[i + 1], lengths[i] > 0 ? d / lengths[i] : 1);
            };
        });

        static Tweener Fade(object target, float to, float duration, Func<float> get, Action<float> set) => To(target, duration, () =>
        {
            var from = get();
            return p => set(from + (to - from) * p);
        });

        public static Tweener DOFade(this CanvasGroup g, float to, float duration) => Fade(g, to, duration, () => g.alpha, a => g.alpha = a);
        public static Tweener DOFade(this SpriteRenderer r, float to, float duration) =>
            Fade(r, to, duration, () => r.color.a, a => r.color = new Color(r.color.r, r.color.g, r.color.b, a));
        public static Tweener DOFade(this Graphic g, float to, float duration) =>
            Fade(g, to, duration, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a));

        public static Tweener DOColor(this SpriteRenderer r, Color to, float duration) => To(r, duration, () =>
        {
            var from = r.color;
            return p => r.color = Color.Lerp(from, to, p);
        });

        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
        public static int DOComplete(this Component c) => DOTween.Complete(c);
    }

    static class Easing
    {
        public static float Apply(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
                case Ease.InOutCirc: return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t)) + 1) / 2;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: return 1 + (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s);
                case Ease.OutElastic: return t <= 0 ? 0 : t >= 1 ? 1 : (float)Math.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * 2 * Mathf.PI / 3) + 1;
                default: return t;
            }
        }
    }
}
