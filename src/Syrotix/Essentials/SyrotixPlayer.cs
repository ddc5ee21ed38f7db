/*
 * Drives the Syrotix player from two InControl stick actions. Move pushes the Rigidbody2D with a
 * force on each physics step. Aim, once tilted past half, makes the WeaponLauncher shoot toward
 * the aimed angle. The nested action set binds WASD and the left stick to movement, and the arrow
 * keys and right stick to aiming.
 */
using UnityEngine;

namespace Syrotix.Essentials
{
    using tormenex.Essentials;
    using tormenex.WeaponSystem2D;
    using InControl;
    public class SyrotixPlayer : Player
    {
        public WeaponLauncher weaponLauncher;
        Rigidbody2D rigidbody2D;
        public Vector2 moveVelocity = Vector2.zero;
        MyCharacterActions characterActions = new MyCharacterActions();
        Vector2 tempVector2 = Vector2.zero;

        protected override void Start()
        {
            base.Start();
            characterActions = new MyCharacterActions();
        }
        void Awake()
        {
            rigidbody2D = GetComponent<Rigidbody2D>();
        }

        void FixedUpdate()
        {
            // Each axis is scaled separately, so moveVelocity can differ per axis; for example,
            // moveVelocity (10, 5) with the stick fully right and half up gives force (10, 2.5).
            tempVector2.x = moveVelocity.x * characterActions.Move.Value.x;
            tempVector2.y = moveVelocity.y * characterActions.Move.Value.y;
            rigidbody2D.AddForce(tempVector2);
        }

        void Update()
        {
            // Below 0.5 deflection the aim counts as released and shooting stops.
            if(characterActions.Aim.Vector.magnitude > 0.5f)
            {
                weaponLauncher.SetShooting(true);
                // The aim angle is shifted by 180 and negated before it reaches the launcher; for
                // example, 90 becomes -270.
                weaponLauncher.SetAngle(-(characterActions.Aim.Angle + 180.0f));
            }
            else
            {
                weaponLauncher.SetShooting(false);
            }
        }

        public override void OnReset(bool immediately)
        {
        }

        public class MyCharacterActions : PlayerActionSet
        {
            public PlayerAction MoveLeft;
            public PlayerAction MoveRight;
            public PlayerAction MoveUp;
            public PlayerAction MoveDown;
            public PlayerTwoAxisAction Move;

            public PlayerAction AimLeft;
            public PlayerAction AimRight;
            public PlayerAction AimUp;
            public PlayerAction AimDown;
            public PlayerTwoAxisAction Aim;

            public MyCharacterActions()
            {
                MoveLeft = CreatePlayerAction("Move Left");
                MoveLeft.AddDefaultBinding(Key.A);
                MoveLeft.AddDefaultBinding(InputControlType.LeftStickLeft);

                MoveRight = CreatePlayerAction("Move Right");
                MoveRight.AddDefaultBinding(Key.D);
                MoveRight.AddDefaultBinding(InputControlType.LeftStickRight);

                MoveUp = CreatePlayerAction("Move Up");
                MoveUp.AddDefaultBinding(Key.W);
                MoveUp.AddDefaultBinding(InputControlType.LeftStickUp);

                MoveDown = CreatePlayerAction("Move Down");
                MoveDown.AddDefaultBinding(Key.S);
                MoveDown.AddDefaultBinding(InputControlType.LeftStickDown);

                // The argument order is negative x, positive x, negative y, positive y, so Down
                // gives -y and Up gives +y.
                Move = CreateTwoAxisPlayerAction(MoveLeft, MoveRight, MoveDown, MoveUp);

                AimLeft = CreatePlayerAction("Aim Left");
                AimLeft.AddDefaultBinding(Key.LeftArrow);
                AimLeft.AddDefaultBinding(InputControlType.RightStickLeft);

                AimRight = CreatePlayerAction("Aim Right");
                AimRight.AddDefaultBinding(Key.RightArrow);
                AimRight.AddDefaultBinding(InputControlType.RightStickRight);

                AimUp = CreatePlayerAction("Aim Up");
                AimUp.AddDefaultBinding(Key.UpArrow);
                AimUp.AddDefaultBinding(InputControlType.RightStickUp);

                AimDown = CreatePlayerAction("Aim Down");
                AimDown.AddDefaultBinding(Key.DownArrow);
                AimDown.AddDefaultBinding(InputControlType.RightStickDown);

                // Unlike Move, Up is passed as the negative y and Down as the positive y, so the
                // Aim vector's y is inverted relative to the stick. The magnitude, which gates
                // shooting, is unaffected.
                Aim = CreateTwoAxisPlayerAction(AimLeft, AimRight, AimUp, AimDown);
            }
        }
    }
}
