using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.Data;
using update.Crm.Data;

namespace update.Crm.Extensions
{
    /// <summary>
    ///     Extension methods for <see cref="IQueryOutputFieldCollection">output field collections</see>.
    /// </summary>
    public static class QueryOutputFieldsExtensions
    {
        /// <summary>
        ///     Tests whether a <see cref="IQueryOutputFieldCollection">collection</see> of
        ///     <see cref="IQueryOutputField">output fields</see> contains a specific <see cref="IQueryField">output field</see>
        ///     .
        /// </summary>
        /// <param name="fields">
        ///     The <see cref="IQueryField">output fields</see> retrieved by a
        ///     <see cref="IQueryStatement">query</see>.
        /// </param>
        /// <param name="alias">
        ///     The <see cref="IQueryField.Alias">alias</see> of the info area as defined by a foregoing
        ///     <see cref="IQueryCommand">query</see>.
        /// </param>
        /// <param name="fieldId">
        ///     The target field id.
        /// </param>
        /// <returns>
        ///     <c>True</c> if the collection contains a <see cref="IQueryField">field</see> matching the
        ///     specified <paramref name="alias" /> and <paramref name="fieldId" />.
        /// </returns>
        public static bool Contains(this IQueryOutputFieldCollection fields, string alias, int fieldId)
        {
            // Matches on alias by ordinal comparison and on field id.
            return fields.Get(alias, fieldId) != null;
        }

        /// <summary>
        ///     Retrieves a specific <see cref="IQueryField">output field</see> from a
        ///     <see cref="IQueryOutputFieldCollection">collection</see> of
        ///     <see cref="IQueryOutputField">output fields</see>.
        /// </summary>
        /// <param name="fields">
        ///     The <see cref="IQueryField">output fields</see> retrieved by a
        ///     <see cref="IQueryStatement">query</see>.
        /// </param>
        /// <param name="alias">
        ///     The <see cref="IQueryField.Alias">alias</see> of the info area as defined by a foregoing
        ///     <see cref="IQueryCommand">query</see>.
        /// </param>
        /// <param name="fieldId">
        ///     The target field id.
        /// </param>
        /// <returns>
        ///     The first <see cref="IQueryField">field</see> matching the specified <paramref name="alias" /> and
        ///     <paramref name="fieldId" />, or <c>null</c> if there is none.
        /// </returns>
        public static IQueryField Get(this IQueryOutputFieldCollection fields, string alias, int fieldId)
        {
            // Ordinal, case-sensitive alias match; a null alias matches fields whose alias is
            // null. Returns only the first match when there are duplicates.
            return fields.FirstOrDefault(field => String.CompareOrdinal(field.Alias, alias) == 0 && field.FieldId == fieldId);
        }

        /// <summary>
        ///     Add a parent <see cref="IQueryField">output field</see>.
        /// </summary>
        /// <param name="fields">
        ///     The <see cref="IQueryOutputFieldCollection">collection</see> to extend.
        /// </param>
        /// <param name="alias">
        ///     The <see cref="IQueryField.Alias">alias</see> of the info area as defined by a foregoing
        ///     <see cref="IQueryCommand">query</see>.
        /// </param>
        /// <param name="fieldName">
        ///     The name of the parent <see cref="IQueryField">output field</see> to add.
        /// </param>
        public static void Add(this IQueryOutputFieldCollection fields, string alias, string fieldName)
        {
            if (alias == null)
                throw new ArgumentNullException("alias");
            if (string.IsNullOrEmpty(fieldName))
                throw new ArgumentException("Field names must not be null or empty.");
            // Duplicates are not checked; adding the same name twice gives two fields.
            fields.Add(new QueryFieldNamed(alias, fieldName));
        }

