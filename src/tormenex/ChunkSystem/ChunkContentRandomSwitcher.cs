using System.Collections.Generic;
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.ChunkSystem
{
public class ChunkContentRandomSwitcher : ChunkContentModifier
{
    public int activateBetween = 0;
    public int and;

    /// <summary>
    /// If activated the order of the list is kept. Otherwise
    /// the list is shuffled
    /// </summary>
    public bool useFixedOrder;

    public bool debug;

    public List<GameObject> of = new List<GameObject>();

    public override void OnModifyChunkContent(Chunk chunk)
    {
        if (debug)
        {
            Debug.Log(externalSeed + " " + externalSeedIndex + " " + seed);
        }

        // The count has to stay within 0 and of.Count, or the loop below goes out of range.
        int obs = Random.Range(activateBetween, and + 1); // +1 must be added,
                                           // because "and" should
                                           // be inclusive
        if (this.useFixedOrder == false)
            this.of.Shuffle();
        
        for (int i = 0; i < obs; i++)
        {
            this.of[i].SetActive(true);
            this.ApplySubContentModifiers(this.of[i], true);
        }

        for (int i = obs; i < this.of.Count; i++)
        {
            GameObject.DestroyImmediate(this.of[i]);
        }
    }

}
}
