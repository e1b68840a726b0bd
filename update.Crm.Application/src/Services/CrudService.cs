using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ITransaction = update.Crm.Core.Contracts.ITransaction;
using Message = update.Crm.Contracts.Data.Message;
using PlausibilityCheckResult = update.Crm.Core.Contracts.PlausibilityCheckResult;

namespace update.Crm.Services
{
    /// <summary>
    /// Generic record access for any info area, addressed by info area id and record uid, with fields given by name
    /// or id (or an alias such as "$All"). Reads return the record with the records read over links below it; writes
    /// link the record to the records of the options' links. Init must run before any other member is used.
    /// </summary>
    [Export(typeof(ICrudService), Scope = "update/Session/CrmBase")]
    internal sealed class CrudService : ICrudService, IInitAndDisposableService
    {
        /// <summary>
        /// The alias of the record a read starts at, under which it is kept in <see cref="CrudReadResult.Entities"/>.
        /// </summary>
        public const string RootAlias = "Root";

        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        #region Create, Update, Delete

        public CrudCreateResult Create(string infoAreaId, ICollection<ICrudWriteField> fields, CrudCreateOptions options)
        {
            return Create(infoAreaId, fields, options, null);
        }

        public CrudUpdateResult Update(RecordUid uid, ICollection<ICrudWriteField> fields, CrudUpdateOptions options)
        {
            return Update(uid, fields, options, null);
        }

        /// <summary>
        /// Deletes the record when it exists; <see cref="CrudDeleteResult.Found"/> tells whether it did.
        /// </summary>
        public CrudDeleteResult Delete(RecordUid uid)
        {
            AssertValid(uid);
            IInfoAreaService infoArea = _services.GetInfoAreaService(uid.InfoAreaId);
            if (!infoArea.Exists(uid.RecordId))
            {
                return new CrudDeleteResult { Found = false };
            }
            DeleteResult result = infoArea.Delete(uid.RecordId);
            return new CrudDeleteResult { Found = true, Messages = result.Messages };
        }

        private CrudCreateResult Create(string infoAreaId, ICollection<ICrudWriteField> fields, CrudCreateOptions options, IEnumerable<IBusinessObjectLink> moreLinks)
        {
            if (string.IsNullOrEmpty(infoAreaId))
            {
                throw new ArgumentException("Failed to create a record! A valid info area id must be specified.", "infoAreaId");
            }
            options = options ?? new CrudCreateOptions();
            IInfoAreaService infoArea = _services.GetInfoAreaService(infoAreaId);
            IList<IBusinessObjectLink> links = BuildLinks(options, moreLinks);

            var bo = new BusinessObject(infoArea);
            SetCatalogValueEncoding(bo, options.CatalogValueEncoding);
            if (options.UseDefaultValues)
            {
                var defaults = infoArea.CreateCommand<IReadDefaultValuesCommand>();
                defaults.DefaultValueName = options.DefaultValuesName;
                defaults.Links = links;
                defaults.CatalogValueEncoding = bo.CatalogValueEncoding;
                foreach (var value in defaults.Execute() ?? new update.Crm.Core.Contracts.FieldAndValue[0])
                {
                    bo.Set(value.FieldId, value.Value);
                }
            }
            SetFields(bo, fields);
            IList<Message> refused = Validate(bo, links, options, null);
            if (refused != null)
            {
                return new CrudCreateResult { Messages = refused };
            }

            var command = infoArea.CreateCommand<INewCommand>();
            command.BusinessObject = bo;
            command.Links = links;
            command.CreateNewCatalogValues = options.CreateNewCatalogValues;
            command.Flags = ToWriteFlags(options);
            NewResult result = command.Execute();
            return new CrudCreateResult { BusinessObject = result.BusinessObject, Messages = result.Messages };
        }

