/*
 * Makes the Hati player jump by listening for the jump events raised by HatiGameplayController and
 * pushing its JellyMesh along each event's direction, but only while it is grounded.
 */
using UnityEngine;

using tormenex.Essentials;
using tormenex.EventSystem;
using tormenex.Util;
using Hati.GameMechanics;
namespace Hati.Essentials
{
    public class HatiPlayer : Player
    {
        private JellyMesh jellymesh;
        public float jumpForce = 100.0f;
        Vector3 tempVector3 = Vector3.zero;
        void Awake()
        {
            jellymesh = GetComponent<JellyMesh>();

            Singleton<EventManager>.G.AddListener<HatiGameplayController.OnJumpEvent>(OnJump);
        }

        void OnDestroy()
        {
            Singleton<EventManager>.G.RemoveListener<HatiGameplayController.OnJumpEvent>(OnJump);
        }

        void OnJump(HatiGameplayController.OnJumpEvent onJumpEvent)
        {
            // Jumps are ignored unless the mesh reports ground contact on the layer named Ground.
            if(jellymesh.IsGrounded((1 << LayerMask.NameToLayer("Ground"))))
            {
                // For example, direction (-0.354, 0.854) with jumpForce 100 gives a force of
                // (-35.4, 85.4, 0); z is never written and stays 0.
                tempVector3.x = onJumpEvent.jumpDirection.x * jumpForce;
                tempVector3.y = onJumpEvent.jumpDirection.y * jumpForce;
                jellymesh.AddForce(tempVector3);
            }
        }

        public override void OnReset(bool immediately)
        {
        }
    }
}
