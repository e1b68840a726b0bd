using System.Collections.Generic;
using System.Xml;
using update.Configuration.Contracts;
using update.Lib.Logging;
using update.Configuration.Readers;

namespace update.Configuration.Services.Maintenance {
	/// <summary>
	/// Exports a template from database.
	/// </summary>
	/// <remarks>
	/// Exports an existing configuration or all direct child configurations including the configuration itself.
	/// </remarks>
	internal class TemplateExporter : MaintenanceBase {
		private readonly string? _templateName;
		private bool _excludeCurrentConfiguration;
		private bool _explicitChildConfigurations;
		private IList<IConfiguration>? _childConfigurations;

		/// <summary>
		/// Creates new instance of <see cref="TemplateExporter"/>
		/// </summary>
		/// <param name="config">Configuration to export including child configurations</param>
		/// <param name="templateName">Name of the resulting template</param>
		public TemplateExporter(Configuration config, string? templateName)
			: base(config) {
			_templateName = templateName;
		}

		/// <summary>
		/// Defines if template export uses explicit child configurations, i.e. <see cref="ChildConfigurations"/>
		/// must not be <c>null</c>.
		/// </summary>
		/// <remarks>
		/// Setting <see cref="ChildConfigurations"/> implies <c>true</c>.
		/// </remarks>
		public virtual bool ExplicitChildConfigurations {
			get { return _explicitChildConfigurations; }
			set { _explicitChildConfigurations = value; }
		}

		/// <summary>
		/// If <c>true</c> only child configurations will be exported - current configuration will be excluded.
		/// </summary>
		public virtual bool ExcludeCurrentConfiguration {
			get { return _excludeCurrentConfiguration; }
			set { _excludeCurrentConfiguration = value; }
		}

		/// <summary>
		/// List of <see cref="IConfiguration"/> objects that are exported as children.
		/// If this property is <c>null</c> all existing child configurations are exported.
		/// If configuration-ids are needed externally <see cref="IConfiguration.Id"/> is needed,
		/// e.g. in the WizardManager. Third party tools should use <see cref="IConfiguration.Name"/>
		/// to query child configurations.
		/// </summary>
		/// <value>IList of <see cref="IConfiguration"/> or <c>null</c></value> 
		public virtual IList<IConfiguration>? ChildConfigurations {
			get { return _childConfigurations; }
			set {
				_childConfigurations = value;
				_explicitChildConfigurations = true;
			}
		}

		/// <summary>
		/// If non-<c>null</c> the template instance is for a package.
		/// </summary>
		public virtual string? PackageName {
			get { return null; }
		}

		/// <summary>
		/// The template name to be saved into the xml element "Configuration.name"
		/// </summary>
		public string? TemplateName {
			get { return _templateName; }
		}

		/// <summary>
		/// Executes export by writing the template to the given stream
		/// </summary>
		/// <param name="writer">XmlWriter the template is serialized to</param>
		public void Execute(XmlWriter writer) {
			TemplateExportReader reader;
			
			string? package = PackageName;
			Configuration config = Configuration; // performance: API call

			// Only a non-null PackageName from a subclass selects package export; the plain
			// exporter always returns null.
			if (package != null) {
				reader = new TemplateExportReader(config, package); // packages do not contain child configurations
			}
			else {
				// The explicit flag takes precedence even when the list is null, in which case
				// null is passed on as the child list.
				if (_explicitChildConfigurations) {
					reader = new TemplateExportReader(config, _childConfigurations);
				}
				else {
					reader = new TemplateExportReader(config);
				}
			}

			if (package == null) {
				// BUG ID:2083 - do not bother with current configuration on package creation
				reader.ExcludeCurrentConfiguration = _excludeCurrentConfiguration;
				reader.TemplateName = _templateName;
			}
			
			reader.LogFunction = Log.Write;
			reader.Read(writer);
			// Flushing makes the written XML reach the underlying stream before the caller uses
			// it.
			writer.Flush();
		}
	}
}
