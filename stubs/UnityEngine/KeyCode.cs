// Stand-in for UnityEngine.KeyCode: the keyboard keys that the project and the example name.
namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        A,
        D,
        Q,
        S,
        W,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }
}