        /// <summary>
        ///     Add a parent <see cref="IQueryField">output field</see>.
        /// </summary>
        /// <param name="fields">
        ///     The <see cref="IQueryOutputFieldCollection">collection</see> to extend.
        /// </param>
        /// <param name="alias">
        ///     The <see cref="IQueryField.Alias">alias</see> of the info area as defined by a foregoing
        ///     <see cref="IQueryCommand">query</see>.
        /// </param>
        /// <param name="fieldName">
        ///     The name of the parent <see cref="IQueryField">output field</see> to add.
        /// </param>
        /// <param name="columnAttributes">
        ///     Attributes to add to the new <see cref="IQueryField">output field</see>.
        /// </param>
        public static void Add(this IQueryOutputFieldCollection fields, string alias, string fieldName, IDictionary<string, string> columnAttributes)
        {
            if (alias == null)
                throw new ArgumentNullException("alias");

            if (String.IsNullOrEmpty(fieldName))
                throw new ArgumentException("Field names must not be null or empty.");

            var queryField = new QueryFieldNamed(alias, fieldName);
            if (columnAttributes != null)
            {
                foreach (KeyValuePair<string, string> keyValuePair in columnAttributes)
                {
                    // Adding a key that is already present goes through Attributes.Add, which is
                    // not guarded here.
                    queryField.Attributes.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }

            fields.Add(queryField);
        }

        /// <summary>
        ///     Add a parent <see cref="IQueryField">output field</see>.
        /// </summary>
        /// <param name="fields">
        ///     The <see cref="IQueryOutputFieldCollection">collection</see> to extend.
        /// </param>
        /// <param name="alias">
        ///     The <see cref="IQueryField.Alias">alias</see> of the info area as defined by a foregoing
        ///     <see cref="IQueryCommand">query</see>.
        /// </param>
        /// <param name="fieldIds">
        ///     The field ids of the parent <see cref="IQueryField">output fields</see> to add.
        /// </param>
        public static void Add(this IQueryOutputFieldCollection fields, string alias, params int[] fieldIds)
        {
            if (alias == null)
                throw new ArgumentNullException("alias");

            if (fieldIds == null)
                return;

            // All ids are checked before any is added, so one negative id leaves the collection
            // unchanged.
            if (fieldIds.Any(fieldId => fieldId < 0))
                throw new ArgumentException("Field ids must not be less than zero.");

            Array.ForEach(fieldIds, f => fields.Add(new QueryField(alias, f)));
        }

        /// <summary>
        ///     Add a parent <see cref="IQueryField">output field</see>.
        /// </summary>
        /// <param name="fields">
        ///     The <see cref="IQueryOutputFieldCollection">collection</see> to extend.
        /// </param>
        /// <param name="alias">
        ///     The <see cref="IQueryField.Alias">alias</see> of the info area as defined by a foregoing
        ///     <see cref="IQueryCommand">query</see>.
        /// </param>
        /// <param name="fieldIds">
        ///     The field ids of the parent <see cref="IQueryField">output fields</see> to add.
        /// </param>
        public static void Add(this IQueryOutputFieldCollection fields, string alias, IEnumerable<int> fieldIds)
        {
            if (alias == null)
                throw new ArgumentNullException("alias");

            if (fieldIds == null)
                return;

            foreach (int fieldId in fieldIds)
            {
                // Ids are checked one by one, so the ids before a negative one have already been
                // added when the throw happens.
                if (fieldId < 0)
                    throw new ArgumentException("Field ids must not be less than zero.");

                // Resolves to the params int[] overload with one element, which repeats the alias
                // and id checks.
                fields.Add(alias, fieldId);
            }
        }

        /// <summary>
        /// Unlike the id overloads, a null sequence throws; each name is checked by the single-name
        /// Add.
        /// </summary>
        public static void Add(this IQueryOutputFieldCollection fields, string alias, IEnumerable<string> fieldNames)
        {
            if (alias == null)
                throw new ArgumentNullException("alias");

            if (fieldNames == null)
                throw new ArgumentNullException("fieldNames");

            foreach (string name in fieldNames)
            {
                fields.Add(alias, name);
            }
        }

        /// <summary>
        /// The cast selects the IEnumerable overload so this call does not recurse into itself.
        /// </summary>
        public static void Insert(this IQueryOutputFieldCollection fields, int index, string alias, params int[] fieldIds)
        {
            fields.Insert(index, alias, (IEnumerable<int>)fieldIds);
        }

        public static void Insert(this IQueryOutputFieldCollection fields, int index, string alias,
            IEnumerable<int> fieldIds)
        {
            if (alias == null)
                throw new ArgumentNullException("alias");
            if (fieldIds == null)
                throw new ArgumentNullException("fieldIds");
            foreach (int fieldId in fieldIds)
            {
                var field = new QueryField(alias, fieldId);
                // The index goes up after each insert, so the ids keep their order: inserting ids
                // 3 and 4 at index 1 puts 3 at 1 and 4 at 2.
                fields.Insert(index++, field);
            }
        }
    }
}
