using tormenex.Essentials;
using System;

using System.Collections.Generic;
using UnityEngine;

namespace tormenex.DoDoneSystem
{
    public class SequenceDDJob : DoDoneJob
    {
        // questo viene usato nel livello 1 per attivare script legati alla gravita'
        // comportamento di default:
        // si mette in S1, gli script sono con default index -1, quindi non si attiva niente
        // S1, S2, S3
        // 1, 2, 3 
        // poi sta attivo
        // se S1 viene chiamato quando sta in S3, rifa' la sequenza da S2, S1.
        // se sta gia' in S1, non si attiva di nuovo

        public enum SequenceBehaviour
        {
            OneAfterOne,
            AllTogether
        }
        public enum OAO_NextDoBehavior
        {
            // in caso di 3 jobs per esempio: 1,2,3,1,2,3,1,2,3 
            RestartAndNoInterrupt,
            // pin-pong: 1,2,3,2,1,2,3
            PinpPongAndNoInterrupt,
            // pin-pong: 1,2,3,2,1,2,3
            PinpPongWithInterrupt
        }
        public enum ATG_Mode
        {
            DoneIfAllDone,
            DoneInstant
        }
        public SequenceBehaviour sequenceBehaviour;
        public OAO_NextDoBehavior oAO_NextDoBehavior;
        public ATG_Mode aTG_Mode;
        
        public List<DoDoneJob> jobs = new List<DoDoneJob>();

        bool isInSequence;
        bool isStartingAll;
        int oneAfterOneCurrentIndex = -1;
        bool oneAfterOneIsInBackward = true;

        /// <summary>
        /// Non restart modes flip direction on every Do, giving the ping-pong.
        /// </summary>
        protected override void OnDo()
        {
            if (this.sequenceBehaviour == SequenceBehaviour.OneAfterOne)
            {
                if (this.oAO_NextDoBehavior == OAO_NextDoBehavior.RestartAndNoInterrupt)
                {
                    this.oneAfterOneIsInBackward = false;
                }
                else
                {
                    this.oneAfterOneIsInBackward = !this.oneAfterOneIsInBackward;
                }

                // A new run starts at the end matching the direction.
                if(!this.isInSequence)
                {
                    if (this.oneAfterOneIsInBackward)
                        this.oneAfterOneCurrentIndex = this.jobs.Count - 1;
                    else
                        this.oneAfterOneCurrentIndex = 0;
                }
                else
                {
                    // Mid sequence, steps back one place to reverse from the current job.
                    if (this.oneAfterOneIsInBackward)
                        this.oneAfterOneCurrentIndex++;
                    else
                        this.oneAfterOneCurrentIndex--;                    
                }

                // se arriva alla fine della sequenza, nessun fare nulla
                if (this.oneAfterOneCurrentIndex < this.jobs.Count && this.oneAfterOneCurrentIndex >= 0)
                {
                    // Only a fresh run starts a job here; mid sequence, the index is only adjusted
                    // and the job already running continues.
                    if(!this.isInSequence)
                    {
                        this.jobs[this.oneAfterOneCurrentIndex].Do(this.OnIsDone);
                    }
                    this.isInSequence = true;
                }
            }

            // All jobs start at once; any that are busy and refuse are counted as done when they
            // finish. The jobs are counted only once all have been started, so one done at once
            // does not count those not yet started as done.
            if (this.sequenceBehaviour == SequenceBehaviour.AllTogether)
            {
                this.isStartingAll = true;
                for (int i = 0; i < this.jobs.Count; i++)
                {
                    this.jobs[i].Do(this.OnIsDone);
                }
                this.isStartingAll = false;
                this.OnIsDone(null);
            }
        }

        void OnIsDone(DoDoneJob doneJob)
        {
            if (this.sequenceBehaviour == SequenceBehaviour.OneAfterOne)
            {
                // Advance in the current direction and start the next job, or finish at either
                // end.
                if (!this.oneAfterOneIsInBackward)
                    this.oneAfterOneCurrentIndex++;
                else
                    this.oneAfterOneCurrentIndex--;

                if ((!this.oneAfterOneIsInBackward && this.oneAfterOneCurrentIndex < this.jobs.Count) ||
                    (this.oneAfterOneIsInBackward && this.oneAfterOneCurrentIndex >= 0))
                {
                    // else continue in sequence, next step
                    this.jobs[this.oneAfterOneCurrentIndex].Do(this.OnIsDone);
                }
                else
                {
                    // finished the sequence
                    this.SequenceFinished();
                }
            }

            if (this.sequenceBehaviour == SequenceBehaviour.AllTogether && !this.isStartingAll)
            {
                int jobsdone = 0;
                // Finishes once no listed job is still running, checked on every child callback.
                for (int i = 0; i < this.jobs.Count; i++)
                {
                    if (!this.jobs[i].IsDoing())
                    {
                        jobsdone++;
                    }
                }
                if (jobsdone == this.jobs.Count)
                {
                    this.SequenceFinished();
                }
            }
        }

        void SequenceFinished()
        {
            this.isInSequence = false;
            this.Done();
        }


        public override void OnReset(bool immediately)
        {
            this.oneAfterOneCurrentIndex = -1;
            this.oneAfterOneIsInBackward = true;
            this.isInSequence = false;

            base.OnReset(immediately);
        }
        
        /// <summary>
        /// In DoneInstant mode the sequence reports done immediately while its jobs keep running.
        /// </summary>
        protected override bool DoneInstant()
        {
            return this.sequenceBehaviour == SequenceBehaviour.AllTogether &&
                this.aTG_Mode == ATG_Mode.DoneInstant;
        }

        /// <summary>
        /// Only ping-pong with interrupt lets a new Do cut into a running sequence.
        /// </summary>
        protected override bool AllowOverWrite()
        {
            return (this.sequenceBehaviour == SequenceBehaviour.OneAfterOne &&
                this.oAO_NextDoBehavior == OAO_NextDoBehavior.PinpPongWithInterrupt);
        }
    }
}
