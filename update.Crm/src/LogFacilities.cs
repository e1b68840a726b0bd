#region Using Directives

using update.Lib.Logging;

#endregion

namespace update.Crm {
	/// <summary>
	/// Log facilities of crm business logic.
	/// </summary>
	public static class LogFacilities {
		/// <summary>
		/// Log facility for authentication issues.
		/// </summary>
		public static readonly LogFacility Authentication = new LogFacility("update.Crm.Security");

		/// <summary>
		/// Log facility for core logic.
		/// </summary>
		public static readonly LogFacility Core = new LogFacility("update.Crm.Core");

		/// <summary>
		/// Log facility for database access.
		/// </summary>
		public static readonly LogFacility Database = new LogFacility("update.Crm.Database");

		/// <summary>
		/// General log messages should go here.
		/// </summary>
		/// <remarks>
		/// The log facility used by default.
		/// </remarks>
		public static readonly LogFacility Default = new LogFacility("update.Crm");

		/// <summary>
		/// Log facility for crm diagnostics.
		/// </summary>
		public static readonly LogFacility Diagnostics = new LogFacility("update.Crm.Diagnostics");

		/// <summary>
		/// Log facility for crm data formats.
		/// </summary>
		public static readonly LogFacility Formats = new LogFacility("update.Crm.Formats");

		/// <summary>
		/// Log facility for crm schema logic.
		/// </summary>
		public static readonly LogFacility Schema = new LogFacility("update.Crm.Schema");

		/// <summary>
		/// Log facility for transaction handling.
		/// </summary>
		public static readonly LogFacility Transactions = new LogFacility("update.Crm.Transactions");

		/// <summary>
		/// Log facility for crm data exports.
		/// </summary>
		public static readonly LogFacility Exports = new LogFacility("update.Crm.Exports");

		/// <summary>
		/// Log facilitiy for the virtual data model (Views, Reports, Navigatino, ...)
		/// </summary>
		public static readonly LogFacility VirtualDataModel = new LogFacility("update.Crm.VirtualDataModel");

		/// <summary>
		/// Log facility for processes.
		/// </summary>
		public static readonly LogFacility Workflows = new LogFacility("update.Crm.Workflows");

		/// <summary>
		/// Log facility for document processing
		/// </summary>
		public static readonly LogFacility Documents = new LogFacility("update.Crm.Documents");

		/// <summary>
		/// Log facility for cross component event notifications.
		/// </summary>
		public static readonly LogFacility Events = new LogFacility("update.Crm.Events");

		/// <summary>
		/// Log facility for reporting events.
		/// </summary>
		public static readonly LogFacility Reporting = new LogFacility("update.Crm.Reporting");
	}
}
