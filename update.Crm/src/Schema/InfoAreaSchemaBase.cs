/*
 * Holds the schema of one info area: its identity, fields, keys, rights, links and trigger fields,
 * nearly all built lazily and cached on first use. A subclass supplies the fields through
 * CreateFields, which calls Add for each field. Field creation is bracketed by pre and post
 * callbacks, and each Add by pre and post callbacks, all sent to the database schema when it
 * implements ISchemaCallbackHandler. Rights, keys, links, trigger fields and the plausibility flag
 * are read from the session data model entry of the base info area index, while the label is read
 * by InfoAreaIndex. The expected order is: construct, call Create to copy identity from the data
 * model, then read members, which fill caches that Refresh clears selectively.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Data.Triggers;
using update.Crm.Extensions;
using update.Crm.Services;
using update.Crm.Schema.Virtual;
using update.Lib.Collections;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Crm.Contracts;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Schema
{
    internal abstract class InfoAreaSchemaBase : IInfoAreaSchema
    {
        #region Fields

        /// <summary>
        /// Resolves the session for every data model lookup and can supply the database schema in
        /// the second constructor.
        /// </summary>
        private readonly IServiceLocator _services;
        /// <summary>
        /// Cached result of FieldIdSeqNo. It stays null until first read, and -1 is cached when no
        /// primary key field carries the flag.
        /// </summary>
        private int? _fieldIdSeqNo;
        private int? _fieldIdStatNo;
        /// <summary>
        /// Fields indexed by field id. It is null until the first Add or the first AssertFields,
        /// and Refresh resets it to null to force CreateFields to run again.
        /// </summary>
        private IndexedSet<IFieldSchema> _fields;
        /// <summary>
        /// Name lookup that OnFieldAdded fills. It stays null when no field was ever added, and on
        /// duplicate names it keeps the first field.
        /// </summary>
        private Dictionary<string, IFieldSchema> _fieldsByName;
        private bool? _hasPlausibilityTrigger;
        private IKeySchemaCollection _keys;
        private RightsFlags? _rights;
        private string _infoAreaLabel;

        #endregion Fields

        #region Constructors

        protected InfoAreaSchemaBase(IServiceLocator services, IDatabaseSchema databaseSchema)
        {
            // Stays -1 until Create copies the index from the data model; InfoAreaLabel relies on
            // it being set before the label is loaded.
            InfoAreaIndex = -1;
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            if (databaseSchema == null)
            {
                throw new ArgumentNullException("databaseSchema");
            }
            _services = services;
            DatabaseSchema = databaseSchema;
        }

        /// <summary>
        /// The database schema is taken from the service locator instead of being passed in, so the
        /// locator must already hold an IDatabaseSchema.
        /// </summary>
        protected InfoAreaSchemaBase(IServiceLocator services)
        {
            InfoAreaIndex = -1;
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
            DatabaseSchema = services.Get<IDatabaseSchema>();
        }

        #endregion Constructors

        #region Properties

        public IDatabaseSchema DatabaseSchema { get; private set; }

        protected IServiceLocator Services
        {
            get { return _services; }
        }

        /// <summary>
        /// Every field read goes through here, so the first access triggers AssertFields and
        /// therefore CreateFields. After that the cached set is returned until Refresh clears it.
        /// </summary>
        private IndexedSet<IFieldSchema> InternalFields
        {
            get
            {
                AssertFields();

                return _fields;
            }
        }

        #endregion Properties

        #region IInfoAreaSchema Members

        public string InfoAreaId { get; set; }
        public string InfoAreaIdBase { get; set; }
        public string InfoAreaName { get; set; }
        public int InfoAreaIndex { get; set; }
        public InfoAreaVerticalTypes Verticals { get; set; }
        public IInfoAreaSchema Base { get; protected set; }

        public string InfoAreaLabel
        {
            get
            {
                // A label set by Create or the setter wins. A null label, including one cleared by
                // Refresh(Name), is reloaded from the session data model on the next read.
                if (_infoAreaLabel != null)
                    return _infoAreaLabel;

                // Looks up by InfoAreaIndex, while most other data model lookups here use
                // BaseInfoAreaIndex().
                IDataModelInfoArea dataModel = Services.Get<ISession>().DataModel.GetInfoArea(this.InfoAreaIndex);
                this._infoAreaLabel = dataModel.InfoAreaLabel;
                return this._infoAreaLabel;
            }
            set
            {
                this._infoAreaLabel = value;
            }
        }

        public int NumberOfFields
        {
            // Reading this forces field creation.
            get { return InternalFields.Count; }
        }

        public IFieldSchema this[int fieldId]
        {
            get
            {
                if (fieldId < 0)
                {
                    throw new ArgumentOutOfRangeException("fieldId", "Failed to get field schema! The field id must not be negative.");
                }

                // Core field ids are allowed to be absent: for such an id a missing field yields
                // null instead of an UnknownFieldException, so callers of the indexer must handle
                // null.
                IFieldSchema schema = InternalFields[fieldId];

                if (schema == null && !Enum.IsDefined(typeof(CoreFieldId), fieldId))
                {
                    throw new UnknownFieldException(String.Format(CultureInfo.InvariantCulture, "Info area {0} does not contain a field with id #{1}.",
                                                                   this, fieldId));
                }

                return schema;
            }
        }

        /// <summary>
        /// Unlike TryGetFieldName, this does not check for a negative id first; the id goes
        /// straight to the indexed set.
        /// </summary>
        public bool TryGetField(int fieldId, out IFieldSchema fieldSchema)
        {
            fieldSchema = InternalFields[fieldId];

            return fieldSchema != null;
        }

        public IEnumerable<int> FieldIds
        {
            get { return InternalFields.Items.Select(fieldInfos => fieldInfos.FieldId); }
        }

        public IEnumerable<IFieldSchema> Fields
        {
            get { return InternalFields.Items.AsEnumerable(); }
        }

        /// <summary>
        /// Gets or sets the keys of the info area.
        /// </summary>
        /// <value>The keys.</value>
        public IKeySchemaCollection Keys
        {
            // Built from the data model on first access and rebuilt after Refresh(Keys) sets the
            // field back to null.
            get { return _keys ?? (_keys = CreateKeys()); }
            protected set { _keys = value; }
        }

        public bool IsVirtualInfoArea { get; protected set; }

        public bool HasVirtualInfoAreas { get; protected set; }

        /// <summary>
        /// Gets the rights.
        /// </summary>
        /// <value>The rights.</value>
        public RightsFlags Rights
        {
            get
            {
                // Computed once by BuildRights; the setter or Refresh(Rights) replaces or clears
                // the cached value.
                if (!_rights.HasValue)
                {
                    _rights = BuildRights();
                }

                return _rights.Value;
            }
            set { _rights = value; }
        }

        public bool HasPlausibilityTrigger
        {
            get
            {
                if (_hasPlausibilityTrigger.HasValue)
                {
                    return _hasPlausibilityTrigger.Value;
                }

                // Read from the data model entry of the base info area, so derived info areas
                // report the plausibility trigger of their base.
                IDataModelInfoArea infoArea = Services.Get<ISession>()
                    .DataModel.GetInfoArea(this.BaseInfoAreaIndex());
                _hasPlausibilityTrigger = infoArea.HasPlausibilityTrigger;

                return _hasPlausibilityTrigger.Value;
            }
        }

        public int FieldIdStatNo
        {
            get
            {
                if (_fieldIdStatNo.HasValue)
                {
                    return _fieldIdStatNo.Value;
                }

                // -1 means no primary key or no key field flagged StatFieldNo. When several key
                // fields carry the flag, the last one in key order wins.
                int value = -1;

                IKeySchema key = this.GetPrimaryKey();

                if (key != null)
                {
                    foreach (KeyFieldSchema fieldInfos in key.Fields)
                    {
                        // The indexer throws UnknownFieldException for key field ids that are
                        // unknown and not core ids.
                        IFieldSchema fieldSchema = this[fieldInfos.FieldId];

                        if ((fieldSchema.Attributes & FieldAttributes.StatFieldNo) == FieldAttributes.StatFieldNo)
                        {
                            value = fieldSchema.FieldId;
                        }
                    }
                }

                // Refresh does not clear this cache, so the value stays fixed for the lifetime of
                // the instance.
                _fieldIdStatNo = value;

                return _fieldIdStatNo.Value;
            }
        }

        public int FieldIdSeqNo
        {
            get
            {
                if (_fieldIdSeqNo.HasValue)
                {
                    return _fieldIdSeqNo.Value;
                }

                // Works like FieldIdStatNo, but tests the SeqFieldNo attribute; -1 is returned and
                // cached when nothing matches.
                int value = -1;
                IKeySchema key = this.GetPrimaryKey();

                if (key != null)
                {
                    foreach (KeyFieldSchema fieldInfos in key.Fields)
                    {
                        IFieldSchema fieldSchema = this[fieldInfos.FieldId];

                        if ((fieldSchema.Attributes & FieldAttributes.SeqFieldNo) == FieldAttributes.SeqFieldNo)
                        {
                            value = fieldSchema.FieldId;
                        }
                    }
                }

                _fieldIdSeqNo = value;
                return _fieldIdSeqNo.Value;
            }
        }

        /// <summary>
        /// Throwing wrapper over TryGetFieldId(string). The message uses ToString, so it shows the
        /// info area as Name(Id).
        /// </summary>
        public virtual int ToFieldId(string fieldName)
        {
            int fieldId;
            if (!TryGetFieldId(fieldName, out fieldId))
            {
                throw new UnknownFieldException(String.Format(CultureInfo.InvariantCulture,
                                                               "Field name '{0}' was not found in info area {1}.",
                                                               fieldName, this));
            }

            return fieldId;
        }

        /// <summary>
        /// Throwing wrapper over the base id mapping. The message names only the base id, not the
        /// info area.
        /// </summary>
        public virtual int ToFieldId(int fieldIdBase)
        {
            int fieldId;
            if (!TryGetFieldId(fieldIdBase, out fieldId))
            {
                throw new UnknownFieldException(String.Format(CultureInfo.InvariantCulture,
                                                               "Unknown base field id #{0}.",
                                                               fieldIdBase));
            }

            return fieldId;
        }

        /// <summary>
        /// Throwing wrapper over TryGetFieldName, which still throws ArgumentException for negative
        /// ids before this message is reached.
        /// </summary>
        public virtual string ToFieldName(int fieldId)
        {
            string fieldName;
            if (!TryGetFieldName(fieldId, out fieldName))
            {
                throw new UnknownFieldException(String.Format(CultureInfo.InvariantCulture,
                                                               "Field id #{0} was not found in info area {1}.",
                                                               fieldId, this));
            }
            return fieldName;
        }

        public bool TryGetFieldId(string fieldName, out int fieldId)
        {
            fieldId = -1;

            // Only null is rejected here. An empty name simply fails the lookup.
            if (fieldName == null)
            {
                throw new ArgumentNullException("fieldName", "The field name may not be null or empty.");
            }

            // Forces the fields, and with them _fieldsByName, to exist. If no field was added, the
            // name map stays null and every name, even a numeric one, fails.
            AssertFields();
            if (_fieldsByName == null)
            {
                return false;
            }

            IFieldSchema schema;
            _fieldsByName.TryGetValue(fieldName, out schema);

            if (schema == null)
            {
                // A name that is not a field name but consists of digits is taken as a field id.
                // For example, "12" yields fieldId 12 and true even if no field 12 exists.
                if (!fieldName.IsDigit())
                {
                    return false;
                }

                fieldId = Int32.Parse(fieldName, CultureInfo.CurrentCulture);
                return true;
            }

            fieldId = schema.FieldId;

            return true;
        }

        public bool TryGetFieldId(int fieldIdBase, out int fieldId)
        {
            fieldId = -1;
            // Called before the switch so that _fields is non-null when the ClientSpecific branch
            // reads its items.
            AssertFields();
            if (fieldIdBase < 0)
            {
                return false;
            }

            // Base and C-category ids are already local field ids and map one to one. The three
            // vertical categories return false when the running application is that same vertical;
            // otherwise they jump to the ClientSpecific lookup.
            switch (FieldCategoryTools.ToFieldCategory(fieldIdBase))
            {
                case FieldCategory.VEPortal:
                    {
                        if (ApplicationBase<ICrmBaseApplication>.Current.Vertical.Equals(VerticalType.VEPortal))
                        {
                            return false;
                        }
                    }
                    goto case FieldCategory.ClientSpecific;
                case FieldCategory.VEGo:
                    {
                        if (ApplicationBase<ICrmBaseApplication>.Current.Vertical.Equals(VerticalType.VEGo))
                        {
                            return false;
                        }
                    }
                    goto case FieldCategory.ClientSpecific;
                case FieldCategory.VEEnterprisePublisher:
                    {
                        if (ApplicationBase<ICrmBaseApplication>.Current.Vertical.Equals(VerticalType.VEEnterprisePublisher))
                        {
                            return false;
                        }
                    }
                    goto case FieldCategory.ClientSpecific;
                case FieldCategory.Base:
                case FieldCategory.ProgramLicenseC:
                case FieldCategory.ProgramC:
                case FieldCategory.ReportC:
                case FieldCategory.TaskC:
                case FieldCategory.BaseC:
                    fieldId = fieldIdBase;
                    return true;

                case FieldCategory.ClientSpecific:
                    // A linear search for the first field whose FieldIdBase matches. For example,
                    // base id 5012 resolves to whichever field was created with FieldIdBase 5012.
                    IFieldSchema schema = _fields.Items
                        .FirstOrDefault(f => f.FieldIdBase == fieldIdBase);
                    if (schema == null)
                    {
                        return false;
                    }

                    fieldId = schema.FieldId;
                    return true;
            }

            return false;
        }

        public bool TryGetFieldName(int fieldId, out string fieldName)
        {
            fieldName = null;

            // Negative ids throw here, whereas TryGetFieldId(int) just returns false for them.
            if (fieldId < 0)
            {
                throw new ArgumentException("Field ids must be >= 0.");
            }

            IFieldSchema fieldSchema;
            if (!TryGetField(fieldId, out fieldSchema))
            {
                return false;
            }

            fieldName = fieldSchema.Name;
            return true;
        }

        public virtual IEnumerable<ILinkSchema> GetLinkedInfoAreas(bool checkRights)
        {
            // All links are read from the base info area's data model entry and then mapped.
            // Obsolete links, links without a destination and links to unknown destinations are
            // dropped by ToInfoAreaLink.
            IDataModelInfoArea dataModelInfoArea = Services
                .Get<ISession>().DataModel.GetInfoArea(this.BaseInfoAreaIndex());

            DataModelLink[] links =
                dataModelInfoArea.GetLinks(checkRights);

            return ToInfoAreaLinks(links);
        }

        public virtual IEnumerable<ILinkSchema> GetVirtualLinkedInfoAreas()
        {
            // Returns null, not an empty sequence, when there is no current virtual schema or it
            // has no info areas.
            var virtualDatabaseSchema = DatabaseService.CurrentVirtualDatabaseSchema;
            List<LinkSchema> result = null;

            if (virtualDatabaseSchema == null)
            {
                return null;
            }

            var virtualInfoAreas = virtualDatabaseSchema.InfoAreas;

            if (virtualInfoAreas == null || !virtualInfoAreas.Any())
            {
                return null;
            }

            result = new List<LinkSchema>();

            // One link per virtual info area in the current virtual schema, running from its base
            // id to its own id. The list is not filtered by this info area.
            foreach (VirtualInfoArea virtualInfoArea in virtualInfoAreas)
            {
                var linkSchema = new LinkSchema()
                {
                    SourceInfoAreaId = virtualInfoArea.BaseInfoAreaId,
                    DestinationInfoAreaId = virtualInfoArea.InfoAreaId
                };
                result.Add(linkSchema);
            }
            return result;
        }

        public virtual IEnumerable<ILinkSchema> GetLinkedInfoAreas(string infoAreaId, bool checkRights)
        {
            IDataModelInfoArea dataModelInfoArea = Services
               .Get<ISession>().DataModel.GetInfoArea(this.BaseInfoAreaIndex());

            IInfoAreaSchema schema;
            // An unknown target id yields an empty sequence rather than null or an exception.
            if (!DatabaseSchema.TryGetInfoArea(infoAreaId, out schema))
            {
                return ToInfoAreaLinks(null);
            }

            // The target is passed by its base index, so links are matched between base info
            // areas.
            DataModelLink[] links =
                dataModelInfoArea.GetLinks(schema.BaseInfoAreaIndex(), checkRights);

            return ToInfoAreaLinks(links);
        }

        public virtual ILinkSchema GetLinkedInfoArea(string infoAreaId, int linkId, bool checkRights)
        {
            IDataModelInfoArea dataModelInfoArea = Services
                .Get<ISession>().DataModel.GetInfoArea(this.BaseInfoAreaIndex());

            // The target is reduced to its base index, and only the first matching link is mapped.
            // Because ToInfoAreaLink may drop it, null can come back even when the data model has
            // links.
            int baseInfoAreaIndex = DatabaseSchema.ToBaseInfoAreaIndex(infoAreaId);

            DataModelLink[] links = dataModelInfoArea.GetLinks(
                baseInfoAreaIndex, linkId, checkRights);

            if (links == null || links.Length == 0)
            {
                return null;
            }

            return ToInfoAreaLink(links[0]);
        }

        public TriggerFields GetTriggerFields(DataModelGetTriggerFieldsOptions options)
        {
            IDataModelInfoArea dataModelInfoArea = Services
                .Get<ISession>().DataModel.GetInfoArea(this.BaseInfoAreaIndex());

            DataModelTriggerFields dataModelTriggerFields =
                dataModelInfoArea.GetTriggerFields(options);

            // Null is returned both when the data model has no trigger fields and when its list is
            // empty.
            if (dataModelTriggerFields == null ||
                dataModelTriggerFields.Fields.IsNullOrEmpty())
            {
                return null;
            }

            return new TriggerFields()
            {
                Fields = dataModelTriggerFields.Fields.Select(BuildTriggerFieldSchema).ToList()
            };
        }

        /// <summary>
        /// A null options argument gets default options. Because BuildTriggerFieldSchemas is an
        /// iterator, its work runs only when ToListOrNull enumerates it.
        /// </summary>
        public TriggerFields GetTriggerFields(GetTriggerFieldsOptions options)
        {
            return new TriggerFields()
            {
                Fields = BuildTriggerFieldSchemas(options ?? new GetTriggerFieldsOptions()).ToListOrNull()
            };
        }

        /// <summary>
        /// The output order is rights triggers from the data model first, then calculated fields,
        /// then triggers managed by the database schema. Each group is controlled by its own option
        /// flag.
        /// </summary>
        private IEnumerable<TriggerFieldSchema> BuildTriggerFieldSchemas(GetTriggerFieldsOptions options)
        {
            if (options.IncludeRightsTriggers)
            {
                // The cast to DataModelGetTriggerFieldsOptions picks the data model overload and
                // passes it null options.
                TriggerFields dataModelTriggerFields = this.GetTriggerFields((DataModelGetTriggerFieldsOptions)null);
                if (dataModelTriggerFields != null)
                {
                    foreach (TriggerFieldSchema trigger in dataModelTriggerFields.Fields)
                    {
                        yield return trigger;
                    }
                }
            }

            if (options.IncludeCalculations)
            {
                // Enumerating Fields forces field creation. Every field with the Calculated
                // attribute becomes a trigger entry.
                foreach (IFieldSchema field in Fields)
                {
                    if ((field.Attributes & FieldAttributes.Calculated) != 0)
                    {
                        yield return BuildTriggerFieldSchema(field);
                    }
                }
            }

            if (!options.IncludeManagedTriggers)
            {
                yield break;
            }

            // Managed triggers are available only when the database schema also implements
            // ITriggerSource; otherwise the sequence ends after calculations.
            var triggerSource = DatabaseSchema as ITriggerSource;
            if (triggerSource == null)
            {
                yield break;
            }

            var scope = new TriggerScope {InfoAreaId = InfoAreaId};
            foreach (TriggerScope trigger in triggerSource.Find(scope))
            {
                yield return BuildTriggerFieldSchema(trigger);
            }
        }

        /// <summary>
        /// Data model trigger fields carry no info area id of their own, so they are stamped with
        /// this info area's id.
        /// </summary>
        private TriggerFieldSchema BuildTriggerFieldSchema(DataModelTriggerField source)
        {
            return new TriggerFieldSchema()
            {
                FieldId = source.FieldId,
                InfoAreaId = InfoAreaId,
                TriggerName = source.TriggerName,
                Filter = source.Filter
            };
        }

        /// <summary>
        /// Calculated fields are reported under the fixed trigger name "$calculation" and keep
        /// their own info area id.
        /// </summary>
        private static TriggerFieldSchema BuildTriggerFieldSchema(IFieldSchema source)
        {
            return new TriggerFieldSchema
            {
                InfoAreaId = source.InfoAreaId,
                FieldId = source.FieldId,
                TriggerName = "$calculation"
            };
        }

        /// <summary>
        /// A trigger scope without a field id maps to FieldId -1, which marks a trigger that
        /// applies to the whole info area.
        /// </summary>
        private static TriggerFieldSchema BuildTriggerFieldSchema(TriggerScope source)
        {
            return new TriggerFieldSchema
            {
                InfoAreaId = source.InfoAreaId,
                FieldId = source.FieldId ?? -1,
                TriggerName = source.TriggerName
            };
        }

        public InfoAreaLinkType GetInfoAreaLinkType(string targetInfoAreaId)
        {
            // Both sides are passed as base info area indexes, so derived info areas share their
            // base's link type.
            InfoAreaLinkType linkType = Services
                .Get<ISession>().DataModel.GetInfoAreaLinkType(
                this.BaseInfoAreaIndex(),
                DatabaseSchema.ToBaseInfoAreaIndex(targetInfoAreaId));

            return linkType;
        }

        public void Refresh(DatabaseSchemaRefreshOptions options)
        {
            // Each flag clears only its own cache, and the next read reloads it from the data
            // model.
            if ((options & DatabaseSchemaRefreshOptions.PlausibilityTrigger) != 0)
            {
                _hasPlausibilityTrigger = null;
            }

            if ((options & DatabaseSchemaRefreshOptions.Rights) != 0)
            {
                _rights = null;
            }

            if ((options & DatabaseSchemaRefreshOptions.Keys) != 0)
            {
                _keys = null;
            }

            if ((options & DatabaseSchemaRefreshOptions.Name) != 0)
            {
                // Goes through the property setter, so the next read of InfoAreaLabel queries the
                // session again.
                InfoAreaLabel = null;
            }

            // Name and Rights changes also discard all fields, so CreateFields runs again on next
            // access. Only when none of these three flags is set are the existing fields asked to
            // refresh themselves with the same options.
            if ((options & (DatabaseSchemaRefreshOptions.FieldSchemata |
                            DatabaseSchemaRefreshOptions.Name |
                            DatabaseSchemaRefreshOptions.Rights)) != 0)
            {
                _fields = null;
                _fieldsByName = null;
            }
            else if (_fields != null)
            {
                foreach (IFieldSchema fieldSchema in _fields.Items)
                {
                    fieldSchema.Refresh(options);
                }
            }
        }

        #endregion IInfoAreaSchema Members

        #region Public Members

        /// <summary>
        /// Copies identity from the data model entry and then calls the OnCreate hook for subclass
        /// setup. Setting InfoAreaLabel here means the label getter does not need the session
        /// later.
        /// </summary>
        public virtual void Create(IDataModelInfoArea dataModelInfoArea)
        {
            if (dataModelInfoArea == null)
            {
                throw new ArgumentNullException("dataModelInfoArea");
            }

            InfoAreaId = dataModelInfoArea.InfoAreaId;
            InfoAreaIdBase = dataModelInfoArea.InfoAreaIdBase;
            InfoAreaName = dataModelInfoArea.InfoAreaXmlName;
            InfoAreaLabel = dataModelInfoArea.InfoAreaLabel;
            InfoAreaIndex = dataModelInfoArea.InfoAreaIndex;
            Verticals = dataModelInfoArea.Vertical;

            OnCreate(dataModelInfoArea);
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "{0}({1})", InfoAreaName, InfoAreaId);
        }

        #endregion Public Members

        #region Protected Members

        /// <summary>
        /// Keys come from the data model of the base info area, so a derived info area uses its
        /// base's keys.
        /// </summary>
        protected virtual KeySchemaCollection CreateKeys()
        {
            ISession session = Services.Get<ISession>();
            var keys = new KeySchemaCollection();
            keys.From(session.DataModel.GetInfoArea(this.BaseInfoAreaIndex()));
            return keys;
        }

        #region OnCreate / OnAdd

        protected int Add(IEnumerable<IFieldSchema> fieldSchemata)
        {
            // Count with a predicate calls Add once per field and returns how many were accepted.
            // A duplicate id throws mid-way and leaves the earlier fields added.
            return fieldSchemata.Count(Add);
        }

        protected bool Add(IFieldSchema fieldSchema)
        {
            // A false result from the pre-add checks or the callback handler skips the field
            // silently.
            if (!OnFieldAdding(fieldSchema))
            {
                return false;
            }

            // The first accepted field creates the set with capacity 200. A field id that is
            // already present throws SchemaException instead of replacing the field.
            if (_fields == null)
            {
                _fields = new IndexedSet<IFieldSchema>(200);
            }
            else if (_fields[fieldSchema.FieldId] != null)
            {
                throw new SchemaException(String.Format(CultureInfo.InvariantCulture,
                                                         "Failed to add field id #{0} to info area {1}! A field with this id already exists.",
                                                         fieldSchema.FieldId, this));
            }

            // Stored before OnFieldAdded, so the post-add callback already sees the field in the
            // set.
            _fields[fieldSchema.FieldId] = fieldSchema;
            OnFieldAdded(fieldSchema);
            return true;
        }

        protected virtual void OnCreate(IDataModelInfoArea dataModelInfoArea)
        {
            //nothing by default
        }

        /// <summary>
        /// Validation order is info area id, then field id, then name and label through
        /// AssertFieldSchema, and only then the handler. Without a handler the result is true,
        /// which means the field is added.
        /// </summary>
        protected virtual bool OnFieldAdding(IFieldSchema fieldSchema)
        {
            if (String.IsNullOrEmpty(fieldSchema.InfoAreaId))
            {
                throw new ArgumentException("The info area id must not be null or empty.");
            }

            if (fieldSchema.FieldId < 0)
            {
                throw new ArgumentException("The field id must be >= 0.");
            }

            AssertFieldSchema(fieldSchema);

            bool cancel = true;

            // The database schema's pre-add callback decides. A true result lets the field in and
            // false rejects it.
            var handler = DatabaseSchema as ISchemaCallbackHandler;
            if (handler != null)
            {
                cancel = handler.OnPreAddFieldSchema(this, fieldSchema);
            }

            return cancel;
        }

        /// <summary>
        /// Subclasses can override this to relax or extend the rule that name and label are both
        /// required.
        /// </summary>
        protected virtual void AssertFieldSchema(IFieldSchema fieldSchema)
        {
            if (string.IsNullOrEmpty(fieldSchema.Name))
            {
                throw new ArgumentException("The field name must not be null or empty.");
            }
            if (string.IsNullOrEmpty(fieldSchema.Label))
            {
                throw new ArgumentException("The field label must not be null or empty.");
            }
        }

        protected virtual void OnFieldAdded(IFieldSchema fieldSchema)
        {
            var handler = DatabaseSchema as ISchemaCallbackHandler;
            if (handler != null)
            {
                handler.OnPostAddFieldSchema(this, fieldSchema);
            }

            // A duplicate name logs a warning and keeps the first field under that name. The
            // second field stays reachable by id only.
            if (_fieldsByName == null)
            {
                _fieldsByName = new Dictionary<string, IFieldSchema>();
            }
            else if (_fieldsByName.ContainsKey(fieldSchema.Name))
            {
                Log.Current.Warning(LogFacilities.Schema, string.Format(CultureInfo.CurrentCulture,
                    "Duplicated field name is found on info area '{0}'. Field name is '{1}' and field id is '{2}'. "
                    + "Please use unique xml names in your info area model.", fieldSchema.InfoAreaId, fieldSchema.Name, fieldSchema.FieldId));
                return;
            }

            _fieldsByName[fieldSchema.Name] = fieldSchema;
        }

        /// <summary>
        /// Without a handler the result is true, so CreateFields runs. A handler returning false
        /// leaves the info area with an empty field set.
        /// </summary>
        protected virtual bool OnPreCreateFields()
        {
            bool cancel = true;

            var handler = DatabaseSchema as ISchemaCallbackHandler;
            if (handler != null)
            {
                cancel = handler.OnPreCreateFieldSchemata(this);
            }

            return cancel;
        }

        protected virtual void OnPostCreateFields()
        {
            var handler = DatabaseSchema as ISchemaCallbackHandler;
            if (handler != null)
            {
                handler.OnPostCreateFieldSchemata(this);
            }
        }

        #endregion OnCreate / OnAdd

        /// <summary>
        /// Subclasses load their fields here by calling Add. AssertFields calls it at most once per
        /// cache lifetime.
        /// </summary>
        protected abstract void CreateFields();

        #endregion Protected Members

        #region Private Members

        /// <summary>
        /// An iterator, so nothing is mapped until it is enumerated. A null input gives an empty
        /// sequence, and links that ToInfoAreaLink rejects are skipped.
        /// </summary>
        private IEnumerable<ILinkSchema> ToInfoAreaLinks(IEnumerable<DataModelLink> links)
        {
            if (links == null)
            {
                yield break;
            }

            foreach (DataModelLink link in links)
            {
                ILinkSchema infoAreaLink = ToInfoAreaLink(link);
                if (infoAreaLink == null)
                {
                    continue;
                }

                yield return infoAreaLink;
            }
        }

        protected virtual ILinkSchema ToInfoAreaLink(DataModelLink link)
        {
            IDatabaseSchema databaseSchema = DatabaseSchema;
            this.BaseInfoAreaId();

            // Links are dropped when they have no destination, are flagged Obsolete, or point to
            // an info area this database schema does not know (logged at debug level).
            if (link.DestinationInfoArea == null)
            {
                return null;
            }

            // FSC0001571 Marked as obsolete and would not have visible effect anymore, therefore we exclude these links.
            if ((link.Flags & LinkFlags.Obsolete) == LinkFlags.Obsolete)
            {
                return null;
            }

            IInfoAreaSchema destinationInfoAreaSchema;
            if (!databaseSchema.TryGetInfoArea(link.DestinationInfoArea.InfoAreaId,
                out destinationInfoAreaSchema))
            {
                Log.Current.Debug(LogFacilities.Schema, string.Format(CultureInfo.CurrentCulture,
                    "Ignoring link from info area '{0}' to unknown info area '{1}'.",
                                             InfoAreaId, link.DestinationInfoArea.InfoAreaId));
                return null;
            }

            // The destination is taken from the resolved schema, and the source is always this
            // info area's id. For a SelfJoin whose source id equals the destination, both ends
            // become this info area. For example, with this schema as AB and a SelfJoin from FI to
            // FI, the link becomes AB to AB.
            string destinationInfoAreaId = destinationInfoAreaSchema.InfoAreaId;
            if (link.SourceInfoArea.InfoAreaId == destinationInfoAreaId
                    && link.RelationType == InfoAreaRelationType.SelfJoin)
            {
                // FSC0001166 Tag links for self joins
                destinationInfoAreaId = InfoAreaId;
            }

            var result = LinkSchema.Create(link);
            result.SourceInfoAreaId = InfoAreaId;
            result.DestinationInfoAreaId = destinationInfoAreaId;
            return result;
        }

        /// <summary>
        /// Lazy initialiser for the field set. After it returns, _fields is never null, even if the
        /// pre-create callback cancelled creation or CreateFields added nothing. The post-create
        /// callback runs in every one of these cases.
        /// </summary>
        private void AssertFields()
        {
            if (_fields != null)
            {
                return;
            }

            if (OnPreCreateFields())
            {
                CreateFields();
            }

            if (_fields == null)
            {
                _fields = new IndexedSet<IFieldSchema>(200);
            }

            OnPostCreateFields();
        }

        private RightsFlags BuildRights()
        {
            ISession session = Services.Get<ISession>();

            // Rights come from the base info area. Each allow flag and each conditional flag of
            // the data model maps to one RightsFlags bit.
            InfoAreaRights infoArea = session.DataModel.GetInfoArea(this.BaseInfoAreaIndex()).GetRights();

            RightsFlags flags = 0;

            if (infoArea.AllowRead)
            {
                flags |= RightsFlags.Read;
            }

            if (infoArea.AllowUpdate)
            {
                flags |= RightsFlags.Update;
            }

            if (infoArea.AllowNew)
            {
                flags |= RightsFlags.New;
            }

            if (infoArea.AllowDelete)
            {
                flags |= RightsFlags.Delete;
            }

            if (infoArea.HasConditionalDeleteRight)
            {
                flags |= RightsFlags.ConditionalDelete;
            }

            if (infoArea.HasConditionalNewRight)
            {
                flags |= RightsFlags.ConditionalNew;
            }

            if (infoArea.HasConditionalReadRight)
            {
                flags |= RightsFlags.ConditionalRead;
            }

            if (infoArea.HasConditionalUpdateRight)
            {
                flags |= RightsFlags.ConditionalUpdate;
            }

            if (infoArea.HideInFilterAndQuery)
            {
                flags |= RightsFlags.HideInFilterAndQuery;
            }

            //FSC0000052 The fields can still be updated but the info area as a whole is read-only
            if (infoArea.ReadOnly)
            {
                // Read-only keeps Read and the conditional bits but removes New, Update and
                // Delete. For example, AllowRead, AllowUpdate and ReadOnly give Read |
                // ReadOnlyInfoArea.
                flags |= RightsFlags.ReadOnlyInfoArea;                
                flags = flags & ~(RightsFlags.New | RightsFlags.Update | RightsFlags.Delete);
            }
            return flags;
        }

        #endregion Private Members
    }
}
