/*
 * Applies a random visual setting chosen by tag from the current level's catalog, then finishes at
 * once.
 */
using tormenex.Essentials;
using UnityEngine;

namespace tormenex.DoDoneSystem
{
    public class SetVisualSettingDDJob : DoDoneJob
    {
        public enum Mode
        {
            SINGLE,
            MULTI
        }
        public bool applySettingInstant;
        public Mode mode;
        public string singleTag;
        /// <summary>
        /// Tags used in MULTI mode; SINGLE uses singleTag.
        /// </summary>
        public string[] multiTag;

        protected override bool DoneInstant()
        {
            return true;
        }

        protected override bool AllowOverWrite()
        {
            return false;
        }

        protected override void OnDo()
        {
            if (this.mode == Mode.SINGLE)
            {
                // The seed is time in tenths of seconds, e.g. Time.time 12.37 gives 123, so calls
                // within one tenth pass the same seed.
                Level.CurrentLevel.visualSettingCatalog.GetRandomByTag(this.singleTag, (int)(Time.time * 10)).ApplySetting(this.applySettingInstant);
            }
            else
            {
                Level.CurrentLevel.visualSettingCatalog.GetRandomByTag(this.multiTag, (int)(Time.time * 10)).ApplySetting(this.applySettingInstant);
            }
        }
    }
}
