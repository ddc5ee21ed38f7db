/*
 * Registers its single in-game state in Awake and enters it in Start. Unity runs Awake before
 * Start, so the state is always added before ChangeState switches to it.
 */
using UnityEngine;
using tormenex.StateSystem;
using tormenex.Util;

namespace Tracer.StateMashineIngame
{
    public class StateMashineIngame : StateMachine<StateMashineIngame>
    {
        public ProtoStateIngame protoStateIngame;

        private void Awake()
        {
            AddState(protoStateIngame);
        }

        private void Start()
        {
            ChangeState(protoStateIngame);
        }
    }
}
