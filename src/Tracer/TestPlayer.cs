/*
 * Moves a 2D player using the keyboard and touch. The left and right arrows spin the body, the up
 * arrow queues one jump impulse between Update and FixedUpdate, and a touch shifts the transform
 * toward the touched side of the screen on every physics step.
 */
using UnityEngine;
using tormenex.Essentials;

namespace Tracer
{
    public class TestPlayer : Player
    {
        private Rigidbody2D rigidbody2D;
        private Vector3 temp = new Vector3();
        public float jumpForce;
        public float velocity = 1;
        private bool jumpPressed;

        private void Awake()
        {
            rigidbody2D = GetComponent<Rigidbody2D>();
        }

        public override void OnReset(bool immediately)
        {
        }

        private void Update()
        {
            // A key-down lasts one frame, which may hold no physics step or several, so it is
            // kept here until the next step jumps once.
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                jumpPressed = true;
            }
        }

        private void FixedUpdate()
        {
            // The position is read into temp, offset by touch, and written back at the end of the
            // step.
            temp = transform.position;

            if (Input.touchCount > 0)
            {
                // The touch is mapped to the range -1.25 to 1.25 around the screen centre. For
                // example, a touch at the right edge gives (1 - 0.5) * 2.5 = 1.25, times velocity,
                // times smoothDeltaTime. A touch at the centre does not move the player.
                temp.x += (Input.touches[0].position.x / Screen.width - 0.5f) * 2.5f * velocity * Time.smoothDeltaTime;
                temp.y += (Input.touches[0].position.y / Screen.height - 0.5f) * 2.5f * velocity * Time.smoothDeltaTime;
            }

            if (Input.GetKey(KeyCode.LeftArrow))
            {
                // Positive torque turns the body counterclockwise for left, and the negative
                // torque below turns it clockwise for right.
                rigidbody2D.AddTorque(velocity);
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                rigidbody2D.AddTorque(-velocity);
            }

            if (jumpPressed)
            {
                // The flag is cleared before the force is added, so one key press yields exactly
                // one jump.
                jumpPressed = false;
                rigidbody2D.AddForce(Vector2.up * jumpForce);
            }

            transform.position = temp;
        }
    }
}
