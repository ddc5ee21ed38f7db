// The stand-in engine's own host API, not Unity's: what the Unity editor and player do for a game
// (load the build's scenes, run frames, read the keyboard and the touch screen) is done here by
// the example program and the tests through these calls.
using System;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// The build's scene list: index i is the method that builds scene i.
        /// </summary>
        public static void SetScenes(params Action[] builders)
        {
            Engine.scenes.Clear();
            Engine.scenes.AddRange(builders);
        }

        /// <summary>
        /// Runs build as a scene is loaded: its objects wake once all of them stand, in the order
        /// they were made.
        /// </summary>
        public static void Build(Action build)
        {
            Engine.Build(build);
        }

        /// <summary>
        /// Runs frames of 1/60 s: Start where due, FixedUpdate, the physics step, Update, the
        /// coroutines, LateUpdate, then the pending destroys and any scene load asked for.
        /// </summary>
        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
                Engine.Frame();
        }

        public static void Hold(KeyCode key)
        {
            Input.held.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
        }

        /// <summary>
        /// The fingers on the screen from now on, by their screen positions in pixels.
        /// </summary>
        public static void SetTouches(params Vector2[] positions)
        {
            Touch[] touches = new Touch[positions.Length];
            for (int i = 0; i < positions.Length; i++)
            {
                touches[i].position = positions[i];
            }
            Input.currentTouches = touches;
        }

        /// <summary>
        /// A prefab asset: it stands in no scene, so it never wakes or updates, and Instantiate
        /// makes live copies of it.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.isAsset = true;
            return prefab;
        }

        /// <summary>
        /// Empties the scene, kept objects and prefabs too, and puts time, input, physics and the
        /// settings back to their start.
        /// </summary>
        public static void Clear()
        {
            Engine.Clear();
            Input.Reset();
            Physics2D.Reset();
            RenderSettings.Reset();
            QualitySettings.Reset();
            Screen.SetResolution(Screen.NativeWidth, Screen.NativeHeight, true);
            Application.targetFrameRate = -1;
        }
    }
}
