// Stand-in for DOTween (DG.Tweening): the tween types, the callback delegates and the Ease enum.
// Written from the project's callers and DOTween's documented behaviour.
using System;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InOutSine,
        InOutQuad
    }

    /// <summary>
    /// A tween moves its position between 0 and its duration in frame time, forward or (flipped)
    /// backward, and applies the eased value at each step.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal float position;
        internal float delay;
        internal float delayLeft;
        internal bool isBackwards;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool autoKill = true;
        internal bool active = true;
        internal Ease ease = Ease.Linear;
        internal TweenCallback onUpdate;
        internal TweenCallback onStepComplete;
        // Shortcut tweens are killed once their target has been destroyed.
        internal UnityEngine.Object target;
        internal bool hasTarget;

        const float Epsilon = 1e-5f;

        internal abstract void ApplyNormalized(float t);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InOutSine:
                    return -(float)(Math.Cos(Math.PI * t) - 1) / 2f;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                default:
                    return t;
            }
        }

        /// <summary>Where the position lies between start (0) and end (1).</summary>
        internal float Normalized
        {
            get { return duration > 0 ? Math.Clamp(position / duration, 0f, 1f) : (isBackwards ? 0f : 1f); }
        }

        internal bool TargetLost
        {
            get { return hasTarget && target == null; }
        }

        internal void Step(float dt)
        {
            if (!active || !isPlaying)
            {
                return;
            }
            if (TargetLost)
            {
                DOTween.Remove(this);
                return;
            }
            if (!isBackwards && delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft > Epsilon)
                {
                    return;
                }
                dt = Math.Max(0f, -delayLeft);
                delayLeft = 0;
            }
            position = isBackwards ? position - dt : position + dt;
            // Frame times do not add up exactly: a position within Epsilon of an end is at it.
            if (position <= Epsilon)
            {
                position = 0;
            }
            else if (position >= duration - Epsilon)
            {
                position = duration;
            }
            bool reached = isBackwards ? position <= 0 : position >= duration;
            if (!SafeApply(Normalized))
            {
                return;
            }
            SafeInvoke(onUpdate);
            if (reached && active && isPlaying)
            {
                isPlaying = false;
                isComplete = true;
                SafeInvoke(onStepComplete);
                // A callback that flipped or replayed the tween keeps it alive.
                if (autoKill && active && isComplete && !isPlaying)
                {
                    DOTween.Remove(this);
                }
            }
        }

        internal bool SafeApply(float normalized)
        {
            try
            {
                ApplyNormalized(Evaluate(ease, normalized));
                return true;
            }
            catch (Exception e)
            {
                // As DOTween's safe mode: a tween whose target fails is killed, with a warning.
                Debug.LogWarning("DOTween: a tween's target failed and the tween was killed: " + e.Message);
                DOTween.Remove(this);
                return false;
            }
        }

        internal static void SafeInvoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was caught: " + e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>Tweens one value of type T from start to end through a getter/setter pair.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        internal T startValue;
        internal T endValue;
        internal DG.Tweening.Core.DOSetter<T> setter;
        internal Func<T, T, float, T> lerp;

        internal override void ApplyNormalized(float t)
        {
            setter(lerp(startValue, endValue, t));
        }
    }
}
