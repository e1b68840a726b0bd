/*
 * Static helpers for rendering designer pages and reading request input. The response writers emit
 * JavaScript variable lines and button markup, and a DataTable test checks for missing rows. The
 * NameValueCollection readers turn query or form values into strings, numbers, flags, lists and
 * text ids, falling back to defaults for missing or malformed input. The HttpResponse button
 * overloads forward to the TextWriter versions, so both produce the same markup.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using update.Lib.Web.Json;

#endregion

namespace update.Configuration.Designer {
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public static class Extensions {
        #region HttpResponse

        /// <summary>
        /// Writes one JavaScript line of the form var name = value; ending in CRLF; the name goes
        /// in verbatim, and only the value passes through JsonConvert, with the string overload
        /// quoting it.
        /// </summary>
        public static void WriteVar(this HttpResponse response, string name, bool value) {
            response.Write(string.Format(CultureInfo.InvariantCulture, "var {0} = {1};\r\n", name, JsonConvert.ToString(value)));
        }

        public static void WriteVar(this HttpResponse response, string name, int value) {
            response.Write(string.Format(CultureInfo.InvariantCulture, "var {0} = {1};\r\n", name, JsonConvert.ToString(value)));
        }

        public static void WriteVar(this HttpResponse response, string name, string value) {
            response.Write(string.Format(CultureInfo.InvariantCulture, "var {0} = {1};\r\n", name, JsonConvert.ToQuotedString(value)));
        }

        public static void WriteVarArray(this HttpResponse response, string name) {
            response.Write(string.Format(CultureInfo.InvariantCulture, "var {0} = new Array();\r\n", name));
        }

        /// <summary>
        /// Writes the same line without var, for assigning to a variable declared earlier, for
        /// instance one from WriteVar or WriteVarArray.
        /// </summary>
        public static void WriteAssignment(this HttpResponse response, string name, bool value) {
            response.Write(string.Format(CultureInfo.InvariantCulture, "{0} = {1};\r\n", name, JsonConvert.ToString(value)));
        }

        public static void WriteAssignment(this HttpResponse response, string name, int value) {
            response.Write(string.Format(CultureInfo.InvariantCulture, "{0} = {1};\r\n", name, JsonConvert.ToString(value)));
        }

        public static void WriteAssignment(this HttpResponse response, string name, string value) {
            response.Write(string.Format(CultureInfo.InvariantCulture, "{0} = {1};\r\n", name, JsonConvert.ToQuotedString(value)));
        }

        public static void WriteButtonCell(this TextWriter response, string text, string onClick, string id) {
            response.Write("<td>");
            WriteButton(response, text, onClick, id);
            response.Write("</td>");
        }

        /// <summary>
        /// Only the caption is HTML-encoded. Single quotes in the handler become double quotes
        /// because the onclick attribute is delimited by single quotes; a null handler yields an
        /// empty one, and id is written as given.
        /// </summary>
        public static void WriteButton(this TextWriter writer, string text, string onClick, string id) {
            onClick = (onClick ?? string.Empty).Replace('\'', '"');
            writer.Write("<button type='button' id='" + id + "' onclick='javascript:" + onClick + "' class='u8-designer-button u8-button' >" +
                "<span class='u8-designer-button-text'>" + HttpUtility.HtmlEncode(text) + "</span>" +
                        "</button>");
        }

        public static void WriteButton(this HttpResponse response, string text, string onClick, string id) {
            WriteButton(response.Output, text, onClick, id);
        }

        public static void WriteButtonCell(this HttpResponse response, string text, string onClick, string id) {
            WriteButtonCell(response.Output, text, onClick, id);
        }

        #endregion

        #region DataTable

        /// <summary>
        /// True for a null table as well as one with zero rows, so callers need no separate null
        /// check.
        /// </summary>
        public static bool IsEOF(this DataTable ds) {
            return ds == null || !(ds.Rows.Count > 0);
        }

        #endregion

        #region NameValueCollection

        public static string GetString(this NameValueCollection col, string name) {
            return GetString(col, name, null);
        }

        /// <summary>
        /// An empty value counts as missing and yields the default; where a key has several values,
        /// the indexer returns them joined by commas.
        /// </summary>
        public static string GetString(this NameValueCollection col, string name, string defaultValue) {
            string value = col[name];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public static string GetTrimmedString(this NameValueCollection col, string name) {
            return GetTrimmedString(col, name, null);
        }

        /// <summary>
        /// Null or whitespace-only values count as missing; others are trimmed, e.g. '  abc ' gives
        /// 'abc'.
        /// </summary>
        public static string GetTrimmedString(this NameValueCollection col, string name, string defaultValue) {
            string value = col[name];
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value.Trim();
        }

        /// <summary>
        /// Expects group;number, e.g. '12;3' gives TextGroupId 12 and Nr 3, parsed with the current
        /// culture; a missing or empty value gives -1 for both.
        /// </summary>
        public static DesignerPage.TextUid GetTextUid(this NameValueCollection col, string name) {
            string value = col[name];
            if ( string.IsNullOrEmpty(value) )
                return new DesignerPage.TextUid { Nr = -1, TextGroupId = -1 };
            string[] parts = value.Split(';');
            return new DesignerPage.TextUid { Nr = int.Parse(parts[1], CultureInfo.CurrentCulture), TextGroupId = int.Parse(parts[0], CultureInfo.CurrentCulture) };
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public static int GetInt32(this NameValueCollection col, string name) {
            return GetInt32(col, name, 0);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public static int GetInt32(this NameValueCollection col, string name, int defaultValue) {
            string[] values = col.GetValues(name);
            if ( values == null || values.Length == 0 )
                return defaultValue;
            int number;
            return Int32.TryParse(values[0], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out number)
                        ? number
                        : defaultValue;
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool")]
        public static bool GetBool(this NameValueCollection col, string name) {
            return GetBool(col, name, false);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool")]
        public static bool GetBool(this NameValueCollection col, string name, bool defaultValue) {
            string[] values = col.GetValues(name);
            if ( values == null || values.Length == 0 )
                return defaultValue;
            string s = values[0];
            if ( s == "1" || string.Compare(s, "true", StringComparison.OrdinalIgnoreCase) == 0 )
                return true;
            if ( s.Length > 0 && s != "0" && string.Compare(s, "false", StringComparison.OrdinalIgnoreCase) != 0 )
                return defaultValue;
            return false;
        }

        public static string[] GetArray(this NameValueCollection col, string name) {
            return GetArray(col, name, ';');
        }

        /// <summary>
        /// Splits every non-empty value and concatenates the parts, so values 'a;b' and 'c' give
        /// [a, b, c]. Empty parts inside a value are kept, so 'a;;b' gives three entries. An absent
        /// key gives an empty array, not null.
        /// </summary>
        public static string[] GetArray(this NameValueCollection col, string name, char separator) {
            var list = new List<string>();
            string[] values = col.GetValues(name);
            if ( values != null ) {
                foreach ( string entry in values.Where(value => !string.IsNullOrEmpty(value)) )
                    list.AddRange(entry.Split(separator));
            }
            return list.ToArray();
        }

        /// <summary>
        /// A key present with an empty value counts as absent.
        /// </summary>
        public static bool Contains(this NameValueCollection col, string name) {
            return !string.IsNullOrEmpty(col[name]);
        }

        #endregion
    }
}
