// Stand-in for DOTween (DG.Tweening): fades and material tweens moved each frame by the engine in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        InOutQuad
    }

    public class Tweener
    {
        static readonly List<Tweener> active = new List<Tweener>();
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        static Tweener()
        {
            Engine.frameHooks.Add(StepAll);
            Engine.resetHooks.Add(active.Clear);
        }

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            active.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal static int Kill(UnityEngine.Object target)
        {
            return active.RemoveAll(tween => tween.target == target);
        }

        static void StepAll()
        {
            foreach (Tweener tween in active.ToArray())
            {
                tween.Step();
            }
        }

        void Step()
        {
            if (target == null)
            {
                active.Remove(this);
                return;
            }
            elapsed += Time.deltaTime;
            float t = elapsed >= duration ? 1f : elapsed / duration;
            apply(ease == Ease.OutQuad ? t * (2f - t) : t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t));
            if (t < 1f)
            {
                return;
            }
            active.Remove(this);
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target)
        {
            return Tweener.Kill(target);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            // The start alpha is read when DOFade is called, and the methods below read their
            // start values the same way, whereas DOTween takes a tween's start value when the
            // tween starts up, normally on its first update.
            float from = target.alpha;
            return new Tweener(target, duration, t => target.alpha = Mathf.Lerp(from, endValue, t));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = target.color.a;
            return new Tweener(target, duration, t =>
            {
                Color color = target.color;
                color.a = Mathf.Lerp(from, endValue, t);
                target.color = color;
            });
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float from = target.volume;
            return new Tweener(target, duration, t => target.volume = Mathf.Lerp(from, endValue, t));
        }

        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            Color from = target.GetColor(property);
            return new Tweener(target, duration, t => target.SetColor(property, Color.Lerp(from, endValue, t)));
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            float from = target.GetFloat(property);
            return new Tweener(target, duration, t => target.SetFloat(property, Mathf.Lerp(from, endValue, t)));
        }
    }
}
