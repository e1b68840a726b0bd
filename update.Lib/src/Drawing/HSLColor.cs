/*
 * Converts colours between RGB and hue, saturation and luminosity; the setters clamp saturation
 * and luminosity, while hue is kept as given and reduced modulo 360 only when converting to RGB.
 */
using System;
using System.Drawing;

namespace update.Lib.Drawing
{
    /// <summary>
    /// A colour as hue (0-360), saturation and luminosity (0-1 each); converts from and to <see cref="Color"/>.
    /// Saturation and luminosity are kept within 0-1.
    /// </summary>
    public class HSLColor
    {
        private double _saturation;
        private double _luminosity;

        public HSLColor(double hue, double saturation, double luminosity, int alpha = 255)
        {
            Hue = hue;
            Saturation = saturation;
            Luminosity = luminosity;
            Alpha = alpha;
        }

        public int Alpha { get; set; }

        public double Hue { get; set; }

        public double Saturation
        {
            get { return _saturation; }
            // Out-of-range input is clamped, not rejected: 1.5 becomes 1 and -0.2 becomes 0.
            set { _saturation = Clamp(value); }
        }

        public double Luminosity
        {
            get { return _luminosity; }
            set { _luminosity = Clamp(value); }
        }

        public static explicit operator HSLColor(Color color)
        {
            return new HSLColor(color.GetHue(), color.GetSaturation(), color.GetBrightness(), color.A);
        }

        public static explicit operator Color(HSLColor color)
        {
            var l = color.Luminosity;
            var s = color.Saturation;
            // Without saturation every channel equals the luminosity; 0.5 gives 128, since
            // Math.Round rounds 127.5 to even.
            if (s <= 0)
            {
                var gray = ToByte(l);
                return Color.FromArgb(color.Alpha, gray, gray, gray);
            }

            // For hue 0, s 1, l 0.5: q = 1 and p = 0, and the red, green and blue offsets give
            // 255, 0, 0.
            var q = l < 0.5 ? l * (1 + s) : l + s - l * s;
            var p = 2 * l - q;
            var h = (color.Hue % 360) / 360.0;
            return Color.FromArgb(color.Alpha, ToByte(HueToRgb(p, q, h + 1 / 3.0)), ToByte(HueToRgb(p, q, h)), ToByte(HueToRgb(p, q, h - 1 / 3.0)));
        }

        private static double HueToRgb(double p, double q, double t)
        {
            // t is wrapped into 0-1, then rises from p over the first sixth, holds q up to one
            // half, falls until two thirds, then stays at p.
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1 / 6.0) return p + (q - p) * 6 * t;
            if (t < 1 / 2.0) return q;
            if (t < 2 / 3.0) return p + (q - p) * (2 / 3.0 - t) * 6;
            return p;
        }

        private static int ToByte(double value)
        {
            return (int)Math.Round(Clamp(value) * 255);
        }

        private static double Clamp(double value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }
}
