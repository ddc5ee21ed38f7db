/*
 * On Start, points its camera-focus event at this game object and raises it through the
 * EventManager singleton, so listeners can follow it.
 */
using UnityEngine;
using tormenex.Visuals;
using tormenex.EventSystem;
using tormenex.Util;

namespace tormenex.Essentials
{
    public abstract class Player : Entity
    {

        public CameraFocusEvent cameraFocus = new CameraFocusEvent();

        protected virtual void Start()
        {
            this.cameraFocus.focusObject = gameObject;
            Singleton<EventManager>.G.Raise(this.cameraFocus);
        }
    }
}//end namespace
