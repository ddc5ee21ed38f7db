/*
 * Registers its single ProtoStateIngame state in Awake and enters it in Start; Unity runs Awake
 * first, so the state exists before ChangeState uses it.
 */
using UnityEngine;
using DG.Tweening;

using tormenex.StateSystem;
using tormenex.Visuals;
using tormenex.Util;
using Syrotix.Essentials;

namespace Syrotix.StateMashineIngame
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
