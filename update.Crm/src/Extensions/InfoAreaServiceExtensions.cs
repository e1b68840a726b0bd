/*
 * Wraps the command objects of an IInfoAreaService in one-call helpers that read, check existence,
 * find, create, update and delete records, and that read and write blobs. Each helper creates a
 * fresh command through CreateCommand, sets its record id, filter, links, output fields or flags,
 * executes it, and returns either the execution result or the command's BusinessObject or Results.
 * The generic overloads run the matching non-generic overload and convert its result with As<T>.
 * The primary-key lookups build an AND filter over the schema's primary key fields and run it
 * through FindFirst. The linked-record lookups hand a link to InfoAreaTools.GetLinkedRecord.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Filters;
using update.Crm.InfoAreaServices;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Crm.Extensions
{
    public static class InfoAreaServiceExtensions
    {
        /// <summary>
        /// Runs a read-reference-string command for the one record and returns the text that the
        /// command's Execute produces.
        /// </summary>
        public static string ReadReferenceString(this IInfoAreaService infoArea, RecordId recordId)
        {
            var cmd = infoArea.CreateCommand<IReadReferenceStringCommand>();
            cmd.RecordId = recordId;
            return cmd.Execute();
        }

        /// <summary>
        /// Existence comes from a plain Read call: a non-null business object means the record is
        /// there, and a null one means it is not.
        /// </summary>
        public static bool Exists(this IInfoAreaService infoArea, RecordId recordId)
        {
            return infoArea.Read(recordId) != null;
        }

        /// <summary>
        /// The filter goes onto a find command through Where, and any non-null object from
        /// ExecuteSingle counts as a match.
        /// </summary>
        public static bool Exists(this IInfoAreaService infoArea, IFilterNode filter)
        {
            return infoArea.CreateCommand<IFindCommand>().Where(filter).ExecuteSingle() != null;
        }

        /// <summary>
        /// Unlike Read, this returns the configured command without executing it, so the caller can
        /// add output fields or options and must call Execute itself.
        /// </summary>
        public static IReadCommand From(this IInfoAreaService infoArea, RecordId recordId)
        {
            var cmd = infoArea.CreateCommand<IReadCommand>();
            cmd.RecordId = recordId;
            return cmd;
        }

        /// <summary>
        /// Executes the read and returns the command's BusinessObject; Exists and the unfiltered
        /// Read&lt;T&gt; build on this overload.
        /// </summary>
        public static IBusinessObject Read(this IInfoAreaService infoArea, RecordId recordId)
        {
            var cmd = infoArea.CreateCommand<IReadCommand>();
            cmd.RecordId = recordId;
            cmd.Execute();
            return cmd.BusinessObject;
        }

        public static T Read<T>(this IInfoAreaService infoArea, RecordId recordId)
            where T : IBusinessObject
        {
            return infoArea.Read(recordId).As<T>();
        }

        /// <summary>
        /// The requested field ids are added to OutputFields before execution, so the read is
        /// restricted to them.
        /// </summary>
        public static IBusinessObject Read(this IInfoAreaService infoArea, RecordId recordId, params int[] fieldIds)
        {
            var cmd = infoArea.CreateCommand<IReadCommand>();
            cmd.RecordId = recordId;
            cmd.OutputFields.Add(fieldIds);
            cmd.Execute();
            return cmd.BusinessObject;
        }

        public static IBusinessObject Read(this IInfoAreaService infoArea, RecordId recordId, IEnumerable<int> fieldIds)
        {
            var cmd = infoArea.CreateCommand<IReadCommand>();
            cmd.RecordId = recordId;
            cmd.OutputFields.Add(fieldIds);
            cmd.Execute();
            return cmd.BusinessObject;
        }

        /// <summary>
        /// The same as the id-based overloads, but the output fields are given by name.
        /// </summary>
        public static IBusinessObject Read(this IInfoAreaService infoArea, RecordId recordId, params string[] fieldNames)
        {
            var cmd = infoArea.CreateCommand<IReadCommand>();
            cmd.RecordId = recordId;
            cmd.OutputFields.Add(fieldNames);
            cmd.Execute();
            return cmd.BusinessObject;
        }

        /// <summary>
        /// Reads with the given field ids and converts the result with As&lt;T&gt;.
        /// </summary>
        public static T Read<T>(this IInfoAreaService infoArea, RecordId recordId, params int[] fieldIds)
            where T : IBusinessObject
        {
            return infoArea.Read(recordId, fieldIds).As<T>();
        }

        public static T Read<T>(this IInfoAreaService infoArea, RecordId recordId, IEnumerable<int> fieldIds)
            where T : IBusinessObject
        {
            return infoArea.Read(recordId, fieldIds).As<T>();
        }

        public static T Read<T>(this IInfoAreaService infoArea, RecordId recordId, params string[] fieldNames)
            where T : IBusinessObject
        {
            return infoArea.Read(recordId, fieldNames).As<T>();
        }



        /// <summary>
        /// Reads a business object by its primary key.
        /// </summary>
        /// <param name="infoArea">The info area service to query.</param>
        /// <param name="primaryKey">The primary key of the business object.</param>
        /// <returns>The business object whose primary key matches the passed identifier or null if no such record exists.</returns>
        /// <exception cref="System.ArgumentNullException"><c>infoArea</c> or <c>primaryKey</c> is null.</exception>
        public static IBusinessObject ReadByPrimaryKey(
            [NotNull] this IInfoAreaService infoArea,
            [NotNull] string primaryKey)
        {
            // Both arguments are checked up front, so a null fails with ArgumentNullException and
            // never reaches Split or Schema.
            if (infoArea == null) throw new ArgumentNullException("infoArea");
            if (primaryKey == null) throw new ArgumentNullException("primaryKey");

            // The key is expected in the form "stat-seq": "12-345" splits into stat "12" and seq
            // "345". Any segments after the second are ignored. A key without a hyphen has no
            // parts[1], so it throws IndexOutOfRangeException here, before the schema check runs.
            var parts = primaryKey.Split('-');
            var stat = parts[0];
            var seq = parts[1];
            var schema = infoArea.Schema;
            var primKey = schema.GetPrimaryKey();
            // Only a two-field primary key fits the stat/seq split; any other field count throws
            // InvalidOperationException, naming the schema and the actual count.
            if (primKey.Fields.Count != 2)
            {
                throw new InvalidOperationException(
                    String.Format(CultureInfo.InvariantCulture,
                        "Failed to read record by primary key! The primary key for info area '{0}' does not contain 2 (stat no, seq no) fields but {1}.",
                        schema, primKey.Fields.Count)
                    );
            }
            // The first key field receives the stat part and the second receives the seq part, so
            // the order of Fields decides the pairing.
            var statKey = primKey.Fields[0];
            var seqKey = primKey.Fields[1];

            // A record must match both values, for example statField = "12" AND seqField = "345".
            // Both values are passed as strings.
            var filter = Filter.And(
                Filter.Equals(statKey.FieldId, (object)stat), 
                Filter.Equals(seqKey.FieldId, (object)seq));
            // FindFirst caps the query at one row and returns null when nothing matches.
            return infoArea.FindFirst(filter);
        }

        /// <summary>
        /// Reads a business object by its primary key.
        /// </summary>
        /// <param name="infoArea">The info area service to query.</param>
        /// <param name="primaryKey">The primary key of the business object.</param>
        /// <returns>The business object whose primary key matches the passed identifier or null if no such record exists.</returns>
        /// <exception cref="System.ArgumentNullException"><c>infoArea</c> or <c>primaryKey</c> is null.</exception>
        public static IBusinessObject ReadByPrimaryKey(
            [NotNull] this IInfoAreaService infoArea,
            [NotNull] string[] primaryKey)
        {
            if (infoArea == null) throw new ArgumentNullException("infoArea");
            if (primaryKey == null) throw new ArgumentNullException("primaryKey");

            var schema = infoArea.Schema;
            var primKey = schema.GetPrimaryKey();
            // The array must hold exactly one entry per primary key field; a mismatch throws
            // InvalidOperationException before any query runs.
            if (primKey.Fields.Count != primaryKey.Length)
            {
                throw new InvalidOperationException(
                    String.Format(CultureInfo.InvariantCulture,
                        "Failed to read record by primary key! The primary key for info area '{0}' does not contain {1} fields but {2}.",
                        schema, primaryKey.Length, primKey.Fields.Count)
                    );
            }

            // Entry i is compared with key field i, so ["12", "345"] against a two-field key
            // yields field0 = "12" AND field1 = "345".
            var filterNodes = new IFilterNode[primaryKey.Length];
            for (var i = 0; i < primaryKey.Length; i++)
            {
                filterNodes[i] = Filter.Equals(primKey.Fields[i].FieldId, (object)primaryKey[i]);
            }
            return infoArea.FindFirst((IFilterNode)Filter.And(filterNodes));
        }

        /// <summary>
        /// Returns the command's DeleteResult and leaves every business object untouched.
        /// </summary>
        public static DeleteResult Delete(this IInfoAreaService infoArea, RecordId recordId)
        {
            var cmd = infoArea.CreateCommand<IDeleteCommand>();
            cmd.RecordId = recordId;
            return cmd.Execute();
        }

        /// <summary>
        /// Deletes the record that bo.Uid points to.
        /// </summary>
        public static DeleteResult Delete(this IInfoAreaService infoArea, IBusinessObject bo)
        {
            var cmd = infoArea.CreateCommand<IDeleteCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            var result = cmd.Execute();
            // Detaches the in-memory object from the stored record. This runs only after Execute
            // returns, whatever DeleteResult it gives, and is skipped if Execute throws.
            bo.Uid = RecordUid.Invalid;
            return result;
        }

        public static BlobInfo ReadBlob(this IInfoAreaService infoArea, RecordId recordId)
        {
            // The cast selects the Stream overload; a bare null would be ambiguous between the
            // Stream and XmlWriter overloads.
            return ReadBlob(infoArea, recordId, (Stream)null);
        }

        /// <summary>
        /// Sets OutputStream on a read-blob command and returns the BlobInfo that the command
        /// produces.
        /// </summary>
        public static BlobInfo ReadBlob(this IInfoAreaService infoArea, RecordId recordId, Stream outputStream)
        {
            if (infoArea == null) throw new ArgumentNullException("infoArea");
            var cmd = infoArea.CreateCommand<IReadBlobCommand>();
            cmd.RecordId = recordId;
            cmd.OutputStream = outputStream;
            return cmd.Execute();
        }

        /// <summary>
        /// Same as the Stream variant, but it sets OutputWriter instead of OutputStream.
        /// </summary>
        public static BlobInfo ReadBlob(this IInfoAreaService infoArea, RecordId recordId, XmlWriter outputWriter)
        {
            if (infoArea == null) throw new ArgumentNullException("infoArea");
            var cmd = infoArea.CreateCommand<IReadBlobCommand>();
            cmd.RecordId = recordId;
            cmd.OutputWriter = outputWriter;
            return cmd.Execute();
        }

        /// <summary>
        /// Passes inputReader to a write-blob command and executes it; nothing is returned.
        /// </summary>
        public static void WriteBlob(this IInfoAreaService infoArea, RecordId recordId, XmlReader inputReader)
        {
            if (infoArea == null) throw new ArgumentNullException("infoArea");
            var cmd = infoArea.CreateCommand<IWriteBlobCommand>();
            cmd.RecordId = recordId;
            cmd.InputReader = inputReader;
            cmd.Execute();
        }

        /// <summary>
        /// All Update overloads follow one pattern: set BusinessObject, optionally set Links and
        /// CreateNewCatalogValues, then Execute.
        /// </summary>
        public static UpdateResult Update(this IInfoAreaService infoArea, IBusinessObject bo)
        {
            var cmd = infoArea.CreateCommand<IUpdateCommand>();
            cmd.BusinessObject = bo;
            return cmd.Execute();
        }

        public static UpdateResult Update(this IInfoAreaService infoArea, IBusinessObject bo, params IBusinessObjectLink[] links)
        {
            var cmd = infoArea.CreateCommand<IUpdateCommand>();
            cmd.BusinessObject = bo;
            cmd.Links = links;
            return cmd.Execute();
        }

        public static UpdateResult Update(this IInfoAreaService infoArea, IBusinessObject bo, IEnumerable<IBusinessObjectLink> links)
        {
            var cmd = infoArea.CreateCommand<IUpdateCommand>();
            cmd.BusinessObject = bo;
            // The sequence is copied into a new List, so it is enumerated once, here. A null
            // sequence stays null rather than becoming an empty list.
            cmd.Links = (links == null ? null : new List<IBusinessObjectLink>(links));
            return cmd.Execute();
        }

        public static UpdateResult Update(this IInfoAreaService infoArea, IBusinessObject bo, bool createNewCatalogValues)
        {
            var cmd = infoArea.CreateCommand<IUpdateCommand>();
            cmd.BusinessObject = bo;
            // The flag is passed to the command unchanged.
            cmd.CreateNewCatalogValues = createNewCatalogValues;
            return cmd.Execute();
        }

        public static UpdateResult Update(this IInfoAreaService infoArea, IBusinessObject bo, bool createNewCatalogValues, params IBusinessObjectLink[] links)
        {
            var cmd = infoArea.CreateCommand<IUpdateCommand>();
            cmd.BusinessObject = bo;
            cmd.Links = links;
            cmd.CreateNewCatalogValues = createNewCatalogValues;
            return cmd.Execute();
        }

        public static UpdateResult Update(this IInfoAreaService infoArea, IBusinessObject bo, bool createNewCatalogValues, IEnumerable<IBusinessObjectLink> links)
        {
            var cmd = infoArea.CreateCommand<IUpdateCommand>();
            cmd.BusinessObject = bo;
            cmd.Links = (links == null ? null : new List<IBusinessObjectLink>(links));
            cmd.CreateNewCatalogValues = createNewCatalogValues;
            return cmd.Execute();
        }

        /// <summary>
        /// The New overloads mirror the Update overloads, but use INewCommand and return NewResult.
        /// </summary>
        public static NewResult New(this IInfoAreaService infoArea, IBusinessObject bo)
        {
            var cmd = infoArea.CreateCommand<INewCommand>();
            cmd.BusinessObject = bo;
            return cmd.Execute();
        }

        public static NewResult New(this IInfoAreaService infoArea, IBusinessObject bo, params IBusinessObjectLink[] links)
        {
            var cmd = infoArea.CreateCommand<INewCommand>();
            cmd.BusinessObject = bo;
            cmd.Links = links;
            return cmd.Execute();
        }

        public static NewResult New(this IInfoAreaService infoArea, IBusinessObject bo, IEnumerable<IBusinessObjectLink> links)
        {
            var cmd = infoArea.CreateCommand<INewCommand>();
            cmd.BusinessObject = bo;
            // Copies the sequence just as Update does; null passes through as null.
            cmd.Links = (links == null ? null : new List<IBusinessObjectLink>(links));
            return cmd.Execute();
        }

        public static NewResult New(this IInfoAreaService infoArea, IBusinessObject bo, bool createNewCatalogValues)
        {
            var cmd = infoArea.CreateCommand<INewCommand>();
            cmd.BusinessObject = bo;
            cmd.CreateNewCatalogValues = createNewCatalogValues;
            return cmd.Execute();
        }

        public static NewResult New(this IInfoAreaService infoArea, IBusinessObject bo, bool createNewCatalogValues, params IBusinessObjectLink[] links)
        {
            var cmd = infoArea.CreateCommand<INewCommand>();
            cmd.BusinessObject = bo;
            cmd.Links = links;
            cmd.CreateNewCatalogValues = createNewCatalogValues;
            return cmd.Execute();
        }

        public static NewResult New(this IInfoAreaService infoArea, IBusinessObject bo, bool createNewCatalogValues, IEnumerable<IBusinessObjectLink> links)
        {
            var cmd = infoArea.CreateCommand<INewCommand>();
            cmd.BusinessObject = bo;
            cmd.Links = (links == null ? null : new List<IBusinessObjectLink>(links));
            cmd.CreateNewCatalogValues = createNewCatalogValues;
            return cmd.Execute();
        }

        /// <summary>
        /// Returns an unexecuted find command for fluent setup such as Where, which is how Exists
        /// uses it.
        /// </summary>
        public static IFindCommand Find(this IInfoAreaService infoArea)
        {
            return infoArea.CreateCommand<IFindCommand>();
        }

        /// <summary>
        /// Runs the find with the filter and the requested output fields, and returns the whole
        /// Results collection.
        /// </summary>
        public static IFindResultsCollection Find(this IInfoAreaService infoArea, IFilterNode filter, params int[] fieldIds)
        {
            var cmd = infoArea.CreateCommand<IFindCommand>();
            cmd.Filter = filter;
            cmd.OutputFields.Add(fieldIds);
            cmd.Execute();
            return cmd.Results;
        }

        public static IFindResultsCollection Find(this IInfoAreaService infoArea, IFilterNode filter, IEnumerable<int> fieldIds)
        {
            var cmd = infoArea.CreateCommand<IFindCommand>();
            cmd.Filter = filter;
            cmd.OutputFields.Add(fieldIds);
            cmd.Execute();
            return cmd.Results;
        }

        /// <summary>
        /// Finds records connected through the single given link instead of through a filter.
        /// </summary>
        public static IFindResultsCollection Find(this IInfoAreaService infoArea, IBusinessObjectLink link, params int[] fieldIds)
        {
            var cmd = infoArea.CreateCommand<IFindCommand>();
            cmd.Links = new[] { link };
            cmd.OutputFields.Add(fieldIds);
            cmd.Execute();
            return cmd.Results;
        }

        [CanBeNull]
        public static IBusinessObject FindFirst(this IInfoAreaService infoArea, IFilterNode filter, params int[] fieldIds)
        {
            var cmd = infoArea.CreateCommand<IFindCommand>();
            // MaxRows = 1 limits the query to one row. FirstBusinessObjectOrDefault then returns
            // that object, or null when there are no results.
            cmd.MaxRows = 1;
            cmd.Filter = filter;
            cmd.OutputFields.Add(fieldIds);
            cmd.Execute();
            return cmd.Results.FirstBusinessObjectOrDefault();
        }

        [CanBeNull]
        public static IBusinessObject FindFirst(this IInfoAreaService infoArea, IFilterNode filter, IEnumerable<int> fieldIds)
        {
            var cmd = infoArea.CreateCommand<IFindCommand>();
            cmd.MaxRows = 1;
            cmd.Filter = filter;
            cmd.OutputFields.Add(fieldIds);
            cmd.Execute();
            return cmd.Results.FirstBusinessObjectOrDefault();
        }

        public static IBusinessObject FindFirst(this IInfoAreaService infoArea, IBusinessObjectLink link, params int[] fieldIds)
        {
            // The cast routes the array to the IEnumerable overload below, which also accepts a
            // null fieldIds.
            return infoArea.FindFirst(link, (IEnumerable<int>)fieldIds);
        }

        [CanBeNull]
        public static IBusinessObject FindFirst(this IInfoAreaService infoArea, IBusinessObjectLink link, IEnumerable<int> fieldIds)
        {
            var cmd = infoArea.CreateCommand<IFindCommand>();
            cmd.MaxRows = 1;
            cmd.Links = new[] { link };
            // When fieldIds is null, OutputFields.Add is skipped and the output fields stay as the
            // command created them.
            if (fieldIds != null)
            {
                cmd.OutputFields.Add(fieldIds);
            }
            cmd.Execute();
            return cmd.Results.FirstBusinessObjectOrDefault();
        }

        /// <summary>
        /// Converts the possibly null result of FindFirst with As&lt;T&gt;.
        /// </summary>
        public static T FindFirst<T>(this IInfoAreaService infoArea, IFilterNode filter, params int[] fieldIds)
            where T : IBusinessObject
        {
            return infoArea.FindFirst(filter, fieldIds).As<T>();
        }

        public static T FindFirst<T>(this IInfoAreaService infoArea, IFilterNode filter, IEnumerable<int> fieldIds)
            where T : IBusinessObject
        {
            return infoArea.FindFirst(filter, fieldIds).As<T>();
        }

        public static T FindFirst<T>(this IInfoAreaService infoArea, IBusinessObjectLink link, params int[] fieldIds)
            where T : IBusinessObject
        {
            return infoArea.FindFirst(link, fieldIds).As<T>();
        }

        public static T FindFirst<T>(this IInfoAreaService infoArea, IBusinessObjectLink link, IEnumerable<int> fieldIds)
            where T : IBusinessObject
        {
            return infoArea.FindFirst(link, fieldIds).As<T>();
        }

        /// <summary>
        /// Retrieves a record that is linked to the specified record by the name of the link.
        /// </summary>
        /// <param name="infoArea">The info area.</param>
        /// <param name="recordId">The record identifier.</param>
        /// <param name="linkName">The name of the link that points to the record in question.</param>
        /// <returns>The record uid of the linked record.</returns>
        /// <exception cref="System.ArgumentNullException"><c>linkName</c> is null.</exception>
        public static RecordUid GetLinkedRecord(this IInfoAreaService infoArea, RecordId recordId, [NotNull] string linkName)
        {
            // Only linkName is checked here.
            if (linkName == null) throw new ArgumentNullException("linkName");
            // Builds a record uid from this service's info area id and recordId, turns it into a
            // link with the given name, and resolves that link through InfoAreaTools.
            return InfoAreaTools.GetLinkedRecord(infoArea, RecordUid.From(infoArea.InfoAreaId, recordId).AsLink(linkName));
        }

        public static RecordUid GetLinkedPersonOrCompany(this IInfoAreaService infoArea, RecordId recordId)
        {
            // A shortcut for GetLinkedRecord with the fixed link name "$Link[KP;FI]".
            return infoArea.GetLinkedRecord(recordId, "$Link[KP;FI]");
        }

        /// <summary>
        /// Retrieves the record uid of the record to which the passed link points.
        /// </summary>
        /// <param name="infoArea">The info area.</param>
        /// <param name="link">The link pointing to the record in question.</param>
        /// <returns>The record uid of the linked record.</returns>
        /// <exception cref="System.ArgumentException">The info area service does not support the info area of <c>link</c>.</exception>
        public static RecordUid GetLinkedRecord(this IInfoAreaService infoArea, IBusinessObjectLink link)
        {
            // The link must belong to the same info area as this service. Otherwise an
            // ArgumentException for "link" is thrown before any lookup.
            if (infoArea.InfoAreaId != link.Uid.InfoAreaId)
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                    "Failed to get linked record uid! The info area id of link '{0}' must match the info area service '{1}'.",
                    infoArea, link), "link");
            }
            return InfoAreaTools.GetLinkedRecord(infoArea, link);
        }
    }
}
