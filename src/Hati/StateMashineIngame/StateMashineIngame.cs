/*
 * Registers its single ProtoStateIngame state in Awake and enters it in Start, so the state is
 * added before ChangeState uses it.
 */
using UnityEngine;

using tormenex.StateSystem;
using tormenex.Util;

namespace Hati.StateMashineIngame
{
    public class StateMashineIngame : StateMachine<StateMashineIngame>
    {
        public ProtoStateIngame protoStateIngame;

        void Awake()
        {
            AddState(protoStateIngame);
        }

        void Start()
        {
            ChangeState(protoStateIngame);
        }
    }
}
