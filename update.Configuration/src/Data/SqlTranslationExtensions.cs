/*
 * Helpers that turn configuration values into SQL parameter values and SQL text. The Sql extension
 * methods map sentinel values to null, such as out-of-range ids, int.MinValue, empty strings and
 * DateTime.MinValue or MaxValue, and turn booleans into 1 or 0. Other members build parenthesized
 * id lists for IN clauses, resolve info area ids to table and field ids through TableCache, and
 * put vertical-specific column names into SQL templates. SqlField and SqlTextEntry hold id pairs
 * whose properties also return null for ids outside their valid range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Extensions;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Configuration.Data
{
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces",
        Justification = "We don't mind the conflict and like 'Sql'!")]
    internal static class Sql
    {
        [SuppressMessage("Microsoft.Naming", "CA1719:ParameterNamesShouldNotMatchMemberNames", MessageId = "0#")]
        public static object Value(this bool value)
        {
            // Booleans are stored as integers: true becomes 1 and false becomes 0.
            return (value ? 1 : 0);
        }

        public static object Value(this DateTime dateTime)
        {
            // The two extreme values act as "no date" and become null; every other date goes
            // through DatabaseTools.StripMillis.
            if ((dateTime == DateTime.MinValue) || (dateTime == DateTime.MaxValue))
            {
                return null;
            }

            return DatabaseTools.StripMillis(dateTime);
        }

        [SuppressMessage("Microsoft.Naming", "CA1719:ParameterNamesShouldNotMatchMemberNames", MessageId = "0#")]
        public static object Value(this int value)
        {
            return value;
        }

        public static object NullIfEmpty(this string value)
        {
            return (string.IsNullOrEmpty(value) ? null : value);
        }

        public static object NullIfNegative(this int value)
        {
            // Zero is kept: -1 gives null and 0 gives 0.
            return (value < 0 ? null : (object) value);
        }

        public static object NullIfMin(this int value)
        {
            return (value == int.MinValue ? null : (object) value);
        }

        public static object NullIfZeroOrLess(this int value)
        {
            return (value <= 0 ? null : (object) value);
        }

        public static object TextId(this int value)
        {
            return NullIfNegative(value);
        }
        
        public static object TextGroupId(this int value)
        {
            return NullIfNegative(value);
        }

        public static object FieldId(this int value)
        {
            return NullIfNegative(value);
        }

        public static object CrmProcessId(this int value)
        {
            return NullIfNegative(value);
        }

        public static object ActionId(this int value)
        {
            // Unlike the other id helpers, zero also maps to null here: 0 gives null and 1 gives
            // 1.
            return (value > 0 ? (object) value : null);
        }

        public static string InClause(this string sql)
        {
            return sql;
        }

        public static string InClause(this IConfigIdHierarchy hierarchy)
        {
            // Takes the ConfigId of each entry on the chain to the root and formats them as one
            // list.
            return InClause((from c in hierarchy.ChainToRoot() select c.ConfigId));
        }

        public static string InClause(this IEnumerable<int> ids)
        {
            if (ids == null)
            {
                return null;
            }

            // If Join produces 3,7 for the ids 3 and 7, the result is (3,7).
            var joinedIds = ids.Join(',');

            if (string.IsNullOrEmpty(joinedIds))
            {
                // An empty sequence gives a fixed single-value list instead of empty parentheses,
                // so the text stays a valid IN list.
                return InClause("(-66966)");
            }

            return InClause(string.Format(CultureInfo.InvariantCulture, "({0})", joinedIds));
        }

        /// <summary>
        /// This method does nothing but returning its argument. The method is useful
        /// for highlighting SQL identifiers in the sourcecode.
        /// </summary>
        public static string Identifier(string id)
        {
            return id;
        }

        public static SqlTextEntry TextEntry(int textGroupId, int textId)
        {
            return new SqlTextEntry(textGroupId, textId);
        }

        public static SqlField Field(FieldInfo fieldInfo)
        {
            return Field(fieldInfo.InfoAreaId, fieldInfo.FieldId);
        }
        
        public static SqlField Field(string infoAreaId, int crmFieldId)
        {
            var tableCache = TableCache.Current;

            var tableId = tableCache.InfoAreaIdToTableId(infoAreaId);

            // The CRM field id is translated through the table cache for this info area, and
            // SqlField stores the translated id.
            crmFieldId = tableCache.GetFieldId(infoAreaId, crmFieldId);

            return new SqlField(tableId, crmFieldId);
        }

        public static SqlField Field(int tableId, int crmFieldId)
        {
            return new SqlField(tableId, crmFieldId);
        }

        public static object TableId(string infoAreaId)
        {
            var tableId = TableCache.Current.InfoAreaIdToTableId(infoAreaId);

            // A negative table id from the cache becomes null.
            return ((tableId >= 0) ? (object) tableId : null);
        }

        public static object ImageName(Image image)
        {
            return ((image == null) ? null : (object) image.Name);
        }

        public static string VerticalSql(int verticalId, string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }

            // Each placeholder is replaced by the column name for the vertical. For vertical 2,
            // {KatNr} becomes FSKatNr, and any id other than 1, 2 or 3 gets the default names.
            sql = sql.Replace("{InfoAreaId}", InfoAreaIdSqlName(verticalId));
            sql = sql.Replace("{KatNr}", KatNrSqlName(verticalId));
            sql = sql.Replace("{FieldId}", FieldIdSqlName(verticalId));
            sql = sql.Replace("{CatalogNr}", CatalogNrSqlName(verticalId));

            return sql;
        }
        
        public static string InfoAreaIdSqlName(int verticalId)
        {
            // Only verticals 1 to 3 have prefixed names; every other id, including 0 and
            // negatives, falls to the default.
            switch (verticalId)
            {
                case 1:
                    return "BBInfoAreaId";
                case 2:
                    return "FSInfoAreaId";
                case 3:
                    return "OTCInfoAreaId";
                default:
                    return "og";
            }
        }

        public static string KatNrSqlName(int verticalId)
        {
            switch (verticalId)
            {
                case 1:
                    return "BBKatNr";
                case 2:
                    return "FSKatNr";
                case 3:
                    return "OTCKatNr";
                default:
                    return "KatNr";
            }
        }

        public static string FieldIdSqlName(int verticalId)
        {
            switch (verticalId)
            {
                case 1:
                    return "BBFieldId";
                case 2:
                    return "FSFieldId";
                case 3:
                    return "OTCFieldId";
                default:
                    return "UniqueFieldId";
            }
        }

        public static string CatalogNrSqlName(int verticalId)
        {
            switch (verticalId)
            {
                case 1:
                    return "BBCatalogNr";
                case 2:
                    return "FSCatalogNr";
                case 3:
                    return "OTCCatalogNr";
                default:
                    return "CatalogNr";
            }
        }
    }

    internal class SqlField
    {
        /// <summary>
        /// Both ids are -1, so TableId and FieldId of Empty both return null.
        /// </summary>
        public static readonly SqlField Empty = new SqlField(-1, -1);

        private readonly int _fieldId;
        private readonly int _tableId;

        public SqlField(int tableId, int fieldId)
        {
            _tableId = tableId;
            _fieldId = fieldId;
        }

        public object TableId
        {
            get { return ((_tableId >= 0) ? (object) _tableId : null); }
        }

        public object FieldId
        {
            get { return ((_fieldId >= 0) ? (object) _fieldId : null); }
        }
    }

    internal class SqlTextEntry
    {
        public static readonly SqlTextEntry Empty = new SqlTextEntry(-1, -1);

        private readonly int _textGroupId;
        private readonly int _textId;

        public SqlTextEntry(int textGroupId, int textId)
        {
            _textGroupId = textGroupId;
            _textId = textId;
        }

        public object TextGroupId
        {
            // The group id must be positive, while the text id may be zero. So the pair (0, 0)
            // gives a null group id and a text id of 0.
            get {  return ((_textGroupId > 0) ? (object) _textGroupId : null);}
        }

        public object TextId
        {
            get { return ((_textId >= 0) ? (object) _textId : null); }
        }
    }
}
