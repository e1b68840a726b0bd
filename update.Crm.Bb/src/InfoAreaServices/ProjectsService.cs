using System;
using System.Collections.Generic;
using System.Linq;

using update.Lib;
using update.Crm.Collections;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.InfoAreaServices;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;


namespace update.Crm.Bb.InfoAreaServices
{
	// ----------------------------------------------------------------------------------
	// Info area service for info area "OJ" (Projects).
	[InfoAreaService("OJ")]
	public class ProjectsService : InfoAreaServiceBase, IExternalKeyInfoArea, IRelatedBusinessObjectInfoArea
	{
		public ProjectsService(IServiceLocator service, string infoAreaId) : base(service, infoAreaId)
		{
		}

		/// <CodeAnalysis Message="This type implements the default constructor because this is the behavior required by the appFramwork." Rule="ReviewUnusedParameters" Category="Microsoft.Design"/>
		public ProjectsService(IServiceLocator service) : this(service, "OJ")
		{
		}

		public string ExternalKeyInfoAreaId
		{
			// External keys for projects are held in info area "XO".
			get { return "XO"; }
		}

		public ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options)
		{
			Requires.NotNull(bo, "bo");
			RecordUid uidParent = bo.Uid;
			// A new, unsaved object has no valid uid and cannot serve as the link source.
			if (!uidParent.IsValid)
				throw new InvalidOperationException("A valid record uid must be set on the business object in order to used method 'FindRelated'.");

			// Build a query
			QueryCommand query = new QueryCommand();
			// Paging and catalog encoding are passed through from the caller unchanged.
			query.CatalogValueEncoding = options.CatalogValueEncoding;
			query.MaxRows = options.MaxRows;
			query.SkipRows = options.SkipRows;
			query.Links = new IBusinessObjectLink[] { bo.AsLink() };

			// Our result is the query linked to the parent record
			// linked into info area OB
			query.Statement.From("OB").With(options.InfoAreaId).As("related").Select(options.OutputFields);

			// The view exposes only the "related" rows, so the alias must match the one given in
			// the query.
			return new ResultSetListView(query.Execute(Services), "related");
		}

		public IBusinessObject ReadRelatedBusinessObject(RecordId recordId, FindRelatedOptions options)
		{
			// Always throws; callers must go through FindRelated.
			throw new NotSupportedException();
		}

	}
}
