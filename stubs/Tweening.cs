// Stand-in for the DG.Tweening (DOTween) library: tweens that move a value from where it stands
// when they start to their end value over their duration, and sequences of them, advanced by the
// engine stand-in's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;

        // Moves the tween to this time since it began; true once it has ended.
        internal abstract bool Goto(float time);
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> begin;
        Action<float> apply;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            DOTween.tweens.Add(this);
        }

        internal override bool Goto(float time)
        {
            apply ??= begin();
            // The ratio is applied as it is, a linear ease, while DOTween eases with OutQuad by
            // default, so its values midway differ.
            apply(duration > 0 ? Math.Min(time / duration, 1) : 1);
            return time >= duration;
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween, Action callback)> steps = new List<(float at, Tween tween, Action callback)>();
        float lastAppended;

        public Sequence Append(Tween tween)
        {
            lastAppended = duration;
            return Insert(duration, tween);
        }

        /// <summary>
        /// Only Append moves the join point here, so a Join after AppendCallback starts with the
        /// last appended tween; DOTween joins at the time of the last item added, callbacks
        /// included.
        /// </summary>
        public Sequence Join(Tween tween) => Insert(lastAppended, tween);

        public Sequence AppendCallback(Action callback)
        {
            steps.Add((duration, null, callback));
            return this;
        }

        Sequence Insert(float at, Tween tween)
        {
            DOTween.tweens.Remove(tween);
            steps.Add((at, tween, null));
            duration = Math.Max(duration, at + tween.duration);
            return this;
        }

        internal override bool Goto(float time)
        {
            foreach (var step in steps.Where(s => time >= s.at).ToList())
            {
                if (step.callback != null || step.tween.Goto(time - step.at))
                {
                    steps.Remove(step);
                    step.callback?.Invoke();
                }
            }
            return steps.Count == 0;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            tweens.Add(sequence);
            return sequence;
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float from, float to, float t) => from + (to - from) * t;

        public static Tweener DOScale(this Transform target, Vector3 end, float duration) => new Tweener(duration, () =>
        {
            Vector3 from = target.localScale;
            return t => target.localScale = new Vector3(Lerp(from.x, end.x, t), Lerp(from.y, end.y, t), Lerp(from.z, end.z, t));
        });

        public static Tweener DOScale(this Transform target, float end, float duration) => target.DOScale(new Vector3(end, end, end), duration);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 end, float duration) => new Tweener(duration, () =>
        {
            Vector2 from = target.anchoredPosition;
            return t => target.anchoredPosition = new Vector2(Lerp(from.x, end.x, t), Lerp(from.y, end.y, t));
        });

        public static Tweener DOAnchorPosX(this RectTransform target, float end, float duration) => new Tweener(duration, () =>
        {
            float from = target.anchoredPosition.x;
            return t => target.anchoredPosition.x = Lerp(from, end, t);
        });

        public static Tweener DOAnchorPosY(this RectTransform target, float end, float duration) => new Tweener(duration, () =>
        {
            float from = target.anchoredPosition.y;
            return t => target.anchoredPosition.y = Lerp(from, end, t);
        });

        public static Tweener DOFade(this Image target, float end, float duration) => new Tweener(duration, () =>
        {
            float from = target.color.a;
            return t => target.color.a = Lerp(from, end, t);
        });

        public static Tweener DOFade(this CanvasGroup target, float end, float duration) => new Tweener(duration, () =>
        {
            float from = target.alpha;
            return t => target.alpha = Lerp(from, end, t);
        });

        public static Tweener DOColor(this Text target, Color end, float duration) => new Tweener(duration, () =>
        {
            Color from = target.color;
            return t => target.color = new Color(Lerp(from.r, end.r, t), Lerp(from.g, end.g, t), Lerp(from.b, end.b, t), Lerp(from.a, end.a, t));
        });
    }
}
