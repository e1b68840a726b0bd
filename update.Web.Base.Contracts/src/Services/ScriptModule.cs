using System.Collections.Generic;

namespace update.Web.Base.Contracts.Services
{
	/// <summary>
	/// Represents an AMD script module, as found in scriptsModule-def.json file.
	/// </summary>
	public class ScriptModule
	{
		/// <summary>
		/// Name and DependsOn come from the definition file; DependsOn lists other module names.
		/// </summary>
		public string Name { get; set; }
		public string[] DependsOn { get; set; }
		public string ModuleDefinitionFileName { get; set; }

		// Populated during runtime only.
		public IDictionary<string, ScriptType> Types { get; set; }
	}
}
