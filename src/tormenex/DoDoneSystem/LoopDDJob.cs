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
        /// Zero loops finishes at once; -1 repeats forever.
        /// </summary>
        protected override void OnDo()
        {
            this.loopsFinished = 0;
            if (this.loops == 0)
            {
                this.Done();
            }
            else
            {
                // If the child rejects Do because it is busy, this loop never receives a callback.
                this.doDoneJob.Do(this.OnIsDone);
            }
        }

        private void OnIsDone(DoDoneJob doneJob)
        {
            loopsFinished++;
            if (this.loops == -1 || this.loopsFinished < this.loops)
            {
                this.doDoneJob.Do(this.OnIsDone);
                return;
            }
            this.Done();
        }

        public override void OnReset(bool immediately)
        {
            this.loopsFinished = 0;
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
