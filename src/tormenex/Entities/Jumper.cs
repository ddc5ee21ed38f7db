/*
 * Pushes the Rigidbody2D of any tagged collider, or of a parent, that enters this trigger, with a
 * fixed force along this object's up direction.
 */
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.Entities
{
    public class Jumper : Entity
    {
        public string tag = "Player";
        public float force = 300;

        public override void OnReset(bool immediately)
        {
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            if (collider.CompareTag(this.tag))
            {
                Rigidbody2D rb = collider.GetComponentInParent<Rigidbody2D>();
                if (rb != null)
                {
                    // Sin(-z) and Cos(-z) turn the Z angle into the rotated up vector: at 0° it is
                    // (0, 1), and at 90° it is (-1, 0).
                    rb.AddForce(new Vector2(Mathf.Sin(-this.transform.rotation.eulerAngles.z * 3.1415f / 180), Mathf.Cos(-this.transform.rotation.eulerAngles.z * 3.1415f / 180))*force);
                }
            }
        }

    }// jumper

}//end namespace
