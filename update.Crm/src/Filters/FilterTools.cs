/*
 * Converts between typed field values and the string form used in filters, builds a filter that
 * identifies one record, and checks which of a set of query statements a record satisfies.
 * CreateFilterFor first tries the session's cached id key values and otherwise reads the fields of
 * the info area's first unique key. Match prepares each statement and rewrites constant values
 * compared against catalog fields into '#code' form through ParseCatalogFilterValue. It then reads
 * every referenced field into one BusinessObject with code encoding and evaluates each statement
 * against it. ValueToFilterString and FilterStringToValue choose their format from the field's
 * data type and format flags, so a value written by one can be read back by the other.
 */
namespace update.Crm.Filters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;

    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts.Exceptions;
    using update.Crm.Contracts.Filters;
    using update.Crm.Contracts.Schema;
    using update.Crm.Contracts.Services;
    using update.Crm.Core.Contracts;
    using update.Crm.Data;
    using update.Crm.Extensions;
    using update.Crm.Schema;
    using update.Lib;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Crm.BusinessObjects;
    using ISession = update.Crm.Core.Contracts.ISession;

    /// <summary>
    /// Tools for filter based operations.
    /// </summary>
    public static class FilterTools
    {
        /// <summary>
        /// Builds a filter representing the specified <see cref="RecordUid"/>. Field names are not pre-fetched when the <seealso cref="ISession"/> cache has expired.
        /// </summary>
        /// <param name="services">Service context.</param>
        /// <param name="recordUid">Record for which to build a filter.</param>
        /// <returns>A filter that matches the given record uid.</returns>
        /// <exception cref="InvalidOperationException">The info area of the record uid does not have a unique index.</exception>
        /// <exception cref="RecordNotFoundException"><see cref="recordUid"/> does not match a record in <see cref="IDatabaseSchema"/>.</exception>
        public static IFilterNode CreateFilterFor(IServiceLocator services, RecordUid recordUid)
        {
            // The info area id is used twice: as given for the schema lookup in the fallback
            // branch, and as a base info area index for the session lookup.
            string infoAreaId = recordUid.InfoAreaId;
            int infoAreaIndex = infoAreaId.ToBaseInfoAreaIndex();

            // The session may already hold the key field/value pairs for this record id; when it
            // does, no database read is needed.
            RecordIdKeyValues idKeyValues = services.Get<ISession>().GetRecordIdKeyValues(infoAreaIndex, recordUid.RecordId.ToInt64());

            // A null container, a null array and a zero-length array all fall through to the
            // schema-based path.
            if ((idKeyValues != null) && (idKeyValues.Values != null) && (idKeyValues.Values.Length > 0))
            {
                // Each key value becomes one equality leaf, and all leaves are joined with And;
                // for example, two key fields give (f1 = v1) And (f2 = v2).
                return Filter.And(idKeyValues.Values, fv => Filter.Equals(fv.FieldId, fv.Value));
            }
            else
            {
                // Takes the first key whose KeyType has the Unique flag set, so the order of Keys
                // decides which key is used when there are several.
                IKeySchema unqiueIndex = services.Get<IDatabaseSchema>()[infoAreaId].Keys.FirstOrDefault(k => ((k.KeyType & KeyType.Unique) != 0));
                if (unqiueIndex == null)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to create a filter for '{0}'! Creating filters for record uids is supported only for info areas that have a unique key.", recordUid));
                }

                // Only the unique key's fields are selected, so the record read carries just the
                // values needed to identify it.
                var fieldSchemas = unqiueIndex.Fields.Select(kf => kf.FieldId);
                // A null result from this query means no record exists for the uid, which leads to
                // the RecordNotFoundException below.
                IBusinessObject bo = services.From(recordUid).Select(fieldSchemas).Execute();
                if (bo != null)
                {
                    return bo.ToFilter();
                }

                // Reached only when the query returned no business object.
                throw new RecordNotFoundException(recordUid, "Failed to build filter for a record that does not exist.");
            }
        }

        /// <summary>
        /// Gets a value indicating whether <see cref="FilterValueFunction"/> is an aggregation or not.
        /// </summary>
        /// <param name="function">Function of filter.</param>
        /// <returns>A value indicating whether <see cref="FilterValueFunction"/> is an aggregation or not.</returns>
        public static bool IsAggregationFunction(this FilterValueFunction function)
        {
            // Only Sum and Count are aggregations; every other function value gives false.
            return (function == FilterValueFunction.Sum || function == FilterValueFunction.Count);
        }

        /// <summary>
        /// Converts a value to a string suitable for using in a filter.
        /// </summary>
        /// <param name="services">Service context.</param>
        /// <param name="value">Value to be converted.</param>
        /// <param name="fieldSchema">Schema of field which will be contain this string.</param>
        /// <returns>A string representation of the given value.</returns>
        public static string ValueToFilterString([NotNull] IServiceLocator services, object value, IFieldSchema fieldSchema)
        {
            string result;
            // A null value gives a null string, and no format is applied.
            if (value == null)
            {
                result = null;
            }
            else if (value is DateTime)
            {
                DateTime dtVal = (DateTime)value;
                // The DateTimeMsec flag takes precedence over DateTimeSec, and field id 4215 is
                // formatted like Msec whatever its flags are. A field without either flag gets
                // only the date.
                if ((fieldSchema.Format & FieldFormat.DateTimeMsec) != 0 || fieldSchema.FieldId == 4215)
                {
                    result = dtVal.ToYYYYMMDDHHMMSSTTT();
                }
                else if ((fieldSchema.Format & FieldFormat.DateTimeSec) != 0)
                {
                    result = dtVal.ToYYYYMMDDHHMMSS();
                }
                else
                {
                    result = ((DateTime)value).ToYYYYMMDD();
                }
            }
            else if (value is TimeSpan)
            {
                // TimeSpan values follow the same precedence; with neither flag set, only hours
                // and minutes are written.
                TimeSpan dtVal = (TimeSpan)value;
                if ((fieldSchema.Format & FieldFormat.DateTimeMsec) != 0)
                {
                    result = dtVal.ToHHMMSSTTT();
                }
                else if ((fieldSchema.Format & FieldFormat.DateTimeSec) != 0)
                {
                    result = dtVal.ToHHMMSS();
                }
                else
                {
                    result = dtVal.ToHHMM();
                }
            }
            else if (value is bool)
            {
                // True becomes the type converter's text for true, and false becomes the empty
                // string, which FilterStringToValue reads back as false.
                result = (bool)value ? services.Get<ITypeConverter>().ToString(true) : string.Empty;
            }
            else if (fieldSchema.IsCatalog() && value is int)
            {
                // An int on a catalog field is written as a code, for example 12 gives "#12". It
                // is returned at once, and it is the form that the Text case below and
                // ParseCatalogFilterValue treat as a code.
                return "#" + value;
            }
            else
            {
                // Any other value falls back to its invariant-culture string, which the two checks
                // below may rewrite.
                result = value.ToString(CultureInfo.InvariantCulture);

                // On Bool fields, free text is normalised by parsing it and formatting it again.
                // As a result "0", "f" or "false" end up as the empty string and other text as the
                // converter's true text. Strings containing "$cur" or starting with "$parValue"
                // are left as they are.
                if (fieldSchema.DataType == FieldDataType.Bool && !result.Contains("$cur") && !result.StartsWith("$parValue"))
                {
                    value = FilterStringToValue(services, result, fieldSchema);
                    result = (bool)value ? services.Get<ITypeConverter>().ToString(true) : string.Empty;
                }

                // An ISO date string on a DateTime field is parsed as local time and sent back
                // through the DateTime branch, so it gets the field's precision.
                if (fieldSchema.DataType == FieldDataType.DateTime && DateTools.IsIsoDate(result))
                {
                    var date = XmlConvert.ToDateTime(result, XmlDateTimeSerializationMode.Local);
                    return ValueToFilterString(services, date, fieldSchema);
                }
            }

            return result;
        }

        /// <summary>
        /// Converts a string to a value suitable for filtering.
        /// </summary>
        /// <param name="services">Service context.</param>
        /// <param name="filterValue">Value to be converted.</param>
        /// <param name="fieldSchema">Field schema specifying the format of the value to be converted.</param>
        /// <returns>A value type representation of the given string.</returns>
        public static object FilterStringToValue([NotNull] IServiceLocator services, string filterValue, [NotNull] IFieldSchema fieldSchema)
        {
            // All numeric parsing uses the invariant culture, so the decimal separator does not
            // depend on the current thread's culture.
            var culture = CultureInfo.InvariantCulture;

            switch (fieldSchema.DataType)
            {
                case FieldDataType.Short:
                    // An empty numeric value is treated as "0", so it parses to zero instead of
                    // throwing.
                    if (string.IsNullOrEmpty(filterValue))
                    {
                        filterValue = "0";
                    }

                    // remove percentage marks
                    if ((fieldSchema.Format & FieldFormat.NumericPercent) != 0)
                    {
                        filterValue = filterValue.Replace(services.Get<ITypeConverter>().PercentPostfix, string.Empty);
                    }

                    if ((fieldSchema.Format & FieldFormat.NumericUnsigned) != 0)
                    {
                        return short.Parse(filterValue, culture);
                    }

                    return ushort.Parse(filterValue, culture);
                    if (string.IsNullOrEmpty(filterValue))
                    {
                        filterValue = "0";
                    }

                    // remove percentage marks
                    if ((fieldSchema.Format & FieldFormat.NumericPercent) != 0)
                    {
                        filterValue = filterValue.Replace(services.Get<ITypeConverter>().PercentPostfix, string.Empty);
                    }

                    bool unsigned = (fieldSchema.Format & FieldFormat.NumericUnsigned) == 0;
                    if (fieldSchema.Length <= 9)
                    {
                        return unsigned ? uint.Parse(filterValue, culture) : int.Parse(filterValue, culture);
                    }

                    return unsigned ? ulong.Parse(filterValue, culture) : long.Parse(filterValue, culture);
                case FieldDataType.Bool:
                    // The empty string, "false" and "f" (both case-insensitive), "0", and the
                    // converter's text for false all give false. Any other string, including text
                    // that is not recognised, gives true.
                    if (string.IsNullOrEmpty(filterValue) ||
                        filterValue.Equals("false", StringComparison.OrdinalIgnoreCase) ||
                        filterValue.Equals("f", StringComparison.OrdinalIgnoreCase) ||
                        filterValue.Equals("0", StringComparison.Ordinal) ||
                        string.Compare(filterValue, services.Get<ITypeConverter>().ToString(false), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return false;
                    }

                    return true;
                case FieldDataType.DateTime:
                    // An empty date gives DateTime.MinValue rather than a parse error.
                    if (string.IsNullOrEmpty(filterValue))
                    {
                        return DateTime.MinValue;
                    }

                    // Mirrors the precision rules of ValueToFilterString, including the field 4215
                    // rule, so a string produced there parses back with the same precision.
                    if ((fieldSchema.Format & FieldFormat.DateTimeMsec) != 0 || fieldSchema.FieldId == 4215)
                    {
                        return filterValue.FromYYYYMMDDHHMMSSTTT();
                    }

                    if ((fieldSchema.Format & FieldFormat.DateTimeSec) != 0)
                    {
                        return filterValue.FromYYYYMMDDHHMMSS();
                    }

                    return filterValue.FromYYYYMMDD();
                case FieldDataType.Time:
                    // An empty time gives TimeSpan.Zero.
                    if (string.IsNullOrEmpty(filterValue))
                    {
                        return TimeSpan.Zero;
                    }

                    if ((fieldSchema.Format & FieldFormat.DateTimeMsec) != 0)
                    {
                        return filterValue.FromHHMMSSTTT();
                    }

                    if ((fieldSchema.Format & FieldFormat.DateTimeSec) != 0)
                    {
                        return filterValue.FromHHMMSS();
                    }

                    return filterValue.FromHHMM();
                case FieldDataType.Decimal:
                    // Decimal fields produce a double, and an empty value gives 0d.
                    if (string.IsNullOrEmpty(filterValue))
                    {
                        return 0d;
                    }

                    // The converter's percent postfix is removed first so that a percentage value
                    // parses as a plain number.
                    if ((fieldSchema.Format & FieldFormat.NumericPercent) != 0)
                    {
                        filterValue = filterValue.Replace(services.Get<ITypeConverter>().PercentPostfix, string.Empty);
                    }

                    // Throws a FormatException when the remaining text is not a number.
                    return double.Parse(filterValue, culture);
                case FieldDataType.Text:
                    if (string.IsNullOrEmpty(filterValue))
                    {
                        return string.Empty;
                    }

                    // A '#' followed only by digits is a catalog code and is returned as an int,
                    // so "#7" gives 7. "#abc" falls through and is returned unchanged as text.
                    if (filterValue.StartsWith("#", StringComparison.CurrentCulture))
                    {
                        string codeString = filterValue.Substring(1);
                        if (codeString.IsDigit())
                        {
                            return int.Parse(codeString, culture);
                        }
                    }

                    return filterValue;
                // Any other data type passes the string through unchanged.
                default:
                    return filterValue;
            }
        }

        /// <summary>
        /// Converts an <see cref="IExpressionEvaluationResult"/> into a string representation that can be parsed as a filter expression
        /// </summary>
        /// <param name="services">Service context.</param>
        /// <param name="evaluationResult">The expression result</param>
        /// <returns>The string representation of the result</returns>
        public static string ValueToFilterString(IServiceLocator services, IExpressionEvaluationResult evaluationResult)
        {
            // Looks up the field schema from the evaluation result's info area and field id, so
            // the value is formatted exactly as a typed value of that field would be.
            IFieldSchema fieldSchema = services.Get<IDatabaseSchema>()[evaluationResult.Field.InfoAreaId][evaluationResult.Field.FieldId];
            return ValueToFilterString(services, evaluationResult.Value, fieldSchema);
        }

        /// <summary>
        /// Matches sets of statements
        /// </summary>
        /// <param name="services">Service context.</param>
        /// <param name="uid">The uid to match</param>
        /// <param name="filterStatements">The statements to match</param>
        /// <returns>Array of booleans representing the matching statements</returns>
        public static bool[] Match(IServiceLocator services, RecordUid uid, string[] filterStatements)
        {
            // Null or empty statements become null entries, which keeps positions aligned: result
            // index i answers filterStatements[i].
            List<IQueryStatement> statements = filterStatements.Select(filter => string.IsNullOrEmpty(filter) ? null : QueryStatementParser.Parse(filter)).ToList();
            return Match(services, uid, statements);
        }

        /// <summary>
        /// Matches sets of statements
        /// </summary>
        /// <param name="services">Service context.</param>
        /// <param name="uid">The uid to match</param>
        /// <param name="filterStatements">The statements to match</param>
        /// <returns>Array of booleans representing the matching statements</returns>
        public static bool[] Match(IServiceLocator services, RecordUid uid, IList<IQueryStatement> filterStatements)
        {
            // Handle catalog entries specially; a filter node refers to the text of the catalog entry
            // This requires us to read the value of the text to filter upon, which in turn requires 
            // us to read the field containing the catalog.
            var databaseSchema = services.Get<IDatabaseSchema>();
            // Field ids from all statements are gathered into one list so the record is read only
            // once; the list may contain duplicates.
            List<int> fieldIds = new List<int>();
            foreach (var statement in filterStatements)
            {
                if (statement == null)
                {
                    continue;
                }

                // Preparation comes before Root.Filter is inspected, because the checks below rely
                // on the prepared statement.
                if (!statement.IsPrepared)
                {
                    statement.Prepare(services, ExpressionEvaluationPolicies.All);
                }

                if (statement.Root.Filter == null)
                {
                    continue;
                }

                IInfoAreaSchema infoAreaSchema = databaseSchema[statement.Root.InfoAreaId];

                // Catalog comparisons are rewritten in place, which changes the statement objects
                // passed in by the caller. Only leaves comparing a field id against a constant are
                // affected.
                statement.Root.Filter.LeafNodes().ForEach(node =>
                {
                    FieldIdFilterValue lValue = node.LValue as FieldIdFilterValue;
                    ConstantFilterValue rValue = node.RValue as ConstantFilterValue;
                    if (rValue == null || lValue == null)
                    {
                        return;
                    }

                    IFieldSchema fieldSchema;
                    // Leaves on fields that are unknown to the info area, or that are not
                    // catalogs, are left untouched.
                    if (!infoAreaSchema.TryGetField(lValue.FieldId, out fieldSchema) || !fieldSchema.IsCatalog())
                    {
                        return;
                    }

                    // The parent catalog field is added so that the record read also holds the
                    // parent's value.
                    if (fieldSchema.HasParentCatalog())
                    {
                        fieldIds.Add(fieldSchema.CatalogParentFieldId);
                    }

                    // Because parentValueIsOptional is false, a value on a parent-catalog field
                    // that has no '~' and is not a user-defined parameter throws an
                    // ArgumentException. The constant is cast to string.
                    var parsedValue = ParseCatalogFilterValue(services, fieldSchema, (string)rValue.Value, false);
                    // An unresolved code becomes "-1". For example, a child text resolving to 5
                    // under parent code 2 becomes "#5~#2".
                    string newValue = "#" + (parsedValue.Code ?? "-1");
                    if (parsedValue.Parent != null)
                    {
                        newValue += "~#" + (parsedValue.Parent.Code ?? "-1");
                    }

                    rValue.Value = newValue;
                });

                // Adds every field-id value in the filter, not only the catalog ones, so all
                // compared fields are read.
                fieldIds.AddRange(statement.Root.Filter.Values().OfType<FieldIdFilterValue>().Select(n => n.FieldId));
            }

            // Code encoding makes catalog fields read as codes, which matches the '#code'
            // constants written above.
            var bo = new BusinessObject(uid) { CatalogValueEncoding = CatalogValueEncoding.Code };
            bo.Read(fieldIds);

            // A null statement counts as a match (true); every other statement is evaluated
            // against the single business object read above.
            return filterStatements.Select(statement => statement == null || BusinessObjectFilter.IsMatch(statement.Root.Filter, bo)).ToArray();
        }

        /// <summary>
        /// Parses a filter string formatted for a catalog
        /// </summary>
        /// <param name="services">Service context.</param>
        /// <param name="fieldSchema">The schema of the field containing the catalog</param>
        /// <param name="filterValue">The filter value in string format</param>
        /// <param name="parentValueIsOptional">Whether a parent/child-format value is optional</param>
        /// <returns>A <see cref="ParsedCatalogFilterValue"/> object successfully parsed from the string value</returns>
        [NotNull]
        public static ParsedCatalogFilterValue ParseCatalogFilterValue([NotNull] IServiceLocator services, [NotNull] IFieldSchema fieldSchema, string filterValue, bool parentValueIsOptional = false)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            if (fieldSchema == null)
            {
                throw new ArgumentNullException("fieldSchema");
            }

            // An empty value gives code "0", with no text and no parent.
            if (string.IsNullOrEmpty(filterValue))
            {
                return new ParsedCatalogFilterValue { Code = "0" };
            }

            string childValue;
            string childCodeValue = null;
            string childTextValue = null;
            ParsedCatalogFilterValue parentValue = null;

            if (fieldSchema.HasParentCatalog())
            {
                // Splitting on '~' turns "Child~Parent" into two parts, where index 0 is the child
                // and index 1 is the parent.
                var childParentValues = filterValue.Split('~');

                // A single part that is a user-defined parameter is accepted as the child without
                // a parent.
                if (childParentValues.Length == 1 && Expressions.GetExpressionType(filterValue) == ExpressionType.UserDefinedParameter)
                {
                    childValue = filterValue;
                }
                else if (childParentValues.Length == 2)
                {
                    // The parent is resolved first so that its code can narrow the child's text
                    // lookup below.
                    parentValue = GetParentValue(services, fieldSchema, childParentValues);
                    childValue = childParentValues[0];
                }
                else if (parentValueIsOptional)
                {
                    // When the parent is optional, the first part is taken as the child for any
                    // other part count, and the parent stays null.
                    childValue = childParentValues[0];
                }
                else
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected a parent/child-catalog value formatted as 'Child~Parent' had '{0}'", filterValue));
                }
            }
            else
            {
                // A catalog without a parent rejects any '~' in the value.
                if (filterValue.IndexOf('~') >= 0)
                {
                    throw new ArgumentException("Invalid catalog value containing a ~ parent/child separator");
                }

                childValue = filterValue;
            }

            var fieldUidForCatalog = FieldUid.From(fieldSchema);

            // The child code is resolved in this order: empty gives "0", a '#' prefix gives the
            // text after it, a recognised expression is kept as it is, and anything else is looked
            // up as catalog text.
            if (string.IsNullOrEmpty(childValue))
            {
                childCodeValue = "0";
            }
            else if (childValue.StartsWith("#", StringComparison.CurrentCulture))
            {
                childCodeValue = childValue.Substring(1);
            }
            else if (Expressions.GetExpressionType(childValue) != ExpressionType.Unknown)
            {
                childCodeValue = childValue;
            }
            else
            {
                childTextValue = childValue;
                ICatalogsService catalogsSevice = services.Get<ICatalogsService>();

                // With a parent, the text lookup is narrowed by the parent's code, which may be
                // null if the parent text did not resolve.
                int code = parentValue != null ? catalogsSevice.TextToCode(fieldUidForCatalog, childValue, parentValue.Code) : catalogsSevice.TextToCode(fieldUidForCatalog, childValue);
                // A negative code means the text was not found; Code then stays null while Text
                // keeps the original text, and Match maps that null to "-1".
                if (code >= 0)
                {
                    childCodeValue = code.ToString(CultureInfo.InvariantCulture);
                }
            }

            return new ParsedCatalogFilterValue { Code = childCodeValue, Text = childTextValue, Parent = parentValue };
        }

        /// <summary>
        /// Resolves values[1] against the parent catalog field of the same info area, using the
        /// same '#', expression and text rules as the child, but with no empty-value shortcut.
        /// </summary>
        private static ParsedCatalogFilterValue GetParentValue(IServiceLocator services, IFieldSchema fieldSchema, IList<string> values)
        {
            var fieldUidForCatalog = FieldUid.From(fieldSchema.InfoAreaId, fieldSchema.CatalogParentFieldId);

            string parentCodeValue = null;
            string parentTextValue = null;
            string parentValueString = values[1];

            if (parentValueString.StartsWith("#", StringComparison.CurrentCulture))
            {
                parentCodeValue = parentValueString.Substring(1);
            }
            else if (Expressions.GetExpressionType(parentValueString) != ExpressionType.Unknown)
            {
                parentCodeValue = parentValueString;
            }
            else
            {
                parentTextValue = parentValueString;
                var parentCode = services.Get<ICatalogsService>().TextToCode(fieldUidForCatalog, parentValueString);
                if (parentCode >= 0)
                {
                    parentCodeValue = parentCode.ToString(CultureInfo.InvariantCulture);
                }
            }

            return new ParsedCatalogFilterValue { Code = parentCodeValue, Text = parentTextValue };
        }
    }
}
