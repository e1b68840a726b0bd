/*
 * Builds the query behind a favorites link rather than a link object: BuildLink returns null, and
 * BuildQueryNode queries info area "FV" for rows whose field 4006 equals the linked record's base
 * info area id. The filter is narrowed by application type when the application maps to a field,
 * and by the current user's rep id when a user is present.
 */
using System;

using update.Lib;
using update.Lib.Contracts;

using update.Crm.Contracts.Links;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Data;

using update.Crm.Data;
using update.Crm.Filters;
using update.Crm.Lib;
using update.Crm.Schema;

namespace update.Crm.Links {
	[Export(Name = "Link/*/$Favorites")]
	class FavoritesLinkBuilder: IQueryLinkBuilder {
		#region IQueryLinkBuilder Members

		IBusinessObjectLink IQueryLinkBuilder.BuildLink(IInfoAreaService infoArea, IBusinessObjectLink link) { return null; }
		IQueryNode IQueryLinkBuilder.BuildQueryNode(IInfoAreaService infoArea, IBusinessObjectLink link) {
			IFilterNode filter = Filter.Equals(4006, link.Uid.InfoAreaId.ToBaseInfoAreaId());

			var session = infoArea.Session;
			var typeConverter = session.TypeConverter;
			var applicationType = typeConverter.ToString(true);
			var applicationTypeFieldId = session.Application.ApplicationType.ApplicationTypeToFieldId();
			// A negative field id means the application type has no field, so the filter stays
			// unnarrowed.
			if(applicationTypeFieldId >= 0) {
				var applicationTypeFilter = Filter.Equals(applicationTypeFieldId, applicationType);
				filter = Filter.Combine(BooleanOperator.And, filter, applicationTypeFilter);
			}
			if(session.User != null) { filter = Filter.Combine(BooleanOperator.And, filter, Filter.Equals(0, Filter.Value(session.User.RepId))); }

			return new QueryNode {
				InfoAreaId = "FV",
				Filter = filter
			};
		}
		#endregion
	} // class FavoritesLinkBuilder
} // namespace update.Crm.Links
