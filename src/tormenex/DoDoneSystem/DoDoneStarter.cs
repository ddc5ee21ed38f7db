/*
 * Base for triggers that start one assigned job by calling its Do with null.
 */
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.DoDoneSystem
{
    public abstract class DoDoneStarter : Entity
    {
        public DoDoneJob jobToStart;

        protected void StartJob()
        {
            this.jobToStart.Do( null);
        }
    }    

}//end namespace
