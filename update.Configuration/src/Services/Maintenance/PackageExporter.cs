using System;
using System.Collections.Generic;
using update.Configuration.Contracts;

namespace update.Configuration.Services.Maintenance {
	/// <summary>
	/// TemplateExporter for packages
	/// </summary>
	internal class PackageExporter : TemplateExporter {
		private readonly string _packageName;

		/// <summary>
		/// Creates a new PackageExporter
		/// </summary>
		public PackageExporter(Configuration config, string packageName)
			: base(config, null) {
			// An empty name counts as missing, because a null or empty name would make the base
			// class treat the export as a normal template export.
			if (string.IsNullOrEmpty(packageName)) {
				throw new ArgumentNullException("packageName", "Argument 'packageName' must not be null or empty.");
			}
			_packageName = packageName;
		}

		/// <summary>
		/// Name of this package
		/// </summary>
		public override string PackageName {
			get { return _packageName; }
		}

		/// <summary>
		/// This property is not supported on PackageExporter.
		/// </summary>
		public override bool ExplicitChildConfigurations {
			get { return false; }
			set { throw new NotSupportedException("Not allowed on packages"); }
		}

		/// <summary>
		/// This property is not supported on PackageExporter.
		/// </summary>
		public override bool ExcludeCurrentConfiguration {
			get { return false; }
			// Setting false is accepted as a no-op, so code that sets the default value keeps
			// working.
			set {
				if (value) {
					throw new NotSupportedException("Not allowed on packages");
				}
			}
		}

		/// <summary>
		/// This property return always <c>null</c>.
		/// </summary>
		public override IList<IConfiguration>? ChildConfigurations {
			get { return null; }
			set {
				if (value != null) {
					// Property setter do not access the passed value, so any type of exception
					// will fail, but the correct one is more 'clean'
					throw new NotSupportedException("Not allowed on packages");
				}
			}
		}
	}
}
