/*
 * Parses a colour string into a Unity Color.
 */
using System;
using UnityEngine;

namespace Helpers
{
    public static class ColorConvertor
    {
        /// <summary>
        /// "#RRGGBBAA" in hexadecimal.
        /// </summary>
        public static Color RGBFromString(string rgba)
        {
            // Skips the leading character and reads hex pair i, so "#FF800080" gives 1, 0.502, 0
            // and 0.502.
            Func<int, float> part = i => Convert.ToInt32(rgba.Substring(1 + 2 * i, 2), 16) / 255f;
            return new Color(part(0), part(1), part(2), part(3));
        }
    }
}
