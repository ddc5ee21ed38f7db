/*
 * One roll decides for the whole list: below probability, every object is activated and its
 * modifiers run; otherwise every object is destroyed at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
public class ChunkContentProbabilitySwitcher : ChunkContentModifier
{
    public float probability = 0.5f;
    public List<GameObject> objects = new List<GameObject>();

    public override void OnModifyChunkContent(Chunk chunk)
    {
        bool probabilityValue = Random.Range(0f, 1f) < this.probability;

        for (int i = 0; i < this.objects.Count; i++)
        {
            if (probabilityValue)
            {
                this.objects[i].SetActive(true);
                this.ApplySubContentModifiers(objects[i], true);
            }
            else
                GameObject.DestroyImmediate(this.objects[i]);
        }
    }

}
}
