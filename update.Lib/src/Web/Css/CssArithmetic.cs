/*
 * Applies one of the five arithmetic operators +, -, *, / and % to a pair of operands, with
 * overloads for number with number, color with color and color with number; any other operator
 * string raises a CssException that names it.
 */
using System.Drawing;
using System.Globalization;
using update.Lib.Drawing;

namespace update.Lib.Web.Css {
    static class CssArithmetic {
        /// <summary>
        /// Plain double arithmetic, so division by zero gives infinity or NaN instead of an
        /// exception; for example 1 / 0 gives positive infinity and 5 % 0 gives NaN.
        /// </summary>
        public static double Evaluate(double leftValue, string @operator, double rightValue) {
            switch (@operator) {
                case "+":
                    return leftValue + rightValue;
                case "-":
                    return leftValue - rightValue;
                case "*":
                    return leftValue * rightValue;
                case "/":
                    return leftValue / rightValue;
                case "%":
                    return leftValue % rightValue;
                default:
                    throw new CssException(string.Format(CultureInfo.InvariantCulture, "Unsupported number operator '{0}'.", @operator));
            }
        }

        /// <summary>
        /// Maps each operator onto the matching Color extension method from update.Lib.Drawing,
        /// with the left operand as the receiver.
        /// </summary>
        public static Color Evaluate(Color leftValue, string @operator, Color rightValue) {
            switch (@operator) {
                case "+":
                    return leftValue.Add(rightValue);
                case "-":
                    return leftValue.Sub(rightValue);
                case "*":
                    return leftValue.Mul(rightValue);
                case "/":
                    return leftValue.Div(rightValue);
                case "%":
                    return leftValue.Mod(rightValue);
                default:
                    throw new CssException(string.Format(CultureInfo.InvariantCulture, "Unsupported color operator '{0}'.", @operator));
            }
        }

        /// <summary>
        /// Same dispatch as the color-with-color overload, but the right operand is a plain number;
        /// this class has no number-with-color overload, so the color must be on the left.
        /// </summary>
        public static Color Evaluate(Color leftValue, string @operator, double rightValue) {
            switch (@operator) {
                case "+":
                    return leftValue.Add(rightValue);
                case "-":
                    return leftValue.Sub(rightValue);
                case "*":
                    return leftValue.Mul(rightValue);
                case "/":
                    return leftValue.Div(rightValue);
                case "%":
                    return leftValue.Mod(rightValue);
                default:
                    throw new CssException(string.Format(CultureInfo.InvariantCulture, "Unsupported color operator '{0}'.", @operator));
            }
        }
    }
}
