/*
 * Applies quality level and screen resolution changes on request, and raises a QualityChangeEvent
 * after each quality change. The first Start stores the display resolution in static fields shared
 * by all instances.
 */
using UnityEngine;
using tormenex.EventSystem;
using tormenex.Util;

namespace tormenex.Quality
{
    public class QualitySetter : MonoBehaviour
    {
        static int nativeResX, nativeResY;
        static bool nativeIsSet = false;
        void Start()
        {
            if (!nativeIsSet)
            {
                nativeResX = Screen.currentResolution.width;
                nativeResY = Screen.currentResolution.height;

                nativeIsSet = true;
            }

        }

        public void SetQualityLevel(int newQualityLevel)
        {
            QualitySettings.SetQualityLevel(newQualityLevel);
            // The level is read back from QualitySettings, so reactors get the level actually in
            // effect.
            Singleton<EventManager>.G.Raise(new QualityChangeEvent(QualitySettings.GetQualityLevel()));
        }

        public void SetResolution(int x, int y)
        {
            Screen.SetResolution(x, y, Screen.fullScreen);
        }

        public void SetResolution(float factor)
        {
            // The factor scales the stored resolution; for example, 1920×1080 at 0.5 becomes
            // 960×540.
            Screen.SetResolution(Mathf.RoundToInt(nativeResX * factor),
                Mathf.RoundToInt(nativeResY * factor),
                Screen.fullScreen);
        }
    }

}//namespace
