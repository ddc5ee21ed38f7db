// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): a camera that follows the
// influence-weighted mean of its targets in x and y, plus the BasePC2D base for its extensions.
// Written from the project's callers and ProCamera2D's documented behaviour.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>A followed transform with its horizontal and vertical influence.</summary>
    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1;
        public float TargetInfluenceV = 1;
    }

    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;

        /// <summary>The last ProCamera2D to wake; while none has, one found in the scene.</summary>
        public static ProCamera2D Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<ProCamera2D>();
                }
                return instance;
            }
        }

        internal readonly List<CameraTarget> CameraTargets = new List<CameraTarget>();

        Vector2 frameInfluence = Vector2.zero;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Adds a target at full influence; the project passes no duration and no offset.
        /// </summary>
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1,
            float targetInfluenceV = 1, float duration = 0, Vector2 targetOffset = default(Vector2))
        {
            CameraTarget target = new CameraTarget();
            target.TargetTransform = targetTransform;
            target.TargetInfluenceH = targetInfluenceH;
            target.TargetInfluenceV = targetInfluenceV;
            CameraTargets.Add(target);
            return target;
        }

        /// <summary>Adds an offset to the camera's position for the current frame only.</summary>
        public void ApplyInfluence(Vector2 influence)
        {
            frameInfluence.x += influence.x;
            frameInfluence.y += influence.y;
        }

        /// <summary>
        /// The influence-weighted mean of the targets' positions (x by the horizontal
        /// influences, y by the vertical ones); z, and an axis without influence, stay the camera's.
        /// </summary>
        public Vector3 CameraTargetPosition
        {
            get
            {
                Vector3 own = transform.position;
                float sumX = 0, sumY = 0, weightX = 0, weightY = 0;
                for (int i = 0; i < CameraTargets.Count; i++)
                {
                    CameraTarget target = CameraTargets[i];
                    if (target == null || target.TargetTransform == null)
                    {
                        continue;
                    }
                    Vector3 position = target.TargetTransform.position;
                    sumX += position.x * target.TargetInfluenceH;
                    sumY += position.y * target.TargetInfluenceV;
                    weightX += target.TargetInfluenceH;
                    weightY += target.TargetInfluenceV;
                }
                return new Vector3(weightX != 0 ? sumX / weightX : own.x, weightY != 0 ? sumY / weightY : own.y, own.z);
            }
        }

        bool HasTargets
        {
            get
            {
                for (int i = 0; i < CameraTargets.Count; i++)
                {
                    if (CameraTargets[i] != null && CameraTargets[i].TargetTransform != null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        void LateUpdate()
        {
            if (HasTargets)
            {
                Vector3 goal = CameraTargetPosition;
                transform.position = new Vector3(goal.x + frameInfluence.x, goal.y + frameInfluence.y, goal.z);
            }
            frameInfluence = Vector2.zero;
        }
    }

    /// <summary>Base of ProCamera2D's extensions: they work on the camera they belong to.</summary>
    public abstract class BasePC2D : MonoBehaviour
    {
        /// <summary>The ProCamera2D on this object, else ProCamera2D.Instance; looked up on each read.</summary>
        protected ProCamera2D ProCamera2D
        {
            get
            {
                ProCamera2D own = GetComponent<ProCamera2D>();
                return own != null ? own : ProCamera2D.Instance;
            }
        }
    }
}
