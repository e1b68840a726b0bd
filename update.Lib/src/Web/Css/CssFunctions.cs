/*
 * Implements the built-in functions a CSS compiler can call by name: color constructors and
 * adjusters, url rewriting and number rounding. Get looks a name up case-insensitively in a static
 * table and returns a delegate that takes the compiler and the parsed call. Each function reads
 * its arguments in order through a fresh ArgumentIterator, which converts and type-checks them and
 * throws a CssException when one is missing or of the wrong kind. Color results are turned back
 * into text with CssConverter.ToString and wrapped in a new ColorIdentifier, while url changes and
 * returns the call it was given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using update.Lib.Drawing;
using update.Lib.Web.Css.Model;
namespace update.Lib.Web.Css
{
    internal static class CssFunctions {
        public delegate Identifier CssFunction(CssCompiler compiler, FunctionIdentifier function);

        /// <summary>
        /// Keys compare ordinal-ignore-case, so darken, Darken and DARKEN all find the same
        /// delegate.
        /// </summary>
        static private readonly IDictionary<string, CssFunction> _functions = new Dictionary<string, CssFunction>(StringComparer.OrdinalIgnoreCase) {
            { "url", Url },
            { "darken", Darken },
            { "lighten", Lighten },
            { "mix", Mix },
            { "fade", Fade },
            { "fadein", FadeIn },
            { "fadeout", FadeOut },
            { "rgb", RGB },
            { "rgba", RGBA },
            { "floor", Floor },
            { "ceil", Ceil },
            { "round", Round },
        };


        #region Rgba / Rgb
        /// <summary>
        /// Red, green and blue are read as raw numbers and alpha as a clamped factor, so rgba(255,
        /// 0, 0, 50%) gives alpha round(0.5 * 255) = round(127.5) = 128 under Math.Round's
        /// round-half-to-even; channel values outside 0 to 255 make Color.FromArgb throw an
        /// ArgumentException.
        /// </summary>
        static private Identifier RGBA(CssCompiler compiler, FunctionIdentifier function) {
            var it = Arguments(function);

            double red = it.GetNumber();
            double green = it.GetNumber();
            double blue = it.GetNumber();
            double alpha = it.GetFactor();

            Color resultColor = Color.FromArgb(
                (int)Math.Round(alpha * 255.0),
                (int)Math.Round(red),
                (int)Math.Round(green),
                (int)Math.Round(blue)
            );

            return new ColorIdentifier { Value = CssConverter.ToString(resultColor) };
        }

        /// <summary>
        /// Same as RGBA with alpha fixed at 255; a fourth argument, if given, is never read.
        /// </summary>
        static private Identifier RGB(CssCompiler compiler, FunctionIdentifier function) {
            var it = Arguments(function);

            double red = it.GetNumber();
            double green = it.GetNumber();
            double blue = it.GetNumber();

            Color resultColor = Color.FromArgb(
                255,
                (int)Math.Round(red),
                (int)Math.Round(green),
                (int)Math.Round(blue)
            );

            return new ColorIdentifier { Value = CssConverter.ToString(resultColor) };
        }
        #endregion

        #region Darken / Lighten
        /// <summary>
        /// The factor defaults to 0.1 when absent and is clamped to 0..1, so darken(c, 20%)
        /// subtracts 0.2 from the luminosity of c in HSL space before converting back to Color.
        /// </summary>
        public static Identifier Darken(CssCompiler compiler, FunctionIdentifier function) {
            var it = Arguments(function);
            var hslColor = (HSLColor)it.GetColor();
            double factor = it.GetFactor(0.1);
            hslColor.Luminosity -= factor;

            return new ColorIdentifier { Value = CssConverter.ToString((Color)hslColor) };
        }

        public static Identifier Lighten(CssCompiler compiler, FunctionIdentifier function) {
            var it = Arguments(function);
            var hslColor = (HSLColor)it.GetColor();
            double factor = it.GetFactor(0.1);
            hslColor.Luminosity += factor;

            return new ColorIdentifier { Value = CssConverter.ToString((Color)hslColor) };
        }
        #endregion

        #region Mix
        /// <summary>
        /// Linear interpolation per channel including alpha: with the default factor 0.5, mixing R
        /// = 0 and R = 255 gives round(127.5) = 128; factor 0 returns the first color and 1 the
        /// second, and the clamped factor keeps every channel within 0..255.
        /// </summary>
        public static Identifier Mix(CssCompiler compiler, FunctionIdentifier function) {
            var it = Arguments(function);

            Color mix1 = it.GetColor();
            Color mix2 = it.GetColor();
            double factor = it.GetFactor(0.5);

            Color color = Color.FromArgb(
                (int)Math.Round(mix1.A + ((mix2.A - mix1.A) * factor)),
                (int)Math.Round(mix1.R + ((mix2.R - mix1.R) * factor)),
                (int)Math.Round(mix1.G + ((mix2.G - mix1.G) * factor)),
                (int)Math.Round(mix1.B + ((mix2.B - mix1.B) * factor))
            );

            return new ColorIdentifier { Value = CssConverter.ToString(color) };
        }
        #endregion

        #region Fade / FadeIn / FadeOut
        /// <summary>
        /// Replaces the alpha with the required factor times 255 and keeps red, green and blue;
        /// fade(c, 50%) sets alpha to 128.
        /// </summary>
        public static Identifier Fade(CssCompiler compiler, FunctionIdentifier function) {
            var it = Arguments(function);
            var c = it.GetColor();

            c = Color.FromArgb(
                (int)Math.Round(it.GetFactor() * 255.0),
                c.R,
                c.G,
                c.B
            );

            return new ColorIdentifier { Value = CssConverter.ToString(c) };
        }

        /// <summary>
        /// Adds factor * 255 to the alpha and clamps to 0..255, with the factor defaulting to 0.1:
        /// alpha 200 becomes round(225.5) = 226, while alpha 250 would reach 276 and is held at
        /// 255.
        /// </summary>
        public static Identifier FadeIn(CssCompiler compiler, FunctionIdentifier function) {
            var it = Arguments(function);
            var c = it.GetColor();
            double f = 255.0 * it.GetFactor(0.1);

            c = Color.FromArgb(
                Clamp255(c.A + f),
                c.R,
                c.G,
                c.B
            );

            return new ColorIdentifier { Value = CssConverter.ToString(c) };
        }

        /// <summary>
        /// Mirror of FadeIn that subtracts; alpha 10 with the default factor gives round(-15.5) =
        /// -16, which is held at 0.
        /// </summary>
        public static Identifier FadeOut(CssCompiler compiler, FunctionIdentifier function) {
            var it = Arguments(function);
            var c = it.GetColor();
            double f = 255.0 * it.GetFactor(0.1);

            c = Color.FromArgb(
                Clamp255(c.A - f),
                c.R,
                c.G,
                c.B
            );

            return new ColorIdentifier { Value = CssConverter.ToString(c) };
        }
        #endregion

        #region Url
        /// <summary>
        /// Rewrites every UriIdentifier argument in place through the compiler's UrlResolver and
        /// returns the same FunctionIdentifier; with no resolver or no arguments the call comes
        /// back untouched, and arguments of other types are left alone.
        /// </summary>
        public static Identifier Url(CssCompiler compiler, FunctionIdentifier url) {
            if (compiler.UrlResolver == null) {
                return url;
            }

            if (url.Arguments.Count < 1) {
                return url;
            }

            foreach (var arg in url.Arguments) {
                if (arg is UriIdentifier uriArg) {
                    uriArg.Value = compiler.UrlResolver(uriArg.Value);
                }
            }

            return url;
        }
        #endregion

        #region Floor/Ceil/Round
        /// <summary>
        /// Parses the number text with the invariant culture and keeps its unit, so floor(3.7px)
        /// gives 3px; text that double.Parse cannot read throws a FormatException.
        /// </summary>
        public static Identifier Floor(CssCompiler compiler, FunctionIdentifier function) {
            var number = Arguments(function).Get<NumberIdentifier>();
            var ci = CultureInfo.InvariantCulture;
            string value = Math.Floor(double.Parse(number.Value, ci)).ToString(ci);

            return new NumberIdentifier {
                Unit = number.Unit, Value = value
            };
        }

        /// <summary>
        /// Works like Floor but rounds up, so ceil(3.2em) gives 4em.
        /// </summary>
        public static Identifier Ceil(CssCompiler compiler, FunctionIdentifier function) {
            var number = Arguments(function).Get<NumberIdentifier>();
            var ci = CultureInfo.InvariantCulture;
            string value = Math.Ceiling(double.Parse(number.Value, ci)).ToString(ci);

            return new NumberIdentifier {
                Unit = number.Unit, Value = value
            };
        }

        /// <summary>
        /// Math.Round rounds halves to even, so round(2.5) gives 2 and round(3.5) gives 4.
        /// </summary>
        public static Identifier Round(CssCompiler compiler, FunctionIdentifier function) {
            var number = Arguments(function).Get<NumberIdentifier>();
            var ci = CultureInfo.InvariantCulture;
            string value = Math.Round(double.Parse(number.Value, ci)).ToString(ci);

            return new NumberIdentifier {
                Unit = number.Unit, Value = value
            };
        }
        #endregion

        /// <summary>
        /// Returns null instead of throwing when the name is not in the table.
        /// </summary>
        public static CssFunction Get(string value) {
            if (!_functions.TryGetValue(value, out CssFunction function)) {
                return null;
            }

            return function;
        }

        /// <summary>
        /// A new iterator for each call, so every function starts from the first argument.
        /// </summary>
        static private ArgumentIterator Arguments(FunctionIdentifier function) {
            return new ArgumentIterator(function);
        }

        /// <summary>
        /// Rounds first and then clamps, so 255.4 gives 255 and -0.6 rounds to -1 before being
        /// clamped to 0.
        /// </summary>
        static private int Clamp255(double v) {
            var n = (int)Math.Round(v);

            if (n < 0) {
                return 0;
            }

            if (n > 255) {
                return 255;
            }

            return n;
        }

        /// <summary>
        /// Forward-only reader over a call's arguments; Eof may hold one looked-ahead argument in
        /// _peeked, and Get hands that one out before moving the enumerator again.
        /// </summary>
        class ArgumentIterator {
            private readonly FunctionIdentifier _function;

            private readonly IEnumerator<Identifier> _arguments;

            private Identifier _peeked;

            private bool _eof;

            public ArgumentIterator(FunctionIdentifier function) {
                _function = function;
                _arguments = function.Arguments.GetEnumerator();
            }

            public Color GetColor() {
                string colorValue = Get<ColorIdentifier>().Value;
                return CssConverter.ToColor(colorValue);
            }

            /// <summary>
            /// Only a missing argument gives the default; an argument that is present but not a
            /// number still throws from Get.
            /// </summary>
            public double GetFactor(double defaultValue) {
                if (Eof) {
                    return defaultValue;
                }

                return GetFactor();
            }

            /// <summary>
            /// A % unit divides by 100 and the result is clamped to 0..1, so 50% gives 0.5, 150%
            /// gives 1 and a bare -2 gives 0.
            /// </summary>
            public double GetFactor() {
                var number = Get<NumberIdentifier>();
                double n = CssConverter.ToDouble(number.Value);
                if (number.Unit != null && number.Unit == "%") {
                    n /= 100;
                }

                return Math.Min(1, Math.Max(0, n));
            }

            public double GetNumber() {
                var number = Get<NumberIdentifier>();

                return CssConverter.ToDouble(number.Value);
            }

            /// <summary>
            /// Looking ahead takes an argument from the enumerator, so it is kept in _peeked for
            /// the next Get; once the end is seen, _eof stays true.
            /// </summary>
            private bool Eof {
                get {
                    if (_eof) {
                        return _eof;
                    }

                    if (_peeked != null) {
                        return false;
                    }

                    _eof = !_arguments.MoveNext();

                    if (_eof) {
                        return true;
                    }

                    _peeked = _arguments.Current;
                    return false;
                }
            }

            public T Get<T>() where T : Identifier {
                Identifier arg;

                if (_peeked != null) {
                    arg = _peeked;
                    _peeked = null;
                }
                else {
                    if (!_arguments.MoveNext()) {
                        throw new CssException(string.Format("Missing arguments in call to function '{0}'", _function));
                    }

                    arg = _arguments.Current;
                }

                // A wrong-type argument has already been consumed when this throws, and the
                // message shows the expected type name and the argument's CSS text.
                if (!(arg is T value)) {
                    throw new CssException(string.Format("Invalid arguments type in call to function '{0}'! Expected {1}, had {2}.", _function, typeof(T).Name, arg.ToCss()));
                }

                return value;
            }
        }
    }
}
