/*
 * Starts and resets several chains together from one shared external seed. StartChunkChains first
 * gives each chain its chunk list. It then grows all chains area by area up to each area's x limit
 * and statically batches what each area added under this object.
 */
using System.Collections.Generic;
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.ChunkSystem
{
/// <summary>
/// Instantiates multiple chunkchainer
/// </summary>
public class ChunkChainController : Entity
{
    public int externalSeed = 1234;
    public List<ChunkChainer> chunkChains = new List<ChunkChainer>();
    public int updateFrameIntervall = 1;

    public float areaSize = 50f;
    public int areaCount = 4;

    private int frameCount;

    [ContextMenu("StartChunkChains")]
    public void StartChunkChains()
    {
        if (this.updateFrameIntervall < 1)
            this.updateFrameIntervall = 1;

        for (int i = 0; i < this.chunkChains.Count; i++)
        {
            // Chain i gets seed index (i+1)*222 for its list: 222, 444, 666.
            this.chunkChains[i].GenerateChunkList(this.externalSeed, (i+1)*222);
        }

        //instantiate first
        for (int a = 0; a < this.areaCount; a++)
        {
            List<GameObject> newObjects = new List<GameObject>();
            for (int i = 0; i < this.chunkChains.Count; i++)
            {
                // The limits grow by areaSize: with 50 and 4 areas they are 50, 100, 150 and 200;
                // chain i gets seed index (i+1)*22.
                this.chunkChains[i].InstantiateUpToMaxX(this.areaSize*(a+1), newObjects, this.externalSeed, (i+1)*22);
            }
            //Combine Static Meshes that have been instantiated yet
            StaticBatchingUtility.Combine(newObjects.ToArray(), this.gameObject);
        }
    }

    public override void OnReset(bool immediately)
    {
        for (int i = 0; i < this.chunkChains.Count; i++)
        {
            this.chunkChains[i].OnReset(immediately);
        }
    }

    [ContextMenu("ResetAllChunks")]
    public void ResetAllChunks()
    {
        for (int i = 0; i < this.chunkChains.Count; i++)
        {
            this.chunkChains[i].ResetAllChunks();
        }
    }
}
}
