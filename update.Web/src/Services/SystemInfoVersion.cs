/*
 * Carries version strings for the server, web, configuration database, phone, plug-in and patch
 * history as settable properties without logic.
 */
namespace update.Web.Services
{
	using System;
	using update.Lib;

	/// <summary>
	/// Provides version system information.
	/// </summary>
	public class SystemInfoVersion
	{
		public string Version { get; set; }

		public string WebVersion { get; set; }

		public string ConfigurationDatabaseVersion { get; set; }

		public string PhoneVersion { get; set; }

		public string PatchHistory { get; set; }

		/// <summary>
		/// CA1702 is suppressed because the "In" of "PlugIn" followed by "Version" is flagged as a
		/// compound word casing issue.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "InVersion")]
		public string PlugInVersionAsOnClient { get; set; }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "InVersion")]
		public string PlugInVersionAsOnServer { get; set; }
	}
}
