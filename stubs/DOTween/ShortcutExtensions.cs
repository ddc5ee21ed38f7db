// Stand-in for DOTween (DG.Tweening): the shortcut extension methods on Unity components and
// materials that the project calls. Written from the project's callers and DOTween's documented
// behaviour (rotations take the shortest way, as DOTween's default RotateMode.Fast).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Create(target.localPosition, endValue, x => target.localPosition = x, duration,
                DOTween.LerpVector3, target);
        }

        /// <summary>Tweens localEulerAngles, each axis the shortest way to its end angle.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Create(target.localEulerAngles, endValue, x => target.localEulerAngles = x, duration,
                LerpAngles, target);
        }

        /// <summary>Tweens the world eulerAngles, each axis the shortest way to its end angle.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Create(target.eulerAngles, endValue, x => target.eulerAngles = x, duration,
                LerpAngles, target);
        }

        public static Tweener DOColor(this Camera target, Color endValue, float duration)
        {
            return DOTween.Create(target.backgroundColor, endValue, x => target.backgroundColor = x, duration,
                DOTween.LerpColor, target);
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return DOTween.Create(target.color, endValue, x => target.color = x, duration, DOTween.LerpColor, target);
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return DOTween.Create(target.intensity, endValue, x => target.intensity = x, duration, LerpFloat, target);
        }

        public static Tweener DOShadowStrength(this Light target, float endValue, float duration)
        {
            return DOTween.Create(target.shadowStrength, endValue, x => target.shadowStrength = x, duration,
                LerpFloat, target);
        }

        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            return DOTween.Create(target.GetColor(property), endValue, x => target.SetColor(property, x), duration,
                DOTween.LerpColor, target);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return DOTween.Create(target.GetFloat(property), endValue, x => target.SetFloat(property, x), duration,
                LerpFloat, target);
        }

        static float LerpFloat(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        /// <summary>Each axis turns the shortest way; the end itself is the exact end value.</summary>
        static Vector3 LerpAngles(Vector3 start, Vector3 end, float t)
        {
            if (t >= 1f)
            {
                return end;
            }
            return new Vector3(start.x + ShortestDelta(start.x, end.x) * t, start.y + ShortestDelta(start.y, end.y) * t,
                start.z + ShortestDelta(start.z, end.z) * t);
        }

        static float ShortestDelta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
