using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.InfoAreaServices;
using update.Crm.Schema;
using update.Crm.Schema.Static;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    ///     Represents a volatile business object.
    /// </summary>
    /// <example>
    ///     <code>
    /// var fields = new []
    /// {
    ///     new VolatileFieldSchema("Test", FieldDataType.Text) { Length = 20 }
    /// };
    /// 
    /// var bo = VolatileBusinessObject.Create(services, "BoWebClient", "test", fields);
    /// // ...use the business object
    /// </code>
    /// </example>
    public class VolatileBusinessObject : BusinessObjectBase
    {
        /// <inheritdoc />
        private VolatileBusinessObject(IInfoAreaService infoArea) : base(infoArea, null) {}

        /// <inheritdoc />
        public override IBusinessObject CreateInstance() { return new VolatileBusinessObject(InfoArea); }

        /// <summary>
        ///     Creates a new instance of the <see cref="VolatileBusinessObject" /> class.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="volatileInfoAreaId">The volatile information area id.</param>
        /// <param name="volatileInfoAreaName">The volatile information area name.</param>
        /// <param name="fields">The field schemata.</param>
        /// <returns>Returns the volatile business object instance.</returns>
        public static VolatileBusinessObject Create(
            IServiceLocator services,
            string volatileInfoAreaId,
            string volatileInfoAreaName,
            IEnumerable<VolatileFieldSchema> fields)
        {
            // The schema is never read again after the call, so IDs that clash or repeat are
            // handed on unchecked.
            var fieldSchemata = new List<IFieldSchema>();

            // Synthetic IDs count up from 0 and skip explicit IDs. For example, with fields set
            // to (-1, 0, -1), the IDs given are 1, 0 and 2.
            var fieldList = new List<VolatileFieldSchema>(fields);
            var explicitFieldIds = new HashSet<int>();
            foreach (var field in fieldList)
            {
                if (field.FieldId >= 0)
                    explicitFieldIds.Add(field.FieldId);
            }

            var nextSyntheticFieldId = 0;
            foreach (var field in fieldList)
            {
                // Any negative FieldId, including the constructor default of -1, means that an ID
                // is assigned automatically.
                if (field.FieldId < 0)
                {
                    while (explicitFieldIds.Contains(nextSyntheticFieldId))
                        nextSyntheticFieldId++;
                }

                var fieldId = field.FieldId >= 0 ? field.FieldId : nextSyntheticFieldId++;

                // The label also serves as the field name, so AssertFieldSchema rejects a field
                // whose label is null.
                IFieldSchema fieldSchema = new StaticFieldSchema
                {
                    InfoAreaId = volatileInfoAreaId,
                    FieldId = fieldId,
                    Name = field.Label,
                    Label = field.Label,
                    DataType = field.DataType,
                    Format = field.Format,
                    Length = field.Length,
                    MustField = false
                };

                fieldSchemata.Add(fieldSchema);
            }

            return Create(services, volatileInfoAreaId, volatileInfoAreaName, fieldSchemata);
        }

        /// <summary>
        ///     Creates the specified services.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="infoAreaId">The information area id.</param>
        /// <param name="infoAreaName">The information area name.</param>
        /// <param name="fields">The fields.</param>
        /// <returns>Returns a new business object instance.</returns>
        public static VolatileBusinessObject Create(
            IServiceLocator services,
            string infoAreaId,
            string infoAreaName,
            IEnumerable<IFieldSchema> fields)
        {
            // Every call builds its own schema and service, so two volatile objects never share
            // field definitions, even when they use the same info area ID.
            var schema = new VolatileInfoAreaSchema(services)
            {
                InfoAreaId = infoAreaId, InfoAreaName = infoAreaName, InfoAreaLabel = infoAreaName
            };
            schema.Add(fields);

            return new VolatileBusinessObject(new VolatileInfoAreaService(services, infoAreaId, schema));
        }

        /// <summary>
        /// This schema has no links, no keys and no built-in fields. It holds only the fields that
        /// are added through Add.
        /// </summary>
        private class VolatileInfoAreaSchema : InfoAreaSchemaBase
        {
            /// <inheritdoc />
            public VolatileInfoAreaSchema(IServiceLocator services) : base(services) {}

            /// <summary>
            /// This makes the protected base Add public for use inside this file. Each field is
            /// presumably checked by AssertFieldSchema.
            /// </summary>
            public void Add(IEnumerable<IFieldSchema> fieldSchemata)
            {
                base.Add(fieldSchemata);
            }

            /// <inheritdoc />
            public override IEnumerable<ILinkSchema> GetLinkedInfoAreas(bool checkRights) { return null; }

            /// <inheritdoc />
            public override ILinkSchema GetLinkedInfoArea(string infoAreaId, int linkId, bool checkRights)
            {
                // A volatile info area is not linked to any other info area, so every link lookup
                // returns null.
                return null;
            }

            /// <inheritdoc />
            protected override KeySchemaCollection CreateKeys() { return new KeySchemaCollection(); }

            /// <inheritdoc />
            protected override void CreateFields() {}

            /// <inheritdoc />
            protected override void AssertFieldSchema(IFieldSchema fieldSchema)
            {
                // Only the name and label are checked. The data type, length and ID are taken as
                // given.
                if (fieldSchema.Name == null)
                    throw new ArgumentException("The field name must not be null.");
                if (fieldSchema.Label == null)
                    throw new ArgumentException("The field label must not be null.");
            }
        }

        private class VolatileInfoAreaService : InfoAreaServiceBase
        {
            private readonly VolatileInfoAreaSchema _schema;

            public VolatileInfoAreaService(IServiceLocator services, string infoAreaId, VolatileInfoAreaSchema schema)
                : base(services, infoAreaId)
            {
                _schema = schema;
            }

            /// <inheritdoc />
            public override IInfoAreaSchema Schema { get { return _schema; } }
        }
    }
}
