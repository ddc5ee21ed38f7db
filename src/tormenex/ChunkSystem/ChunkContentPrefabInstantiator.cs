/*
 * Places a prefab, or the set a PrefabComposer returns, at this modifier's position when a random
 * roll falls below probability. Objects that are not made children are registered with the chunk,
 * so its static-mesh collection and combining include them. Afterwards each new object's own
 * modifiers run.
 */
using System.Collections.Generic;
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.ChunkSystem
{
public class ChunkContentPrefabInstantiator : ChunkContentModifier
{
    public enum Mode
    {
        Simple,
        Composer,
    }
    public Mode mode = Mode.Simple;
    public GameObject prefab;
    public PrefabComposer prefabComposer;
    public bool setAsChild = false;
    public bool considerParentRotation = false;
    public bool considerParentScale = false;
    public float probability = 1f;

    public override void OnModifyChunkContent(Chunk chunk)
    {
        if (Random.Range(0f, 1f) < this.probability)
        {
            if (this.mode == Mode.Simple)
            {
                this.InstantiatePrefab(this.prefab, chunk, Vector3.zero);
            }

            else
            {
                List<GameObject> gos = this.prefabComposer.GetPrefabs(this.transform, this.externalSeedIndex*47, this.externalSeed);

                for (int i=0; i< gos.Count; i++)
                {
                    // Each composed prefab keeps its offset from the composer.
                    this.InstantiatePrefab(gos[i], chunk, gos[i].transform.position - this.prefabComposer.transform.position);
                }
            }
        }
    }

    void InstantiatePrefab(GameObject prefab, Chunk chunk, Vector3 offset)
    {
        GameObject newgo = Instantiate(prefab);
        newgo.transform.position = this.transform.position;

        if (this.considerParentRotation)
            newgo.transform.rotation = this.transform.rotation;

        if (this.considerParentScale)
            newgo.transform.localScale = this.transform.lossyScale;
        else
            newgo.transform.localScale = Vector3.one;

        // Scales multiply per axis: a parent lossy scale of (2,2,2) and a prefab scale of (1,3,1)
        // give (2,6,2); without considerParentScale the result stays (1,3,1).
        newgo.transform.localScale = new Vector3(newgo.transform.localScale.x * prefab.transform.lossyScale.x,
            newgo.transform.localScale.y * prefab.transform.lossyScale.y,
            newgo.transform.localScale.z * prefab.transform.lossyScale.z);

        if (this.setAsChild)
            newgo.transform.SetParent(this.transform, true);
        // The offset is added in world space after parenting and is not rotated by
        // considerParentRotation.
        newgo.transform.position += offset;

        if(!this.setAsChild)
            chunk.AddChunkObjectOutsideChildHierarchy(newgo);

        //now modify the modifier of the instantiated gameobject
        this.ApplySubContentModifiers(newgo, true);
    }
}
}
