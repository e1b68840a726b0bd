namespace update.Lib.Drawing
{
    #region Imports

    using System;
    using DC = System.Drawing.Color;

    #endregion

    /// <summary>
    /// Provides methods for performing colour blending and image processing operations.   
    /// </summary>
    
    static class ColorExtensions
    {
        /// <summary>
        /// Adds the colour component values of two colours together.
        /// </summary>
        
        public static DC Add(this DC c1, DC c2)
        {
            // Every channel is clamped to 0..255, so 200 + 100 gives 255.
            var r = Clip(c1.R + c2.R);
            var g = Clip(c1.G + c2.G);
            var b = Clip(c1.B + c2.B);
            int a = c1.A;
            // Alpha only changes when c2 is pure alpha (RGB all zero). Otherwise c1's alpha is
            // kept. A=100 plus (A=50, 0, 0, 0) gives A=150.
            if (c2.R == 0 && c2.G == 0 && c2.B == 0 && c2.A != 0)
                a = c1.A + c2.A;
            return DC.FromArgb(Clip(a), r, g, b);
        }

        /// <summary>
        /// Subtracts the colour component values of one colours from another.
        /// </summary>

        public static DC Sub(this DC c1, DC c2)
        {
            var r = Clip(c1.R - c2.R);
            var g = Clip(c1.G - c2.G);
            var b = Clip(c1.B - c2.B);
            int a = c1.A;
            if (c2.R == 0 && c2.G == 0 && c2.B == 0 && c2.A != 0)
                a = c1.A - c2.A;
            return DC.FromArgb(Clip(a), r, g, b);
        }

        /// <summary>
        /// Multiplies the colour component values of two colours together.
        /// </summary>

        public static DC Mul(this DC c1, DC c2)
        {
            // Normalised multiply: 128 * 128 / 255 = 64.25, which rounds to 64. White leaves c1
            // unchanged.
            var r = Clip(c1.R * c2.R / 255.0);
            var g = Clip(c1.G * c2.G / 255.0);
            var b = Clip(c1.B * c2.B / 255.0);
            return DC.FromArgb(Clip(c1.A * c2.A / 255.0), r, g, b);
        }

        /// <summary>
        /// Divides the colour component values of one colours from another.
        /// </summary>

        public static DC Div(this DC c1, DC c2)
        {
            // A zero divisor channel keeps c1's value. 100 / 200 scales to 127.5, which Clip
            // rounds to 128.
            var r = Clip(c2.R == 0 ? c1.R : 255.0 * c1.R / c2.R);
            var g = Clip(c2.G == 0 ? c1.G : 255.0 * c1.G / c2.G);
            var b = Clip(c2.B == 0 ? c1.B : 255.0 * c1.B / c2.B);
            return DC.FromArgb(Clip(c2.A == 0 ? c1.A : 255.0 * c1.A  / c2.A), r, g, b);
        }

        /// <summary>
        /// Provides the remainder of the colour component values 
        /// when one colour divides another.
        /// </summary>

        public static DC Mod(this DC c1, DC c2)
        {
            // A zero divisor keeps c1. No clipping is needed because the remainder never exceeds
            // c1's channel.
            var r = c2.R == 0 ? c1.R : c1.R % c2.R;
            var g = c2.G == 0 ? c1.G : c1.G % c2.G;
            var b = c2.B == 0 ? c1.B : c1.B % c2.B;
            return DC.FromArgb(
                c2.A == 0 ? c1.A : c1.A % c2.A, r , g, b);
        }

        /// <summary>
        /// Adds the value to all colour component values.
        /// </summary>

        public static DC Add(this DC c1, double v)
        {
            // The scalar overloads leave alpha untouched.
            var r = Clip(c1.R + v);
            var g = Clip(c1.G + v);
            var b = Clip(c1.B + v);
            return DC.FromArgb(c1.A, r, g, b);
        }

        /// <summary>
        /// Subtracts the value from all colour component values.
        /// </summary>
        
        public static DC Sub(this DC c1, double v)
        {
            var r = Clip(c1.R - v);
            var g = Clip(c1.G - v);
            var b = Clip(c1.B - v);
            return DC.FromArgb(c1.A, r, g, b);
        }

        /// <summary>
        /// Multiples all colour component values by the value.
        /// </summary>
        
        public static DC Mul(this DC c1, double v)
        {
            var r = Clip(c1.R * v);
            var g = Clip(c1.G * v);
            var b = Clip(c1.B * v);
            return DC.FromArgb(c1.A, r, g, b);
        }
    
        /// <summary>
        /// Divides all colour component values by the value.
        /// </summary>
        
        public static DC Div(this DC c1, double v)
        {
            // Dividing by zero returns c1 unchanged. Results are rounded and clipped like Mul's,
            // so v below 1 saturates a channel at 255.
            if (v == 0.0)
                return c1;
                
            var r = Clip(c1.R / v);
            var g = Clip(c1.G / v);
            var b = Clip(c1.B / v);
            return DC.FromArgb(c1.A, r, g, b);
        }
        
        /// <summary>
        /// Provides the remainder of the all colour component values
        /// when divided by the value.
        /// </summary>

        public static DC Mod(this DC c1, double v)
        {
            if (v == 0.0)
                return c1;

            // The remainder is truncated: 200 % 64.5 = 6.5 gives 6.
            var r = c1.R % v;
            var g = c1.G % v;
            var b = c1.B % v;
            return DC.FromArgb(c1.A, (int) r, (int) g, (int) b);
        }

        // Saturation or clipping function. Caps the value so
        // that it doesn't overflow or underflow the 0-255 range.
        
        static int Clip(int value)
        {
            if (value < 0) return 0;
            if (value > 255) return 255;
            return value;
        }

        // Saturation or clipping function. Caps the value so
        // that it doesn't overflow or underflow the 0-255 range.
        
        static int Clip(double value)
        {           
            if (value < 0.0) return 0;
            if (value > 255.0) return 255;
            // Math.Round rounds halves to even: 127.5 gives 128 and 126.5 gives 126.
            return (int) Math.Round(value);
        }
    }
}
