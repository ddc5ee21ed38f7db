/*
 * A job that finishes a set number of seconds after it starts, and can log a configured line when
 * it starts and when it finishes.
 */
using UnityEngine;
using System.Collections;

namespace tormenex.DoDoneSystem
{
    public class TimerDDJob : DoDoneJob
    {
        public float waitForSeconds = 1;

        public bool debugOnDo = false;
        public string debugOnDoText = string.Empty;

        public bool debugOnDone = false;
        public string debugOnDoneText = string.Empty;

        protected override void OnDo()
        {
            if (debugOnDo)
            {
                Debug.Log(debugOnDoText);
            }

            // The wait runs as a coroutine so OnDo returns at once; Done is called only when
            // AfterWait reaches its end.
            StartCoroutine( AfterWait());
        }

        IEnumerator AfterWait()
        {
            yield return new WaitForSeconds(waitForSeconds);
            if (debugOnDone)
            {
                Debug.Log(debugOnDoneText);
            }
            Done();
        }

        public override void OnReset(bool immediately)
        {
            // Stopping the coroutines cancels a pending wait, so a job that has been reset does
            // not report Done later.
            StopAllCoroutines();

            base.OnReset(immediately);
        }

        protected override bool DoneInstant()
        {
            return false;
        }

        protected override bool AllowOverWrite()
        {
            return false;
        }
    }
}
