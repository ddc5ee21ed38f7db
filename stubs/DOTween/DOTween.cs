// Stand-in for DOTween (DG.Tweening): the DOTween entry point (DOTween.To) and the hidden
// component that advances the tweens every frame. Written from the project's callers and
// DOTween's documented behaviour.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>Advances every live tween once per frame by Time.deltaTime.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.UpdateAll(this, Time.deltaTime);
        }
    }
}

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Create(getter(), endValue, setter, duration, (a, b, t) => a + (b - a) * t, null);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Create(getter(), endValue, setter, duration, LerpColor, null);
        }

        internal static Color LerpColor(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        internal static Vector3 LerpVector3(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        /// <summary>Makes a tween that plays at once from startValue to endValue.</summary>
        internal static TweenerCore<T> Create<T>(T startValue, T endValue, DOSetter<T> setter, float duration,
            Func<T, T, float, T> lerp, UnityEngine.Object target)
        {
            EnsureComponent();
            TweenerCore<T> tween = new TweenerCore<T>();
            tween.startValue = startValue;
            tween.endValue = endValue;
            tween.setter = setter;
            tween.lerp = lerp;
            tween.duration = Math.Max(0f, duration);
            tween.target = target;
            tween.hasTarget = !ReferenceEquals(target, null);
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Drops every tween when the component's object has been destroyed (the host empties
        /// scenes between tests); returns whether a live component is there.
        /// </summary>
        internal static bool CheckComponent()
        {
            if (ReferenceEquals(component, null))
            {
                return false;
            }
            if (component == null)
            {
                component = null;
                for (int i = 0; i < tweens.Count; i++)
                {
                    tweens[i].active = false;
                    tweens[i].isPlaying = false;
                }
                tweens.Clear();
                return false;
            }
            return true;
        }

        static void EnsureComponent()
        {
            if (CheckComponent())
            {
                return;
            }
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            component = go.AddComponent<DOTweenComponent>();
        }

        internal static void Remove(Tween tween)
        {
            tween.active = false;
            tween.isPlaying = false;
            tweens.Remove(tween);
        }

        internal static void UpdateAll(DOTweenComponent caller, float deltaTime)
        {
            if (!ReferenceEquals(caller, component))
            {
                return;
            }
            // A snapshot, so tweens made or killed by callbacks do not disturb this frame's pass.
            Tween[] snapshot = tweens.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                snapshot[i].Step(deltaTime);
            }
        }
    }
}
