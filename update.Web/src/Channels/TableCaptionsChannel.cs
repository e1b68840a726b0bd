using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Lib.Extensions;
using update.Web.Extensions;

namespace update.Web.Channels
{
	[Channel]
	public class TableCaptionsChannel : Channel
	{
		[ChannelMethod]
		[CacheOutput(ClientTimeSpan = 60 * 60, ServerTimeSpan = 60 * 60, Private = true,
			MustRevalidate = true, NoCache = true)]
		public void ReadBatch(IChannelWriter writer, ReadTableCaptionsBatchRequest request)
		{
			var moreRowsExist = false;

			writer.WriteArrayStart("items");
			
			if (request != null && request.Items != null)
			{
				var results = Services.Get<ITableCaptionService>()
					.Read(request.Items, request.Parameters);
				foreach (var collection in results)
				{
					if (collection.MoreRowsExist)
					{
						moreRowsExist = true;
					}
					foreach (var item in collection)
					{
						item.Feed(writer);
					}
				}
			}
			
			writer.WriteArrayEnd();
			writer.Write("moreRowsExist", moreRowsExist);
		}

		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class ReadTableCaptionsBatchRequest
		{
			public ReadTableCaptionsBase[] Items { get; set; }

			[XmlIgnore]
			public IDictionary<string, object> Parameters { get; set; }
		}

		[ChannelMethod]
		[CacheOutput(ClientTimeSpan = 60 * 60, ServerTimeSpan = 60 * 60, Private = true,
			MustRevalidate = true, NoCache = true)]
		public void Read(IChannelWriter writer, ReadTableCaptionsBase request)
		{
			Services.Get<ITableCaptionService>().Read(request, null).Feed(writer);
		}

		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class ReadTableCaptionRequest
		{
			public RecordUid Uid { get; set; }
			public string TableCaptionName { get; set; }
		}

		[ChannelMethod]
		public void ReadForUid(IChannelWriter writer, RecordUid uid, string tableCaptionName)
		{
			if (!uid.IsValid)
			{
				throw new ArgumentException("Failed to read table caption! Invalid record uid.");
			}

			var captionList = (string.IsNullOrEmpty(tableCaptionName))
				? TableCaptionTools.Build(Services, uid)
				: TableCaptionTools.Build(
					Services, uid, tableCaptionName.Split(new[]{',', ';'}));

			if (captionList != null)
			{
				captionList.Feed(writer);
			}
		}

		[ChannelMethod]
		public void ReadMany(IChannelWriter writer, UidAndTableCaptionName[] requests)
		{
			if (requests == null || requests.Length == 0)
			{
				return;
			}

			var service = Services.Get<ITableCaptionService>();

			var result = service.Read(
				new ReadTableCaptionsRecords { Records = requests.ToArray() }, null);

			writer.WriteArrayStart("tableCaptions");
			foreach (var tableCaption in result)
			{
				tableCaption.Feed(writer);
			}
			writer.WriteArrayEnd();
		}

		[ChannelMethod]
		public void ReadManyFromOneInfoArea(
			IChannelWriter writer, RecordId[] recordIds, string tableCaptionName)
		{
			if (recordIds == null)
			{
				throw new ArgumentNullException("recordIds");
			}

			if (recordIds.Length == 0)
			{
				return;
			}

			var builder = Services.Get<ITableCaptionService>()
				.CreateBuilder(new [] {tableCaptionName});

			var infoAreaId = builder.TableCaption.InfoAreaId;

			builder.Build(recordIds.Select(
				recordId => RecordUid.From(infoAreaId, recordId)))
				.Feed(writer);
		}
	}
}
