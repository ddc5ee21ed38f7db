/*
 * Keeps 3D points sorted by x and reads the path as a piecewise linear function of x, clamped at
 * both ends, with a slope from a central difference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class InterpolatedPathX
    {
        /// <summary>
        /// Keyed by x, so at most one point exists per x value.
        /// </summary>
        private SortedList<float, Vector3> points;
        private static float SLOPE_DISTANCE = 5f;

        public InterpolatedPathX()
        {
            this.points = new SortedList<float, Vector3>();
            this.keys = this.points.Keys;
        }

        public void AddPoint(Vector3 point)
        {
            // A point at an existing x replaces the old one.
            if (this.points.ContainsKey(point.x))
            {
                this.points.Remove(point.x);
            }
            this.points.Add(point.x, point);
            this.keys = this.points.Keys;
        }

        /// <summary>
        /// Removal matches only on x; y and z of the argument are ignored.
        /// </summary>
        public void RemovePoint(Vector3 point)
        {
            if (this.points.ContainsKey(point.x))
            {
                this.points.Remove(point.x);
            }
            this.keys = this.points.Keys;
        }

        public void ClearPath()
        {
            this.points.Clear();
            this.keys = this.points.Keys;
        }

        private IList<float> keys;
        private Vector3 v;
        private Vector3 before;
        private Vector3 after;

        public Vector3 GetInterpoationAt(float x)
        {
            this.v = Vector3.zero;
            // An empty path reads as the zero vector.
            if (this.keys.Count == 0)
            {
                return this.v;
            }
            // At or beyond either end the end point is returned whole, so the path is flat outside
            // its range.
            if (x <= this.keys[0])
            {
                this.points.TryGetValue(this.keys[0], out this.v);
                return this.v;
            }
            if (x >= this.keys[this.keys.Count - 1])
            {
                this.points.TryGetValue(this.keys[this.keys.Count - 1], out this.v);
                return this.v;
            }
            this.before = Vector3.zero;
            this.after = Vector3.zero;
            // Finds the first key at or above x and takes it and the one before as the segment
            // ends.
            for (int i = 1; i < this.keys.Count; i++)
            {
                if (x <= this.keys[i])
                {

                    if (this.points.ContainsKey(this.keys[i]))
                    {
                        this.after = this.points[this.keys[i]];
                    }

                    if (this.points.ContainsKey(this.keys[i - 1]))
                    {
                        this.before = this.points[this.keys[i - 1]];
                    }
                    break;
                }

            }
            // Example: points (0,0,0) and (10,4,0) with x 5 give t 0.5 and (5,2,0).
            float t = (x - this.before.x) / (this.after.x - this.before.x);
            return Vector3.Lerp(this.before, this.after, t);
        }

        public float GetSlopeAt(float x)
        {
            // Central difference over plus or minus 5: y rising 4 over those 10 units gives 0.4;
            // near an end the clamping lowers the result.
            return (this.GetInterpoationAt(x + SLOPE_DISTANCE).y - this.GetInterpoationAt(x - SLOPE_DISTANCE).y) / (SLOPE_DISTANCE * 2);
        }
    }
}
