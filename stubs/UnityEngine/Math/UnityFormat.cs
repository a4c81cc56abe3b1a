// Part of the engine stand-in: number formatting shared by the maths types' ToString, as Unity (Mono) prints them.
using System.Globalization;

namespace UnityEngine
{
    internal static class UnityFormat
    {
        // Mono prints a value that rounds to zero without a minus sign ("0.0", not "-0.0").
        internal static string F(float value, string format)
        {
            string s = value.ToString(format, CultureInfo.InvariantCulture.NumberFormat);
            if (s.Length > 1 && s[0] == '-')
            {
                for (int i = 1; i < s.Length; i++)
                    if (s[i] != '0' && s[i] != '.') return s;
                return s.Substring(1);
            }
            return s;
        }
    }
}