        private CrudUpdateResult Update(RecordUid uid, ICollection<ICrudWriteField> fields, CrudUpdateOptions options, IEnumerable<IBusinessObjectLink> moreLinks)
        {
            AssertValid(uid);
            options = options ?? new CrudUpdateOptions();
            IInfoAreaService infoArea = _services.GetInfoAreaService(uid.InfoAreaId);

            var bo = new BusinessObject(infoArea, uid.RecordId);
            SetCatalogValueEncoding(bo, options.CatalogValueEncoding);
            SetFields(bo, fields);
            IList<IBusinessObjectLink> links = BuildLinks(options, moreLinks);
            IList<Message> refused = Validate(bo, links, options, bo.FieldIds.ToArray());
            if (refused != null)
            {
                return new CrudUpdateResult { Messages = refused };
            }

            var command = infoArea.CreateCommand<IUpdateCommand>();
            command.BusinessObject = bo;
            command.Links = links;
            command.CreateNewCatalogValues = options.CreateNewCatalogValues;
            command.Flags = ToWriteFlags(options);
            UpdateResult result = command.Execute();
            return new CrudUpdateResult { BusinessObject = result.BusinessObject, Messages = result.Messages };
        }

        /// <summary>
        /// With validation enabled, the record (a new one, or the changed fields of an existing one) is checked for
        /// plausibility, e.g. its must fields; the messages of a failed check are returned and nothing is written.
        /// </summary>
        private static IList<Message> Validate(IBusinessObject bo, IList<IBusinessObjectLink> links, CrudWriteOptionsBase options, int[] changedFieldIds)
        {
            if (!options.EnableValidation)
            {
                return null;
            }
            var check = bo.InfoArea.CreateCommand<ICheckPlausibilityCommand>();
            check.RecordId = bo.RecordId;
            check.BusinessObject = bo;
            check.Links = links;
            check.FieldIds = changedFieldIds;
            PlausibilityCheckResult result = check.Execute();
            if (result == null || result.Success)
            {
                return null;
            }
            return (result.Messages ?? new update.Crm.Core.Contracts.Message[0])
                .Select(m => new Message { InfoAreaId = bo.InfoArea.InfoAreaId, FieldId = m.FieldId, Text = m.Text, Source = m.Source, MessageType = m.MessageType })
                .ToList();
        }

        private static void SetFields(IBusinessObject bo, IEnumerable<ICrudWriteField> fields)
        {
            if (fields == null)
            {
                return;
            }
            foreach (ICrudWriteField field in fields)
            {
                bo.Set(bo.InfoArea.ToFieldId(field.Field), field.Value);
            }
        }

        /// <summary>
        /// The links of the options (a link id of -1 is the default link to the record's info area) and the links to
        /// records written earlier in the same batch.
        /// </summary>
        private static IList<IBusinessObjectLink> BuildLinks(CrudWriteOptionsBase options, IEnumerable<IBusinessObjectLink> moreLinks)
        {
            var links = new List<IBusinessObjectLink>();
            if (options.Links != null)
            {
                foreach (LinkRecordUid link in options.Links)
                {
                    if (link == null || !link.IsValid)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to write the record! The link '{0}' does not name a record.", link));
                    }
                    links.Add(link.AsLink());
                }
            }
            if (moreLinks != null)
            {
                links.AddRange(moreLinks);
            }
            return links.Count > 0 ? links : null;
        }

        private static WriteFlags ToWriteFlags(CrudWriteOptionsBase options)
        {
            return options.EnableCalculations ? WriteFlags.None : WriteFlags.NoCalculations;
        }

        #endregion

        #region Read

        public CrudReadResult Read(RecordUid uid, string[] fields, CrudReadOptions options)
        {
            options = options ?? new CrudReadOptions();
            return Read(uid, fields, options, options.Linked);
        }

        public CrudReadResult ReadFields(RecordUid uid, string[] fields, CrudReadFieldsOptions options)
        {
            return Read(uid, fields, options ?? new CrudReadFieldsOptions(), null);
        }

        /// <summary>
        /// Reads the record (or, with the options' link, the record of the uid's info area linked to it), then the
        /// records of the linked options below it. A field "Alias.Field" is read from the linked record of that alias.
        /// A record that is not found gives no root; a linked record that is not found gives an entity without a
        /// business object.
        /// </summary>
        private CrudReadResult Read(RecordUid uid, string[] fields, CrudReadOptionsBase options, CrudReadLinkedOptions[] linked)
        {
            var result = new CrudReadResult();
            uid = ResolveLinkedUid(uid, options);
            if (!uid.IsValid)
            {
                return result;
            }

            IBusinessObject bo = ReadBusinessObject(uid, ToOwnFields(fields, null), options);
            if (bo == null)
            {
                return result;
            }

            var root = new CrudReadEntity(RootAlias, null, bo, null);
            result.Root = root;
            result.Entities[RootAlias] = root;
            ReadLinked(root, linked, fields, options, result);
            AddFields(root, fields, result);
            return result;
        }

