using System;
using System.Xml.XPath;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Jobs;
using update.Lib.Logging;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
	/// <summary>
	/// Imports a metadata xml or metadata export file (zip format).
	/// </summary>
	/// <remarks>
	/// Returns null.
	/// </remarks>
	public sealed class ImportJob : JobBase, IInitable<XPathNavigator>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ImportJob"/> class.
		/// </summary>
		public ImportJob()
		{
			// Scheduled job that takes its format, source path and protocol choice from the job
			// configuration XML through Init.
			Name = "Import";
		}

		/// <summary>
		/// Gets or sets Cnext services.
		/// </summary>
		[Import]
		public IServiceLocator Services { get; set; }

		/// <summary>
		/// Gets or sets the name of the import format.
		/// </summary>
		/// <value>The name of the format.</value>
		public string FormatName { get; set; }

		/// <summary>
		/// Gets or sets absolute path to import file or empty
		/// </summary>
		/// <value>The import path.</value>
		public string ImportPath { get; set; }

		/// <summary>
		/// Determines whether or not a import protocol will be generated
		/// </summary>
		/// <value><c>true</c> to generate a protocol; <c>false</c> to generate none;
		/// <c>null</c> to use the default from the import format parameter.</value>
		public bool? CreateProtocol { get; set; }

		/// <summary>
		/// Starts the import.
		/// </summary>
		/// <returns>Always returns null.</returns>
		public override object Execute()
		{
			OnProgressChange(0);

			ISession session = Services.Get<ISession>();

			// A null CreateProtocol leaves the choice to the import format.
			JobImportOptions jobOptions = new JobImportOptions
													{
														FormatName = FormatName,
														FileName = ImportPath,
														CreateProtocol = CreateProtocol
													};

			IJob importJob = session.ImportExport.CreateImportJob(jobOptions);
			importJob.Progress += OnProgress;
			ImportExportResults results = (ImportExportResults) importJob.Execute();

			// The outcome is only logged; Execute returns null whatever the result code.
			Log.Current.Info(LogFacilities.Core, results.Summary);
			OnProgressChange(100);

			return null;
		}

		private void OnProgress(object sender, ProgressEventArgs e)
		{
			OnProgressChange(new ProgressEventArgs { PercentComplete = e.PercentComplete, Tasks = e.Tasks });
		}

		#region IInitable Members

		/// <summary>
		/// Initializes the job.
		/// </summary>
		/// <param name="services">XML file containing the initialization parameters.</param>
		public void Init(XPathNavigator services)
		{
			XPathNavigator node;

			// Each element is optional; a missing node keeps the current property value.
			node = services.SelectSingleNode("FormatName");
			if (node != null)
				FormatName = node.Value;

			node = services.SelectSingleNode("ImportPath");
			if (node != null)
			{
				string path = node.Value;
				// Environment variables in the path are expanded here, once, at initialization.
				ImportPath = Environment.ExpandEnvironmentVariables(path);
			}

			node = services.SelectSingleNode("CreateProtocol");
			// bool.Parse accepts only "true" or "false", in any case; "1" throws here, unlike
			// XmlConvert.
			if (node != null)
				CreateProtocol = bool.Parse(node.Value);
		}

		#endregion
	}
}
