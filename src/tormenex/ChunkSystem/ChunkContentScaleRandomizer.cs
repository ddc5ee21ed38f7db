using UnityEngine;
using tormenex.Essentials;

namespace tormenex.ChunkSystem
{
/// <summary>
/// Changes the scale of the gameobject randomly
/// </summary>
public class ChunkContentScaleRandomizer : ChunkContentModifier
{
    public float factorBetween = 0.9f;
    public float and = 1.1f;

    public override void OnModifyChunkContent(Chunk chunk)
    {
        // One factor is used for all axes, so the proportions are kept, for example 0.9 to 1.1
        // times.
        this.transform.localScale = this.transform.localScale * Random.Range(this.factorBetween, this.and);
    }

}
}
