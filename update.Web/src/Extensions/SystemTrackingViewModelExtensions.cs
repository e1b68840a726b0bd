/*
 * Writes a system-tracking snapshot into the caller's current element. Active system locks and
 * active processes go out as grid views of their query results. Active users go out as a table:
 * first a columns array of field labels from the schema, then one values row per user. Each part
 * is skipped entirely when its data is null.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Data.Views;
using update.Crm.Core.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
namespace update.Web.Extensions
{
	static class SystemTrackingViewModelExtensions
	{
		public static void Feed(this SystemTrackingViewModel model, IChannelWriter writer)
		{
			FeedActiveSystemLocks(model.ActiveSystemLocks, writer);
			FeedActiveProcesses(model.ActiveProcesses, writer);
			FeedActiveUsers(model.ActiveUsers, writer);
		}

		static void FeedActiveUsers(IEnumerable<ActiveUser> activeUsers, IChannelWriter writer)
		{
			if (activeUsers == null) return;
			writer.WriteElementStart("activeUsers");
			// The schema comes from Session.Current, so this needs a current session.
			var schema = Session.Current.Get<IDatabaseSchema>();
			IInfoAreaSchema userAreaSchema = schema["T1"];
			IInfoAreaSchema repAreaSchema = schema["US"];
			IInfoAreaSchema addressAreaSchema = schema["T3"];
			// These six labels must stay in step with the six per-user values written below.
			// Adding a column means adding a value in the same position.
			writer.WriteArrayStart("columns");
			writer.Write(userAreaSchema[1].Label);
			writer.Write(userAreaSchema[2].Label);
			writer.Write(userAreaSchema[9].Label);
			writer.Write(repAreaSchema[21].Label);
			writer.Write(addressAreaSchema[19].Label);
			writer.Write(addressAreaSchema[20].Label);
			writer.WriteArrayEnd();
			writer.WriteArrayStart("items");
			foreach (var user in activeUsers)
			{
				writer.WriteElementStart("user");
				writer.WriteArrayStart("values");
				// The value order matches the columns array: rep name, module, login count,
				// system-lock ignore flag, Windows user, Windows computer.
				writer.Write(user.RepName);
				writer.Write(user.ModuleName);
				writer.Write(user.NumberOfLogins);
				writer.Write(user.IgnoreSystemLock);
				writer.Write(user.WindowsUserName);
				writer.Write(user.WindowsComputerName);
				writer.WriteArrayEnd();
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
			writer.WriteElementEnd();
		}

		static void FeedActiveSystemLocks(Crm.Contracts.Data.IQueryResultSet systemLocks, IChannelWriter writer)
		{
			if (systemLocks == null) return;
			// Locks and processes share the same grid-view writer and differ only in the element
			// name.
			new QueryResultGridView(systemLocks).Feed(writer, "activeSystemLocks");
		}

		static void FeedActiveProcesses(Crm.Contracts.Data.IQueryResultSet processes, IChannelWriter writer)
		{
			if (processes == null) return;
			new QueryResultGridView(processes).Feed(writer, "activeProcesses");
		}
	}
}
