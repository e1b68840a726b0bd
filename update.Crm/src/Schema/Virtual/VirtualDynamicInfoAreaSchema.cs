/*
 * Dynamic info-area schema for a virtual info area. It marks itself virtual and sets the base
 * field id of each field to -1 when the area is vertical. On creation, when built from a
 * VirtualDataModelInfoArea, it sets Base to the database schema entry of the underlying base info
 * area.
 */
using JetBrains.Annotations;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Schema.Dynamic;
using update.Lib.Contracts.Services;

namespace update.Crm.Schema.Virtual
{
	internal sealed class VirtualDynamicInfoAreaSchema : DynamicInfoAreaSchema, IVirtualInfoAreaSchema
	{
		private readonly VirtualInfoArea _virtualInfoArea;

		public VirtualDynamicInfoAreaSchema(IServiceLocator services, IDatabaseSchema databaseSchema, VirtualInfoArea virtualInfoArea)
			: base(services, databaseSchema)
		{
			_virtualInfoArea = virtualInfoArea;
			IsVirtualInfoArea = true;
		}

		public VirtualInfoArea VirtualInfoArea => _virtualInfoArea;

		protected override IFieldSchema CreateFieldSchema(IDataModelInfoArea infoArea, DataModelFieldDetails details)
		{
			var fieldSchema = base.CreateFieldSchema(infoArea, details);
			if (_virtualInfoArea.IsVerticalInfoArea)
				fieldSchema.FieldIdBase = -1;
			return fieldSchema;
		}

		protected override void OnCreate(IDataModelInfoArea dataModelInfoArea)
		{
			base.OnCreate(dataModelInfoArea);

			// Only a VirtualDataModelInfoArea carries a base model; for any other model Base stays
			// as the base class left it.
			var dataModel = dataModelInfoArea as VirtualDataModelInfoArea;
			if (dataModel != null)
				Base = DatabaseSchema[dataModel.BaseDataModel.InfoAreaId];
		}
	}
}
