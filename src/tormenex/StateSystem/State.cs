/*
 * Base for states of a StateMachine with the same type parameter. The machine sets itself as owner
 * when the state is added, then calls the begin, update and end hooks.
 */
using UnityEngine;
using UnityEngine.Events;

namespace tormenex.StateSystem
{
    public abstract class State<T> : MonoBehaviour
    {
        protected StateMachine<T> _machine;

        public UnityEvent onStateBegin;
        public UnityEvent onStateEnd;

        /// <summary>
        /// The machine uses this name as its dictionary key, so every state in one machine needs a
        /// distinct name.
        /// </summary>
        public string stateName = string.Empty;

        public void SetMachine(StateMachine<T> machine)
        {
            this._machine = machine;
            StateInitialized();
        }

        public virtual void StateInitialized()
        {

        }

        public virtual void StateBegin(State<T> previousState)
        {

        }

        public virtual void StateUpdate(float deltaTime)
        {

        }

        public virtual void StateEnd(State<T> nextState)
        {

        }
    }
}
