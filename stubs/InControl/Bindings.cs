// Stand-in for InControl's binding types (BindingSource, BindingListenOptions, InputDevice) and
// its Key and InputControlType enums, as far as the project uses them. Written from the project's
// callers and InControl's documented behaviour.
using System;
using UnityEngine;

namespace InControl
{
    /// <summary>The keyboard keys the project binds; each reads the KeyCode of the same name.</summary>
    public enum Key
    {
        None,
        A,
        D,
        S,
        W,
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow
    }

    /// <summary>The gamepad controls the project binds.</summary>
    public enum InputControlType
    {
        None,
        LeftStickUp,
        LeftStickDown,
        LeftStickLeft,
        LeftStickRight,
        RightStickUp,
        RightStickDown,
        RightStickLeft,
        RightStickRight,
        LeftTrigger,
        RightTrigger,
        LeftBumper,
        RightBumper
    }

    /// <summary>One input bound to an action; its value runs from 0 to 1.</summary>
    public class BindingSource
    {
        public virtual float GetValue(InputDevice inputDevice)
        {
            return 0;
        }
    }

    public class BindingListenOptions
    {
    }

    /// <summary>A controller. None is attached in this stand-in.</summary>
    public class InputDevice
    {
    }

    internal sealed class KeyBindingSource : BindingSource
    {
        readonly Key key;
        readonly KeyCode keyCode;

        internal KeyBindingSource(Key key)
        {
            this.key = key;
            keyCode = key == Key.None ? KeyCode.None : (KeyCode)Enum.Parse(typeof(KeyCode), key.ToString());
        }

        public override float GetValue(InputDevice inputDevice)
        {
            return key != Key.None && Input.GetKey(keyCode) ? 1f : 0f;
        }
    }

    /// <summary>A gamepad control; with no device attached it reads 0.</summary>
    internal sealed class DeviceBindingSource : BindingSource
    {
        readonly InputControlType control;

        internal DeviceBindingSource(InputControlType control)
        {
            this.control = control;
        }

        public override float GetValue(InputDevice inputDevice)
        {
            // No gamepad is attached to this stand-in, so no device reports this control.
            return 0;
        }
    }
}
