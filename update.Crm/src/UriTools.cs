using System;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Formats;

namespace update.Crm
{
    public static class UriTools
    {
        public static bool IsCrmUri(Uri uri)
        {
            // Checks only the host, so a URI with any scheme and the host "crm" counts.
            return uri != null && uri.Host == "crm";
        }

        public static Uri CreateUri(FormatType formatType, RecordId recordId)
        {
            return CreateUri("formats", formatType.ToString().ToLower(CultureInfo.CurrentCulture), recordId.ToString());
        }

        public static Uri CreateUri(params string[] segments)
        {
            // Each segment is escaped on its own and then joined with '/'.
            var urlSegments = string.Join("/", segments.Select(s => Uri.EscapeUriString(s)));
            var uriString = string.Format(CultureInfo.InvariantCulture, "update://crm/{0}", urlSegments);
            return new Uri(uriString, UriKind.Absolute);
        }

        public static FormatUriSegments ParseFormatUri(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            var segments = uri.Segments;
            // Reads only the last two segments. Uri.Segments keep their trailing '/', hence the
            // Trim. Type names are parsed ignoring case, so the lower-cased name written by
            // CreateUri parses back. A URI with fewer than two segments throws.
            var formatType = segments[segments.Length - 2].Trim('/');
            var recordId = segments[segments.Length - 1];

            return new FormatUriSegments
                {
                    FormatType = (FormatType)Enum.Parse(typeof(FormatType), formatType, true),
                    RecordId = RecordId.FromString(recordId),
                };
        }
    }
}
