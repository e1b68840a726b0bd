/*
 * Holds what is sent when a record is picked in a record selector, and builds an action to
 * recordselector/select with target #nowhere by default. The constructor taking
 * RecordSelectorOptions throws ArgumentNullException on null and copies the name, target prefix,
 * target link id and clear values. It leaves Uid unset.
 */
using System;
using update.Crm.Contracts;
using update.Lib.Contracts.Annotations;
using update.Mobile.Extensions;

namespace update.Mobile.Models.Search
{
	public class RecordSelectorSelectOptions
	{
		public RecordSelectorSelectOptions()
		{
		}

		public RecordSelectorSelectOptions( [NotNull] RecordSelectorOptions options )
		{
			if ( options == null )
			{
				throw new ArgumentNullException("options");
			}
			Name = options.Name;
			TargetPrefix = options.TargetPrefix;
			TargetLinkId = options.TargetLinkId;
			ClearValues = options.ClearValues;
		}

		public RecordUid? Uid { get; set; }
		public string TargetPrefix { get; set; }
		public int TargetLinkId { get; set; }
		public string[] ClearValues { get; set; }
		public string Name { get; set; }

		public virtual UrlAction ToAction( string href = "recordselector/select" )
		{
			var result = new UrlAction
			{
				Url = href,
				Target = "#nowhere"
			};
			var a = result.Arguments;
			// A uid argument is only added when a uid has been set.
			if ( Uid.HasValue )
			{
				a.AddIfNotNull( "uid", Uid.Value );
			}
			a.AddIfNotNullOrEmpty("name", Name);
			a.AddIfNotNullOrEmpty("targetPrefix", TargetPrefix);
			a.AddIfNotNull("clearValues", ClearValues);
			a.AddIfNotNull("targetLinkId", TargetLinkId);

			return result;
		}
	}
}
