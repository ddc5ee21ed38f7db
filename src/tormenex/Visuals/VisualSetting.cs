/*
 * Abstract asset whose subclasses apply a setting; two context-menu entries call ApplySetting with
 * immediately false or true.
 */
using UnityEngine;

namespace tormenex.Visuals
{
    public abstract class VisualSetting : ScriptableObject
    {
        public abstract void ApplySetting(bool immediately);

        [ContextMenu("Apply")]
        public void EditorApply()
        {
            this.ApplySetting(false);
        }

        [ContextMenu("ApplyImmediately")]
        public void EditorApplyImmediately()
        {
            this.ApplySetting(true);
        }
    }
}
