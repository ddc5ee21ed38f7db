/*
 * Builds and tracks the content of one placed piece of a chain. The chainer sets ChunkChainer,
 * places the chunk by its anchors, then calls ModifyChunkContent. That call runs every active
 * content modifier beneath the chunk, caches the surviving child entities for OnReset and, with
 * combineMeshes set, merges the static meshes into one object per material.
 * StaticMeshRenderersObjects then hands the static objects over for batching. Objects created
 * outside the hierarchy reach collection and combining only through
 * AddChunkObjectOutsideChildHierarchy.
 */
using System.Collections.Generic;
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.ChunkSystem
{
public class Chunk : Entity
{
    /// <summary>
    /// The chainer feeds the world positions of these objects into its interpolated path in list
    /// order; with an empty list the chunk's own position becomes the single path point.
    /// </summary>
    public List<GameObject> pathPoints = new List<GameObject>();
    ChunkChainer chunkchainer;
    /// <summary>
    /// The chainer moves each new chunk so its beforeAnchor lands on the previous chunk's
    /// nextAnchor, and it restores both anchors after transform modifiers; GetBoundsByPath reads
    /// their positions.
    /// </summary>
    public Transform beforeAnchor;
    public Transform nextAnchor;
    /// <summary>
    /// When set, ModifyChunkContent merges the static meshes and StaticMeshRenderersObjects returns
    /// only the merged objects.
    /// </summary>
    public bool combineMeshes;

    // every object that is not inside the chunk hierarchy but should inherit from chunk generation
    List<GameObject> chunkObjectsOutsideChildHierarchy = new List<GameObject>(); 

    // gameobjects of combined meshes
    List<GameObject> combinedMeshesObjects = new List<GameObject>();

    /// <summary>
    /// Filled by ModifyChunkContent and null until then, so OnReset on a chunk that was never
    /// modified resets no children. It includes the chunk itself, because GetComponentsInChildren
    /// also searches the root.
    /// </summary>
    Entity[] childEntities;

    public ChunkChainer ChunkChainer
    {
        get { return chunkchainer; }
        set { chunkchainer = value; }
    }

    public override void OnReset(bool immediately)
    {
        if (this.childEntities != null)
        {
            for (int i = 0; i < childEntities.Length; i++)
            {
                // The check against this keeps OnReset from calling itself endlessly; entries
                // destroyed since caching compare equal to null and are skipped.
                if (childEntities[i] != null && childEntities[i] != this)
                    if(childEntities[i].gameObject.activeInHierarchy)
                        childEntities[i].OnReset(immediately);
            }
        }

        // Only forgets the tracked objects; the outside objects and the combined-mesh GameObjects
        // are not destroyed here.
        this.chunkObjectsOutsideChildHierarchy = new List<GameObject>();
        this.combinedMeshesObjects = new List<GameObject>();


    }

    public void AddChunkObjectOutsideChildHierarchy(GameObject go)
    {
        this.chunkObjectsOutsideChildHierarchy.Add(go);
    }

    /// <summary>
    /// Each modifier's seed index depends on its position: with externalSeedIndex 3 the first gets
    /// 3, the second 6 and the third 9. The array is gathered once, so the null and active checks
    /// skip modifiers that earlier ones destroyed or switched off.
    /// </summary>
    public void ModifyChunkContent(int externalSeedIndex, int externalSeed)
    {
        ChunkContentModifier[] modifiers = this.GetComponentsInChildren<ChunkContentModifier>();
        for (int i = 0; i < modifiers.Length; i++)
        {
            if(modifiers[i] != null)
                if(modifiers[i].gameObject.activeInHierarchy)
                    modifiers[i].ModifyChunkContent(this, true, (i+1)*externalSeedIndex, externalSeed);
        }

        // Gathered after the modifiers ran, so only the entities that survived switching and are
        // active are cached for OnReset.
        childEntities = this.GetComponentsInChildren<Entity>();

        // Combining comes last so it sees the final content, including prefabs that modifiers
        // registered as outside objects.
        if (combineMeshes)
            CombineMeshes();
    }

    /// <summary>
    /// Static means tagged Static, or having a direct parent tagged Static, and only active objects
    /// count. With combineMeshes set it returns the merged-object list itself, which stays empty
    /// until CombineMeshes has run.
    /// </summary>
    public List<GameObject> StaticMeshRenderersObjects()
    {
        if (this.combineMeshes)
            return this.combinedMeshesObjects;

        List<GameObject> gos = new List<GameObject>();

        MeshRenderer[] renderers = this.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].gameObject.CompareTag("Static") ||
                (renderers[i].gameObject.transform.parent && renderers[i].gameObject.transform.parent.CompareTag("Static")))
            {
                if (renderers[i].gameObject.activeInHierarchy)
                    gos.Add(renderers[i].gameObject);
            }
        }

        // Registered objects are searched the same way, since they are not under this transform.
        for (int j = 0; j < this.chunkObjectsOutsideChildHierarchy.Count; j++)
        {
            renderers = this.chunkObjectsOutsideChildHierarchy[j].GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                if (renderers[i].gameObject.CompareTag("Static") ||
                    (renderers[i].gameObject.transform.parent && renderers[i].gameObject.transform.parent.CompareTag("Static")))
                {
                    if (renderers[i].gameObject.activeInHierarchy)
                        gos.Add(renderers[i].gameObject);
                }
            }
        }


        return gos;
    }

    /// <summary>
    /// Works in two passes, each over the children and then over the registered outside objects.
    /// The first pass makes one bucket per material name from active, enabled static renderers. The
    /// second turns each static mesh filter into CombineInstances in those buckets and destroys its
    /// renderer and filter. Materials that share a name share one bucket, and the first one found
    /// is the one rendered.
    /// </summary>
    void CombineMeshes()
    {
        // Multiplying this by a part's local-to-world matrix puts its vertices in chunk space,
        // which matches the merged objects placed at the chunk's origin with identity rotation and
        // unit scale.
        Matrix4x4 transformMatrix = transform.worldToLocalMatrix;

        // Every bucket is created before any mesh is added, so the later lookups by material name
        // find their list.
        Dictionary<string, List<CombineInstance>> materialToMeshMap = new Dictionary<string, List<CombineInstance>>();
        Dictionary<string, Material> materialStringToMaterial = new Dictionary<string, Material>();
        // The one-submesh copies are needed only until they are combined.
        List<Mesh> meshCopies = new List<Mesh>();

        MeshRenderer[] meshRenderers = this.GetComponentsInChildren<MeshRenderer>();
        foreach (var meshRenderer in meshRenderers)
        {
            if (meshRenderer.gameObject.activeInHierarchy && meshRenderer.enabled)
            {
                if (meshRenderer.gameObject.CompareTag("Static") ||
                (meshRenderer.gameObject.transform.parent && meshRenderer.gameObject.transform.parent.CompareTag("Static")))
                {
                    foreach (var material in meshRenderer.sharedMaterials)
                    {
                        if (material != null && !materialToMeshMap.ContainsKey(material.name))
                        {
                            materialToMeshMap.Add(material.name, new List<CombineInstance>());
                            materialStringToMaterial.Add(material.name, material);
                        }
                    }
                }
            }
        }

        for (int j = 0; j < this.chunkObjectsOutsideChildHierarchy.Count; j++)
        {
            meshRenderers = this.chunkObjectsOutsideChildHierarchy[j].GetComponentsInChildren<MeshRenderer>();
            foreach (var meshRenderer in meshRenderers)
            {
                if (meshRenderer.gameObject.activeInHierarchy && meshRenderer.enabled)
                {
                    if (meshRenderer.gameObject.CompareTag("Static") ||
                    (meshRenderer.gameObject.transform.parent && meshRenderer.gameObject.transform.parent.CompareTag("Static")))
                    {
                        foreach (var material in meshRenderer.sharedMaterials)
                        {
                            if (material != null && !materialToMeshMap.ContainsKey(material.name))
                            {
                                materialToMeshMap.Add(material.name, new List<CombineInstance>());
                                materialStringToMaterial.Add(material.name, material);
                            }
                        }
                    }
                }
            }
        }


        // GetComponentsInChildren without includeInactive returns only components on active
        // objects, so inactive parts stay untouched.
        MeshFilter[] meshFilters = this.GetComponentsInChildren<MeshFilter>();
        foreach (var meshFilter in meshFilters)
        {
            if (!meshFilter.gameObject.CompareTag("Static") &&
                (!meshFilter.gameObject.transform.parent || !meshFilter.gameObject.transform.parent.CompareTag("Static")))
            {
                continue;
            }

            if (meshFilter.sharedMesh == null)
                continue;

            Renderer renderer = meshFilter.GetComponent<Renderer>();
            // A null first material or a disabled renderer skips the whole filter; the material
            // pass left a disabled renderer's materials out of the map, so it stays as it is. A
            // null material in a later slot skips only its submesh.
            if (renderer.sharedMaterial == null || !renderer.enabled)
                continue;

            // With a single material, the whole shared mesh goes into one bucket without being
            // copied.
            if (renderer.sharedMaterials.Length == 1)
            {
                CombineInstance combineInstance = new CombineInstance();
                combineInstance.mesh = meshFilter.sharedMesh;
                combineInstance.transform = transformMatrix * meshFilter.transform.localToWorldMatrix;
                materialToMeshMap[renderer.sharedMaterial.name].Add(combineInstance);
            }
            else  // The mesh is made of submeshes, assign each submesh the shared material
            {
                int submeshIndex = 0;
                foreach (var material in renderer.sharedMaterials)
                {
                    if (material == null)
                    {
                        // The index still advances so that later materials stay paired with their
                        // own submesh.
                        submeshIndex++;
                        continue;
                    }
                    // Ensure the mesh only has this material
                    Mesh newMesh = Instantiate(meshFilter.sharedMesh);
                    meshCopies.Add(newMesh);
                    // Overwrites submesh 0 of the copy with this submesh's indices;
                    // CombineInstance.subMeshIndex stays 0, so only these triangles are merged.
                    // For materials [A, null, B], A's copy keeps submesh 0, index 1 is skipped,
                    // and B's copy carries submesh 2 in slot 0.
                    newMesh.SetIndices(newMesh.GetIndices(submeshIndex),
                                       newMesh.GetTopology(submeshIndex),
                                       0);

                    CombineInstance combineInstance = new CombineInstance();
                    combineInstance.mesh = newMesh;
                    combineInstance.transform = transformMatrix * meshFilter.transform.localToWorldMatrix;
                    materialToMeshMap[material.name].Add(combineInstance);
                    submeshIndex++;
                }
            }

            // Destroy takes effect at the end of the frame; the GameObject stays, and its drawing
            // moves to the merged object.
            Destroy(renderer);
            Destroy(meshFilter);
        }

        // Registered outside objects go through the same steps and land in the same material
        // buckets.
        for (int j = 0; j < this.chunkObjectsOutsideChildHierarchy.Count; j++)
        {
            meshFilters = this.chunkObjectsOutsideChildHierarchy[j].GetComponentsInChildren<MeshFilter>();
            foreach (var meshFilter in meshFilters)
            {
                if (!meshFilter.gameObject.CompareTag("Static") &&
                    (!meshFilter.gameObject.transform.parent || !meshFilter.gameObject.transform.parent.CompareTag("Static")))
                {
                    continue;
                }

                if (meshFilter.sharedMesh == null)
                    continue;

                Renderer renderer = meshFilter.GetComponent<Renderer>();
                if (renderer.sharedMaterial == null || !renderer.enabled)
                    continue;

                if (renderer.sharedMaterials.Length == 1)
                {
                    CombineInstance combineInstance = new CombineInstance();
                    combineInstance.mesh = meshFilter.sharedMesh;
                    combineInstance.transform = transformMatrix * meshFilter.transform.localToWorldMatrix;
                    materialToMeshMap[renderer.sharedMaterial.name].Add(combineInstance);
                }
                else  // The mesh is made of submeshes, assign each submesh the shared material
                {
                    int submeshIndex = 0;
                    foreach (var material in renderer.sharedMaterials)
                    {
                        if (material == null)
                        {
                            submeshIndex++;
                            continue;
                        }
                        // Ensure the mesh only has this material
                        Mesh newMesh = Instantiate(meshFilter.sharedMesh);
                        meshCopies.Add(newMesh);
                        newMesh.SetIndices(newMesh.GetIndices(submeshIndex),
                                           newMesh.GetTopology(submeshIndex),
                                           0);

                        CombineInstance combineInstance = new CombineInstance();
                        combineInstance.mesh = newMesh;
                        combineInstance.transform = transformMatrix * meshFilter.transform.localToWorldMatrix;
                        materialToMeshMap[material.name].Add(combineInstance);
                        submeshIndex++;
                    }
                }

                Destroy(renderer);
                Destroy(meshFilter);
            }
        }

        // One merged object is made per distinct material name, with zero local offset so the
        // chunk-space vertices land where the parts were.
        foreach (var material in materialStringToMaterial.Values)
        {
            GameObject gb = new GameObject("Combined mesh");
            gb.transform.parent = this.transform;
            gb.transform.localPosition = Vector3.zero;
            gb.transform.localRotation = Quaternion.identity;
            gb.transform.localScale = Vector3.one;

            MeshFilter filter = gb.AddComponent<MeshFilter>();
            // mergeSubMeshes true yields a single submesh for the one material, and useMatrices
            // true applies the chunk-space matrices.
            filter.mesh.CombineMeshes(materialToMeshMap[material.name].ToArray(), true, true);
            MeshRenderer renderer = gb.AddComponent<MeshRenderer>();
            renderer.material = material;
            this.combinedMeshesObjects.Add(gb);
        }

        // CombineMeshes has already copied the vertex data, so the temporary one-submesh copies
        // can be destroyed.
        foreach (var mesh in meshCopies)
        {
            Destroy(mesh);
        }
    }
}
}
