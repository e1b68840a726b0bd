/*
 * Schema of one info area built once from the data model. Create adds every field the field
 * authorization service allows, attaches link details to reference fields, marks all fields
 * read-only and builds the keys. On-demand field creation is refused, so Create must run before
 * any field is looked up. Custom fields and custom links can be registered afterwards, and their
 * stores are created lazily on the first registration. Lookups made before that return null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Crm.Contracts.Services;

namespace update.Crm.Schema.Static
{
    [SuppressMessage("Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers")]
    internal class StaticInfoAreaSchema : InfoAreaSchemaBase, ICustomLinkManager, ICustomFieldManager, ISupportsVirtualChildren
    {
        #region Creation

        public StaticInfoAreaSchema(IServiceLocator services, IDatabaseSchema databaseSchema)
            : base(services, databaseSchema) {}

        #endregion

        #region Custom fields

        /// <summary>
        /// Keyed by field id. SortedList.Add throws ArgumentException when a second custom field
        /// produces an already used id.
        /// </summary>
        SortedList<int, ICustomField> _customFields;

        public void RegisterCustomField(ICustomField customField)
        {
            if (customField == null)
                throw new ArgumentNullException("customField");

            // The field schema is added to the schema's fields before the custom field is
            // recorded. If the area id check or Add throws, the map is left unchanged.
            var fieldSchema = customField.CreateDynamicFieldSchema(this.Services);
            if (fieldSchema.InfoAreaId != InfoAreaId)
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Cannot add custom field for info area '{0}' to schema of info area '{1}'!", fieldSchema.InfoAreaId, InfoAreaId));

            this.Add(fieldSchema);

            if (_customFields == null)
                _customFields = new SortedList<int, ICustomField>();
            _customFields.Add(fieldSchema.FieldId, customField);
        }

        public ICustomField GetCustomField(int customFieldId)
        {
            ICustomField customField;
            // The map stays null until at least one custom field has been registered.
            if (this._customFields == null)
                return null;
            this._customFields.TryGetValue(customFieldId, out customField);
            return customField;
        }

        #endregion

        #region Custom links

        /// <summary>
        /// Keyed by link name. Registering a link with an existing name replaces the earlier one.
        /// </summary>
        Dictionary<string, CustomLinkSchema> _customLinks;

        public void RegisterCustomLink(CustomLinkSchema customLink)
        {
            if (customLink == null)
                throw new ArgumentNullException("customLink");

            if (_customLinks == null)
                _customLinks = new Dictionary<string, CustomLinkSchema>();
            _customLinks[customLink.Name] = customLink;
            
        }


        /// <summary>
        /// Returns null when no link is registered under that name. Once the store exists, a null
        /// name throws from the dictionary lookup.
        /// </summary>
        public CustomLinkSchema GetCustomLink(string linkName)
        {
            if (_customLinks == null)
                return null;

            CustomLinkSchema customLinkSchema;
            _customLinks.TryGetValue(linkName, out customLinkSchema);
            return customLinkSchema;
        }

        #endregion

        #region Base implementation

        /// <summary>
        /// Only the HasVirtualInfoAreas flag is set; the child schema itself is not stored here.
        /// </summary>
        public void AddVirtualChild(IInfoAreaSchema virtualChild)
        {
            HasVirtualInfoAreas = true;
        }

        public override void Create(IDataModelInfoArea dataModelInfoArea)
        {
            base.Create(dataModelInfoArea);

            // Entries that are null are skipped. Fields denied by the authorization service are
            // not added at all, so they also receive no link below.
            var infoAreaFields = dataModelInfoArea.GetFieldDetails(null);

            var authService = Services.Get<IDataModelFieldAuthorizationService>();
            foreach (var fieldInfo in infoAreaFields)
            {
                if (fieldInfo == null)
                    continue;
                if (authService.FieldIsAllowed(fieldInfo))
                    Add(this.CreateFieldSchema(dataModelInfoArea, fieldInfo));
            }

            var referenceFields = dataModelInfoArea.GetReferenceFields();
            if (referenceFields != null)
            {
                foreach (var linkDetails in referenceFields)
                {
                    // A reference field whose id does not resolve to a StaticFieldSchema, for
                    // example one left out above, gets no link.
                    var fieldSchema = this[linkDetails.FieldId] as StaticFieldSchema;
                    if (fieldSchema != null)
                        fieldSchema.Link = LinkFieldSchema.Create(linkDetails);
                }
            }

            // All fields of a static info area schema are read-only
            // -> call SetReadOnly AFTER all fields (and links) are added to the schema
            foreach (var fieldSchema in Fields.OfType<FieldSchemaBase>())
                fieldSchema.SetReadOnly(true);

            // Keys are built completely before being assigned, after all fields are in place.
            var keys = new KeySchemaCollection();
            keys.From(dataModelInfoArea);
            Keys = keys;
        }

        /// <summary>
        /// Overridable factory for field schemas. Create attaches link details only to instances of
        /// StaticFieldSchema.
        /// </summary>
        protected virtual IFieldSchema CreateFieldSchema(IDataModelInfoArea infoArea, DataModelFieldDetails details)
        {
            var fieldSchema = new StaticFieldSchema();
            fieldSchema.From(DatabaseSchema, InfoAreaId, infoArea, details);
            return fieldSchema;
        }

        /// <summary>
        /// All fields come from Create, so any request for on-demand field creation fails with
        /// NotSupportedException.
        /// </summary>
        protected override void CreateFields()
        {
            throw new NotSupportedException("On demand creation of static field infos is not supported.");
        }

        /// <summary>
        /// Adds every VirtualFieldId value as its integer to the collection, whichever info area is
        /// passed.
        /// </summary>
        protected virtual void AddVirtualFieldIds(IDataModelInfoArea infoArea, ICollection<int> fieldIds)
        {
            foreach (VirtualFieldId value in Enum.GetValues(typeof(VirtualFieldId)))
                fieldIds.Add((int)value);
        }

        #endregion
    }
}
