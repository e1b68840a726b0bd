using System;
using System.Xml;
using update.Configuration.Contracts;
using update.Lib.Logging;

namespace update.Configuration.Services.Maintenance {
	/// <summary>
	/// TemplateImporter for packages
	/// </summary>
	internal class PackageImporter : TemplateImporter {
		private readonly string? _packageName;
		private readonly Template? _template;

		/// <summary>
		/// Creates a new PackageImporter instance 
		/// </summary>
		/// <param name="config">Configuration to import from template</param>
		/// <param name="reader">XML-Reader positioned at the root node</param>
		public PackageImporter(Configuration config, XmlReader reader)
			: base(config) {
			// NOTE: constructor inlining of ReadPackage
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			// The reader has to sit on Package; a reader at Template is rejected here, and any
			// other element fails later in ReadStartElement.
			if (reader.IsStartElement("Template")) {
				throw new ArgumentException("The xml reader must be positioned at XML element <Template/>.");
			}

			_packageName = reader.GetAttribute("name");

			// Read element
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement("Package");
			// An empty Package leaves _template null, which makes Updateable false, and Import
			// relies on that check being made before it runs.
			if (isEmpty) {
				return;
			}
			_template = Template.Create(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Template name, must not be <c>null</c>.
		/// </summary>
		public override string TemplateName {
			// Packages have no template name; null is returned despite the non-null contract of
			// the base property.
			get { return null!; }
		}

		/// <summary>
		/// Package name of this package.
		/// </summary>
		public override string PackageName {
			get { return _packageName ?? string.Empty; }
		}

		/// <summary>
		/// If <c>true</c>, only the package definition is created, data inserted.
		/// </summary>
		public bool ImportOnlyDefinition { get; set; }

		/// <summary>
		/// Determines if the configuration this template is imported to can be udated or not. If
		/// the <see cref="Template"/> instance is <c>null</c>, <c>false</c> is returned.
		/// </summary>
		protected override bool Updateable {
			get { return _template != null; }
		}

		/// <summary>
		/// This method is not supported on <see cref="PackageImporter"/>.
		/// </summary>
		public override void AssertConfigurationsExist() {
			throw new NotSupportedException("CreateConfigurations is not supported on package import");
		}

		/// <summary>
		/// Template is imported into already existing configurations.
		/// </summary>
		protected override void Import() {
			if (ImportOnlyDefinition) {
				Log.Write(LogFacilities.Import, LogLevel.Always, "Importing package definition...");
				Import(_template!, Configuration.Id, TemplateImporterMode.PackageDefinition); // template is not null here due to Updateable check
			}
			else {
				Log.Write(LogFacilities.Import, LogLevel.Always, "Importing package...");
				Import(_template!, Configuration.Id, TemplateImporterMode.Package); // template is not null here due to Updateable check
			}

			Log.Write(LogFacilities.Import, LogLevel.Always, "Finished successfully.");
		}
	}
}
