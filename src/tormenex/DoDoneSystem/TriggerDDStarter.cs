/*
 * Starts the assigned job when a 2D collider with the configured tag enters this object's trigger,
 * or leaves it if fireOn is Exit. With allowMultipleTriggers off, only the first matching contact
 * fires until OnReset clears the flag.
 */
using UnityEngine;

namespace tormenex.DoDoneSystem
{
    [RequireComponent(typeof(Collider2D))]
    public class TriggerDDStarter : DoDoneStarter
    {
        public enum FireOn
        {
            Enter = 0,
            Exit = 1
        }

        public FireOn fireOn = FireOn.Enter;

        public string otherTag = string.Empty;
        public bool allowMultipleTriggers = true;

        bool triggeredOnce = false;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (this.fireOn == FireOn.Enter)
            {
                // When multiple triggers are allowed this passes every time; otherwise it passes
                // only while triggeredOnce is still false.
                if (this.allowMultipleTriggers || (!this.allowMultipleTriggers && !this.triggeredOnce))
                {
                    if (other.CompareTag(otherTag))
                    {
                        // The flag is set only on a tag match, so colliders with other tags never
                        // use up the single allowed trigger.
                        this.triggeredOnce = true;
                        this.StartJob();
                    }
                }
            }// end if this.fireOn == FireOn.Enter
        }//end ontriggerent2d


        private void OnTriggerExit2D(Collider2D other)
        {
            if (this.fireOn == FireOn.Exit)
            {
                if (this.allowMultipleTriggers || (!this.allowMultipleTriggers && !this.triggeredOnce))
                {
                    if (other.CompareTag(otherTag))
                    {
                        this.triggeredOnce = true;
                        this.StartJob();
                    }
                }
            }// end if this.fireOn == FireOn.Exit

        }//end ontriggerexit2d

        public override void OnReset(bool immediately)
        {
            this.triggeredOnce = false;
        }

    }

}//end namespace
