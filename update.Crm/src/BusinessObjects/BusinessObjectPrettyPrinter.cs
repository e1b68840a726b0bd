#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Crm.BusinessObjects
{
    /// <summary>
    ///     Represents a business object pretty printer, that is object to produce a human-readable representation
    ///     for the state of a given business object. Note that its behavior can be fine-tuned by specifying
    ///     the fields to be printed and the field formatting to be used.
    /// </summary>
    public class BusinessObjectPrettyPrinter
    {
        /// <summary>
        ///     Gets or sets a value indicating whether to include only fields having a value.
        /// </summary>
        public bool IncludeOnlyFieldsWithValue
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets or sets the set of included field names.
        /// </summary>
        public ISet<string> IncludeFieldNames
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the list of excluded field categories.
        /// </summary>
        public ISet<FieldCategory> ExcludeCategories { get; set; }

        /// <summary>
        ///     Executes the pretty printing of the specified business object.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>Returns a string representation.</returns>
        [NotNull]
        public string Execute([CanBeNull] IBusinessObject bo)
        {
            if (bo == null)
                return string.Empty;

            // Field names come from the schema, so the info area and its schema must not be null.
            var schema = bo.InfoArea.Schema;
            // The writer uses the current culture, so numbers and dates in the output follow the
            // culture of the calling thread.
            using (var buffer = new System.IO.StringWriter(CultureInfo.CurrentCulture))
            {
                buffer.Write(schema.InfoAreaName);
                buffer.Write('(');
                buffer.Write(bo.Uid);
                buffer.Write(')');
                buffer.Write(" { ");

                // Separators are written only between printed fields, so fields that are filtered
                // out leave no stray commas behind.
                var first = true;
                foreach (var fieldId in bo.FieldIds)
                {
                    var fieldSchema = schema[fieldId];
                    var value = bo.Get(fieldId);
                    if (!IsIncluded(fieldSchema, value))
                        continue;

                    if (first)
                        first = false;
                    else
                        buffer.Write(", ");

                    buffer.Write(fieldSchema.Name);
                    buffer.Write('=');

                    // The raw stored string is written as it is, without escaping, so values
                    // holding commas or braces can make the output ambiguous.
                    buffer.Write(value);
                }

                buffer.Write(" }");

                return buffer.ToString();
            }
        }

        /// <summary>
        /// The filters are combined with AND. A null name set or a null category set turns that
        /// filter off, and an empty name set shuts out every field.
        /// </summary>
        private bool IsIncluded(IFieldSchema schema, string value)
        {
            if (IncludeOnlyFieldsWithValue && string.IsNullOrEmpty(value))
                return false;

            if (IncludeFieldNames != null && !IncludeFieldNames.Contains(schema.Name))
                return false;

            if (ExcludeCategories != null && ExcludeCategories.Contains(schema.Category))
                return false;

            return true;
        }
    }
}
