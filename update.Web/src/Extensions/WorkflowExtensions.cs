/*
 * Writes a workflow execution response as one element that holds arrays of changed records,
 * parameters and messages, each array only when the response carries that collection. The record
 * and parameter helpers are private to this class.
 */
using System;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Web.Base.Contracts.Channels;
using Message = update.Crm.Contracts.Data.Message;

namespace update.Web.Extensions
{
	static class WorkflowExtensions
	{
		public static void Feed(this ExecuteWorkflowResponse response, IChannelWriter writer, string elementName = null)
		{
			writer.WriteElementStart(elementName ?? "executeWorkflowResponse");
			if (response.ChangedRecords != null)
			{
				writer.WriteArrayStart("changedRecords");
				foreach (var changedRecord in response.ChangedRecords)
					changedRecord.Feed(writer);
				writer.WriteArrayEnd();
			}
			if (response.Parameters != null)
			{
				writer.WriteArrayStart("parameters");
				foreach (var parameter in response.Parameters)
					parameter.Feed(writer);
				writer.WriteArrayEnd();
			}
			if (response.Messages != null)
			{
				writer.WriteArrayStart("messages");
				foreach (var message in response.Messages)
					message.Feed(writer);
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}

		/// <summary>
		/// Each parameter is written as its name plus, when present, a values array of bare values.
		/// </summary>
		static void Feed(this ExecuteParameter parameter, IChannelWriter writer)
		{
			writer.WriteElementStart("parameter");
			writer.Write("name", parameter.Name);
			if (parameter.Values != null)
			{
				writer.WriteArrayStart("values");
				foreach (var value in parameter.Values)
					writer.Write(value);
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}

		static void Feed(this ExecuteWorkflowRecord record, IChannelWriter writer)
		{
			writer.WriteElementStart("changedRecord");
			// The access mode is written as its integer value, followed by the record's uid.
			writer.Write("accessMode", (Int32)record.AccessMode);
            record.Uid.Feed(writer);
			writer.WriteElementEnd();
		}
	}
}
