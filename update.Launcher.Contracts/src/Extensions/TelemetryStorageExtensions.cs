using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;

namespace update.Launcher.Contracts.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="ITelemetryStorage"/>.
    /// </summary>
    public static class TelemetryStorageExtensions
    {
        /// <summary>
        /// Gets the value of a date/time setting, or <see cref="DateTime.MinValue"/> when not set.
        /// </summary>
        [PublicAPI]
        public static DateTime GetDateTime(this ITelemetryStorage storage, [NotNull] string name)
        {
            // Values are stored as strings; an empty or missing value means the setting is not
            // set.
            var value = storage.Get(name);
            if (String.IsNullOrEmpty(value))
            {
                return DateTime.MinValue;
            }
            // Unlike the nullable overload, a non-empty value that is not in round-trip "O" format
            // throws here instead of falling back.
            return DateTime.ParseExact(value, "O", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the value of a date/time setting, or the specified default value when not set.
        /// </summary>
        [PublicAPI]
        public static DateTime? GetDateTime(this ITelemetryStorage storage, [NotNull] string name,
            DateTime? @default)
        {
            var value = storage.Get(name);
            if (String.IsNullOrEmpty(value))
            {
                return @default;
            }

            DateTime temp;
            // Parses only the round-trip "O" format that SetDateTime writes; any other text
            // returns the default.
            if (!DateTime.TryParseExact(value, "O", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out temp))
            {
                return @default;
            }
            return temp;
        }

        /// <summary>
        /// Sets the value of a date/time setting.
        /// </summary>
        [PublicAPI]
        public static void SetDateTime(this ITelemetryStorage storage, [NotNull] string name,
            DateTime? value)
        {
            // A null value is passed to Set as null, which clears the setting; "O" keeps the
            // DateTimeKind and the full precision.
            storage.Set(name, value == null ? null : value.Value.ToString("O", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the value of a 32-bit integer setting, or the specified default value when not set.
        /// </summary>
        [PublicAPI]
        public static int GetInt32(this ITelemetryStorage storage, [NotNull] string name, int @default)
        {
            var value = storage.Get(name);
            if (String.IsNullOrEmpty(value))
            {
                return @default;
            }

            int temp;
            // This overload parses with the current culture, while the nullable overload and
            // SetInt32 use the invariant culture.
            if (int.TryParse(value, out temp))
            {
                return temp;
            }
            return @default;
        }

        /// <summary>
        /// Gets the value of a 32-bit integer setting, or the specified default value when not set.
        /// </summary>
        [PublicAPI]
        public static int? GetInt32(this ITelemetryStorage storage, [NotNull] string name, int? @default)
        {
            var value = storage.Get(name);
            if (String.IsNullOrEmpty(value))
            {
                return @default;
            }

            int temp;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out temp))
            {
                return temp;
            }
            return @default;
        }

        /// <summary>
        /// Sets the value of a 32-bit integer setting.
        /// </summary>
        [PublicAPI]
        public static void SetInt32(this ITelemetryStorage storage, [NotNull] string name, int? value)
        {
            // Written in the invariant culture so the nullable GetInt32 can read it back whatever
            // the machine culture is.
            storage.Set(name, value == null ? null : value.Value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the value of a version setting, or the specified default value when not set.
        /// </summary>
        [PublicAPI]
        public static Version GetVersion(this ITelemetryStorage storage, [NotNull] string name, Version @default)
        {
            var value = storage.Get(name);
            if (String.IsNullOrEmpty(value))
            {
                return @default;
            }

            Version temp;
            // Text that Version.TryParse rejects, such as a single number with no dot, falls back
            // to the default.
            if (!Version.TryParse(value, out temp))
            {
                return @default;
            }
            return temp;
        }

        /// <summary>
        /// Sets the value of a version setting.
        /// </summary>
        [PublicAPI]
        public static void SetVersion(this ITelemetryStorage storage, [NotNull] string name, Version value)
        {
            // Version.ToString writes only the parts that were set, so "1.2" reads back as a
            // two-part version.
            storage.Set(name, value == null ? null : value.ToString());
        }
    }
}
