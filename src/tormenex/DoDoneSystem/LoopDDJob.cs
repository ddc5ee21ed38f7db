/*
 * Runs another job a set number of times, restarting it from its done callback. A forever loop
 * defers a restart to Update when the job finished in the frame it started.
 */
using UnityEngine;

namespace tormenex.DoDoneSystem
{
    public class LoopDDJob : DoDoneJob
    {
        public DoDoneJob doDoneJob;
        /// <summary>
        /// -1 = loop forever
        /// </summary>
        public int loops = 1;
        int loopsFinished;
        /// <summary>
        /// Frame in which the child was last started, used to spot same-frame finishes.
        /// </summary>
        int runStartFrame;
        /// <summary>
        /// Set when a forever-loop restart waits for the next frame's Update.
        /// </summary>
        bool runInNextFrame;

        protected override void OnDo()
        {
            this.loopsFinished = 0;
            if (this.loops == 0)
            {
                // Zero loops finish at once; Done works here because Do sets isDoing before OnDo.
                this.Done();
            }
            else
            {
                this.runStartFrame = Time.frameCount;
                this.doDoneJob.Do(this.OnIsDone);
            }
        }

        private void OnIsDone(DoDoneJob doneJob)
        {
            loopsFinished++;
            // With loops 3 the child restarts after its 1st and 2nd finishes and the loop ends
            // after the 3rd.
            if (this.loops == -1 || this.loopsFinished < this.loops)
            {
                // A forever loop whose job finished in the frame it started runs it again in the
                // next frame, so a job that finishes at once does not recurse without end.
                if (this.loops == -1 && this.runStartFrame == Time.frameCount)
                {
                    this.runInNextFrame = true;
                    return;
                }
                this.runStartFrame = Time.frameCount;
                this.doDoneJob.Do(this.OnIsDone);
                return;
            }
            this.Done();
        }

        void Update()
        {
            if (this.runInNextFrame)
            {
                this.runInNextFrame = false;
                this.runStartFrame = Time.frameCount;
                this.doDoneJob.Do(this.OnIsDone);
            }
        }

        /// <summary>
        /// Clears the counter and any pending restart before the base clears the busy flag.
        /// </summary>
        public override void OnReset(bool immediately)
        {
            this.loopsFinished = 0;
            this.runInNextFrame = false;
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
