/*
 * Applies one fixed choice to every listed object: ENABLE activates it and runs its modifiers,
 * while DISABLE destroys it immediately rather than deactivating it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
/// <summary>
/// Activaes or Destroys all objects of the list
/// </summary>
public class ChunkContentSimpleSwitcher : ChunkContentModifier
{
    public enum EnableDisable
    {
        ENABLE,
        DISABLE,
    }
    public EnableDisable enableDisable;
    public List<GameObject> objects = new List<GameObject>();

    public override void OnModifyChunkContent(Chunk chunk)
    {
        for (int i = 0; i < this.objects.Count; i++)
        {
            if (this.enableDisable == EnableDisable.ENABLE)
            {
                this.objects[i].SetActive(true);
                this.ApplySubContentModifiers(objects[i], true);
            }
            else
                GameObject.DestroyImmediate(objects[i]);
        }
    }

}
}
