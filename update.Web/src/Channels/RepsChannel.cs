using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using update.Configuration.Extensions;
using update.Crm;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Crm.Formats;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Caching;
using update.Lib.Extensions;
using update.Web.Extensions;

namespace update.Web.Channels
{
	[Channel]
	public class RepsChannel : Channel
	{
		private static IQueryStatement LoadFilter(IServiceLocator services, string filterName)
		{
			if (string.IsNullOrEmpty(filterName))
			{
				return null;
			}

			var includeCondition = services.Get<global::update.Configuration.Contracts.IConfigurationSession>()
				.GetUnit<global::update.Configuration.Contracts.Filter>(
					"ID", filterName, global::update.Configuration.Contracts.UnitLookupScope.CurrentAndParent);

			if (includeCondition == null)
			{
				return null;
			}

			return QueryDefinitionAdapter.ToQueryCommand(
				services, includeCondition).Statement;
		}

		[ChannelMethod]
		[CacheOutput(ClientTimeSpan = 60 * 60, ServerTimeSpan = 60 * 60, Private = true, MustRevalidate = true)]
		public void Read(IChannelWriter writer, int repId, ReadRepsOptions options)
		{
			var reps = Services.Get<IRepsService>().Read(repId, options);
			if (reps == null)
			{
				writer.WriteNull("reps");
				return;
			}

			new[] { reps }.Feed(writer, "reps");
		}

		[ChannelMethod]
		[CacheOutput(ClientTimeSpan = 60 * 60, ServerTimeSpan = 60 * 60, Private = true, MustRevalidate = true)]
		public void ReadMany(IChannelWriter writer, int[] repIds, ReadRepsOptions options)
		{
			var reps = Services.Get<IRepsService>();
			var readReps = new List<IRepDescriptorBase>();
			foreach (var repid in repIds)
			{
				var repDescriptor = reps.Read(repid, options);
				if (repDescriptor != null)
				{
					readReps.Add(repDescriptor);
				}
			}

			readReps.Feed(writer, "reps");
		}

		[ChannelMethod]
		public void Find(IChannelWriter writer, FindRepsOptions options)
		{
			var repsService = Services.Get<IRepsService>();
			options.QueryStatement = LoadFilter(Services, options.FilterName);
			repsService.Find(options).Values.Feed(writer, "reps");
		}

		[ChannelMethod]
		public void FindByName(IChannelWriter writer, string name, FindRepsOptions options)
		{
			var repsService = Services.Get<IRepsService>();
			options.QueryStatement = LoadFilter(Services, options.FilterName);
			repsService.FindByName(name, options).Values.Feed(writer, "reps");
		}

		[ChannelMethod]
		public void FindGroupMembers(IChannelWriter writer, int repGroupId, FindRepGroupMembersOptions options)
		{
			var repsService = Services.Get<IRepsService>();
			options.QueryStatement = LoadFilter(Services, options.FilterName);
			repsService.FindGroupMembers(repGroupId, options)
				.Values.Feed(writer, "reps");
		}

		[ChannelMethod]
		public void FindSuperiors(IChannelWriter writer, FindRepsSuperiorOptions options)
		{
			var repsService = Services.Get<IRepsService>();
			options.QueryStatement = LoadFilter(Services, options.FilterName);
			repsService.FindSuperiors(options).Values.Feed(writer, "reps");
		}

		[ChannelMethod]
		public void FindSubordinatesOf(IChannelWriter writer, int[] repIds, FindRepsSubordinateOptions options)
		{
			var repsService = Services.Get<IRepsService>();
			options.QueryStatement = LoadFilter(Services, options.FilterName);
			repsService.FindSubordinatesOf(repIds, options)
				.Values.Feed(writer, "reps");
		}

