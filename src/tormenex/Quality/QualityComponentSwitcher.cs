/*
 * Turns a component on when the quality level is within whenIn..To inclusive and off outside that
 * range, or the reverse when make is DISABLE.
 */
using UnityEngine;
using tormenex.Util;
using tormenex.EventSystem;

namespace tormenex.Quality
{
    public class QualityComponentSwitcher : QualityChangeReactor
    {
        public enum EableDisable
        {
            ENABLE = 0,
            DISABLE = 1
        }

        public int whenIn = 0;
        public int To = 1;
        public EableDisable make = EableDisable.ENABLE;
        public MonoBehaviour component;


        protected override void OnQualityChanged(int newQualityLevel)
        {
            // For example, with whenIn 0, To 1 and make ENABLE, levels 0 and 1 enable the
            // component and level 2 disables it.
            if (newQualityLevel >= whenIn && newQualityLevel <= To)
            {
                this.component.enabled = make == EableDisable.ENABLE;
            }
            else
            {
                this.component.enabled = make == EableDisable.ENABLE ? false : true;
            }
        }
    }



}//namespace
