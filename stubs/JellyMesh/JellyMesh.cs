// Stand-in for the JellyMesh soft-body physics plug-in, a plain one written from its callers:
// forces go to the Rigidbody2D on its object, and grounding is read from its collider's box.
using UnityEngine;

public class JellyMesh : MonoBehaviour
{
    public void AddForce(Vector3 force)
    {
        GetComponent<Rigidbody2D>().AddForce(force);
    }

    /// <summary>
    /// True while its collider's box overlaps or meets a solid collider on a layer in the mask.
    /// </summary>
    public bool IsGrounded(int layerMask)
    {
        Collider2D own = GetComponent<Collider2D>();
        return own != null && Physics2D.Touches(own, layerMask);
    }
}
