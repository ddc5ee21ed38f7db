/*
 * A UI screen that shows and hides by playing every DOTweenAnimation beneath it, forward on show
 * and backward on hide. Awake scales the durations and delays of all those animations once, by the
 * configured factors. Show waits generalDelay, then makes the screen visible, raises onShow and
 * restarts the animations. UnShow raises onUnShow at once, reverses the animations and disables
 * the screen after timeToDisableWhenFadeout seconds. Show stops the pending disable coroutine, so
 * a late disable cannot hide a screen that was just shown.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.Events;

namespace tormenex
{

    [RequireComponent(typeof(CanvasGroup))]
    public abstract class FadeUIScreen : UIScreen
    {
        DOTweenAnimation[] dOTweenAnimations;

        public float generalDelay = 1;
        public float durationFactor = 1;
        public float delayFactor = 1;

        public float timeToDisableWhenFadeout = 2;

        public UnityEvent onShow;

        public UnityEvent onUnShow;

        public override void Awake()
        {
            base.Awake();
            this.dOTweenAnimations = GetComponentsInChildren<DOTweenAnimation>();
            for (int i = 0; i < this.dOTweenAnimations.Length; ++i)
            {
                // Scaling multiplies the stored values; for example, a duration of 0.5 with
                // durationFactor 2 becomes 1.
                this.dOTweenAnimations[i].duration *= durationFactor;
                this.dOTweenAnimations[i].delay *= delayFactor;
            }
        }

        Coroutine disableWhenFadeoutCoroutine;
        public override void Show()
        {
            if (disableWhenFadeoutCoroutine != null)
            {
                StopCoroutine(disableWhenFadeoutCoroutine);
            }
            StartCoroutine(ShowIEnumerator());
        }

        IEnumerator ShowIEnumerator()
        {
            yield return new WaitForSeconds(generalDelay);
            this.EnableScreen();
            onShow.Invoke();
            for (int i = 0; i < this.dOTweenAnimations.Length; ++i)
            {
                // Restarting before playing makes each show run from the start, even after a
                // partial backward play.
                this.dOTweenAnimations[i].DORestart(false);
                this.dOTweenAnimations[i].DOPlay();
            }
        }

        public override void UnShow()
        {
            onUnShow.Invoke();
            for (int i = 0; i < this.dOTweenAnimations.Length; ++i)
            {
                this.dOTweenAnimations[i].DOPlayBackwards();
            }

            // The disable waits so the backwards animation can finish while visible. A pending
            // disable from an earlier hide is stopped, so only the tracked one can run.
            if (disableWhenFadeoutCoroutine != null)
            {
                StopCoroutine(disableWhenFadeoutCoroutine);
            }
            this.disableWhenFadeoutCoroutine = StartCoroutine(this.DisableWhenFadeoutIEnumerator());
        }

        IEnumerator DisableWhenFadeoutIEnumerator()
        {
            yield return new WaitForSeconds(this.timeToDisableWhenFadeout);
            this.DisableScreen();
        }
    }

}//namespace
