/*
 * Base for UI screens that show or hide by setting the CanvasGroup's alpha and whether it blocks
 * raycasts, and that start hidden from Awake. Show and UnShow are the overridable entry points;
 * EnableScreen and DisableScreen switch at once.
 */
using UnityEngine;

namespace tormenex
{
    [RequireComponent(typeof(CanvasGroup))]
    public abstract class UIScreen : MonoBehaviour
    {
        protected CanvasGroup canvasGroup;

        public virtual void Awake()
        {
            this.canvasGroup = GetComponent<CanvasGroup>();
            this.DisableScreen();
        }

        public virtual void Show()
        {
            this.EnableScreen();
        }

        public virtual void UnShow()
        {
            this.DisableScreen();
        }

        public void EnableScreen()
        {
            this.canvasGroup.alpha = 1;
            this.canvasGroup.blocksRaycasts = true;
        }

        public void DisableScreen()
        {
            this.canvasGroup.alpha = 0;
            this.canvasGroup.blocksRaycasts = false;
        }

    }

}//namespace
