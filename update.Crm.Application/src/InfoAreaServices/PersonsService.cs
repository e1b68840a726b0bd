/*
 * Person service that names "XP" as its external key info area, resolves "$PersonFieldIds" to
 * company and person key fields, and delegates related lookups to the CompanyPersons service. It
 * also rewrites links on each new-record command it creates. Before such a command runs, each link
 * to a person is replaced by a link to that person's "$Parent" record.
 */
namespace update.Crm.InfoAreaServices
{
	using update.Crm.BusinessObjects;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Schema;
	using update.Crm.Core.Contracts;
	using update.Crm.Extensions;
	using update.Crm.Schema;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	[InfoAreaService(InfoAreaIds.Persons)]
	public class PersonsService : InfoAreaServiceBase, IExternalKeyInfoArea, IRelatedBusinessObjectInfoArea
	{
		public const int LinkIdRep = 1;

		public PersonsService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
			: base(service, infoAreaId)
		{ }
		public PersonsService(update.Lib.Contracts.Services.IServiceLocator service)
			: this(service, InfoAreaIds.Persons)
		{ }

		#region Implementation of IExternalKeyInfoArea

		public virtual string ExternalKeyInfoAreaId { get { return "XP"; } }
		#endregion

		#region Implementation of IRelatedBusinessObjectInfoArea

		/// <summary>
		/// Returns an empty list when the CompanyPersons service is missing or does not implement
		/// IRelatedBusinessObjectInfoArea.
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

		public IBusinessObject ReadRelatedBusinessObject(Contracts.RecordId recordId, FindRelatedOptions options)
		{
			return FindRelated(new BusinessObject(this, recordId), options).FirstOrDefault();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Only INewCommand instances get the PreExecute handler; every command still passes
		/// through the base hook.
		/// </summary>
		protected override IInfoAreaCommand OnCommandCreated(IInfoAreaCommand command)
		{
			if (command is INewCommand)
				command.PreExecute += OnCommandNewPreExecute;
			return base.OnCommandCreated(command);
		}

		/// <summary>
		/// "$PersonFieldIds" expands to CoGrp, CoNo, PeGrp and PeNo in that order; other aliases go
		/// to the base resolver.
		/// </summary>
		protected override System.Collections.Generic.IEnumerable<int> ResolveFieldIds(string fieldAlias)
		{
			if (fieldAlias == "$PersonFieldIds")
			{
				return ToFieldIds(new[] { "CoGrp", "CoNo", "PeGrp", "PeNo" });
			}

			return base.ResolveFieldIds(fieldAlias);
		}

		#endregion

		#region Non-public members

		/// <summary>
		/// Edits the command's Links list in place, by index. A person whose "$Parent" lookup gives
		/// an invalid uid keeps its person link. Links to other info areas are left as they are,
		/// and a null list is skipped.
		/// </summary>
		void OnCommandNewPreExecute(object sender, EventArgs e)
		{
			var links = ((INewCommand)sender).Links;
			if (links == null)
			{
				return;
			}

			for (var i = 0; i < links.Count; ++i)
			{
				var link = links[i];

				var isPerson = link.Uid.InfoAreaId == InfoAreaIds.Persons;
				if (!isPerson)
				{
					continue;
				}

				var companyUid = this.GetLinkedRecord(link.Uid.RecordId, "$Parent");
				if (!companyUid.IsValid)
				{
					continue;
				}

				links[i] = companyUid.AsLink();
			}
		}

		#endregion
	}
}
