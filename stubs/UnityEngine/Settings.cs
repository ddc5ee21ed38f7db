// Stand-ins for Unity's global settings and services (Time, Input, Screen, QualitySettings,
// Application, Debug, SceneManager, LayerMask), written from the engine's documented behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.FrameTime; }
        }

        public static float smoothDeltaTime
        {
            // Unity smooths this value over recent frames; here it equals deltaTime.
            get { return Engine.FrameTime; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static int frameCount
        {
            get { return Engine.frameCount; }
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        internal static Touch[] currentTouches = new Touch[0];

        internal static void EndFrame()
        {
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        internal static void Reset()
        {
            held.Clear();
            heldLastFrame.Clear();
            currentTouches = new Touch[0];
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !heldLastFrame.Contains(key);
        }

        public static int touchCount
        {
            get { return currentTouches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])currentTouches.Clone(); }
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        internal const int NativeWidth = 1920;
        internal const int NativeHeight = 1080;

        public static int width = NativeWidth;
        public static int height = NativeHeight;
        public static bool fullScreen = true;

        public static Resolution currentResolution
        {
            // Fixed at 1920 by 1080; Unity gives the display's actual resolution.
            get
            {
                Resolution r = new Resolution();
                r.width = NativeWidth;
                r.height = NativeHeight;
                return r;
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Applied at once; Unity switches resolution only when the current frame ends.
            Screen.width = width;
            Screen.height = height;
            Screen.fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        // Six levels, 0 to 5.
        static int level = 3;

        public static int vSyncCount = 1;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = Math.Clamp(index, 0, 5);
        }

        internal static void Reset()
        {
            level = 3;
            vSyncCount = 1;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    [Serializable]
    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        [SerializeField]
        int bits;

        public static implicit operator int(LayerMask mask)
        {
            return mask.bits;
        }

        public static implicit operator LayerMask(int bits)
        {
            LayerMask mask = new LayerMask();
            mask.bits = bits;
            return mask;
        }

        /// <summary>
        /// Each layer name gets its own index from 8 up, below them the engine's own layers.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            // Unity returns -1 for a name not defined in the project's layers and has only 32
            // layers; here every new name gets the next index, so the 25th name gets 32.
            if (!layers.TryGetValue(layerName, out layer))
            {
                layer = 8 + layers.Count;
                layers[layerName] = layer;
            }
            return layer;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the frame's end the current scene's objects, all but those kept by DontDestroyOnLoad,
        /// are destroyed and the scene of that index in the host's scene list is built.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// Only listeners added in code exist here; Unity's UnityEvent also calls the persistent
        /// listeners set in the Inspector.
        /// </summary>
        [NonSerialized]
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            this.listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in this.listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.Assertions
{
    // Named by a using in the project; none of its members is called.
    public static class Assert
    {
    }
}
