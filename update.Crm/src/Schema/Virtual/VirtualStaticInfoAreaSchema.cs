/*
 * Builds the static schema of a virtual info area: it is marked as virtual and keeps a link to its
 * base schema. Fields of a vertical virtual area get FieldIdBase -1. When the data model is a
 * VirtualDataModelInfoArea, Base is resolved again from the database schema during creation.
 */
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Schema.Static;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Schema.Virtual
{
    internal sealed class VirtualStaticInfoAreaSchema : StaticInfoAreaSchema, IVirtualInfoAreaSchema
    {
        private readonly VirtualInfoArea _virtualInfoArea;

        public VirtualStaticInfoAreaSchema(IServiceLocator services, IDatabaseSchema databaseSchema, VirtualInfoArea virtualInfoArea,
            IInfoAreaSchema baseSchema)
            : base(services, databaseSchema)
        {
            _virtualInfoArea = virtualInfoArea;
            IsVirtualInfoArea = true;
            Base = baseSchema;
        }

        public VirtualInfoArea VirtualInfoArea
        {
            get { return _virtualInfoArea; }
        }

        protected override IFieldSchema CreateFieldSchema(IDataModelInfoArea infoArea, DataModelFieldDetails details)
        {
            IFieldSchema fieldSchema = base.CreateFieldSchema(infoArea, details);
            if (_virtualInfoArea.IsVerticalInfoArea)
            {
                // Fields of vertical virtual areas are given no base field id, marked as -1.
                fieldSchema.FieldIdBase = -1;
            }
            return fieldSchema;
        }

        protected override void OnCreate(IDataModelInfoArea dataModelInfoArea)
        {
            base.OnCreate(dataModelInfoArea);
            var basedOnIa = dataModelInfoArea as VirtualDataModelInfoArea;
            if (basedOnIa != null)
            {
                // Replaces the base schema passed to the constructor with the one the database
                // schema holds for the wrapped base data model's id.
                Base = DatabaseSchema[basedOnIa.BaseDataModel.InfoAreaId];
            }
        }
    }
}
