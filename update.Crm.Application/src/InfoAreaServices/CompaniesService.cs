/*
 * Company service that resolves a composite field alias, names XFields as its external key info
 * area, and finds related records by delegating to the CompanyPersons service.
 */
namespace update.Crm.InfoAreaServices
{
	using update.Crm.BusinessObjects;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Schema;
	using update.Crm.Schema;
	using update.Crm.Extensions;
	using System.Collections.Generic;
	using System.Linq;

	[InfoAreaService(InfoAreaIds.Companies)]
	public class CompaniesService : InfoAreaServiceBase, IExternalKeyInfoArea, IRelatedBusinessObjectInfoArea
	{
		public CompaniesService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
			: base(service, infoAreaId)
		{ }
		public CompaniesService(update.Lib.Contracts.Services.IServiceLocator service)
			: this(service, InfoAreaIds.Companies)
		{ }

		#region Overrides of InfoAreaBase

		/// <summary>
		/// "$CompanyFieldIds" expands to the ids of fields CoGrp and CoNo; every other alias goes
		/// to the base resolver.
		/// </summary>
		protected override System.Collections.Generic.IEnumerable<int> ResolveFieldIds(string fieldAlias)
		{
			if (fieldAlias == "$CompanyFieldIds")
			{
				return ToFieldIds(new[] { "CoGrp", "CoNo" });
			}

			return base.ResolveFieldIds(fieldAlias);
		}

		#endregion

		#region Implementation of IExternalKeyInfoArea

		public virtual string ExternalKeyInfoAreaId { get { return InfoAreaIds.XFields; } }
		#endregion

		#region Implementation of IRelatedBusinessObjectInfoArea

		/// <summary>
		/// Returns an empty list when the CompanyPersons service is absent or does not implement
		/// IRelatedBusinessObjectInfoArea, so callers can enumerate the result without a null
		/// check.
		/// </summary>
		public ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options)
		{
			var service = this.Services.GetInfoAreaService(InfoAreaIds.CompanyPersons) as IRelatedBusinessObjectInfoArea;
			if (service == null)
			{
				return new List<IBusinessObject>();
			}
			return service.FindRelated(bo, options);
		}

		/// <summary>
		/// Wraps the record id in a BusinessObject of this info area and returns the first related
		/// record, or null if there is none.
		/// </summary>
		public IBusinessObject ReadRelatedBusinessObject(Contracts.RecordId recordId, FindRelatedOptions options)
		{
			return FindRelated(new BusinessObject(this, recordId), options).FirstOrDefault();
		}

		#endregion
	}
}
