/*
 * Writes a search view as one element named "searchAndList" that contains the nested
 * search-and-list configuration, header names, applicable default values, an optional related view
 * and an optional link. Defaults are filtered so that only applicable ones appear, and each
 * default omits its important flag when false.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Web.Extensions;
using update.Crm.Contracts.Views;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	static class SearchViewExtensions
	{
		public static void Feed(this SearchView view, IChannelWriter writer)
		{
			writer.WriteElementStart("searchAndList");
			if (view.SearchAndList != null)
				view.SearchAndList.Feed(writer);
			writer.WriteIfNotNull("resultHeaderName", view.ResultHeaderName);
			writer.WriteIfNotNull("multiSelectMenuName", view.MultiSelectMenuName);
			// If Defaults is null, the collection overload returns without writing, so no defaults
			// array appears.
			view.Defaults.Feed(writer);
			if (view.RelatedViewHeaderName != null)
			{
				// The related view is written as its own element holding only the header name.
				writer.WriteElementStart("relatedView");
				writer.Write("headerName", view.RelatedViewHeaderName);
				writer.WriteElementEnd();
			}
			if (view.Link != null)
				view.Link.Feed(writer);
			writer.WriteElementEnd();
		}

		public static void Feed(this IEnumerable<SearchDefaultValue> values, IChannelWriter writer)
		{
			if (values == null)
				return;

			writer.WriteArrayStart("defaults");
			// Only applicable defaults are written, so if none apply the result is an empty
			// defaults array.
			foreach (var value in values.Where(value => value.IsApplicable))
				value.Feed(writer);
			writer.WriteArrayEnd();
		}

		public static void Feed(this SearchDefaultValue value, IChannelWriter writer)
		{
			writer.WriteElementStart("defaultValue");
			writer.Write("infoAreaId", value.InfoAreaId);
			writer.Write("fieldId", value.FieldId);
			writer.Write("value", value.Value);
			writer.Write("isFixed", value.IsFixed);
			writer.Write("compareOperator", value.CompareOperator);
			// important appears only when true, so a missing flag means false.
			if (value.Important)
				writer.Write("important", value.Important);
			writer.WriteElementEnd();
		}
	}
}