        private void ReadLinked(CrudReadEntity parent, CrudReadLinkedOptions[] linked, string[] rootFields, CrudReadOptionsBase options, CrudReadResult result)
        {
            if (linked == null || parent.BusinessObject == null)
            {
                return;
            }
            foreach (CrudReadLinkedOptions link in linked)
            {
                if (link == null || string.IsNullOrEmpty(link.InfoAreaId))
                {
                    throw new ArgumentException("Failed to read a linked record! Each linked read must name its info area.", "options");
                }
                string alias = link.Alias ?? link.InfoAreaId;
                string linkName = link.LinkName ?? LinkTools.FormatLinkName(link.InfoAreaId);
                RecordUid uid = link.RecordId.IsValid
                    ? RecordUid.From(link.InfoAreaId, link.RecordId)
                    : parent.BusinessObject.InfoArea.GetLinkedRecord(parent.BusinessObject.RecordId, linkName);

                IEnumerable<string> fields = (link.Fields ?? new string[0]).Concat(ToOwnFields(rootFields, alias));
                IBusinessObject bo = uid.IsValid ? ReadBusinessObject(uid, fields, options) : null;
                var entity = new CrudReadEntity(alias, linkName, bo, parent);
                result.Entities[alias] = entity;
                ReadLinked(entity, link.Linked, rootFields, options, result);
                AddFields(entity, link.Fields, result);
            }
        }

        /// <summary>
        /// Adds the fields to the entity: a field "Alias.Field" belongs to the linked record of that alias (and is
        /// listed in the root's fields as well), any other field to the entity itself.
        /// </summary>
        private static void AddFields(CrudReadEntity entity, IEnumerable<string> fields, CrudReadResult result)
        {
            if (fields == null)
            {
                return;
            }
            foreach (string field in fields)
            {
                CrudReadEntity owner = entity;
                string name = field;
                ICrudReadEntity linked;
                int dot = field.IndexOf('.');
                if (dot > 0 && result.Entities.TryGetValue(field.Substring(0, dot), out linked) && linked != entity)
                {
                    owner = (CrudReadEntity)linked;
                    name = field.Substring(dot + 1);
                }
                var readField = new CrudReadField(owner, field);
                if (owner.BusinessObject != null)
                {
                    foreach (int fieldId in owner.BusinessObject.InfoArea.ToFieldIds(new[] { name }))
                    {
                        readField.Values.Add(new CrudReadFieldValue(fieldId, owner.BusinessObject.Get(fieldId)));
                    }
                }
                entity.Fields.Add(readField);
                if (owner != entity)
                {
                    owner.Fields.Add(readField);
                }
            }
        }

        /// <summary>
        /// The fields of the root (alias null) or of the linked record of the alias, from "Alias.Field" entries.
        /// </summary>
        private static IEnumerable<string> ToOwnFields(IEnumerable<string> fields, string alias)
        {
            foreach (string field in fields ?? new string[0])
            {
                int dot = field.IndexOf('.');
                if (alias == null && dot < 0)
                {
                    yield return field;
                }
                else if (alias != null && dot > 0 && string.CompareOrdinal(field, 0, alias, 0, dot) == 0 && dot == alias.Length)
                {
                    yield return field.Substring(dot + 1);
                }
            }
        }

        private IBusinessObject ReadBusinessObject(RecordUid uid, IEnumerable<string> fields, CrudReadOptionsBase options)
        {
            IInfoAreaService infoArea = _services.GetInfoAreaService(uid.InfoAreaId);
            var command = infoArea.CreateCommand<IReadCommand>();
            command.RecordId = uid.RecordId;
            command.OutputFields.Add(infoArea.ToFieldIds(fields).Distinct());
            if (IsCatalogValueEncoding(options.CatalogValueEncoding))
            {
                command.CatalogValueEncoding = options.CatalogValueEncoding;
            }
            if (options.ReadDeletedRecords)
            {
                command.Flags |= ReadFlags.ReadDeletedRecords;
            }
            return command.Execute();
        }

