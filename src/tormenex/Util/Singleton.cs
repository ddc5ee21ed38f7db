/*
 * Gives a MonoBehaviour subclass a static accessor G to its one live instance, which Awake sets;
 * reading G before any Awake has run logs an error and returns null.
 */
#region

using UnityEngine;
using tormenex.EventSystem;

#endregion

namespace tormenex.Util
{
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>, new()
    {
        private static T _G;

        public static T G
        {
            get
            {
                if (_G == null)
                {
                    Debug.LogError("Singleton " + typeof(T).Name + " can not be found!");
                }
                return _G;
            }
        }

        public virtual void Awake()
        {
            _G = (T)this;
        }
    }
}
