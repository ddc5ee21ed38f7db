/*
 * Negates this object's local scale on up to three chosen axes when a random roll falls below
 * probability; None entries do nothing.
 */
using UnityEngine;

namespace tormenex.ChunkSystem
{
    /// <summary>
    /// Mirrors the gameobject on a certain axis
    /// </summary>
public class ChunkContentRandomMirrorer : ChunkContentModifier
{
    public enum Axis
    {
        X,
        Y,
        Z,
        None
    }
    public Axis first;
    public Axis second = Axis.None;
    public Axis third = Axis.None;
    public float probability = 0.5f;

    public override void OnModifyChunkContent(Chunk chunk)
    {
        if (Random.Range(0f, 1f) < this.probability)
        {
            // Each listed axis flips once, so naming an axis twice cancels: X, X and None leave
            // the scale unchanged, while X, Y, X flips only y.
            Vector3 scale = this.transform.localScale;
            if (first == Axis.X)
                scale.x *= -1;
            if (first == Axis.Y)
                scale.y *= -1;
            if (first == Axis.Z)
                scale.z *= -1;
            if (second == Axis.X)
                scale.x *= -1;
            if (second == Axis.Y)
                scale.y *= -1;
            if (second == Axis.Z)
                scale.z *= -1;
            if (third == Axis.X)
                scale.x *= -1;
            if (third == Axis.Y)
                scale.y *= -1;
            if (third == Axis.Z)
                scale.z *= -1;
            this.transform.localScale = scale;
        }
    }

}
}
