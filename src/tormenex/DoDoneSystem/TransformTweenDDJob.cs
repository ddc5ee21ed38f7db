/*
 * Moves and rotates this transform in local space between a saved 'from' pose and a saved 'to'
 * pose with DOTween, and reports Done when the position tween finishes a pass. Inspector buttons
 * store the current pose as either end, or snap the transform to it for preview. The first Do
 * snaps to 'from' and builds both tweens. Later Do calls reverse them or rewind and replay them,
 * depending on nextDoBehaviour. OnReset kills the tweens, so the next Do builds them again from
 * the saved poses.
 */
using DG.Tweening;
using UnityEngine;

namespace tormenex.DoDoneSystem
{
    public class TransformTweenDDJob : DoDoneJob
    {
        public enum NextDoBehaviour
        {
            PingPong,
            Reset
        }

        public float tweenDuration = 1;
        public Ease easyType = Ease.Linear;
        public bool useRigidbody = false;
        public NextDoBehaviour nextDoBehaviour = NextDoBehaviour.PingPong;
        public bool doneInstant = false;

        [AdvancedInspector.Group("Transform Data")]
        public Vector3 posFrom = Vector3.zero, rotFrom = Vector3.zero;
        [AdvancedInspector.Group("Transform Data")]
        public Vector3 posTo = Vector3.zero, rotTo = Vector3.zero;

        [AdvancedInspector.InspectAttribute]
        public void SaveFrom()
        {
            this.posFrom = transform.localPosition;
            this.rotFrom = transform.localEulerAngles;
        }
        [AdvancedInspector.InspectAttribute]
        public void PreviewFrom()
        {
            transform.localPosition = this.posFrom;
            transform.localEulerAngles = this.rotFrom;
        }
        [AdvancedInspector.InspectAttribute]
        public void SaveTo()
        {
            this.posTo = transform.localPosition;
            this.rotTo = transform.localEulerAngles;
        }
        [AdvancedInspector.InspectAttribute]
        public void PreviewTo()
        {
            transform.localPosition = this.posTo;
            transform.localEulerAngles = this.rotTo;
        }

        /// <summary>
        /// Auto-kill is off, so these tweens stay alive across Do calls and can be flipped or
        /// rewound; null means the next Do must build them.
        /// </summary>
        Tween tweenPos = null;
        Tween tweenRot = null;
        bool inForward = false;

        protected override void OnDo()
        {
            inForward = !inForward;

            if (this.tweenPos == null)
            {
                // Snapping to the start pose first makes the tween run from 'from' even if the
                // transform was moved since the poses were saved.
                PreviewFrom();
                // Only the position tween carries the Done callback; the rotation runs alongside
                // it with the same duration and ease.
                this.tweenPos = transform.DOLocalMove(this.posTo, this.tweenDuration)
                    .SetEase(easyType)
                    .OnStepComplete(() => Done())
                    .SetAutoKill(false);

                this.tweenRot = transform.DOLocalRotate(this.rotTo, this.tweenDuration)
                    .SetEase(easyType)
                    .SetAutoKill(false);
            }
            else
            {
                if (this.nextDoBehaviour == NextDoBehaviour.PingPong)
                {
                    // Flip reverses the direction, so repeated Do calls alternate: to 'to', back
                    // to 'from', then to 'to' again.
                    this.tweenPos.Flip();
                    this.tweenPos
                        .Play()
                        .OnStepComplete(()=> Done());
                    this.tweenRot.Flip();
                    this.tweenRot.Play();
                }

                if (this.nextDoBehaviour == NextDoBehaviour.Reset)
                {
                    // Rewind returns to the start of the tween, so every Do replays the move from
                    // 'from' to 'to'.
                    this.tweenPos.Rewind();
                    this.tweenPos.Play().OnStepComplete(() => Done());
                    this.tweenRot.Rewind();
                    this.tweenRot.Play();
                }
            }
        }

        public override void OnReset(bool immediately)
        {
            this.tweenPos.Kill(false);
            this.tweenPos = null;
            this.tweenRot.Kill(false);
            this.tweenRot = null;

            this.inForward = false;

            base.OnReset(immediately);
        }

        protected override bool DoneInstant()
        {
            return this.doneInstant;
        }

        protected override bool AllowOverWrite()
        {
            return false;
        }
    }
}
