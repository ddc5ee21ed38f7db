/*
 * Drives a 2D rigidbody player from an InControl action set. A single Move axis, fed by A/D, the
 * left and right arrows or the left stick, spins the body and pushes it sideways on every physics
 * step. The up arrow queues one jump impulse: Update records the key press and the next
 * FixedUpdate applies and clears it.
 */
using UnityEngine;
using tormenex.Essentials;
using InControl;

namespace Tacer.Essentials
{
    public class TacerPlayer : Player
    {
        /// <summary>
        /// Cached in Awake and used on every FixedUpdate.
        /// </summary>
        private Rigidbody2D rigidbody2D;
        private MyCharacterActions characterActions = new MyCharacterActions();
        public float jumpForce;
        public float velocity = 1;
        public float moveForce = 1;
        private bool jumpPressed;

        protected override void Start()
        {
            base.Start();
            characterActions = new MyCharacterActions();
        }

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
            // CreateOneAxisPlayerAction gives Move a value from -1 (left) to +1 (right). Negating
            // velocity makes right input produce negative torque, which is a clockwise spin in 2D.
            // For example, Move 1 with velocity 1 gives torque -1 and a sideways force of
            // (moveForce, 0).
            rigidbody2D.AddTorque(-velocity * characterActions.Move.Value);
            rigidbody2D.AddForce(Vector2.right * moveForce* characterActions.Move.Value);

            if (jumpPressed)
            {
                // The flag is cleared before the force is added, so one key press yields exactly
                // one impulse even if several physics steps follow.
                jumpPressed = false;
                rigidbody2D.AddForce(Vector2.up * jumpForce);
            }
        }

        public class MyCharacterActions : PlayerActionSet
        {
            public PlayerAction MoveLeft;
            public PlayerAction MoveRight;
            public PlayerOneAxisAction Move;

            public MyCharacterActions()
            {
                MoveLeft = CreatePlayerAction("Move Left");
                MoveLeft.AddDefaultBinding(Key.A);
                MoveLeft.AddDefaultBinding(Key.LeftArrow);
                MoveLeft.AddDefaultBinding(InputControlType.LeftStickLeft);

                MoveRight = CreatePlayerAction("Move Right");
                MoveRight.AddDefaultBinding(Key.D);
                MoveRight.AddDefaultBinding(Key.RightArrow);
                MoveRight.AddDefaultBinding(InputControlType.LeftStickRight);

                // The first action is the negative side of the axis and the second the positive
                // side, so swapping them reverses both the roll and the push.
                Move = CreateOneAxisPlayerAction(MoveLeft, MoveRight);
            }
        }
    }
}
