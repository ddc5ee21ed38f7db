/*
 * Connects camera-focus events to ProCamera2D. While this object exists it listens for them and
 * adds each event's focus object as a camera target, using the event's X and Y strengths.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using tormenex.Util;
using tormenex.Visuals;
using tormenex.EventSystem;

namespace tormenex.ProCamera2DImplementation
{
	[RequireComponent(typeof(ProCamera2D))]
	public class CameraTargetSetter : MonoBehaviour 
	{
		void Awake () 
		{
            Singleton<EventManager>.G.AddListener<CameraFocusEvent>(OnFocusSet);
        }

        void OnDestroy()
        {
            Singleton<EventManager>.G.RemoveListener<CameraFocusEvent>(OnFocusSet);
        }

        void OnFocusSet(CameraFocusEvent cameraFocusEvent)
        {

            // Targets are only added here, through the ProCamera2D.Instance singleton, so each
            // focus event adds one more.
            ProCamera2D.Instance.AddCameraTarget(cameraFocusEvent.focusObject.transform, cameraFocusEvent.strengthX, cameraFocusEvent.strengthY, 0, Vector2.zero);
        }

    }
}