        /// <summary>
        /// With the options' link (a record of another info area) and an uid without a record id, the uid is the
        /// record of its info area that the linked record is linked to.
        /// </summary>
        private RecordUid ResolveLinkedUid(RecordUid uid, CrudReadOptionsBase options)
        {
            if (string.IsNullOrEmpty(uid.InfoAreaId))
            {
                throw new ArgumentException("Failed to read a record! A valid info area id must be specified.", "uid");
            }
            if (uid.RecordId.IsValid || options.Link == null || !options.Link.IsValid)
            {
                return uid;
            }
            IInfoAreaService linkInfoArea = _services.GetInfoAreaService(options.Link.InfoAreaId);
            return linkInfoArea.GetLinkedRecord(options.Link.RecordId, options.LinkName ?? LinkTools.FormatLinkName(uid.InfoAreaId, options.Link.LinkId));
        }

        #endregion

        #region ExecuteBatch

        /// <summary>
        /// Runs the requests in order; each result is at the index of its request. A write may link the record to a
        /// record written by an earlier request of the batch (its back reference names that request's alias). Unless
        /// disabled, the batch runs in one transaction: a failing request rolls back the requests before it.
        /// </summary>
        public IList<ICrudResult> ExecuteBatch(ICrudRequest[] requests, bool disableTransaction)
        {
            if (requests == null)
            {
                throw new ArgumentNullException("requests");
            }
            var results = new List<ICrudResult>(requests.Length);
            var written = new Dictionary<string, IBusinessObject>(StringComparer.Ordinal);
            ITransaction transaction = disableTransaction ? null : _services.Get<ITransactionService>().BeginTransaction();
            try
            {
                foreach (ICrudRequest request in requests)
                {
                    ICrudResult result = Execute(request, written);
                    results.Add(result);
                    var saved = result as ICrudResultWithBusinessObject;
                    if (!string.IsNullOrEmpty(request.Alias) && saved != null && saved.BusinessObject != null)
                    {
                        written[request.Alias] = saved.BusinessObject;
                    }
                }
                if (transaction != null)
                {
                    transaction.Commit();
                }
            }
            finally
            {
                if (transaction != null)
                {
                    transaction.Dispose();
                }
            }
            return results;
        }

        private ICrudResult Execute(ICrudRequest request, IDictionary<string, IBusinessObject> written)
        {
            var create = request as ICrudCreateRequest;
            if (create != null)
            {
                return Create(create.InfoAreaId, create.Fields, create.Options, BackReferences(create, written));
            }
            var update = request as ICrudUpdateRequest;
            if (update != null)
            {
                return Update(update.Uid, update.Fields, update.Options, BackReferences(update, written));
            }
            var read = request as ICrudReadRequest;
            if (read != null)
            {
                return Read(read.Uid, read.Fields, read.Options);
            }
            var delete = request as ICrudDeleteRequest;
            if (delete != null)
            {
                return Delete(delete.Uid);
            }
            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to execute batch! Requests of type '{0}' are not supported.", request == null ? "null" : request.GetType().Name));
        }

        private static IEnumerable<IBusinessObjectLink> BackReferences(ICrudWriteRequestBase request, IDictionary<string, IBusinessObject> written)
        {
            if (request.BackReferenceLinks == null)
            {
                return null;
            }
            var links = new List<IBusinessObjectLink>();
            foreach (BackReferenceLink backReference in request.BackReferenceLinks)
            {
                IBusinessObject bo;
                if (backReference == null || backReference.Alias == null || !written.TryGetValue(backReference.Alias, out bo))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to execute batch! No record was written before by request '{0}'.", backReference == null ? null : backReference.Alias));
                }
                links.Add(bo.Uid.AsLink(backReference.LinkId));
            }
            return links;
        }

        #endregion

        private static void AssertValid(RecordUid uid)
        {
            if (!uid.IsValid)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The record uid '{0}' is invalid.", uid), "uid");
            }
        }

        /// <summary>
        /// The encodings a business object reads and writes catalog values in; any other (the options' default,
        /// Wildcard) keeps the command's own.
        /// </summary>
        private static bool IsCatalogValueEncoding(CatalogValueEncoding encoding)
        {
            return encoding == CatalogValueEncoding.Text || encoding == CatalogValueEncoding.Numeric || encoding == CatalogValueEncoding.TextInBaseLanguage;
        }

        private static void SetCatalogValueEncoding(IBusinessObject bo, CatalogValueEncoding encoding)
        {
            if (IsCatalogValueEncoding(encoding))
            {
                bo.CatalogValueEncoding = encoding;
            }
        }
    }
}
