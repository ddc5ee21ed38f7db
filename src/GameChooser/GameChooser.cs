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
            // With vSync on, Unity ignores targetFrameRate, so vSync is turned off.
            QualitySettings.vSyncCount = 0;
        }
    }
}
