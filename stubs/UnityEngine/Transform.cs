// Stand-in for UnityEngine.Transform, written from the engine's documented behaviour: a local
// position, rotation and scale under an optional parent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 localPos = Vector3.zero;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return this.parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return (object)this.parentTransform == null ? this : this.parentTransform.root; }
        }

        public Transform GetChild(int index)
        {
            return this.children[index];
        }

        /// <summary>
        /// Matches direct children by exact name only; Unity's Transform.Find also takes a path
        /// such as "a/b" to reach deeper descendants.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform child in this.children)
            {
                if (child.gameObject.name == n)
                    return child;
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return this.children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 worldPos = this.position;
            Quaternion worldRot = this.rotation;
            Vector3 worldScale = this.lossyScale;
            bool wasActive = this.gameObject.activeInHierarchy;

            if ((object)this.parentTransform != null)
                this.parentTransform.children.Remove(this);
            this.parentTransform = p;
            if ((object)p != null)
                p.children.Add(this);

            if (worldPositionStays)
            {
                this.position = worldPos;
                this.rotation = worldRot;
                if ((object)p == null)
                    this.localScl = worldScale;
                else
                {
                    Vector3 ps = p.lossyScale;
                    this.localScl = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
                }
            }

            if (!wasActive && this.gameObject.activeInHierarchy)
                Engine.AwakeHierarchy(this.gameObject);
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        public Vector3 localPosition
        {
            get { return this.localPos; }
            set { this.localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return this.localRot; }
            set { this.localRot = value; }
        }

        public Vector3 localScale
        {
            get { return this.localScl; }
            set { this.localScl = value; }
        }

        public Vector3 position
        {
            get
            {
                if ((object)this.parentTransform == null)
                    return this.localPos;
                return this.parentTransform.localToWorldMatrix.MultiplyPoint3x4(this.localPos);
            }
            set
            {
                if ((object)this.parentTransform == null)
                    this.localPos = value;
                else
                    this.localPos = this.parentTransform.worldToLocalMatrix.MultiplyPoint3x4(value);
            }
        }

        public Quaternion rotation
        {
            get
            {
                if ((object)this.parentTransform == null)
                    return this.localRot;
                return this.parentTransform.rotation * this.localRot;
            }
            set
            {
                if ((object)this.parentTransform == null)
                    this.localRot = value;
                else
                    this.localRot = Quaternion.Inverse(this.parentTransform.rotation) * value;
            }
        }

        public Vector3 eulerAngles
        {
            get { return this.rotation.eulerAngles; }
            set { this.rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return this.localRot.eulerAngles; }
            set { this.localRot = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                if ((object)this.parentTransform == null)
                    return this.localScl;
                return Vector3.Scale(this.parentTransform.lossyScale, this.localScl);
            }
        }

        public Vector3 up
        {
            get { return this.rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return this.rotation * Vector3.forward; }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(this.localPos, this.localRot, this.localScl);
                if ((object)this.parentTransform == null)
                    return local;
                return this.parentTransform.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return this.localToWorldMatrix.inverse; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            this.localRot = this.localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            this.localRot = this.localRot * Quaternion.AngleAxis(angle, axis);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - this.position;
            if (direction.sqrMagnitude > 0)
                this.rotation = Quaternion.LookRotation(direction, Vector3.up);
        }
    }
}
