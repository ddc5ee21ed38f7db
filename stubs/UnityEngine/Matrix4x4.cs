// Stand-in for Unity's Matrix4x4 type. The arithmetic is handed on to System.Numerics, whose
// matrices act on row vectors, so a product is taken in the opposite order.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        private System.Numerics.Matrix4x4 rows;

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            return new Matrix4x4 { rows = b.rows * a.rows };
        }

        // Scales, then rotates, then moves.
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4
            {
                rows = System.Numerics.Matrix4x4.CreateScale(s.x, s.y, s.z)
                    * System.Numerics.Matrix4x4.CreateFromQuaternion(new System.Numerics.Quaternion(q.x, q.y, q.z, q.w))
                    * System.Numerics.Matrix4x4.CreateTranslation(pos.x, pos.y, pos.z)
            };
        }

        public Matrix4x4 inverse
        {
            get
            {
                System.Numerics.Matrix4x4 inverted;
                System.Numerics.Matrix4x4.Invert(this.rows, out inverted);
                return new Matrix4x4 { rows = inverted };
            }
        }

        public Vector3 MultiplyPoint3x4(Vector3 p)
        {
            System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(p.x, p.y, p.z), this.rows);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }
}
