/*
 * Holds states by name, ticks the current one every frame and switches between them; until the
 * first ChangeState, Update does nothing. AddState replaces any earlier state with the same name.
 * ChangeState ends the old state (hook, then event), then begins the new one (hook, then event),
 * passing each the state on the other side.
 */
using UnityEngine;
using System.Collections.Generic;

namespace tormenex.StateSystem
{
    public abstract class StateMachine<T> : MonoBehaviour
    {

        Dictionary<string, State<T>> _states = new Dictionary<string, State<T>>();
        State<T> _currentState;
        State<T> _previousState;

        public State<T> currentState { get { return this._currentState; } }


        public void AddState(State<T> state)
        {
            state.SetMachine(this);
            this._states[state.stateName] = state;
        }

        public void Update()
        {
            if (this._currentState != null)
            {
                this._currentState.StateUpdate(Time.deltaTime);
            }
        }

        public void ChangeState(State<T> state)
        {
            // A change to the state already running is ignored, so no end and begin pair fires.
            if(_currentState == state)
            {
                return;
            }

            // An unknown name only logs, and the running state goes on.
            if (!this._states.ContainsKey(state.stateName))
            {
                Debug.LogError("StateMachine in " + this.gameObject.name + " does not have state " + state.stateName);
                return;
            }

            if (this._currentState != null)
            {
                this._currentState.StateEnd(state);
                this._currentState.onStateEnd.Invoke();
            }

            this._previousState = this._currentState;
            // The new state is taken from the dictionary by name, so the registered instance is
            // the one that starts.
            this._currentState = this._states[state.stateName];
            this._currentState.StateBegin(this._previousState);

            this._currentState.onStateBegin.Invoke();
        }
    }
}
