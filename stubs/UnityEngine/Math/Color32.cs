// Part of the engine stand-in: UnityEngine.Color32 (byte fields r, g, b, a), converting to and from Color as Unity rounds.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Color32 : IFormattable
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color32(Color c)
        {
            return new Color32((byte)Mathf.Round(Mathf.Clamp01(c.r) * 255f), (byte)Mathf.Round(Mathf.Clamp01(c.g) * 255f),
                (byte)Mathf.Round(Mathf.Clamp01(c.b) * 255f), (byte)Mathf.Round(Mathf.Clamp01(c.a) * 255f));
        }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

        public override string ToString() { return ToString(null, null); }
        /// <summary>
        /// The formatProvider argument is ignored here and the invariant culture is always used;
        /// Unity uses the given provider when one is passed.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            IFormatProvider p = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
            if (string.IsNullOrEmpty(format))
                return "RGBA(" + r.ToString(p) + ", " + g.ToString(p) + ", " + b.ToString(p) + ", " + a.ToString(p) + ")";
            return "RGBA(" + r.ToString(format, p) + ", " + g.ToString(format, p) + ", " + b.ToString(format, p) + ", " + a.ToString(format, p) + ")";
        }
    }
}
