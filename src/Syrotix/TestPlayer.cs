/*
 * Moves a Rigidbody2D player by touch or keys. A touch pushes it toward the touched side of the
 * screen, arrow keys move x and y, W and S move z, and Q snaps z back to the value read in Awake.
 */
using UnityEngine;

namespace Syrotix
{
    using tormenex.Essentials;

    public class TestPlayer : Player
    {
        float zRemember;
        public float velocity = 1.0f;
        Rigidbody2D rigidbody2d;
        Vector3 temp = Vector3.zero;

        public override void OnReset(bool immediately)
        {
        }

        void Update()
        {
            temp = transform.position;
            if(Input.touchCount > 0)
            {
                // The touch position is mapped to -0.5..0.5 of the screen and scaled by 2.5.
                // Touching the right edge moves x by 1.25 times velocity per second, and touching
                // the center leaves it still.
                temp.x += (Input.touches[0].position.x / Screen.width - 0.5f) * 2.5f * velocity * Time.smoothDeltaTime;
                temp.y += (Input.touches[0].position.y / Screen.height - 0.5f) * 2.5f * velocity * Time.smoothDeltaTime;
            }

            if (Input.GetKey(KeyCode.LeftArrow))
            {
                temp.x += -velocity * Time.smoothDeltaTime;
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                temp.x += velocity * Time.smoothDeltaTime;
            }
            if (Input.GetKey(KeyCode.UpArrow))
            {
                temp.y += velocity * Time.smoothDeltaTime;
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                temp.y += -velocity * Time.smoothDeltaTime;
            }
            if (Input.GetKey(KeyCode.W))
            {
                temp.z += velocity * Time.smoothDeltaTime;
            }
            if (Input.GetKey(KeyCode.S))
            {
                temp.z += -velocity * Time.smoothDeltaTime;
            }
            if (Input.GetKey(KeyCode.Q))
            {
                // Q overrides any W or S change made this frame.
                temp.z = zRemember;
            }
            rigidbody2d.MovePosition(temp);
            // MovePosition takes only x and y, so z is set on the transform.
            transform.position = new Vector3(transform.position.x, transform.position.y, temp.z);
        }

        void Awake()
        {
            zRemember = transform.position.z;
            rigidbody2d = GetComponent<Rigidbody2D>();
        }
    }
}
