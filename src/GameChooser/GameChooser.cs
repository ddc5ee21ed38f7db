using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameChooser
{
    public class GameChooser : MonoBehaviour
    {
        public void LoadScene(int index)
        {
            SceneManager.LoadScene(index);
        }

        void Awake()
        {
            Application.targetFrameRate = 60;
            // With vSync on, the display refresh sets the frame rate, and Unity ignores
            // targetFrameRate.
            QualitySettings.vSyncCount = 1;
        }
    }
}
