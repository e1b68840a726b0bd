/*
 * Extension methods that read typed values out of a DataRow by column name or index. Every
 * overload that takes a default returns it when the row is null or the cell holds null or DBNull,
 * and otherwise converts the cell with Convert under the current culture. The shorter overloads
 * just supply false, DateTime.MinValue, 0 or null as that default. Booleans are read as integers,
 * so they go through the Int32 path. GetString by column name differs from the rest: it has no row
 * check and no default, and it casts the cell directly.
 */
using System;
using System.Data;
using System.Globalization;

namespace update.Configuration.Data
{
    internal static class DataRowExtensions
    {
        public static bool GetBoolean(this DataRow row, string columName)
        {
            return GetBoolean(row, columName, false);
        }

        public static bool GetBoolean(this DataRow row, string columName, bool defaultValue)
        {
            // The default is mapped to 1 or 0 so GetInt32 can hand it back unchanged. Any nonzero
            // stored number, for example 2 or -1, reads as true.
            return (GetInt32(row, columName, defaultValue ? 1 : 0) != 0);
        }

        public static bool GetBoolean(this DataRow row, int columnIndex)
        {
            return GetBoolean(row, columnIndex, false);
        }
        
        public static bool GetBoolean(this DataRow row, int columnIndex, bool defaultValue)
        {
            return (GetInt32(row, columnIndex, defaultValue ? 1 : 0) != 0);
        }
        
        public static string GetString(this DataRow row, int columnIndex)
        {
            return GetString(row, columnIndex, null);
        }
        
        public static DateTime GetDateTime(this DataRow row, string columName)
        {
            return GetDateTime(row, columName, DateTime.MinValue);
        }

        public static DateTime GetDateTime(this DataRow row, string columName, DateTime defaultValue)
        {
            if (row == null)
            {
                return defaultValue;
            }

            // If the row's table has no column with this name, the DataRow indexer throws instead
            // of falling back to the default.
            var value = row[columName];

            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }

            // String cells are parsed with the current culture, so the same text can give
            // different dates on machines with different culture settings.
            return Convert.ToDateTime(value, CultureInfo.CurrentCulture);
        }

        public static DateTime GetDateTime(this DataRow row, int columnIndex)
        {
            return GetDateTime(row, columnIndex, DateTime.MinValue);
        }

        public static DateTime GetDateTime(this DataRow row, int columnIndex, DateTime defaultValue)
        {
            if (row == null)
            {
                return defaultValue;
            }

            var value = row[columnIndex];

            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }

            return Convert.ToDateTime(value, CultureInfo.CurrentCulture);
        }
        
        public static int GetInt32(this DataRow row, string columName)
        {
            return GetInt32(row, columName, 0);
        }

        public static int GetInt32(this DataRow row, string columName, int defaultValue)
        {
            if (row == null)
            {
                return defaultValue;
            }

            var value = row[columName];

            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }

            // Values that are not integers go through Convert: a decimal 2.5 becomes 2, and a
            // string that does not parse throws.
            return Convert.ToInt32(value, CultureInfo.CurrentCulture);
        }

        public static int GetInt32(this DataRow row, int columnIndex)
        {
            return GetInt32(row, columnIndex, 0);
        }

        public static int GetInt32(this DataRow row, int columnIndex, int defaultValue)
        {
            if (row == null)
            {
                return defaultValue;
            }

            var value = row[columnIndex];

            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }

            return Convert.ToInt32(value, CultureInfo.CurrentCulture);
        }

        public static string GetString(this DataRow row, int columnIndex, string defaultValue)
        {
            if (row == null)
            {
                return defaultValue;
            }

            var value = row[columnIndex];

            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }

            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public static string GetString(this DataRow row, string column)
        {
            var dbValue = row[column];

            // Only DBNull maps to null here. A cell holding anything other than a string makes the
            // cast throw InvalidCastException.
            if (DBNull.Value == dbValue)
            {
                return null;
            }

            return (string) dbValue;
        }
    }
}
