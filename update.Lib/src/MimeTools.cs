/*
 * Reads and writes Content-Disposition headers that carry RFC 2231 "filename*" parameters.
 * Decoding parses the header with ContentDisposition. When no plain filename is present, it
 * removes filename*, drops the charset and language prefix, and percent-decodes the rest into
 * UTF-8 text stored as FileName. Encoding appends "; filename*=UTF-8''" and writes each UTF-8 byte
 * either as itself or as an uppercase %XX escape.
 */
namespace update.Lib
{
    using System;
    using System.Collections.Generic;
    using System.Net.Mime;
    using System.Text;
    using System.Text.RegularExpressions;
    using update.Lib.Contracts.Annotations;

    public static class MimeTools 
    {
        /// <summary>
        /// For example, "UTF-8'en'na%20me" gives charset "UTF-8", language "en" and filename
        /// "na%20me". Singleline lets '.' in the filename group match newlines.
        /// </summary>
        private static readonly Regex _regexRfc2231Filename = new Regex(@"(?<charset>[^']+)'(?<language>[^']*)'(?<filename>.*)",
            RegexOptions.Singleline);

        private const string HexDigits = "0123456789ABCDEF";

        [NotNull]
        public static ContentDisposition DecodeContentDisposition([CanBeNull] string header)
        {
            // A null header is treated as a plain "attachment". Malformed header text makes the
            // ContentDisposition constructor throw.
            var contentDisposition = new ContentDisposition(header ?? "attachment");

            // Only proceed for RFC 2231-encoded "filename*"
            if (string.IsNullOrEmpty(contentDisposition.FileName))
            {
                var fileNameStar = contentDisposition.Parameters["filename*"];

                if (!string.IsNullOrEmpty(fileNameStar))
                {
                    // RFC 2231 doesn't allow usage of both filename and filename*
                    contentDisposition.Parameters.Remove("filename*");

                    // The charset and language groups are not used. Bytes are always decoded as
                    // UTF-8.
                    var match = _regexRfc2231Filename.Match(fileNameStar);

                    if (match.Success)
                    {
                        var fileNameGroup = match.Groups["filename"];

                        if (fileNameGroup != null)
                        {
                            contentDisposition.FileName =
                                DecodeRfc2231ContentDispositionFilename(fileNameGroup.Value);
                        }
                    }
                }
            }

            return contentDisposition;
        }

        [NotNull]
        public static string EncodeContentDisposition([NotNull] string disposition, [CanBeNull] string fileName)
        {
            if (disposition == null)
            {
                throw new ArgumentNullException("disposition");
            }
            if (fileName == null)
            {
                // Only null skips encoding. An empty name still yields "filename*=UTF-8''" with
                // nothing after it.
                return disposition;
            }

            return EncodeRfc2231ContentDisposition(disposition, fileName);
        }

        private static void AddByteToStringBuilder(byte b, StringBuilder builder)
        {
            builder.Append('%');

            byte unsignedB = b;
            // For example, byte 233 gives 233 >> 4 = 14, written 'E', and 233 % 16 = 9, written
            // '9', so the escape is "%E9".
            AddHexDigitToStringBuilder(unsignedB >> 4, builder);
            AddHexDigitToStringBuilder(unsignedB % 16, builder);
        }

        private static void AddHexDigitToStringBuilder(int digit, StringBuilder builder)
        {
            builder.Append(HexDigits[digit]);
        }

        private static string EncodeRfc2231ContentDisposition(string disposition, string fileName)
        {
            const string rfc2231Utf8 = "UTF-8''";

            const string header = "; filename*=";

            // For example, ("attachment", "a b.txt") gives "attachment;
            // filename*=UTF-8''a%20b.txt", because space is not in the allowed set.
            var builder = new StringBuilder(disposition + header + rfc2231Utf8);

            foreach (var b in Encoding.UTF8.GetBytes(fileName))
            {
                // Encoding is not enough, we need to choose a valid encoding,
                // otherwise we risk getting our header interpreted as multiple
                // ones by the browser.
                // We limit it to a small set of safe characters and % (encoded)
                if (IsByteValidHeaderValueCharacter(b))
                {
                    // Allowed bytes are all ASCII, so the cast to char is exact.
                    builder.Append((char)b);
                }
                else
                {
                    AddByteToStringBuilder(b, builder);
                }
            }

            return builder.ToString();
        }

        private static int HexToInt(char hexCharacter)
        {
            if ((hexCharacter >= 'a') && (hexCharacter <= 'f'))
            {
                return 10 + (hexCharacter - 'a');
            }
            if ((hexCharacter >= 'A') && (hexCharacter <= 'F'))
            {
                return 10 + (hexCharacter - 'A');
            }
            if ((hexCharacter >= '0') && (hexCharacter <= '9'))
            {
                return hexCharacter - '0';
            }

            // A bad escape such as "%G1" ends the decode with this exception.
            throw new ArgumentException("Character is not a valid hexadecimal character.", "hexCharacter");
        }

        private static string DecodeRfc2231ContentDispositionFilename(string fileName)
        {
            // This method decodes the (usually) percent-encoded Rfc2231 filename,
            // such as %41%41%41%42%42%42%43%43%43. Conversion is strict.

            var charEnumerator = fileName.GetEnumerator();
            var decodedBytes = new List<byte>(fileName.Length);

            while (charEnumerator.MoveNext())
            {
                var currentChar = charEnumerator.Current;

                if (currentChar == '%')
                {
                    // Get first part of hexadecimal: 4B of %4B
                    charEnumerator.MoveNext();
                    currentChar = charEnumerator.Current;
                    
                    // Get high part of byte. high part = 16 * 4
                    var value = 16 * HexToInt(currentChar);

                    // Get second part of hexadecimal: B of %4B
                    charEnumerator.MoveNext();
                    currentChar = charEnumerator.Current;

                    // Get 0x0B and add it to high part of byte
                    value += HexToInt(currentChar);

                    decodedBytes.Add((byte)value);
                }
                else
                {
                    // Normal characters
                    decodedBytes.Add((byte)currentChar);
                }
            }

            // Bytes are collected before decoding, so a multi-byte sequence such as %C3%A9 decodes
            // to one character, é.
            return Encoding.UTF8.GetString(decodedBytes.ToArray());
        }

        private static bool IsByteValidHeaderValueCharacter(byte b)
        {
            // We limit ourselves to the US ASCII range.

            // 0 - 9
            if ((48 <= b) && (b <= 57))
            {
                return true;
            }
            // a - z
            if ((97 <= b) && (b <= 122))
            {
                return true;
            }
            // A - Z
            if ((65 <= b) && (b <= 90))
            {
                return true;
            }
            // Every other byte, including space, '%', quotes and ';', is escaped, so a name such
            // as "a;b" cannot end the parameter early.
            switch (b)
            {
                case 33: // '!'
                case 36: // '$'
                case 38: // '&'
                case 43: // '+'
                case 45: // '-'
                case 46: // '.'
                case 58: // ':'
                case 95: // '_'
                case 126: // '~'
                    return true;
            }
            return false;
        }
    }
}
