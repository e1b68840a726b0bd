/*
 * Builds an info area schema whose field list is derived from a parent info area schema. Create
 * stores the parent, copies its virtual-area flags and then runs the base initialisation.
 * CreateFields sorts the parent's fields into static and custom ones. It asks the session's data
 * model for details of the static ones and wraps each in a DynamicFieldSchema, attaches link
 * schemas to reference fields, and has the parent build the custom field schemas when it manages
 * custom fields. OnPostCreateFields then makes every field that derives from FieldSchemaBase
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Schema.Dynamic
{
    internal class DynamicInfoAreaSchema : InfoAreaSchemaBase
    {
        private IInfoAreaSchema _parent;

        public DynamicInfoAreaSchema(IServiceLocator services, IDatabaseSchema databaseSchema) : base(services, databaseSchema)
        {
        }

        public override int ToFieldId(string fieldName)
        {
            // Field names resolve against the parent whenever one is set, so a name maps to the
            // parent's field id rather than one computed here.
            return Parent == null ? base.ToFieldId(fieldName) : Parent.ToFieldId(fieldName);
        }

        /// <summary>
        /// Initializes this schema from the specified data model info area and its parent info area schema.
        /// </summary>
        public void Create(IDataModelInfoArea dataModelInfoArea, IInfoAreaSchema parentSchema)
        {
            if (parentSchema == null) throw new ArgumentNullException(nameof(parentSchema));

            // The parent and the virtual-area flags are set before base.Create so they are already
            // in place while the base initialisation runs.
            _parent = parentSchema;
            IsVirtualInfoArea = parentSchema.IsVirtualInfoArea;
            HasVirtualInfoAreas = parentSchema.HasVirtualInfoAreas;
            base.Create(dataModelInfoArea);
        }

        protected IInfoAreaSchema Parent => _parent;

        protected override void OnPostCreateFields()
        {
            base.OnPostCreateFields();

            foreach (var field in Fields)
            {
                // Fields of any other type are left writable.
                var readonlyField = field as FieldSchemaBase;
                readonlyField?.SetReadOnly(true);
            }
        }

        protected override void CreateFields()
        {
            // A CrmBaseException passes through unchanged; any other exception is wrapped in a
            // SchemaException that names this info area's id.
            try
            {
                // Field details come from the session's data model for this schema's base info
                // area index, not from the parent schema.
                var infoArea = this.Services.Get<ISession>().DataModel.GetInfoArea(this.BaseInfoAreaIndex());
                
                List<int> staticFieldIdList = null;
                List<int> customFieldIdList = null;

                // Both lists are created only on first use, so a null list later means the parent
                // had no field of that kind; custom fields are told apart by Category alone.
                foreach (var fieldSchema in Parent.Fields)
                {
                    if (FieldCategory.CustomField == fieldSchema.Category)
                    {
                        if (customFieldIdList == null) customFieldIdList = new List<int>();
                        customFieldIdList.Add(fieldSchema.FieldId);
                        continue;
                    }
                    if (staticFieldIdList == null) staticFieldIdList = new List<int>();
                    staticFieldIdList.Add(fieldSchema.FieldId);
                }

                if (staticFieldIdList != null)
                {
                    // All static ids go to the data model in one call; for example, a parent with
                    // static fields 1 and 2 leads to a single GetFieldDetails call for [1, 2].
                    var details = infoArea.GetFieldDetails(staticFieldIdList.ToArray());
                    foreach (var detail in details)
                    {
                        Add(CreateFieldSchema(infoArea, detail));
                    }
                }

                // Runs after the static fields are added so the lookup below can find them; custom
                // fields are added afterwards and receive no link here.
                var referenceFields = infoArea.GetReferenceFields();
                if (referenceFields != null)
                {
                    foreach (var field in referenceFields)
                    {
                        // Only fields held as DynamicFieldSchema get the link; a reference field
                        // of any other schema type is skipped.
                        if (this[field.FieldId] is DynamicFieldSchema fieldSchema)
                        {
                            fieldSchema.Link = LinkFieldSchema.Create(field);
                        }
                    }
                }

                if (customFieldIdList == null) return;
                // Custom fields are skipped entirely unless the parent implements
                // ICustomFieldManager.
                if (!(Parent is ICustomFieldManager customFieldManager)) return;

                foreach (var fieldId in customFieldIdList)
                {
                    ICustomField customField = customFieldManager.GetCustomField(fieldId);
                    var fieldSchema = customField.CreateDynamicFieldSchema(Services);
                    Add(fieldSchema);
                }
            }
            catch (CrmBaseException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new SchemaException(string.Format(CultureInfo.CurrentCulture, "Failed to create field schemata for info area '{0}'.", InfoAreaId), e);
            }
        }

        protected virtual IFieldSchema CreateFieldSchema(IDataModelInfoArea infoArea, DataModelFieldDetails details)
        {
            // Override point for derived schemas that need another field schema type; the default
            // fills a DynamicFieldSchema from the data model details.
            var schema = new DynamicFieldSchema(this.Services);
            schema.From(DatabaseSchema, InfoAreaId, infoArea, details);
            return schema;
        }
    }
}
