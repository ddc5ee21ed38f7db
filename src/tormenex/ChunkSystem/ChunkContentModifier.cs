/*
 * Base for components that change a chunk's content after placement. Chunk.ModifyChunkContent
 * calls ModifyChunkContent on each one with isInitialyCalled true. A subclass's
 * OnModifyChunkContent may then call ApplySubContentModifiers, which makes the same call with
 * false on modifiers under an object it activated or created, so modifiers cascade down the
 * content.
 */
using System.Collections.Generic;
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.ChunkSystem
{
public abstract class ChunkContentModifier : InternalSeedMonoBehavior
{
    public bool canModifyMultipleTimes = false;

    public bool reactOnInitialyCall = true;

    public enum SubContentModifying
    {
        None,
        ParentOnly,
        DirectChilds,
        AllChilds,
    }
    public SubContentModifying subContentModifyingMode = SubContentModifying.AllChilds;
    private bool hasModified;

    private Chunk chunk;

    /// <summary>
    /// hasModified is set only when the modifier ran. So with canModifyMultipleTimes false, it runs
    /// at most once, and an inactive or skipped call does not block a later one.
    /// </summary>
    public void ModifyChunkContent(Chunk chunk, bool isInitialyCalled, int externalSeedIndex, int externalSeed)
    {
        this.chunk = chunk;
        // The seed is set before the checks below, even when the modifier then does not run.
        this.SetSeed(externalSeedIndex, 55, externalSeed);

        if (this.gameObject.activeInHierarchy)
        {
            // With reactOnInitialyCall false, the chunk-wide pass is ignored and the modifier runs
            // only when a parent modifier reaches it.
            if (!isInitialyCalled || this.reactOnInitialyCall)
            {
                if (this.canModifyMultipleTimes || !this.hasModified)
                {
                    this.OnModifyChunkContent(chunk);
                    this.hasModified = true;
                }
            }
        }
    }

    public abstract void OnModifyChunkContent(Chunk chunk);

    protected void ApplySubContentModifiers(GameObject customParent = null, bool includeparent = false)
    {
        Transform parent = this.transform;

        if (customParent != null)
            parent = customParent.transform;

        if (this.subContentModifyingMode != SubContentModifying.None)
        {
            ChunkContentModifier[] modifiers;

            // AllChilds covers the whole subtree including the parent, ParentOnly only the
            // parent's own components, and DirectChilds the parent plus its direct children.
            if (this.subContentModifyingMode == SubContentModifying.AllChilds)
                modifiers = parent.GetComponentsInChildren<ChunkContentModifier>();
            else if (this.subContentModifyingMode == SubContentModifying.ParentOnly)
                modifiers = parent.GetComponents<ChunkContentModifier>();
            else
                modifiers = parent.GetComponentsOnlyInChildren<ChunkContentModifier>();

            // Each reached modifier gets this modifier's seed index times its position, and the
            // chunk stored by this modifier's last call.
            for (int i = 0; i < modifiers.Length; i++)
            {
                if (modifiers[i] != null)
                {
                    // Modifiers on the parent itself run only with includeparent, so ParentOnly
                    // without it calls nothing.
                    if (modifiers[i].transform != parent || includeparent)
                    {
                        if (modifiers[i].gameObject.activeInHierarchy)
                            modifiers[i].ModifyChunkContent(this.chunk, false, (i+1) * externalSeedIndex, externalSeed);
                    }
                }
            }
        }
    }
}
}

public static class UtilityExtensions
{
    // Extention method. Usage:  Transform.GetComponentsOnlyInChildren<Collider>(bool)
    // http://stackoverflow.com/questions/14442498/get-components-in-child-but-not-parent
    public static T[] GetComponentsOnlyInChildren<T>(this Transform script, bool includeParent = true) where T : class
    {
        // Returns an empty array when T is neither a Component type nor an interface.
        List<T> components = new List<T>();

        // Ensure the passed generic type is a component or interface.
        if (typeof(T).IsInterface || typeof(T).IsSubclassOf(typeof(Component)) || typeof(T) == typeof(Component))
        {
            if(includeParent)
                components.AddRange(script.transform.GetComponents<T>());
            // Enumerating a Transform yields only its direct children, inactive ones too, so
            // grandchildren are not searched.
            foreach (Transform child in script.transform)
            {
                components.AddRange(child.GetComponents<T>());
            }
            return components.ToArray();
        }
        return components.ToArray();
    }
}
