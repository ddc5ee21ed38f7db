// Stand-in for InControl's player actions (PlayerActionSet, PlayerAction, PlayerOneAxisAction,
// PlayerTwoAxisAction): keyboard bindings are read through UnityEngine.Input.GetKey on each read;
// no gamepad is attached here, so control bindings read 0. Written from the project's callers and
// InControl's documented behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public class PlayerActionSet
    {
        readonly List<PlayerAction> actions = new List<PlayerAction>();

        public PlayerAction CreatePlayerAction(string name)
        {
            PlayerAction action = new PlayerAction(name, this);
            actions.Add(action);
            return action;
        }

        public PlayerOneAxisAction CreateOneAxisPlayerAction(PlayerAction negativeAction, PlayerAction positiveAction)
        {
            return new PlayerOneAxisAction(negativeAction, positiveAction);
        }

        public PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction,
            PlayerAction negativeYAction, PlayerAction positiveYAction)
        {
            return new PlayerTwoAxisAction(negativeXAction, positiveXAction, negativeYAction, positiveYAction);
        }
    }

    public class PlayerAction
    {
        readonly List<BindingSource> bindings = new List<BindingSource>();

        /// <summary>
        /// The name and owner are ignored in this stub, so the action keeps no name and is not tied
        /// to its set, unlike InControl, whose PlayerAction keeps the name it is given and belongs
        /// to the set that made it.
        /// </summary>
        public PlayerAction(string name, PlayerActionSet owner)
        {
        }

        public void AddDefaultBinding(Key key)
        {
            bindings.Add(new KeyBindingSource(key));
        }

        public void AddDefaultBinding(InputControlType control)
        {
            bindings.Add(new DeviceBindingSource(control));
        }

        /// <summary>The strongest of its bindings: 1 while any bound key is held, else 0.</summary>
        public float Value
        {
            get
            {
                float value = 0;
                for (int i = 0; i < bindings.Count; i++)
                {
                    value = Math.Max(value, bindings[i].GetValue(null));
                }
                return value;
            }
        }

        public bool IsPressed
        {
            get { return Value > 0; }
        }
    }

    public class PlayerOneAxisAction
    {
        readonly PlayerAction negativeAction;
        readonly PlayerAction positiveAction;

        internal PlayerOneAxisAction(PlayerAction negativeAction, PlayerAction positiveAction)
        {
            this.negativeAction = negativeAction;
            this.positiveAction = positiveAction;
        }

        public float Value
        {
            get { return positiveAction.Value - negativeAction.Value; }
        }
    }

    public class PlayerTwoAxisAction
    {
        readonly PlayerAction negativeXAction;
        readonly PlayerAction positiveXAction;
        readonly PlayerAction negativeYAction;
        readonly PlayerAction positiveYAction;

        internal PlayerTwoAxisAction(PlayerAction negativeXAction, PlayerAction positiveXAction,
            PlayerAction negativeYAction, PlayerAction positiveYAction)
        {
            this.negativeXAction = negativeXAction;
            this.positiveXAction = positiveXAction;
            this.negativeYAction = negativeYAction;
            this.positiveYAction = positiveYAction;
        }

        public float X
        {
            get { return positiveXAction.Value - negativeXAction.Value; }
        }

        public float Y
        {
            get { return positiveYAction.Value - negativeYAction.Value; }
        }

        public Vector2 Value
        {
            get { return new Vector2(X, Y); }
        }

        public Vector2 Vector
        {
            get { return Value; }
        }

        /// <summary>The vector's heading in degrees: 0 up, 90 right, from 0 up to 360.</summary>
        public float Angle
        {
            get
            {
                float angle = (float)(Math.Atan2(X, Y) * 180.0 / Math.PI);
                return angle < 0 ? angle + 360f : angle;
            }
        }
    }
}
