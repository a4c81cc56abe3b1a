// Part of the engine stand-in: UnityEngine.Rect (stored x, y, width, height; the rest derived), as Unity.
using System;
using System.Xml.Serialization;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>, IFormattable
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rect(Rect source) { x = source.x; y = source.y; width = source.width; height = source.height; }

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
        {
            return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        }

        [XmlIgnore] public Vector2 center
        {
            get { return new Vector2(x + width / 2f, y + height / 2f); }
            set { x = value.x - width / 2f; y = value.y - height / 2f; }
        }
        [XmlIgnore] public float xMin
        {
            get { return x; }
            set { float oldxmax = xMax; x = value; width = oldxmax - x; }
        }
        [XmlIgnore] public float yMin
        {
            get { return y; }
            set { float oldymax = yMax; y = value; height = oldymax - y; }
        }
        [XmlIgnore] public float xMax
        {
            get { return width + x; }
            set { width = value - x; }
        }
        [XmlIgnore] public float yMax
        {
            get { return height + y; }
            set { height = value - y; }
        }

        public bool Contains(Vector2 point)
        {
            return (point.x >= xMin) && (point.x < xMax) && (point.y >= yMin) && (point.y < yMax);
        }
        public bool Contains(Vector3 point)
        {
            return (point.x >= xMin) && (point.x < xMax) && (point.y >= yMin) && (point.y < yMax);
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
        }
        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        public bool Equals(Rect other)
        {
            return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height);
        }

        public override string ToString() { return ToString(null, null); }
        /// <summary>
        /// The formatProvider argument is ignored and the invariant culture is always used; Unity
        /// uses the given provider when one is passed.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format)) format = "F2";
            return "(x:" + UnityFormat.F(x, format) + ", y:" + UnityFormat.F(y, format) + ", width:" + UnityFormat.F(width, format) + ", height:" + UnityFormat.F(height, format) + ")";
        }
    }
}
