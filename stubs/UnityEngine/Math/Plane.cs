// Part of the engine stand-in: UnityEngine.Plane (normal and distance: Dot(normal, p) + distance = 0), as Unity.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Plane : IFormattable
    {
        private Vector3 m_Normal;
        private float m_Distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = Vector3.Normalize(inNormal);
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, m_Normal);
            float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
            if (Mathf.Approximately(vdot, 0.0f))
            {
                enter = 0.0F;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0.0F;
        }

        public override string ToString() { return ToString(null, null); }
        /// <summary>
        /// The formatProvider argument is ignored in this stub; Unity passes it on to the normal
        /// and distance.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format)) format = "F1";
            return "(normal:" + m_Normal.ToString(format) + ", distance:" + UnityFormat.F(m_Distance, format) + ")";
        }
    }
}
