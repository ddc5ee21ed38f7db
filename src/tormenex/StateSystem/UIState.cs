/*
 * A state that shows its screen when it begins and hides it when it ends; a missing screen is
 * reported in Awake.
 */
using UnityEngine;
using UnityEngine.Events;

namespace tormenex.StateSystem
{
    public abstract class UIState<T> : State<T>
    {

        public UIScreen uIScreen;

        void Awake()
        {
            if(this.uIScreen == null)
            {
                Debug.LogError("UIScreen must be attached!");
            }
        }


        public override void StateBegin(State<T> previousState)
        {
            this.uIScreen.Show();
            base.StateBegin(previousState);
        }


        public override void StateEnd(State<T> nextState)
        {
            // With a fading screen, the hide can still be running after the next state has begun.
            this.uIScreen.UnShow();
            base.StateEnd(nextState);
        }
    }

}
