using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

namespace update.Web.Channels
{
	[Channel]
	public class ResourcePlanningChannel : Channel
	{
		private static readonly GetUtilizationOptions _defaultUtilizationOptions =
			new GetUtilizationOptions();

		[ChannelMethod]
		[Obsolete("Should not be used since eventual filters are not applied for the item. Use method 'GetUtilization' instead and provide the single uid you want to read in the options object.")]
		public void GetUtilizationItem(IChannelWriter writer, RecordUid uid, GetUtilizationItemOptions options)
		{				
			options = options ?? _defaultUtilizationOptions;

			var readOptions = new ReadSourceUtilizationOptions
			{
				ReadTicketUid = options.ReadTicketUid,
				ReadTicketUidOptions = options.ReadTicketUidOptions,
				ParentInfoAreaIds = options.ParentInfoAreaIds,
				TableCaptionPostfix = options.TableCaptionPostfix,
				SortFields = options.SortFields
			};

			var item = PlanningService.ReadItem(uid, readOptions);

			if (item != null)
				item.Feed(writer);
		}


		[ChannelMethod]
		public void GetUtilization(IChannelWriter writer, GetUtilizationOptions options)
		{			
			options = options ?? _defaultUtilizationOptions;

			var readOptions = new ReadSourceUtilizationOptions
			{
				Days = options.Days,
				Range = options.Range,
				FilterSet = options.FilterSet,
				RepIds = options.RepIds,
				ReadTicketUid = options.ReadTicketUid,
				ReadTicketUidOptions = options.ReadTicketUidOptions,
				InfoAreaIds = options.InfoAreaIds,
				ParentInfoAreaIds = options.ParentInfoAreaIds,
				TableCaptionPostfix = options.TableCaptionPostfix,
				ParentUid = options.ParentUid,
				Uid = options.Uid,
				FixedFilterNames = options.FixedFilterNames,
				SortFields = options.SortFields
			};

			if (readOptions.Range != null)
				readOptions.Range.End = readOptions.Range.End.AddDays(1);

			var items = PlanningService.ReadItems(readOptions);

			items.Feed(writer);
		}

		[ChannelMethod]
		public void GetRepsGroupByValues(IChannelWriter writer, GetRepsGroupByOptions options)
		{
			if(options == null)
				throw new ArgumentNullException(nameof(options), "Options must not be null!");

			if(options.RepIds == null)
				throw new ArgumentNullException(nameof(options), "RepIds array must not be null!");

			if(options.GroupBy == null)
				throw new ArgumentNullException(nameof(options), "GroupBy must not be null!");

			var readOptions = new ReadRepsGroupByOptions
			{
				RepIds = options.RepIds,
				GroupBy = options.GroupBy
			};

			var reps = PlanningService.ReadRepsGroupByValues(readOptions).Reps;

			reps.Feed(writer);
		}

		private IResourcePlanningService PlanningService
		{
			get { return Services.Get<IResourcePlanningService>(); }
		}

		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class GetUtilizationItemOptions
		{
			public bool ReadTicketUid { get; set; }

			public Dictionary<string, ReadUtilizationItemRootTicketOptions> ReadTicketUidOptions { get; set; }

			public string[] ParentInfoAreaIds { get; set; }

			public string TableCaptionPostfix { get; set; }

			public FieldUid[] SortFields { get; set; }
		}

		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class GetUtilizationOptions : GetUtilizationItemOptions
		{
			public DateTime[] Days { get; set; }

			public DateTimeInterval Range { get; set; }

			public int[] RepIds { get; set; }

			public FilterSet FilterSet { get; set; }

			public string[] InfoAreaIds { get; set; }

			public RecordUid ParentUid { get; set; }

			public RecordUid Uid { get; set; }

			public string[] FixedFilterNames { get; set; }
		}

		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class GetRepsGroupByOptions
		{
			public int[] RepIds { get; set; }

			public GroupByField GroupBy { get; set; }
		}
	}
}
