/*
 * Holds the shared log facilities for this assembly's areas and for reporting. Log calls such as
 * the help classes' warnings pass one of them to tag each entry with a fixed name.
 */
using update.Lib.Logging;

namespace update.Lib.Services {
	internal static class LogFacilities {
		/// <summary>
		/// General facility used by the help provider and help service messages.
		/// </summary>
		public static readonly LogFacility Default = new LogFacility("update.Lib.Services");
		public static readonly LogFacility ReadFileActivity = new LogFacility("update.Lib.Services.Activities.ReadFile");
		public static readonly LogFacility RestApiActivity = new LogFacility("update.Lib.Services.Activities.RestApi");
		public static readonly LogFacility StringTemplateActivity = new LogFacility("update.Lib.Services.Activities.StringTemplate");
		public static readonly LogFacility WorkflowSettingsActivity = new LogFacility("update.Lib.Services.Activities.WorkflowSettings");
		public static readonly LogFacility XslTransformerActivity = new LogFacility("update.Lib.Services.Activities.XslTransformer");
		public static readonly LogFacility Reporting = new LogFacility("update.Lib.Reporting");
	}
}
