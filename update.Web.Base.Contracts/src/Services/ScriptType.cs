namespace update.Web.Base.Contracts.Services
{
	/// <summary>
	/// Represents an entry inside a scriptsModule entity "entries" array, usually as found in scriptsModule-def.json files.
	/// </summary>
	public class ScriptType
	{
		// scriptsModule-def.json "entries".

		/// <summary>
		/// Required. The AMD namespace attribute associated with this script entry, from the scriptsModule-def entry definition.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Optional. Defines which <see cref="ScriptModule"/> entries this <see cref="ScriptType"/> depends on.
		/// </summary>
		public string[] DependsOn { get; set; }

		/// <summary>
		/// Optional. Scripts declared belonging to this script type. If SmartformFilterScript is not provided,
		/// will default to "&lt;name&gt;.js".
		/// </summary>
		public string[] Scripts { get; set; }

        /// <summary>
        /// Kept apart from Scripts so the two script lists can be selected separately.
        /// </summary>
        public string[] EnterpriseScripts { get; set; }

		/// <summary>
		/// Optional. Types where this script should be added as a dependency. If SmartformFilterScript is not provided,
		/// will default to the scripts().
		/// </summary>
		public string[] Types { get; set; }

        /// <summary>
        /// Compared against the categoryFilter argument of IScriptManager lookups.
        /// </summary>
        public string Category { get; set; }

		/// <summary>
		/// Example: Name "grid" with DependsOn ["core","ui"] gives "grid, DependsOn: core,ui".
		/// </summary>
		public override string ToString()
		{
			if (DependsOn != null)
				return string.Format("{0}, DependsOn: {1}", Name, string.Join(",", DependsOn));

			return Name;
		}
	}
}
