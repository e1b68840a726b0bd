/*
 * Lays out CRM field values as sequences of text spans (content, separators and newlines) for list
 * rows and detail views, and then tidies those sequences. The list layout in CreateListSpans<T>
 * puts each field into one of three rows chosen by its width, and groups fields into cells keyed
 * by width. A ColSpan attribute can pull several following fields into a group. The details layout
 * in CreateDetailsSpans<T> walks the fields in order and breaks lines where ColSpan formats say
 * so. Both layouts talk only to ISpanFactory, so one pass can either emit spans at once from
 * business objects (BusinessObjectSpanFactory), or, through BaseFactory, run once to record
 * per-input delegates that Build later applies to each result set row or business object.
 * AsString, LineClamp and Deflate join, cut or tidy any span sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib.Collections;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Models;

// ReSharper disable SuggestBaseTypeForParameter

namespace update.Mobile.Lib
{
    /// <summary>
    /// Static helpers and extension methods. The only shared state is read-only: the empty
    /// attribute array and the single newline and space separator spans, which are reused across
    /// all outputs.
    /// </summary>
    internal static class TextSpans
    {
        /// <summary>
        /// Number of rows the list layout can fill. Rows are indexed 0 to 2, and any width of 3 or
        /// more lands in the last row.
        /// </summary>
        private const int MaxNumberOfRows = 3;


        /// <summary>
        /// Computes the layout once, here; the returned factory turns each result set row into
        /// spans through Build. Fields whose alias is not a column of the result set get no value
        /// span. services is checked by the ResultSetFactory constructor, which throws
        /// ArgumentNullException for null.
        /// </summary>
        [NotNull]
        public static ITextSpanFactory<IResultSetRow> CreateFactoryForResultSet([NotNull] IServiceLocator services, [NotNull] FieldControl fieldControl, [NotNull] IResultSet resultSet)
        {
            if (fieldControl == null)
                throw new ArgumentNullException(nameof(fieldControl));
            if (resultSet == null)
                throw new ArgumentNullException(nameof(resultSet));

            // Panels[0] is read without a count check, so the control must have at least one
            // panel; only that first panel's fields are used.
            var fieldInfos = fieldControl.Panels[0].GetFieldInfos().ToArray();
            var factory = new ResultSetFactory(services);
            // Stores the result set before the layout runs, because the column lookups happen
            // while the builders are created.
            factory.CreateBuilders(fieldInfos, resultSet);

            return factory;
        }


        /// <summary>
        /// Same as the result set variant but for single business objects. This factory supplies no
        /// labels, so label spans for Text fields are left out.
        /// </summary>
        [NotNull]
        public static ITextSpanFactory<IBusinessObject> CreateFactoryForBusinessObject([NotNull] FieldControl fieldControl)
        {
            if (fieldControl == null)
                throw new ArgumentNullException(nameof(fieldControl));

            var fields = fieldControl.Panels[0].GetFieldInfos().ToArray();
            var factory = new BusinessObjectFactory();
            factory.CreateBuilders(fields);

            return factory;
        }


        /// <summary>
        /// Convenience overload that reads every field from the one business object.
        /// </summary>
        [NotNull]
        public static IEnumerable<ITextSpan> CreateListSpans([NotNull] this FieldControl fieldControl, [NotNull] IBusinessObject businessObject)
        {
            if (fieldControl == null)
                throw new ArgumentNullException(nameof(fieldControl));
            if (businessObject == null)
                throw new ArgumentNullException(nameof(businessObject));

            return CreateListSpans(fieldControl.Panels[0].GetFieldInfos().ToArray(), f => businessObject);
        }


        /// <summary>
        /// Lets each field come from its own business object, for example fields of linked records.
        /// </summary>
        [NotNull]
        public static IEnumerable<ITextSpan> CreateListSpans([NotNull] this FieldControl fieldControl, [NotNull] Func<FieldInfo, IBusinessObject> businessObjectProvider)
        {
            if (fieldControl == null)
                throw new ArgumentNullException(nameof(fieldControl));
            if (businessObjectProvider == null)
                throw new ArgumentNullException(nameof(businessObjectProvider));

            return CreateListSpans(fieldControl.Panels[0].GetFieldInfos().ToArray(), businessObjectProvider);
        }


        /// <summary>
        /// Not an iterator: the argument checks and ReadRequiredFields run at call time, while the
        /// layout runs lazily when the result is enumerated. Spans are built directly from live
        /// business object values, so enumerating twice reads the values again.
        /// </summary>
        [NotNull]
        public static IEnumerable<ITextSpan> CreateListSpans([NotNull] this IList<FieldInfo> fields, [NotNull] Func<FieldInfo, IBusinessObject> businessObjectProvider)
        {
            if (fields == null)
                throw new ArgumentNullException(nameof(fields));
            if (businessObjectProvider == null)
                throw new ArgumentNullException(nameof(businessObjectProvider));

            BusinessObjects.ReadRequiredFields(fields, businessObjectProvider);
            var factory = new BusinessObjectSpanFactory(businessObjectProvider);

            return CreateListSpans(fields, factory);
        }


        /// <summary>
        /// Used when a field has no attributes, so the Any and FirstOrDefault checks below need no
        /// null test.
        /// </summary>
        private static readonly FieldAttribute[] _emptyFieldAttributes = { };


        /// <summary>
        /// Works in two passes. The first pass sorts fields into at most three rows; each row is an
        /// ordered dictionary from a cell key (the field width as text) to a list of items. Every
        /// field contributes a leading separator, an optional label plus separator, and the field
        /// item. The second pass walks the rows top to bottom and the cells in key order. It drops
        /// the first item of each row, which is that leading separator, and emits newlines between
        /// rows.
        /// </summary>
        private static IEnumerable<T> CreateListSpans<T>(IEnumerable<FieldInfo> fields, ISpanFactory<T> factory) where T : class
        {
            // Slots stay null until a field lands in that row; the second pass skips null rows.
            var rows = new OrderedDictionary<string, List<T>>[MaxNumberOfRows];

            // Create & store field fragments

            int j = -1;         // Last populated row (or -1)

            // An explicit enumerator is used because a ColSpan group consumes the following fields
            // from the same enumerator, so this loop does not visit those fields again.
            var enumerator = fields.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var fieldInfo = enumerator.Current;
                var fieldAttributes = fieldInfo.Attributes ?? _emptyFieldAttributes;

                // Label, navigation, link and headline fields are not part of the list text and
                // are skipped.
                var isLabel = fieldAttributes.Any(a => a.AttributeId == FieldAttributeId.Label);
                var isHeadline = fieldAttributes.Any(a => a.AttributeId == FieldAttributeId.Nav
                                                          || a.AttributeId == FieldAttributeId.Link
                                                          || a.AttributeId == FieldAttributeId.Headline);

                if (isLabel || isHeadline)
                    continue;

                // Width 1 or 2 picks row 0 or 1, and width 3 or more picks row 2. A width of 0 or
                // less has no row, so the field goes below the last populated row, capped at row
                // 2. Example: after a width-1 field (j = 0), a width-0 field goes to row 1.
                var rowIndex = WidthToRowIndex(fieldInfo.Width);
                // Negative widths share the cell key "0" with width 0.
                var width = fieldInfo.Width >= 0 ? fieldInfo.Width : 0;
                if (rowIndex < 0)
                    rowIndex = Math.Min(j + 1, MaxNumberOfRows - 1);

                // A ColSpan value describes a group. Each semicolon-separated count is one row,
                // filled with that many consecutive fields starting with the current one.
                var formatAttribute = fieldAttributes.FirstOrDefault(a => a.AttributeId == FieldAttributeId.ColSpan);
                if (formatAttribute != null && !string.IsNullOrEmpty(formatAttribute.AdditionalInfo))
                {
                    // firstItem marks that the current field has not been placed yet; every later
                    // slot in the group advances the enumerator first.
                    var firstItem = true;
                    // Each parsed entry fills the next row down. All rows of the group use the
                    // cell key of the first field's width.
                    foreach (var fieldFormat in ParseColSpans(formatAttribute.AdditionalInfo))
                    {
                        var row = rows[rowIndex];
                        if (row == null)
                        {
                            row = new OrderedDictionary<string, List<T>>();
                            rows[rowIndex] = row;
                        }

                        var items = GetOrCreateFieldItemsList(width, row);

                        var count = fieldFormat.NumberOfFields;
                        // outerToDo marks the first slot of this row, which gets the plain space
                        // separator and the entry's own format; later slots use the separator of
                        // their format.
                        var outerToDo = true;
                        while (count-- > 0)
                        {
                            if (!firstItem)
                            {
                                // Running out of fields ends this row early. Any remaining entries
                                // still create their rows and cells but add nothing to them.
                                if (!enumerator.MoveNext())
                                    break;
                                fieldInfo = enumerator.Current;
                            }
                            FieldFormat currentFormat;
                            if (!outerToDo)
                            {
                                // A field inside the group may carry its own ColSpan; only its
                                // first entry is used, and only for the separator before the field
                                // and for its format. Fields pulled in here are not checked for
                                // label or headline attributes.
                                var localFormat = fieldInfo.GetAttributeValueOrDefault(FieldAttributeId.ColSpan);
                                if (string.IsNullOrEmpty(localFormat))
                                    currentFormat = fieldFormat;
                                else
                                    currentFormat = ParseColSpans(localFormat).FirstOrDefault() ?? fieldFormat;
                                items.Add(factory.BuildSeparator(currentFormat.Separator));
                            }
                            else
                            {
                                items.Add(factory.BuildSeparator());
                                outerToDo = false;
                                currentFormat = fieldFormat;
                            }
                            // Fields with the Text attribute are preceded by their label and a
                            // separator.
                            if (fieldInfo.HasAttribute(FieldAttributeId.Text))
                            {
                                items.Add(factory.BuildFieldLabel(fieldInfo));
                                items.Add(factory.BuildSeparator(currentFormat.Separator));
                            }

                            items.Add(factory.BuildField(fieldInfo, currentFormat.Format));

                            firstItem = false;
                        }

                        // j records the row just filled, so a later field without a width goes
                        // beneath it.
                        j = rowIndex;
                        // A group never goes past row 2. Once that row is filled, any remaining
                        // entries are ignored, and their fields, not yet consumed, are laid out by
                        // the outer loop as ordinary fields.
                        if (++rowIndex >= MaxNumberOfRows)
                            break;
                    }
                }
                else
                {
                    // Ordinary field: one cell entry made of a separator, an optional label and
                    // separator, and the unformatted field.
                    var row = rows[rowIndex];
                    if (row == null)
                    {
                        row = new OrderedDictionary<string, List<T>>();
                        rows[rowIndex] = row;
                    }

                    var items = GetOrCreateFieldItemsList(width, row);

                    // Add a separator to the list
                    items.Add(factory.BuildSeparator());

                    if (fieldInfo.HasAttribute(FieldAttributeId.Text))
                    {
                        items.Add(factory.BuildFieldLabel(fieldInfo));
                        items.Add(factory.BuildSeparator());
                    }

                    items.Add(factory.BuildField(fieldInfo, null));

                    j = rowIndex;
                }
            }

            // Process field information

            int k = -1;        // Number of pending LF text fragments

            // k counts the row boundaries passed since the last emitted item; it starts at -1 so
            // row 0 adds none. Newlines are emitted just before the next non-null item, so an
            // empty row adds an extra newline before the following row, and a null row 0 gives a
            // leading newline. Example: rows 0 and 2 filled and row 1 null: k reaches 2, so two
            // newlines separate them.
            foreach (var r in rows)
            {
                ++k;
                if (r == null)
                    continue;

                bool first = true;

                // Cells are ordered by their key string with the default string comparer, so the
                // order follows text comparison of the width values rather than numeric order.
                foreach (var fields2 in r.OrderBy(rw => rw.Key).Select(rw => rw.Value))
                {
                    foreach (var field in fields2)
                    {
                        // BaseFactory returns null builders for fields without a value or label
                        // source. They are skipped here and do not release pending newlines.
                        if (field == null)
                            continue;

                        // Create a new line
                        while (k > 0)
                        {
                            --k;

                            yield return factory.BuildNewLine();
                        }

                        // The first non-null item of each row is dropped. Every cell entry starts
                        // with a separator, so this removes the separator that would otherwise
                        // open the row.
                        if (first)
                            first = false;
                        else
                            yield return field;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the item list for a cell, adding an empty list under the key on first use.
        /// Fields with the same width in a row therefore share one list, in arrival order. Example:
        /// cellIndex 2 uses the key "2".
        /// </summary>
        private static List<T> GetOrCreateFieldItemsList<T>(int cellIndex, IOrderedDictionary<string, List<T>> row) where T : class
        {
            List<T> items = null;
            var key = cellIndex.ToString();
            if (!row.TryGetValue(key, out items))
            {
                items = new List<T>();
                row.Add(key, items);
            }
            return items;
        }


        /// <summary>
        /// Details layout with an externally given ColSpan format, applied once to the fields. The
        /// enumerator must already be positioned on the first field (MoveNext called and true),
        /// because that field is read from Current without advancing. Argument checks run at call
        /// time; the spans are produced lazily.
        /// </summary>
        [NotNull]
        public static IEnumerable<ITextSpan> CreateDetailsSpans([NotNull] IEnumerator<FieldInfo> fields, [NotNull] string format, [NotNull] Func<FieldInfo, IBusinessObject> businessObjectProvider)
        {
            if (fields == null)
                throw new ArgumentNullException(nameof(fields));
            if (string.IsNullOrEmpty(format))
                throw new ArgumentException("Failed to create text spans! The format string must not be null or empty.", nameof(format));
            if (businessObjectProvider == null)
                throw new ArgumentNullException(nameof(businessObjectProvider));

            var factory = new BusinessObjectSpanFactory(businessObjectProvider);
            return CreateDetailsSpans(fields, format, factory);
        }


        /// <summary>
        /// Details layout driven by each field's own ColSpan attribute. It advances the enumerator
        /// once itself and returns an empty sequence when the list has no fields.
        /// </summary>
        [NotNull]
        public static IEnumerable<ITextSpan> CreateDetailsSpans(IList<FieldInfo> fields, Func<FieldInfo, IBusinessObject> businessObjectProvider)
        {
            var factory = new BusinessObjectSpanFactory(businessObjectProvider);

            var enumerator = fields.GetEnumerator();
            if (!enumerator.MoveNext())
                return Enumerable.Empty<ITextSpan>();

            return CreateDetailsSpans(enumerator, null, factory);
        }


        /// <summary>
        /// With an external format, it parses the format once and lays out rows from it, stopping
        /// at the end of the format or of the fields. Without one, it loops until the fields run
        /// out. A field with no ColSpan value is emitted unformatted after a space separator; a
        /// field with a ColSpan value starts a group laid out as in the external case. first is
        /// true only until the very first field has been handled, and decides both whether the
        /// enumerator is advanced and whether a leading separator or newline is emitted.
        /// </summary>
        private static IEnumerable<T> CreateDetailsSpans<T>(IEnumerator<FieldInfo> enumerator, string format, ISpanFactory<T> factory) where T : class
        {
            bool first = true;
            // externalFormat fixes the mode for the whole call.
            var externalFormat = format != null;
            do
            {
                // In embedded mode, format is null at the start of each pass, so each pass reads
                // the next field's own ColSpan.
                if (format == null)
                {
                    // The very first field is already current. Every later pass advances first,
                    // and the sequence ends when no field is left.
                    if (!first && !enumerator.MoveNext())
                        yield break;

                    var field = enumerator.Current;

                    // Read the embedded format (ignored if an external format is provided)
                    format = field.GetAttributeValueOrDefault(FieldAttributeId.ColSpan);

                    // Plain field: no format, joined to the previous output by a single space.
                    if (string.IsNullOrEmpty(format))
                    {
                        if (!first)
                            yield return factory.BuildSeparator();

                        yield return factory.BuildField(field, null);

                        first = false;
                        // continue in a do-while jumps to the loop condition, which holds in
                        // embedded mode.
                        continue;
                    }
                }

                // Example: "2;1:b-b" yields two rows, the first with two fields and the second
                // with one, both joined by " - ".
                var colSpans = ParseColSpans(format);

                // firstInFormat stays true only for the first field of the whole format; that
                // field never reads its own ColSpan.
                var firstInFormat = true;

                foreach (var rowFormat in colSpans)
                {
                    int numberOfFields = rowFormat.NumberOfFields;
                    var firstInRow = true;

                    string nextSeparator = null;

                    while (numberOfFields-- > 0)
                    {
                        // Every field except the very first of the whole output advances the
                        // enumerator before it is read; running out ends the sequence mid-row.
                        if (!first && !enumerator.MoveNext())
                            yield break;

                        var field = enumerator.Current;

                        // Select format
                        string currentFormat = rowFormat.Format;

                        // Handling separators
                        if (!firstInRow)
                            yield return factory.BuildSeparator(nextSeparator ?? rowFormat.Separator);
                        else 
                        {
                            // Each row starts on a new line unless nothing has been emitted yet.
                            if (!first)
                                yield return factory.BuildNewLine();

                            firstInRow = false;
                        }

                        // nextSeparator is cleared here and may then be set from this field's own
                        // ColSpan, so a field's local separator applies only to the gap after it.
                        nextSeparator = null;
                        if (!firstInFormat)
                        {
                            // Check for field-specific format string
                            var localFormat = field.GetAttributeValueOrDefault(FieldAttributeId.ColSpan);
                            // A local ColSpan overrides only what it sets: its format replaces the
                            // row format for this field, and its separator is used before the next
                            // field in the same row. Its field count is ignored.
                            if (!string.IsNullOrEmpty(localFormat))
                            {
                                // Construct colSpan text for single format
                                var itemSpans = ParseColSpans(localFormat);

                                var spans = itemSpans.FirstOrDefault();
                                if (spans != null)
                                {
                                    if (spans.Format != null)
                                        currentFormat = spans.Format;
                                    if (spans.Separator != null)
                                        nextSeparator = spans.Separator;
                                }
                            }
                        }
                        firstInFormat = false;

                        // Handling the data
                        yield return factory.BuildField(field, currentFormat);

                        first = false;
                    }

                    // Reset to default for the next line.
                    nextSeparator = null;
                }

                // In embedded mode the format is dropped after each group so the next pass reads a
                // fresh one; with an external format the loop body runs once.
                if (!externalFormat)
                {
                    format = null;
                    first = false;
                }
            } while (!externalFormat);
        }


        /// <summary>
        /// Turns the parsed entries into a list, so parsing, including any int.Parse exception for
        /// a non-numeric count, happens here rather than during later enumeration.
        /// </summary>
        private static IEnumerable<FieldFormat> ParseColSpans(string colSpanText)
        {
            return FieldFormat.FieldFormats(colSpanText).ToList();
        }


        /// <summary>
        /// Converts the width of a field to its corresponding row
        /// </summary>
        /// <param name="width">The width to convert.</param>
        /// <returns>The corresponding row (or -1 if no identifier for the width was found).</returns>
        private static int WidthToRowIndex(int width)
        {
            // Example: width 2 gives row 1, width 5 gives row 2, and width 0 or -3 gives -1.
            if (width >= MaxNumberOfRows)
                return MaxNumberOfRows - 1;

            if (width > 0)
                return width - 1;

            return -1;
        }


        /// <summary>
        /// Builds one span for one input, or returns null when there is nothing to show for that
        /// input.
        /// </summary>
        private delegate ITextSpan TextSpanFactory<in T>(T input);
        
        /// <summary>
        /// Takes the field's style from Styles.GetStyle. BaseFactory calls this with null text to
        /// make a template, then creates a span from that template for each input with the actual
        /// text.
        /// </summary>
        private static TextSpan CreateTextSpan(FieldInfo field, string text)
        {
            return new TextSpan(text)
            {
                Style = Styles.GetStyle(field),
            };
        }


        /// <summary>
        /// Builds label spans the same way as CreateTextSpan, with the field's style.
        /// </summary>
        private static TextSpan CreateLabelTextSpan(FieldInfo field, string text)
        {
            return new TextSpan(text)
            {
                Style = Styles.GetStyle(field),
            };
        }

        
        /// <summary>
        /// Applies the format string to the string value.
        /// </summary>
        /// <param name="format">The format string to apply. May be null or empty, in which case the original value will be returned unchanged.</param>
        /// <param name="value">The source string value (possibly null).</param>
        /// <returns>The formatted value or null if the resulting string is considered empty.</returns>
        private static string FormatFieldValue(string format, string value)
        {
            if (string.IsNullOrEmpty(format))
                return value;

            // Placeholder 'n' marks a required value: every 'n' in the format is replaced, and a
            // null or whitespace value makes the whole result null. Otherwise every 'v' is
            // replaced and an empty value is kept. Examples: "(n)" with "42" gives "(42)" and with
            // " " gives null; "v kg" with null gives " kg".
            if (format.IndexOf('n') >= 0)
            {
                if (IsConsideredEmpty(value))
                    return null;
                value = format.Replace("n", value);
            }
            else
                value = format.Replace("v", value);
            return value;
        }


        /// <summary>
        /// Null, empty and whitespace-only text all count as empty, both here and in Deflate.
        /// </summary>
        private static bool IsConsideredEmpty(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }


        /// <summary>
        /// Shared instances reused for every newline and every default space separator; custom
        /// separators are created per call.
        /// </summary>
        private static readonly NewLineTextSpan _newLineTextSpan = new NewLineTextSpan();
        private static readonly SeparatorTextSpan _separatorTextSpan = new SeparatorTextSpan(" ");


        /// <summary>
        /// Lets the layout code produce either finished spans (BusinessObjectSpanFactory) or
        /// deferred builders (BaseFactory). A null result means no item; the layouts skip null
        /// items.
        /// </summary>
        private interface ISpanFactory<out T>
        {
            T BuildNewLine();
            T BuildSeparator();
            T BuildSeparator(string separator);
            T BuildField(FieldInfo field, string format);
            T BuildFieldLabel(FieldInfo field);
        }


        /// <summary>
        /// One entry of a ColSpan value: how many fields its row holds, the separator between them,
        /// and an optional value format.
        /// </summary>
        private class FieldFormat
        {
            /// <summary>
            /// If the text after the colon contains one of these characters, it is a value format
            /// rather than a separator.
            /// </summary>
            private static readonly char[] _formatIndicators = { 'n', 'v' };


            public int NumberOfFields { get; private set; }

            public string Separator { get; private set; }

            public string Format { get; private set; }


            /// <summary>
            /// 'b' stands for a space and 'c' for a colon, because a literal colon would split the
            /// ColSpan text. Every b and c in the text is replaced.
            /// </summary>
            private static string ReplacePlaceholders(string text)
            {
                if (string.IsNullOrEmpty(text))
                    return text;

                return text.Replace('b', ' ').Replace('c', ':');
            }


            /// <summary>
            /// The syntax is counts separated by ';', optionally followed by ':' and either a
            /// separator or a format. A format sets the separator to null and applies only to the
            /// first entry, while a separator applies to every entry. Text after a second colon is
            /// ignored. Example: "1;2:vcb" gives {1, null, "v: "} and then {2, null, null}; with no
            /// colon the separator is a single space.
            /// </summary>
            public static IEnumerable<FieldFormat> FieldFormats(string format)
            {
                string separator = " ";
                string fieldFormat = null;

                var parts = format.Split(':');
                if (parts.Length > 1)
                {
                    if (parts[1].IndexOfAny(_formatIndicators) >= 0)
                    {
                        fieldFormat = ReplacePlaceholders(parts[1]);
                        separator = null;
                    }
                    else
                        separator = ReplacePlaceholders(parts[1]);
                }

                // int.Parse throws for an empty or non-numeric count, for example after a trailing
                // ';'.
                foreach (var count in parts[0].Split(';'))
                {
                    yield return new FieldFormat
                    {
                        NumberOfFields = int.Parse(count),
                        Separator = separator,
                        Format = fieldFormat
                    };
                    fieldFormat = null;
                }
            }
        }


        /// <summary>
        /// Builds span builders for the rows of a result set, looking fields up by alias among the
        /// result set columns.
        /// </summary>
        private sealed class ResultSetFactory : BaseFactory<IResultSetRow>
        {
            private readonly IServiceLocator _services;
            /// <summary>
            /// Set by CreateBuilders before the layout runs; the providers created during the
            /// layout read it.
            /// </summary>
            private IResultSet _resultSet;


            public ResultSetFactory([NotNull] IServiceLocator services)
            {
                if (services == null)
                    throw new ArgumentNullException(nameof(services));

                _services = services;
            }


            public void CreateBuilders([NotNull] IEnumerable<FieldInfo> fields, [NotNull] IResultSet resultSet)
            {
                if (resultSet == null)
                    throw new ArgumentNullException(nameof(resultSet));

                _resultSet = resultSet;

                CreateBuilders(fields);
            }


            /// <summary>
            /// Resolves the column once, at build time. The returned provider treats each row as an
            /// indexed collection of business objects and reads the field's display value from the
            /// object in that column. It returns null when the alias is not a column, which leaves
            /// the field out.
            /// </summary>
            protected override FieldValueProvider CreateValueProvider(FieldInfo field)
            {
                var columnIndex = _resultSet.Columns.ToColumnIndex(field.Alias);
                if (columnIndex < 0)
                    return null;

                return row => BusinessObjects.GetDisplayValue(((IIndexedCollection<IBusinessObject>) row)[columnIndex], field.FieldId);
            }


            /// <summary>
            /// The label is computed once: the field's own label text, or else the schema label for
            /// the column's info area and the field id. The same text is returned for every row.
            /// </summary>
            protected override FieldValueProvider CreateLabelProvider(FieldInfo field)
            {
                var columnIndex = _resultSet.Columns.ToColumnIndex(field.Alias);
                if (columnIndex < 0)
                    return null;

                var column = _resultSet.Columns[columnIndex];
                var label = field.Label.GetText();
                if (string.IsNullOrEmpty(label))
                {
                    var schemaField = _services.Get<IDatabaseSchema>()[column.InfoAreaId][field.FieldId];
                    label = schemaField.Label;
                }

                return row => label;
            }
        }


        /// <summary>
        /// Reads values from the input business object directly. It keeps the base label provider,
        /// which returns null, so no labels are built.
        /// </summary>
        private sealed class BusinessObjectFactory : BaseFactory<IBusinessObject>
        {
            protected override FieldValueProvider CreateValueProvider(FieldInfo field)
            {
                return bo => BusinessObjects.GetDisplayValue(bo, field.FieldId);
            }
        }


        /// <summary>
        /// Runs the list layout once with itself as the span factory and stores one builder per
        /// emitted item; Build then replays these builders on an input. Items that resolve to null
        /// for an input are skipped, so the output for one input can lack spans that another input
        /// has.
        /// </summary>
        private class BaseFactory<TInput> : ITextSpanFactory<TInput>, ISpanFactory<TextSpanFactory<TInput>>
        {
            /// <summary>
            /// Null until CreateBuilders has run; Build needs it to be set.
            /// </summary>
            private IList<TextSpanFactory<TInput>> _builders;


            /// <summary>
            /// Creates all builders.
            /// </summary>
            public void CreateBuilders([NotNull] IEnumerable<FieldInfo> fields)
            {
                if (fields == null)
                    throw new ArgumentNullException(nameof(fields));

                // ToList fixes the layout now, so each Build call only evaluates the stored
                // builders and never repeats the layout.
                _builders = CreateListSpans(fields, this).ToList();
            }


            /// <summary>
            /// Builds all text spans.
            /// </summary>
            /// <param name="input">The input containing the data.</param>
            public IEnumerable<ITextSpan> Build(TInput input)
            {
                // Builders run in layout order, and null results are skipped.
                foreach (var builder in _builders)
                {
                    var textSpan = builder(input);
                    if (textSpan != null)
                        yield return textSpan;
                }
            }


            /// <summary>
            /// The default returns null, which makes BuildField return no builder, so the field is
            /// left out.
            /// </summary>
            protected virtual FieldValueProvider CreateValueProvider(FieldInfo field)
            {
                return null;
            }


            /// <summary>
            /// The default returns null, which makes BuildFieldLabel return no builder, so labels
            /// are left out.
            /// </summary>
            protected virtual FieldValueProvider CreateLabelProvider(FieldInfo field)
            {
                return null;
            }


            #region ISpanFactory<TextSpanFactory<TInput>> Members


            TextSpanFactory<TInput> ISpanFactory<TextSpanFactory<TInput>>.BuildNewLine()
            {
                // Ignores the input and returns the shared newline span.
                return bo => _newLineTextSpan;
            }


            TextSpanFactory<TInput> ISpanFactory<TextSpanFactory<TInput>>.BuildField(FieldInfo field, string format)
            {
                // The style template is made once per field; the value provider is called for each
                // input.
                var template = CreateTextSpan(field, null);
                var valueProvider = CreateValueProvider(field);
                if (valueProvider == null)
                    return null;

                return row =>
                {
                    var value = valueProvider(row);
                    // A null value drops the span for that input only, whether it came from the
                    // provider or from a format with 'n' applied to an empty value.
                    if (format != null)
                        value = FormatFieldValue(format, value);

                    return value == null ? null : new TextSpan(template) { Text = value };
                };
            }


            TextSpanFactory<TInput> ISpanFactory<TextSpanFactory<TInput>>.BuildSeparator()
            {
                return bo => _separatorTextSpan;
            }


            TextSpanFactory<TInput> ISpanFactory<TextSpanFactory<TInput>>.BuildSeparator(string separator)
            {
                // Creates a new separator span each time the builder runs.
                return bo => new SeparatorTextSpan(separator);
            }


            TextSpanFactory<TInput> ISpanFactory<TextSpanFactory<TInput>>.BuildFieldLabel(FieldInfo field)
            {
                var template = CreateLabelTextSpan(field, null);
                var labelProvider = CreateLabelProvider(field);
                if (labelProvider == null)
                    return null;

                return row =>
                {
                    var value = labelProvider(row);

                    return value == null ? null : new TextSpan(template) { Text = value };
                };
            }


            #endregion


            protected delegate string FieldValueProvider(TInput input);
        }


        /// <summary>
        /// Builds spans immediately from business object values. Unlike BaseFactory it never drops
        /// a field: a missing or format-filtered value becomes empty text.
        /// </summary>
        private sealed class BusinessObjectSpanFactory : ISpanFactory<ITextSpan>
        {
            private readonly Func<FieldInfo, IBusinessObject> _businessObjectProvider;


            /// <summary>
            /// A null provider is accepted; GetBusinessObject then returns null for every field.
            /// </summary>
            public BusinessObjectSpanFactory(Func<FieldInfo, IBusinessObject> businessObjectProvider)
            {
                _businessObjectProvider = businessObjectProvider;
            }


            #region ISpanFactory<ITextSpan> Members


            public ITextSpan BuildNewLine()
            {
                return _newLineTextSpan;
            }


            public ITextSpan BuildField(FieldInfo field, string format)
            {
                var value = BusinessObjects.GetDisplayValue(GetBusinessObject(field), field.FieldId);
                value = FormatFieldValue(format, value);

                return CreateTextSpan(field, value ?? string.Empty);
            }


            private IBusinessObject GetBusinessObject(FieldInfo field)
            {
                if (_businessObjectProvider != null)
                    return _businessObjectProvider(field);

                return null;
            }


            /// <summary>
            /// Uses the field's own label text, or else the schema label of the field's business
            /// object. It returns null only when the text ends up null, which the list layout
            /// skips; an empty label with no business object still gives an empty label span.
            /// </summary>
            public ITextSpan BuildFieldLabel(FieldInfo field)
            {
                string text = field.Label.GetText();
                if (string.IsNullOrEmpty(text))
                {
                    var businessObject = GetBusinessObject(field);
                    if (businessObject != null)
                        text = businessObject.InfoArea.Schema[field.FieldId].Label;
                }

                return text != null
                           ? CreateLabelTextSpan(field, text)
                           : null;
            }


            public ITextSpan BuildSeparator()
            {
                return _separatorTextSpan;
            }


            public ITextSpan BuildSeparator(string separator)
            {
                return new SeparatorTextSpan(separator);
            }
            #endregion
        }

        /// <summary>
        /// Enumerates the whole sequence and concatenates the string form of each span, skipping
        /// empty ones.
        /// </summary>
        [NotNull]
        public static string AsString([NotNull] this IEnumerable<ITextSpan> spans)
        {
            if (spans == null)
                throw new ArgumentNullException(nameof(spans));

            var sb = new StringBuilder();

            foreach (var span in spans)
            {
                var s = span.ToString();
                if (!string.IsNullOrEmpty(s))
                    sb.Append(s);
            }

            return sb.ToString();
        }


        /// <summary>
        /// Yields spans up to, but not including, the linefeed that would begin line lines + 1.
        /// Example: lines = 2 keeps the first linefeed and stops at the second. A value of 1 or
        /// less stops at the first linefeed, so the first line is always kept. Because this is an
        /// iterator, the null check runs only when enumeration starts.
        /// </summary>
        [NotNull]
        public static IEnumerable<ITextSpan> LineClamp([NotNull] this IEnumerable<ITextSpan> spans, int lines)
        {
            if (spans == null)
                throw new ArgumentNullException(nameof(spans));

            foreach (var span in spans)
            {
                if (span.Kind == TextSpanKind.Linefeed && --lines <= 0)
                    yield break;
                
                yield return span;
            }
        }


        /// <summary>
        /// Drops empty content, and drops separators that would open the output or follow another
        /// separator or linefeed. Each kept span is held back one step so a trailing separator can
        /// be dropped at the end. A null sequence yields nothing. Example: "A", separator, empty,
        /// separator, "B" gives "A", separator, "B", since the empty span is skipped without
        /// updating lastSpan.
        /// </summary>
        public static IEnumerable<ITextSpan> Deflate(this IEnumerable<ITextSpan> spans, bool keepLinefeeds = false, bool keepFirstStyle = false)
        {
            if (spans == null)
                yield break;

            // lastSpan is the last span kept, pendingSpan is the kept span not yet yielded, and
            // movedStyle is the style taken from the first empty content span.
            ITextSpan lastSpan = null;
            ITextSpan pendingSpan = null;
            Style movedStyle = null;
            foreach (var span in spans)
            {
                switch (span.Kind)
                {
                case TextSpanKind.Content:
                    var empty = IsConsideredEmpty(span.Text);

                    // Move style from emtpy content to first non-empty content
                    if (keepFirstStyle && span is TextSpan)
                    {
                        // With keepFirstStyle, the style of the first empty TextSpan is written
                        // onto the first non-empty TextSpan, which changes that span object
                        // itself.
                        var t = (TextSpan) span;
                        if (empty)
                        {
                            if (movedStyle == null)
                                movedStyle = t.Style;
                        }
                        else
                        {
                            if (movedStyle != null)
                                t.Style = movedStyle;
                        }
                    }

                    if (empty)
                        continue;
                    // After the first non-empty content, styles are no longer moved.
                    keepFirstStyle = false;
                    break;
                case TextSpanKind.Linefeed:
                    // With keepLinefeeds, every linefeed is kept, including repeated ones, and a
                    // separator waiting just before it is discarded. Without it, a linefeed
                    // follows the separator rules: it is dropped at the start or after another
                    // separator or linefeed, and otherwise kept in place.
                    if (keepLinefeeds)
                    {
                        if (pendingSpan != null && pendingSpan.Kind == TextSpanKind.Separator)
                            pendingSpan = null;
                        break;
                    }
                    goto case TextSpanKind.Separator;       // Intended fallthrough
                case TextSpanKind.Separator:
                    if (lastSpan == null
                        || lastSpan.Kind == TextSpanKind.Separator
                        || lastSpan.Kind == TextSpanKind.Linefeed)
                        continue;
                    break;
                }

                // A span that reaches this point is kept: the previous pending span is released
                // and this one waits.
                if (pendingSpan != null)
                    yield return pendingSpan;
                pendingSpan = span;
                lastSpan = span;
            }

            // The last kept span is yielded only if it is content, or a linefeed with
            // keepLinefeeds set. A trailing separator, or a trailing linefeed without
            // keepLinefeeds, is dropped.
            if (pendingSpan != null)
            {
                switch (pendingSpan.Kind)
                {
                case TextSpanKind.Content:
                    if (IsConsideredEmpty(pendingSpan.Text))
                        yield break;
                    yield return pendingSpan;
                    break;
                case TextSpanKind.Linefeed:
                    if (keepLinefeeds)
                        yield return pendingSpan;
                    break;
                }
            }
        }
    }
}
