// Stand-in for Unity's Rect type: a box kept as its four edges.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        private float left;
        private float bottom;
        private float right;
        private float top;

        public Rect(float x, float y, float width, float height)
        {
            this.left = x;
            this.bottom = y;
            this.right = x + width;
            this.top = y + height;
        }

        // Setting an edge moves only that edge.
        public float xMin
        {
            get { return this.left; }
            set { this.left = value; }
        }

        public float yMin
        {
            get { return this.bottom; }
            set { this.bottom = value; }
        }

        public float xMax
        {
            get { return this.right; }
            set { this.right = value; }
        }

        public float yMax
        {
            get { return this.top; }
            set { this.top = value; }
        }

        public Vector2 center
        {
            get { return new Vector2((this.left + this.right) / 2f, (this.bottom + this.top) / 2f); }
        }
    }
}
