/*
 * Base for resettable scene objects. Subclasses implement OnReset, which the inspector context
 * menu can also call in normal or immediate form. Awake looks for a MeshRenderer on this object,
 * then on an active child, then on a parent. IsVisible returns that renderer's isVisible, or true
 * when none was found.
 */
using UnityEngine;

namespace tormenex.Essentials
{
    public abstract class Entity : MonoBehaviour, IResetable
    {
        public abstract void OnReset(bool immediately);

        [ContextMenu("EntityReset")]
        protected void EntityReset()
        {
            this.OnReset(false);
        }

        [ContextMenu("EntityResetImmediately")]
        protected void EntityResetImmediately()
        {
            this.OnReset(true);
        }

        MeshRenderer meshRenderer;

        /// <summary>
        /// Overrides must call base.Awake; otherwise no renderer is stored and IsVisible always
        /// returns true.
        /// </summary>
        protected virtual void Awake()
        {
            this.meshRenderer = GetComponent<MeshRenderer>();
            if (this.meshRenderer == null)
                this.meshRenderer = GetComponentInChildren<MeshRenderer>(false);
            if (this.meshRenderer == null)
                this.meshRenderer = GetComponentInParent<MeshRenderer>();
        }//end awake 

        protected bool IsVisible()
        {
            if(this.meshRenderer != null)
                return this.meshRenderer.isVisible;
            return true;
        }

    }// end entity

}//namespace
