/*
 * Presents a virtual info area as a data-model info area by wrapping the base info area's model.
 * Field, key, link, rights and trigger queries all forward to the base, so a virtual area has the
 * same structure as the area it maps onto. Its id and index come from the virtual definition, and
 * so do its label, XML name, base id and vertical flags where the definition sets them. Schema
 * code can thus build a virtual area's schema from the base structure under the virtual area's own
 * id and index.
 */
using JetBrains.Annotations;
using update.Crm.Core.Contracts;

namespace update.Crm.Schema.Virtual
{
	internal sealed class VirtualDataModelInfoArea : IDataModelInfoArea
	{
		private readonly IDataModelInfoArea _base;
		private readonly int _infoAreaIndex;

		private readonly VirtualInfoArea _virtual;

		internal VirtualDataModelInfoArea(int infoAreaIndex, [NotNull]VirtualInfoArea @virtual, [NotNull]IDataModelInfoArea @base)
		{
			_infoAreaIndex = infoAreaIndex;
			_virtual = @virtual;
			_base = @base;
		}

		/// <summary>
		/// Exposed so that VirtualDynamicInfoAreaSchema can find the schema of the base area when
		/// it is created.
		/// </summary>
		internal IDataModelInfoArea BaseDataModel => _base;

		internal VirtualInfoArea Virtual => _virtual;

		#region IDataModelInfoArea Members

		public DataModelFieldDetails[] GetFieldDetails(int[] fieldIds)
		{
			return _base.GetFieldDetails(fieldIds);
		}

		public DataModelFieldDetails GetFieldDetails(int fieldId)
		{
			return _base.GetFieldDetails(fieldId);
		}

		public DataModelField[] GetFields()
		{
			return _base.GetFields();
		}

		public DataModelField[] GetFields(bool checkRights)
		{
			return _base.GetFields(checkRights);
		}

		public DataModelKey[] GetKeys()
		{
			return _base.GetKeys();
		}

		public DataModelLink[] GetLinks()
		{
			return _base.GetLinks();
		}

		public DataModelLink[] GetLinks(bool checkRights)
		{
			return _base.GetLinks(checkRights);
		}

		public DataModelLink[] GetLinks(int infoAreaIndex, bool checkRights)
		{
			return _base.GetLinks(infoAreaIndex, checkRights);
		}

		public DataModelLink[] GetLinks(int infoAreaIndex, int linkId, bool checkRights)
		{
			return _base.GetLinks(infoAreaIndex, linkId, checkRights);
		}

		public DataModelReferenceField[] GetReferenceFields()
		{
			return _base.GetReferenceFields();
		}

		public InfoAreaRights GetRights()
		{
			return _base.GetRights();
		}

		public DataModelTriggerFields GetTriggerFields(DataModelGetTriggerFieldsOptions options)
		{
			return _base.GetTriggerFields(options);
		}

		public bool HasPlausibilityTrigger => _base.HasPlausibilityTrigger;

		/// <summary>
		/// The virtual id, not the base id, so the area is addressed under its own name.
		/// </summary>
		public string InfoAreaId => _virtual.InfoAreaId;

		/// <summary>
		/// A vertical area reports no base id; any other area passes through the base model's
		/// value.
		/// </summary>
		public string InfoAreaIdBase => _virtual.IsVerticalInfoArea ? null : _base.InfoAreaIdBase;

		public int InfoAreaIndex => _infoAreaIndex;

		/// <summary>
		/// Falls back to the base label when the virtual Name is null or empty; the XML name below
		/// follows the same rule.
		/// </summary>
		public string InfoAreaLabel => string.IsNullOrEmpty(_virtual.Name) ? _base.InfoAreaLabel : _virtual.Name;

		public string InfoAreaXmlName => string.IsNullOrEmpty(_virtual.Name) ? _base.InfoAreaXmlName : _virtual.Name;

		/// <summary>
		/// For a vertical area the Client flag is removed from the base flags, so base flags Client
		/// plus another flag leave only the other flag; other areas keep the base flags unchanged.
		/// </summary>
		public InfoAreaVerticalTypes Vertical => _virtual.IsVerticalInfoArea ? (_base.Vertical & ~InfoAreaVerticalTypes.Client) : _base.Vertical;

		#endregion
	}
}
