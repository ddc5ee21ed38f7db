/*
 * Lays one chain of chunks end to end along x. Awake resets it to a chain holding only initChunk,
 * and GenerateChunkList must then supply the chunk list. InstantiateUpToMaxX appends clones until
 * the last chunk's next anchor passes the limit or the list runs out. Each appended chunk is
 * parented here, transform-modified, joined at its anchors and added to the path, while the chunk
 * before it gets its content modified. OnReset destroys the clones and clears the list.
 */
using System.Collections.Generic;
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.ChunkSystem
{
/// <summary>
/// Manages chunk chains: instantiate chunks and modify them
/// </summary>
public class ChunkChainer : Entity
{
    public Camera mainCam;
    public Chunk initChunk;
    public bool allInstantiated;
    public int chunkDeleteOffset = 1;
    /// <summary>
    /// Not read by the chainer, and neither is firstIndex.
    /// </summary>
    public int maxInstantiatedChunks = -1;

    public ChunkListGenerator chunkListGenerator;
    public ChunkTransformModifier chunkTransformModifier;

    List<Chunk> chunks;
    List<Chunk> instantiatedChunks;
    int firstIndex;
    int lastIndex;

    InterpolatedPathX interpolatedPathX;

    public InterpolatedPathX GetInterpolatedPath()
    {
        return this.interpolatedPathX;
    }

    void Awake()
    {
        OnReset(true);
    }

    bool InstantiateNewChunks(float maxX, List<GameObject> staticMeshRenderersObjects, int externalSeed, int externalSeedIndex)
    {
        // A chain that is all instantiated adds nothing more.
        if (allInstantiated)
            return false;

        Chunk lastChunk = instantiatedChunks[instantiatedChunks.Count - 1];

        // An empty list gives Count-1 = -1, which the reset value lastIndex -1 already reaches, so
        // nothing is added before GenerateChunkList.
        if (lastIndex >= chunks.Count-1 || lastChunk.nextAnchor.transform.position.x > maxX)
            return false;

        int nextIndex = lastIndex + 1;

        Chunk newChunk = Instantiate(chunks[nextIndex].gameObject).GetComponent<Chunk>();
        newChunk.ChunkChainer = this;

        // Offsets the clone so its beforeAnchor lands on the previous nextAnchor: with that anchor
        // at x=20 and the clone's beforeAnchor 5 units left of its origin, the origin goes to
        // x=25.
        newChunk.transform.position = lastChunk.nextAnchor.position - 
            (newChunk.beforeAnchor.position - newChunk.transform.position);

        TransformModifyChunk(newChunk, true, nextIndex + 1, externalSeed);

        if (newChunk.pathPoints.Count > 0)
        {
            for (int i = 0; i < newChunk.pathPoints.Count; i++)
            {
                this.interpolatedPathX.AddPoint(newChunk.pathPoints[i].transform.position);
            }
        }
        else
        {     
            this.interpolatedPathX.AddPoint(newChunk.transform.position);
        }

        // Content is modified one step behind: the previous chunk, starting with initChunk, is
        // filled only once its successor is placed. For the third list entry with seed index 22,
        // it gets 22*3 = 66.
        lastChunk.ModifyChunkContent(externalSeedIndex*(nextIndex+1), externalSeed);

        staticMeshRenderersObjects.AddRange(lastChunk.StaticMeshRenderersObjects());

        instantiatedChunks.Add(newChunk);

        lastIndex++;

        return true;
    }

    public void GenerateChunkList(int externalSeed, int externalSeedIndex)
    {
        this.chunks = this.chunkListGenerator.GenerateChunkList(externalSeedIndex, externalSeed);
    }

    public void InstantiateUpToMaxX(float maxX, List<GameObject> staticMeshRenderersObjects, int externalSeed, int externalSeedIndex)
    {
        while (InstantiateNewChunks(maxX, staticMeshRenderersObjects, externalSeed, externalSeedIndex)) {}
    }

    /// <summary>
    /// Anchor world positions are saved and written back after the modifier, so a rotated or scaled
    /// chunk still joins its neighbours at the same points.
    /// </summary>
    private void TransformModifyChunk(Chunk chunk, bool worldPositionStays, int externalSeedIndex, int externalSeed)
    {
        chunk.transform.SetParent(transform, worldPositionStays);

        if (this.chunkTransformModifier != null)
        {
            Vector3 oldBeforePos = chunk.beforeAnchor.transform.position;
            Vector3 oldNextPos = chunk.nextAnchor.transform.position;
            this.chunkTransformModifier.ModifyChunkTransform(chunk, externalSeedIndex, externalSeed);
            chunk.beforeAnchor.transform.position = oldBeforePos;
            chunk.nextAnchor.transform.position = oldNextPos;
        }
    }

    /// <summary>
    /// Clones are destroyed but initChunk is kept; lastIndex -1 makes the next added chunk list
    /// index 0.
    /// </summary>
    public override void OnReset(bool immediately)
    {
        if (this.instantiatedChunks != null)
        {
            for (int i = 0; i < this.instantiatedChunks.Count; i++)
            {
                if(this.instantiatedChunks[i] != this.initChunk)
                    Destroy(this.instantiatedChunks[i].gameObject);
            }
        }

        this.chunks = new List<Chunk>();
        this.instantiatedChunks = new List<Chunk>();

        this.firstIndex = 0;
        this.lastIndex = -1;

        this.interpolatedPathX = new InterpolatedPathX();

        this.instantiatedChunks.Add(this.initChunk);
    }

    /// <summary>
    /// Resets each chunk's cached entities and tracked lists, initChunk included, without
    /// destroying or moving any chunk.
    /// </summary>
    public void ResetAllChunks()
    {
        if (this.instantiatedChunks != null)
        {
            for (int i = 0; i < this.instantiatedChunks.Count; i++)
            {
                this.instantiatedChunks[i].OnReset(true);
            }
        }
    }

    /// <summary>
    /// x spans from the first chunk's before anchor to the last chunk's next anchor, and y uses
    /// only before anchors. With before-anchor heights 0, 3 and -2 and yAddition 1, y runs from -3
    /// to 4.
    /// </summary>
    public Rect GetBoundsByPath(float xAddition, float yAddition)
    {
        Rect r = new Rect();

        r.xMin = this.instantiatedChunks[0].beforeAnchor.transform.position.x - xAddition;
        r.xMax = this.instantiatedChunks[this.instantiatedChunks.Count-1].nextAnchor.transform.position.x + xAddition;

        float minHeight = this.instantiatedChunks[0].beforeAnchor.transform.position.y;
        for (int i = 1; i < this.instantiatedChunks.Count; i++)
        {
            if(this.instantiatedChunks[i].beforeAnchor.transform.position.y < minHeight)
                minHeight = this.instantiatedChunks[i].beforeAnchor.transform.position.y;
        }
        r.yMin = minHeight - yAddition;

        float maxHeight = this.instantiatedChunks[0].beforeAnchor.transform.position.y;
        for (int i = 1; i < this.instantiatedChunks.Count; i++)
        {
            if (this.instantiatedChunks[i].beforeAnchor.transform.position.y > maxHeight)
                maxHeight = this.instantiatedChunks[i].beforeAnchor.transform.position.y;
        }
        r.yMax = maxHeight + yAddition;

        return r;
    }
}
}
