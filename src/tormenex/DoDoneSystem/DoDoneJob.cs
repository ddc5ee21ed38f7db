/*
 * Base for jobs that start on Do and report through a callback when Done.
 */
using tormenex.Essentials;

using UnityEngine;

namespace tormenex.DoDoneSystem
{
    public abstract class DoDoneJob : Entity
    {
        bool isDoing;
        OnIsDone onIsDone;

        public bool IsDoing()
        {
            return this.isDoing;
        }
        /// <summary>
        /// Returns false when the object is inactive or the job is busy and not overwritable; an
        /// inactive object also ends any running job.
        /// </summary>
        public bool Do(OnIsDone onIsDone)
        {
            if (!this.gameObject.activeInHierarchy)
            {
                this.Done();
                return false;
            }

            if (this.isDoing && this.AllowOverWrite())
            {
                // Overwriting ends the running job first, so its old callback fires before the new
                // run starts.
                this.Done();
            }

            if (!this.isDoing)
            {
                this.onIsDone = onIsDone;
                this.isDoing = true;
                OnDo();

                if(this.DoneInstant())
                {
                    // Instant jobs finish inside Do, so the callback runs before Do returns.
                    this.Done();
                }                
                return true;
            }
            return false;
        }
        protected void Done()
        {
            if (this.isDoing)
            {
                this.isDoing = false;
                if (this.onIsDone != null)
                {
                    this.onIsDone(this);
                }
            }
        }

        protected abstract bool DoneInstant();
        protected abstract bool AllowOverWrite();
        protected abstract void OnDo();

        public override void OnReset(bool immediately)
        {
            this.isDoing = false;
        }
    }
}
