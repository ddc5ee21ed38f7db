/*
 * Tilts the object to match its Rigidbody2D velocity. It rolls around z toward the velocity's
 * direction, scaled by speed, and pitches around x with the vertical speed, easing both with
 * SmoothDampAngle.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class VelocityRotator : MonoBehaviour
{
    Rigidbody2D rigidbody2D;
    public Vector2 maxVelocity = new Vector2(5.0f, 5.0f);
    public float directionFactorForward = 0.5f;
    public float directionFactorBackward = 0.1f;
    public float spinFactor = 0.2f;
    public float dampSpeed = 2.0f;

    Vector3 temp;
    void Update()
    {
        temp = transform.rotation.eulerAngles;
        Vector2 velocity = rigidbody2D.velocity;
        float directionFactor = velocity.x > 0.0f ? directionFactorForward : directionFactorBackward;
        float rotationAngle = Mathf.Atan2(velocity.y, velocity.x) * 180 / Mathf.PI;
        // For example, velocity (5, 5) at 45 degrees, with forward factor 0.5 and max (5, 5),
        // gives 45 * 0.5 * 7.07 / 7.07 = 22.5 degrees.
        rotationAngle *= directionFactor * velocity.magnitude / maxVelocity.magnitude;
        // The veloc value is reset on each call, so the damping carries no speed over between
        // frames.
        float veloc = 0.0f;
        temp.z = Mathf.SmoothDampAngle(temp.z, rotationAngle, ref veloc, 0.1f / dampSpeed);

        float spinAngle = 90.0f * spinFactor * velocity.y / maxVelocity.y;
        veloc = 0.0f;
        temp.x = Mathf.SmoothDampAngle(temp.x, spinAngle, ref veloc, 0.1f / dampSpeed);

        temp.y = 0.0f;
        Quaternion rot = Quaternion.AngleAxis(temp.x, Vector3.right);
        rot *= Quaternion.AngleAxis(temp.z, Vector3.forward);

        transform.rotation = rot;
    }

    void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
    }
}
