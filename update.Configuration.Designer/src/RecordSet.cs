/*
 * Gives forward-only, row-by-row access to a DataTable through a DataTableReader, with typed
 * getters that map database nulls to defaults. The table constructor positions the cursor on the
 * first row at once. EOF reports the end, MoveNext and Skip advance, and MoveFirst restarts with a
 * fresh reader over the same table. Integer reads are narrowed to int for Oracle and PostgreSQL,
 * and Dispose closes the reader.
 */
#region Usings

using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Data;

#endregion

namespace update.Configuration.Designer {
    public sealed class RecordSet : IDisposable {
        #region Members

        private readonly DataTable _table;

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "eof")]
        private bool _eof;
        private System.Data.Common.DbDataReader _reader;

        #endregion
        #region Instances

        /// <summary>
        /// Empty record set: EOF is true from the start, and because EOF tests the flag first, the
        /// null reader is never touched there.
        /// </summary>
        internal RecordSet() {
            PageSize = 50;
            _eof = true;
        }

        /// <summary>
        /// A null table also yields an empty set; otherwise the first row is read here, so callers
        /// can read fields without calling MoveNext first.
        /// </summary>
        internal RecordSet(DataTable table) {
            _table = table;
            PageSize = 50;
            if ( _table != null ) {
// ReSharper disable DoNotCallOverridableMethodsInConstructor
                _reader = _table.CreateDataReader();
                MoveNext();
// ReSharper restore DoNotCallOverridableMethodsInConstructor
            } else {
                _eof = true;
            }
        }

        #endregion
        #region Properties

        public int RecordCount {
            get { return _table.Rows.Count; }
        }

        // ReSharper disable InconsistentNaming
        public bool EOF {
            // The short-circuit order matters: _eof is checked first, so a set without a reader
            // reports the end.
            get { return _eof || !_reader.HasRows || _reader.IsClosed; }
        }

        /// <summary>
        /// Returns a wrapper whose Value is null for a database null, so its implicit conversion to
        /// string gives null.
        /// </summary>
        public RecordSetFieldValue this[string name] {
            get {
                int ordinal = _reader.GetOrdinal(name);
                object o = (_reader.IsDBNull(ordinal) ? null : _reader.GetValue(ordinal));
                return new RecordSetFieldValue { Value = o };
            }
        }
        // ReSharper restore InconsistentNaming

        public int PageSize { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Advances up to the given number of rows; EOF turns true once the reader runs past the end.
        /// </summary>
        public void Skip(int rows) {
            while ( rows-- > 0 && !_eof )
                _eof = !_reader.Read();
        }

        public void Close() {
            _reader.Close();
        }

        public string GetString(string name) {
            return GetString(name, null);
        }

        public bool GetBoolean(string name) {
            return GetBoolean(name, false);
        }

        public bool GetBoolean(string name, bool defaultValue) {
            int ordinal = _reader.GetOrdinal(name);
            if ( ordinal < 0 )
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to get boolean value! '{0}' is not a valid column name.", name), "name");
            // Booleans are stored as integers: any nonzero value is true, e.g. 2 gives true, and a
            // database null gives the default.
            return _reader.IsDBNull(ordinal) ? defaultValue : GetInt(ordinal) != 0;
        }

        public string GetString(string name, string fallback) {
            int ordinal = _reader.GetOrdinal(name);
            if ( ordinal < 0 )
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to get string value! '{0}' is not a valid column name.", name), "name");
            return _reader.IsDBNull(ordinal) ? fallback : _reader.GetString(ordinal) ?? fallback;
        }

        public string GetIntAsString(string name) {
            return GetIntAsString(name, 0);
        }

        /// <summary>
        /// Formats with invariant culture, e.g. a null column with default 0 gives '0'.
        /// </summary>
        public string GetIntAsString(string name, int defaultValue) {
            return GetInt(name, defaultValue).ToString(CultureInfo.InvariantCulture);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public int GetInt(string name) {
            return GetInt(name, 0);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public int GetInt(string name, int defaultValue) {
            int ordinal = _reader.GetOrdinal(name);
            if ( ordinal < 0 )
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to get int value! '{0}' is not a valid column name.", name), "name");
            return _reader.IsDBNull(ordinal) ? defaultValue : GetInt(ordinal);
        }

        public object GetIntOrNull(string name) {
            int ordinal = _reader.GetOrdinal(name);
            if ( ordinal < 0 )
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to get int value! '{0}' is not a valid column name.", name), "name");
            // Boxes the int, so callers can tell a database null (null) from zero.
            return _reader.IsDBNull(ordinal) ? null : (object)GetInt(ordinal);
        }

        public DateTime GetDateTime(string name) {
            int ordinal = _reader.GetOrdinal(name);
            if ( ordinal < 0 )
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to get datetime value! '{0}' is not a valid column name.", name), "name");
            // A database null is reported as DateTime.MinValue.
            return _reader.IsDBNull(ordinal) ? DateTime.MinValue : _reader.GetDateTime(ordinal);
        }

        public bool IsDBNull(string name) {
            int ordinal = _reader.GetOrdinal(name);
            if (ordinal < 0)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to check for DbNull value! '{0}' is not a valid column name.", name), "name");
            return _reader.IsDBNull(ordinal);
        }

        /// <summary>
        /// Returns true while positioned on a row; once it returns false, EOF stays true.
        /// </summary>
        public bool MoveNext() {
            _eof = !_reader.Read();
            return !_eof;
        }

        /// <summary>
        /// Builds a new reader from the table, so reading restarts at row one even after Close.
        /// </summary>
        public bool MoveFirst() {
            _reader = _table.CreateDataReader();
            _eof = !_reader.Read();
            return !_eof;
        }

        #endregion
        #region Implementation

        /// <summary>
        /// Suppresses finalization and closes the reader; the DataTable itself is left to the
        /// caller.
        /// </summary>
        public void Dispose() {
            GC.SuppressFinalize(this);
            Close();
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        private int GetInt(int ordinal) {
            // Oracle may return integer columns as long or decimal, and PostgreSQL counts as long,
            // so they are narrowed to int here; other databases must deliver Int32.
            if ( Database.IsOracle || Database.IsPostgreSql ) {
                // The decimal-to-int cast truncates toward zero, e.g. 42.9 gives 42, and throws
                // OverflowException outside the Int32 range.
                Type type = _reader.GetFieldType(ordinal);
                if ( type == typeof(long) )
                    return (int)_reader.GetInt64(ordinal);
                if ( type == typeof(decimal) )
                    return (int)_reader.GetDecimal(ordinal);
            }
            return _reader.GetInt32(ordinal);
        }

        #endregion
    }
}