		[ChannelMethod]
		public void GetGroupsOf(IChannelWriter writer, int[] repIds, ReadRepsOptions options)
		{
			var reps = Services.Get<IRepsService>();

			writer.WriteElementStart("groups");
			foreach (var repid in repIds)
			{
				var groupids = reps.GetGroupIdsOf(repid);
				writer.WriteArrayStart(repid.ToString(NumberFormatInfo.InvariantInfo));
				if (groupids != null)
				{
					foreach (var groupid in groupids)
					{
						var group = reps.Read(groupid, options);
						if (group != null)
						{
							group.Feed(writer, "RepDescriptorBase");
						}
					}
				}
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}

		[XmlType("Web.FindRepsOptions")]
		[XmlRoot("Web.FindRepsOptions")]
		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class FindRepsOptions : global::update.Crm.Contracts.Services.FindRepsOptions
		{
			public string FilterName
			{
				get;
				set;
			}
		}

		[XmlType("Web.FindRepGroupMembersOptions")]
		[XmlRoot("Web.FindRepGroupMembersOptions")]
		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class FindRepGroupMembersOptions : global::update.Crm.Contracts.Services.FindRepGroupMembersOptions
		{
			public string FilterName
			{
				get;
				set;
			}
		}

		[XmlType("Web.FindRepsSuperiorOptions")]
		[XmlRoot("Web.FindRepsSuperiorOptions")]
		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class FindRepsSuperiorOptions : global::update.Crm.Contracts.Services.FindRepsSuperiorOptions
		{
			public string FilterName
			{
				get;
				set;
			}
		}

		[XmlType("Web.FindRepsSubordinateOptions")]
		[XmlRoot("Web.FindRepsSubordinateOptions")]
		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class FindRepsSubordinateOptions : global::update.Crm.Contracts.Services.FindRepsSubordinateOptions
		{
			public string FilterName
			{
				get;
				set;
			}
		}

		#region GetRepSets

		[ChannelMethod]
		[CacheOutput(ClientTimeSpan = 60 * 60, ServerTimeSpan = 60 * 60, Private = true, MustRevalidate = true)]
		public void GetRepSets(IChannelWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			var repSets = RepSets.Create(Services);

			writer.WriteArrayStart("repSets");

			foreach (var repSet in repSets.Items)
			{
				repSet.Feed(writer);
			}

			writer.WriteArrayEnd();
		}

		[ChannelMethod]
		public void SaveRepSet(IChannelWriter writer, RepSet repSet)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (repSet == null)
			{
				throw new ArgumentNullException("repSet");
			}

			var repSets = RepSets.Create(Services);
			repSets.AddOrUpdate(repSet);
			repSets.Save();

			repSet.Feed(writer);
		}

		[ChannelMethod]
		public void DeleteRepSet(IChannelWriter writer, string repSetName)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (repSetName == null)
			{
				throw new ArgumentNullException("repSetName");
			}

			var repSets = RepSets.Create(Services);
			var success = repSets.RemoveByName(repSetName);
			if (success)
			{
				repSets.Save();
			}

			writer.Write("success", success);
		}

		#endregion GetRepSets

		[ChannelMethod]
		public void GetRepIdsForRecord(IChannelWriter writer, string infoAreaId, RecordId recordId)
		{
			var reps = Services.Get<IRepsService>();

			var repIds = reps.GetRepIds(RecordUid.From(infoAreaId, recordId));

			writer.WriteArrayStart("RepIds");
			if (repIds != null)
			{
				foreach (var repId in repIds)
				{
					writer.Write(repId.FormatId());
				}
			}
			writer.WriteArrayEnd();
		}

		[ChannelMethod]
		[Obsolete("Use 'GetValidWorkingTimes' instead.")]
		public void GetWorkingTimes(IChannelWriter writer, int[] repIds)
		{
			if (repIds == null)
			{
				throw new ArgumentNullException("repIds");
			}

			var reps = Services.Get<IRepsService>();
			var converter = Services.Get<ITypeConverter>();

			writer.WriteArrayStart("workingTimes");
			foreach (var repId in repIds)
			{
				var result = reps.GetWorkingTimes(repId);
				if (result != null)
				{
					result.Feed(writer, converter);
				}
			}
			writer.WriteArrayEnd();
		}

		[ChannelMethod]
		public void GetValidWorkingTimes(
			IChannelWriter writer, int[] repIds,
			TimeSpan defaultStart, TimeSpan defaultEnd)
		{
			if (repIds == null)
			{
				throw new ArgumentNullException("repIds");
			}

			var reps = Services.Get<IRepsService>();
			var converter = Services.Get<ITypeConverter>();

			writer.WriteArrayStart("workingTimes");
			foreach (var repId in repIds)
			{
				var result = reps.GetWorkingTimes(repId);
				if (result != null)
				{
					result.Feed(writer, converter, day =>
					reps.ValidateWorkingTimes(day, defaultStart, defaultEnd));
				}
			}
			writer.WriteArrayEnd();
		}
	}
}
