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
	/// Exports metadata information to a zip or xml file.
	/// </summary>
	public sealed class ExportJob : JobBase, IInitable<XPathNavigator>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExportJob"/> class.
		/// </summary>
		public ExportJob()
		{
			// Scheduled job that takes its format and target path from the job configuration XML
			// through Init.
			Name = "Export";
		}

		/// <summary>
		/// Gets or sets Cnext services.
		/// </summary>
		[Import]
		public IServiceLocator Services { get; set; }

		/// <summary>
		/// Gets or sets the name of the ExportFormat to be used for the export.
		/// </summary>
		public string FormatName { get; set; }

		/// <summary>
		/// Gets or sets the export path (absolute).
		/// </summary>
		public string ExportPath { get; set; }

		/// <summary>
		/// Starts the export.
		/// </summary>
		/// <returns>Always returns null.</returns>
		public override object Execute()
		{
			OnProgressChange(0);

			ISession session = Services.Get<ISession>();

			// Null properties are passed on unchanged when Init found no matching node.
			JobExportOptions jobOptions = new JobExportOptions { FormatName = FormatName, FileName = ExportPath };

			IJob exportJob = session.ImportExport.CreateExportJob(jobOptions);
			exportJob.Progress += OnProgress;
			ImportExportResults results = (ImportExportResults) exportJob.Execute();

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

			node = services.SelectSingleNode("ExportPath");
			if (node != null)
			{
				string path = node.Value;
				// Environment variables in the path are expanded here, once, at initialization.
				ExportPath = Environment.ExpandEnvironmentVariables(path);
			}
		}

		#endregion
	}
}
