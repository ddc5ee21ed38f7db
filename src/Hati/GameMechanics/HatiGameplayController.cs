/*
 * Reads left and right input through InControl and runs it through a small state machine that
 * tilts gravity and triggers jumps. Holding one direction tilts gravity that way through
 * GravityController. Pressing the other direction while holding it starts jump loading, which
 * turns on a camera rotation offset. Releasing that second key raises an OnJumpEvent on the global
 * EventManager. Update runs the transitions first, then sends the resulting state to the gravity
 * controller.
 */
using UnityEngine;

using tormenex.EventSystem;
using tormenex.ProCamera2DImplementation;
using tormenex.Util;
using InControl;
namespace Hati.GameMechanics
{
    
    public class HatiGameplayController : MonoBehaviour
    {
        /// <summary>
        /// Each direction has keyboard and gamepad bindings, and any one of them makes the action
        /// pressed.
        /// </summary>
        public class MyCharacterActions : PlayerActionSet
        {
            public PlayerAction Left;
            public PlayerAction Right;

            public MyCharacterActions()
            {
                Left = CreatePlayerAction("Move Left");
                Left.AddDefaultBinding(Key.LeftArrow);
                Left.AddDefaultBinding(Key.A);
                Left.AddDefaultBinding(InputControlType.LeftTrigger);
                Left.AddDefaultBinding(InputControlType.LeftBumper);
                
                Right = CreatePlayerAction("Move Right");
                Right.AddDefaultBinding(Key.RightArrow);
                Right.AddDefaultBinding(Key.D);
                Right.AddDefaultBinding(InputControlType.RightTrigger);
                Right.AddDefaultBinding(InputControlType.RightBumper);
            }
        }

        /// <summary>
        /// In the Jumploading states the name gives the held direction; the opposite key is the one
        /// loading the jump.
        /// </summary>
        public enum MoveState
        {
            None,
            RightOnly,
            RightWithJumploading,
            LeftOnly,
            LeftWithJumploading
        }

        private MoveState moveState;

        public GravityController gravityController;
        public ZRotationOffset zRotationOffset;
        MyCharacterActions characterActions = new MyCharacterActions();
        public float cameraJumpOffsetStrength = 3.0f;
        public float lerpJumpDirectionAgainstGravity = 0.5f;

        public class OnJumpEvent : EventManager.NoxEvent
        {
            public Vector2 jumpDirection = Vector2.zero;
        }

        private OnJumpEvent onJumpEvent = new OnJumpEvent();
        // Use this for initialization
        void Start()
        {
            characterActions = new MyCharacterActions();
        }

        // Update is called once per frame
        void Update()
        {
            // -- state switching---------------------------------------

            if (moveState == MoveState.None)
            {
                // The blocks below are separate ifs, so one frame can pass through several states.
                // With both keys down from None, Left is checked last and wins, and the LeftOnly
                // block then enters LeftWithJumploading in the same frame.
                if (characterActions.Right.IsPressed)
                {
                    moveState = MoveState.RightOnly;
                }
                if (characterActions.Left.IsPressed)
                {
                    moveState = MoveState.LeftOnly;
                }
            }

            // -- Right State ---
            if (moveState == MoveState.RightOnly)
            {
                if (!characterActions.Right.IsPressed)
                {
                    moveState = MoveState.None;
                }
                // A press of Left enters loading even if Right was released this frame; the
                // loading block below then drops to None and aborts in the same frame.
                if (characterActions.Left.IsPressed)
                {
                    moveState = MoveState.RightWithJumploading;
                    PerformJumpLoading();
                }
            }
            if (moveState == MoveState.LeftOnly)
            {
                if (!characterActions.Left.IsPressed)
                {
                    moveState = MoveState.None;
                }
                if (characterActions.Right.IsPressed)
                {
                    moveState = MoveState.LeftWithJumploading;
                    PerformJumpLoading();
                }
            }

            // -- Right + Jumploading ---
            if (moveState == MoveState.RightWithJumploading)
            {
                if (!characterActions.Right.IsPressed)
                {
                    moveState = MoveState.None;
                    AbortJumpLoading();
                }
                // If both keys are released in one frame, the first check sets None, but this one
                // still sets RightOnly and jumps, so the jump fires anyway.
                if (!characterActions.Left.IsPressed)
                {
                    moveState = MoveState.RightOnly;
                    PerformJump();
                }
            }
            if (moveState == MoveState.LeftWithJumploading)
            {
                if (!characterActions.Left.IsPressed)
                {
                    moveState = MoveState.None;
                    AbortJumpLoading();
                }
                if (!characterActions.Right.IsPressed)
                {
                    moveState = MoveState.LeftOnly;
                    PerformJump();
                }
            }

            // -- set gravity -----
            if (moveState == MoveState.RightOnly || moveState == MoveState.RightWithJumploading)
            {
                // Gravity follows whatever state remains after all of this frame's transitions.
                gravityController.SetGravityState(GravityController.GravityState.RIGHT);
            }
            if(moveState == MoveState.LeftOnly || moveState == MoveState.LeftWithJumploading)
            {
                gravityController.SetGravityState(GravityController.GravityState.LEFT);
            }
            if(moveState == MoveState.None)
            {
                gravityController.SetGravityState(GravityController.GravityState.NONE);
            }
        }

        void PerformJumpLoading()
        {
            // The offset is the negative of cameraJumpOffsetStrength for both directions.
            zRotationOffset.SetOffset(-cameraJumpOffsetStrength);
            zRotationOffset.SetOffsetActive(true);
        }

        void AbortJumpLoading()
        {
            zRotationOffset.SetOffsetActive(false);
        }

        void PerformJump()
        {
            AbortJumpLoading();
            // Blends straight up with the direction opposite to gravity. For example, with factor
            // 0.5 and gravity tilted 45 degrees right, the opposite direction is (-0.707, 0.707)
            // and the result is about (-0.354, 0.854). Its length is about 0.92 because the blend
            // is not normalized.
            onJumpEvent.jumpDirection = Vector2.Lerp(Vector2.up, Physics2D.gravity.normalized * -1.0f, lerpJumpDirectionAgainstGravity);
            // The same event object is reused for every jump, so its direction is overwritten on
            // each one.
            Singleton<EventManager>.G.Raise(onJumpEvent);
        }
    }
}
