// Part of the engine stand-in: UnityEngine.Bounds (axis-aligned box: center and extents), as Unity.
using System;
using System.Xml.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box stored as a center and half-size extents, with size, min and max derived
    /// from these two fields. SetMinMax, Encapsulate and Expand rewrite both fields. Unlike Unity's
    /// Bounds, this struct declares no == or != operators.
    /// </summary>
    [Serializable]
    public struct Bounds : IEquatable<Bounds>, IFormattable
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5F;
        }

        public override int GetHashCode() { return center.GetHashCode() ^ (extents.GetHashCode() << 2); }
        public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
        public bool Equals(Bounds other) { return center.Equals(other.center) && extents.Equals(other.extents); }

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }
        [XmlIgnore] public Vector3 size
        {
            get { return m_Extents * 2.0F; }
            set { m_Extents = value * 0.5F; }
        }
        public Vector3 extents
        {
            get { return m_Extents; }
            set { m_Extents = value; }
        }
        [XmlIgnore] public Vector3 min
        {
            get { return center - extents; }
            set { SetMinMax(value, max); }
        }
        [XmlIgnore] public Vector3 max
        {
            get { return center + extents; }
            set { SetMinMax(min, value); }
        }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            extents = (max - min) * 0.5F;
            center = min + extents;
        }
        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.center - bounds.extents);
            Encapsulate(bounds.center + bounds.extents);
        }
        public void Expand(float amount)
        {
            amount *= .5f;
            extents += new Vector3(amount, amount, amount);
        }

        public bool Intersects(Bounds bounds)
        {
            return (min.x <= bounds.max.x) && (max.x >= bounds.min.x) &&
                (min.y <= bounds.max.y) && (max.y >= bounds.min.y) &&
                (min.z <= bounds.max.z) && (max.z >= bounds.min.z);
        }

        public bool Contains(Vector3 point)
        {
            Vector3 mn = min, mx = max;
            if (point.x < mn.x || point.x > mx.x) return false;
            if (point.y < mn.y || point.y > mx.y) return false;
            if (point.z < mn.z || point.z > mx.z) return false;
            return true;
        }

        public Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 mn = min, mx = max;
            return new Vector3(Mathf.Clamp(point.x, mn.x, mx.x), Mathf.Clamp(point.y, mn.y, mx.y), Mathf.Clamp(point.z, mn.z, mx.z));
        }

        public override string ToString() { return ToString(null, null); }
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format)) format = "F1";
            return "Center: " + m_Center.ToString(format) + ", Extents: " + m_Extents.ToString(format);
        }
    }
}
