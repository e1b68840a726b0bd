/*
 * Passes entity history records (copy, create, update, delete or any named operation) to a history
 * writer. The writer is resolved from the service locator on each call, with a fallback writer
 * used when none is registered. Every method writes through the caller's connection and adds
 * nothing of its own beyond a fixed operation name.
 */
#region Using Directives

using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Services;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Logging;

#endregion


namespace update.Configuration.Lib
{
	internal static class UnitHistory
	{
		#region Fields

		/// <summary>
		/// Used whenever the locator returns no IUnitHistoryWriter, so Writer is never null.
		/// </summary>
		private static readonly IUnitHistoryWriter _fallbackWriter = new DummyUnitHistoryWriter();

		#endregion


		#region Properties

		[NotNull]
		public static IUnitHistoryWriter Writer
		{
			get
			{
				// Resolved on every access instead of cached, so a writer registered later is
				// picked up by the next call.
				return ServiceManager.BestLocator.TryGet<IUnitHistoryWriter>() ?? _fallbackWriter;
			}
		}

		#endregion


		#region Methods

		public static void AddCopy(
			this IDatabaseConnection connection,
			IEntity target,
			IEntity source,
			UnitHistoryInfo historyInfo = null
			)
		{
			// Copy is the only named operation that passes a source entity, and the target comes
			// before it.
			Writer.Write(connection, "Copy", target, source, historyInfo);
		}

		public static void AddCreate(
			this IDatabaseConnection connection,
			IEntity entity,
			UnitHistoryInfo historyInfo = null
			)
		{
			// Create, Update and Delete pass null as the source.
			Writer.Write(connection, "Create", entity, null, historyInfo);
		}

		public static void AddUpdate(
			this IDatabaseConnection connection,
			IEntity entity,
			UnitHistoryInfo historyInfo = null
			)
		{
			Writer.Write(connection, "Update", entity, null, historyInfo);
		}

		public static void AddDelete(
			this IDatabaseConnection connection,
			IEntity entity,
			UnitHistoryInfo historyInfo = null
			)
		{
			Writer.Write(connection, "Delete", entity, null, historyInfo);
		}

		/// <summary>
		/// Not an extension method. The operation string reaches the writer unchanged.
		/// </summary>
		public static void Add(
			IDatabaseConnection connection,
			string operation,
			IEntity targetEntity,
			IEntity sourceEntity,
			UnitHistoryInfo historyInfo = null
			)
		{
			Writer.Write(connection, operation, targetEntity, sourceEntity, historyInfo);
		}

		#endregion
	}
}
