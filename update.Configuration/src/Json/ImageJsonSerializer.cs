/*
 * Serializes an Image as a JSON object: first its name, then fields taken from its filename, then
 * its label text. The filename's optional "type:" prefix, and whether the rest is a character
 * code, decide whether the output is code, iconname, style, filename, or filename plus a generated
 * style. A null image is written as JSON null, and a null filename writes only the name and label.
 */
using System;
using System.Text.RegularExpressions;
using update.Lib.Web.Css.Sprites;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Configuration.Contracts;

namespace update.Configuration.Json
{
    class ImageJsonSerializer : IJsonTypeSerializer
    {
        /// <summary>
        /// Matches only strings made entirely of hex digits, e.g. "e900" matches while "e9g0" and
        /// the empty string do not.
        /// </summary>
        static readonly Regex _regexUnicode = new Regex(@"^[a-fA-F0-9]+$", RegexOptions.Compiled | RegexOptions.Singleline);

        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value)
        {
            // A value of another type throws on this cast; null passes the cast and is handled
            // below.
            Image image = (Image) value;
            if (image == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteObjectStart();
            writer.WritePropertyName("name");
            writer.Write(image.Name);

            // A filename may carry a "type:" prefix, e.g. "sprite:arrow" gives type "sprite" and
            // value "arrow"; only the first colon splits.
            String fileName = image.Filename;
            if (fileName != null)
            {
                String type = null;
                Int32 typeIndex = fileName.IndexOf(':');
                if (typeIndex >= 0)
                {
                    type = fileName.Substring(0, typeIndex);
                    fileName = fileName.Substring(typeIndex + 1);
                }

                if (type != null)
                {
                    writer.WritePropertyName("type");
                    writer.Write(type);
                }

                // E.g. "font:e900" writes code "&#xe900", "font:home" writes iconname "home", and
                // "sprite:e900" still writes a code, not a style.
                String unicode = ToUnicode(fileName);
                // A Unicode code is written whatever the type; a font type without one is written
                // by icon name.
                if (unicode != null || String.CompareOrdinal(type, "font") == 0)
                {
                    if (unicode != null)
                    {
                        writer.WritePropertyName("code");
                        writer.Write(unicode);
                    }
                    else
                    {
                        writer.WritePropertyName("iconname");
                        writer.Write(fileName);
                    }
                }
                else if (String.CompareOrdinal(type, "sprite") == 0)
                {
                    writer.WritePropertyName("style");
                    writer.Write(fileName);
                }
                else if (String.CompareOrdinal(type, "image") == 0)
                {
                    writer.WritePropertyName("filename");
                    writer.Write(fileName);
                }
                else
                {
                    // With no prefix or an unrecognised type, both the raw filename and a CSS
                    // class name built with the "u8-img-" prefix are written.
                    writer.WritePropertyName("filename");
                    writer.Write(fileName);

                    writer.WritePropertyName("style");
                    writer.Write(CssSpriteGenerator.ToCssStyleName("u8-img-", fileName));
                }
            }

            if (image.Label != null)
            {
                writer.WritePropertyName("label");
                writer.Write(image.Label.Text);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns null when the value is neither bare hex nor already begins with "&amp;#".
        /// </summary>
        private static String ToUnicode(String value)
        {
            if (_regexUnicode.IsMatch(value))
            {
                // A bare value gets the "&#x" prefix, so text beginning with "&#" passes through
                // unchanged.
                return "&#x" + value;
            }

            if (!value.StartsWith("&#", StringComparison.CurrentCulture))
            {
                return null;
            }

            return value;
        }
    }
}
