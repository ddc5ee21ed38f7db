/*
 * Level assets hold a display name, a main visual setting and a catalog of visual settings grouped
 * by tag. SetAsCurrentLevel makes one level current, and the static CurrentLevel reads it back; if
 * none was set, it logs an error and still returns null. Catalog picks are deterministic: the same
 * tag and seed always give the same setting. The global UnityEngine.Random state is saved and put
 * back, so other random sequences carry on undisturbed.
 */
using UnityEngine;
using tormenex.Visuals;

namespace tormenex.Essentials {
    public abstract class Level : ScriptableObject
    {
        /// <summary>
        /// Static, so it is one slot shared by every Level asset, and it holds the last level set.
        /// </summary>
        private static Level _currentLevel = null;
        public static Level CurrentLevel
        {
            get {
                if (_currentLevel == null)
                    Debug.LogError("Current Level is not set up!");
                return _currentLevel;
            }
        }

        [ContextMenu("SetAsCurrentLevel")]
        public void SetAsCurrentLevel()
        {
            _currentLevel = this;
        }

        public new string name;

        public VisualSetting mainVisualSetting;

        public VisualSettingCatalog visualSettingCatalog = new VisualSettingCatalog();
    }

    [System.Serializable]
    public class VisualSettingCatalog
    {
        [AdvancedInspector.Inspect]
        public VisualSettingDictionary visualSettings = new VisualSettingDictionary();

        public VisualSetting GetRandomByTag(string tag, int seed)
        {
            // Store the current random state
            Random.State oldState = Random.state;
            //seed random
            Random.InitState(seed);

            // Precondition: the tag must be a key in the dictionary and its array must be
            // non-empty, since Range(0, 0) returns 0 and index 0 must exist.
            VisualSetting[] settings = this.visualSettings[tag].settings;
            //get random
            int randomIndex = Random.Range(0, settings.Length);

            //return and set state back to old state
            Random.state = oldState;
            return settings[randomIndex];
        }

        public VisualSetting GetRandomByTag(string[] tag, int seed)
        {
            // Store the current random state
            Random.State oldState = Random.state;
            //seed random
            Random.InitState(seed);

            //select a random tag
            int randomTagIndex = Random.Range(0, tag.Length);
            // The tag is picked with seed and the setting with seed*seed, so the two picks come
            // from different sequences; for example, seed 3 uses 9 for the inner pick. The inner
            // call restores the state seeded here, and the restore below then puts back the
            // caller's state.
            VisualSetting visualSetting = GetRandomByTag(tag[randomTagIndex], seed * seed);

            //set random back to normal
            Random.state = oldState;
            return visualSetting;
        }

        [System.Serializable]
        public class VisualSettingArray
        {
            public VisualSetting[] settings;
        }

        [System.Serializable]
        public class VisualSettingDictionary : AdvancedInspector.UDictionary<string, VisualSettingArray> { }

    }

}//namespace
