// Stand-in for DOTween's DOTweenAnimation component (DG.Tweening): here a fade of the CanvasGroup
// on its own object from 0 to 1, started after its delay. Written from the project's callers
// (FadeUIScreen) and DOTween's documented behaviour.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1;
        public float delay = 0;

        Tween tween;

        /// <summary>Plays the fade forward from alpha 0, after the delay.</summary>
        public void DORestart(bool fromHere = false)
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            if (group == null)
            {
                return;
            }
            // A fresh tween each time, so changed duration and delay take effect.
            tween.Kill();
            tween = DOTween.Create(0f, 1f, x => group.alpha = x, duration, (a, b, t) => a + (b - a) * t, group)
                .SetAutoKill(false);
            tween.delay = Mathf.Max(0f, delay);
            tween.delayLeft = tween.delay;
            tween.SafeApply(0f);
        }

        public void DOPlay()
        {
            if (tween != null && tween.active && tween.isPlaying && !tween.isBackwards)
            {
                return;
            }
            DORestart(false);
        }

        /// <summary>Plays the fade back from where it is to alpha 0, without delay.</summary>
        public void DOPlayBackwards()
        {
            DOTween.CheckComponent();
            if (tween == null || !tween.active)
            {
                return;
            }
            tween.delayLeft = 0;
            if (!tween.isBackwards)
            {
                tween.Flip();
            }
            tween.Play();
        }

        void OnDestroy()
        {
            tween.Kill();
            tween = null;
        }
    }
}
