using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using update.Configuration.Contracts;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Web.Css;
using update.Mobile.Models;
using update.Configuration.Extensions;

namespace update.Mobile.Lib
{
	public static class Styles
	{
		/// <summary>
		/// Converts the given style (CSS literals, custom sql tag syntax OR '#rgba') into a valid CSS option for the page's stylesheet
		/// </summary>
		public static string ToStyleOrColor(this string color)
		{
			if (String.IsNullOrEmpty(color))
			{
				return null;
			}

			// A ';' marks the "r;g;b[;a]" format. Components are fractions from 0 to 1, so
			// "1;0.5;0" gives #ff7f00, and an unparsable part counts as 0.
			if (color.IndexOf(';') >= 0)
			{
				string[] split = color.Split(';');
				// Convert SQL8 CC format into ARGB hex
				double red = 0, green = 0, blue = 0;
				var numberFormat = NumberFormatInfo.InvariantInfo;
				if (split.Length >= 3)
				{
					// Only a decimal point is allowed, so a sign, spaces or exponents fail to
					// parse and the part becomes 0.
					if (!Double.TryParse(split[0], NumberStyles.AllowDecimalPoint, numberFormat, out red))
						red = 0;
					if (!Double.TryParse(split[1], NumberStyles.AllowDecimalPoint, numberFormat, out green))
						green = 0;
					if (!Double.TryParse(split[2], NumberStyles.AllowDecimalPoint, numberFormat, out blue))
						blue = 0;
				}
				if (split.Length >= 4)
				{
					double alpha;
					if (!Double.TryParse(split[3], NumberStyles.AllowDecimalPoint, numberFormat, out alpha))
						alpha = 0;

					// Alpha stays a fraction, so "1;0;0;0.5" gives "rgba(255,0,0,0.5)".
					return String.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", Math.Round(255*red), Math.Round(255*green), Math.Round(255*blue), alpha.ToString(numberFormat));
				}

				return "#" + ((int)Math.Round(255*red)).ToString("x2") + ((int)Math.Floor(255*green)).ToString("x2") + ((int)Math.Floor(255*blue)).ToString("x2");
			}

			// "#rrggbbaa" becomes rgba with alpha scaled to 0..1, so "#ff000080" gives
			// "rgba(255,0,0,0.5)". Any other text is returned unchanged.
			if (color.IndexOf('#') == 0 && color.Length == 9)
			{
				// Scale alpha
				int red = Int32.Parse(color.Substring(1, 2), NumberStyles.HexNumber), green = Int32.Parse(color.Substring(3, 2), NumberStyles.HexNumber), blue = Int32.Parse(color.Substring(5, 2), NumberStyles.HexNumber);
				float alpha = Int32.Parse(color.Substring(7, 2), NumberStyles.HexNumber)/255f;

				return String.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", red, green, blue, alpha.ToString("N1", CultureInfo.InvariantCulture));
			}

			return color;
		}

		public static bool IsColor(string style)
		{
			if (String.IsNullOrEmpty(style))
			{
				return false;
			}

			// Any text starting with "#" or "rgba" counts as a colour without being checked.
			// Otherwise the name must match a KnownColor, ignoring case.
			if (style.StartsWith("#") || style.StartsWith("rgba"))
			{
				return true;
			}

			KnownColor color;
			if (Enum.TryParse(style, true, out color))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns a contrast color out of {white, black} for the given style, similar to web.
		/// </summary>
		public static string GetContrastingColor(string color)
		{
			var full = CssConverter.ToColor(color);

			// Weighted luma on the 0..255 scale. Pure red gives 255*299/1000 = 76, which is below
			// 128, so the result is white.
			int brightness = (full.R*299 + full.G*587 + full.B*114)/1000;

			return (brightness < 128) ? "white" : "black";
		}

		public static Style GetStyle(this FieldInfo fieldInfo)
		{
			var style = new Style();

			style.IsBold = fieldInfo.HasAttribute(FieldAttributeId.Bold);
			style.IsItalic = fieldInfo.HasAttribute(FieldAttributeId.Italic);
			style.IsMust = fieldInfo.HasAttribute(FieldAttributeId.Must);
			style.Color = fieldInfo.GetAttributeValueOrDefault(FieldAttributeId.Color);

			style.LabelIsBold = fieldInfo.HasAttribute(FieldAttributeId.BoldLabel);
			style.LabelIsItalic = fieldInfo.HasAttribute(FieldAttributeId.ItalicLabel);
			style.LabelColor = fieldInfo.GetAttributeValueOrDefault(FieldAttributeId.ColorLabel);

			int lines;
			if (Int32.TryParse(fieldInfo.GetAttributeValueOrDefault(FieldAttributeId.LinesInProperty), out lines))
			{
				style.Lines = lines;
			}

			return style;
		}


		public static string ToCss(Style style)
		{
			var styles = new System.Collections.Generic.List<string>();

			if (style.IsBold)
			{
				styles.Add("font-weight: bold;");
			}

			if (style.IsItalic)
			{
				styles.Add("font-style: italic;");
			}

			if (IsColor(style.Color))
			{
				styles.Add(String.Format(CultureInfo.InvariantCulture, "color: {0};", style.Color));
			}

			return string.Join(string.Empty, styles);
		}

		public static string ToLabelCss(Style style)
		{
			if (style == null)
			{
				return string.Empty;
			}

			var styles = new System.Collections.Generic.List<string>();

			if (style.LabelIsBold)
			{
				styles.Add("font-weight: bold;");
			}

			if (style.LabelIsItalic)
			{
				styles.Add("font-style: italic;");
			}

			// Mandatory fields always get a red label and the configured label colour is then
			// ignored.
			if (style.IsMust)
			{
				styles.Add(String.Format(CultureInfo.InvariantCulture, "color: Red;"));
			}
			else if (IsColor(style.LabelColor))
			{
				styles.Add(String.Format(CultureInfo.InvariantCulture, "color: {0};", style.LabelColor));
			}

			return string.Join(string.Empty, styles);
		}

		/// <summary>
		/// Converts an image filename into its CSS sprite class name
		/// </summary>
		/// <param name="fileName">File name without the path</param>
		/// <param name="prefix">Optional prefix to prepend</param>
		/// <returns>Converted name</returns>
		public static string ImageNameToCssSpriteName(string fileName, [CanBeNull] string prefix)
		{
			var spriteName = Path.GetFileNameWithoutExtension(fileName);

			Assumes.NotNull(spriteName);
			spriteName = spriteName.ToLower(CultureInfo.CurrentCulture);
			spriteName = spriteName.Replace("_", "-"); // Underscore is not a valid CSS class name
			spriteName = spriteName.Replace(" ", "-"); // Space is not a valid CSS class name

			if (prefix == null)
			{
				return spriteName;
			}

			// Merge for example the "inspection_input" and "inspection_input_checked" icons to be named "inspection_input_checked" and use the styles from both
			var compareLength = Math.Min(prefix.Length, spriteName.Length);
			int matchChars;
			for (matchChars = 0; matchChars < compareLength && prefix[matchChars] == spriteName[matchChars]; matchChars++)
			{
				// find matching characters
			}

			// With no shared leading characters, the prefix and the name are simply joined.
			if (matchChars <= 0)
			{
				// no matching chars, no need to merge (if prefix is empty string then comparing to zero will be sufficient)
				return prefix + spriteName;
			}

			// cut the duplicate part (matchChars -1 because otherwise we get this_this_this_css instead of this_this_css)
			return prefix + spriteName.Substring(matchChars - 1).TrimStart('-'); // remove prefixed minus 
		}
	}
}
