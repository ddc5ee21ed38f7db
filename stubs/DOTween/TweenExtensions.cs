// Stand-in for DOTween (DG.Tweening): the chainable settings (TweenSettingsExtensions) and the
// control methods (TweenExtensions). Each accepts a null tween and then does nothing, as DOTween's
// do. Written from the project's callers and DOTween's documented behaviour.
using System;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active)
            {
                t.ease = ease;
            }
            return t;
        }

        /// <summary>Called after every step that changes the value.</summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active)
            {
                t.onUpdate = action;
            }
            return t;
        }

        /// <summary>Called each time the tween reaches the end of the direction it plays in.</summary>
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active)
            {
                t.onStepComplete = action;
            }
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null && t.active)
            {
                t.autoKill = autoKillOnCompletion;
            }
            return t;
        }
    }

    public static class TweenExtensions
    {
        static bool Usable(Tween t)
        {
            DOTween.CheckComponent();
            return t != null && t.active;
        }

        /// <summary>
        /// Starts or resumes the tween in its current direction; one that has completed in that
        /// direction stays where it is.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (Usable(t) && !t.isComplete)
            {
                t.isPlaying = true;
            }
            return t;
        }

        /// <summary>Reverses the direction from where the tween is; playing or paused stays so.</summary>
        public static void Flip(this Tween t)
        {
            if (!Usable(t))
            {
                return;
            }
            t.isBackwards = !t.isBackwards;
            t.isComplete = false;
            t.delayLeft = 0;
        }

        /// <summary>Goes back to the start value and pauses.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (!Usable(t))
            {
                return;
            }
            t.isPlaying = false;
            t.isComplete = false;
            t.position = 0;
            t.delayLeft = includeDelay ? t.delay : 0;
            if (!t.TargetLost)
            {
                t.SafeApply(0f);
            }
        }

        /// <summary>Removes the tween; with complete it first jumps to its end value.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!Usable(t))
            {
                return;
            }
            if (complete && !t.TargetLost && !(t.isComplete && !t.isBackwards))
            {
                t.isBackwards = false;
                t.position = t.duration;
                t.isPlaying = false;
                t.isComplete = true;
                if (t.SafeApply(1f))
                {
                    Tween.SafeInvoke(t.onUpdate);
                    Tween.SafeInvoke(t.onStepComplete);
                }
            }
            DOTween.Remove(t);
        }
    }
}
