using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Management;
using System.Xml;
using System.Xml.XPath;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Jobs;
using update.Lib.Logging;
using Environment = System.Environment;
using ISession = update.Crm.Core.Contracts.ISession;
using Process = System.Diagnostics.Process;

namespace update.Crm.Server.Jobs
{
	/// <summary>
	/// Exports license usage information for analysis.
	/// </summary>
	public sealed class GenerateLicenseReportJob : JobBase, IInitable<XPathNavigator>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GenerateLicenseReportJob"/> class.
		/// </summary>
		public GenerateLicenseReportJob()
		{
			// Defaults: user names are kept and reports go to a folder relative to the working
			// directory.
			Name = "GenerateLicenseReport";

			EncodeUserNames = false;
			ExportPath = @"..\LicenseReports";
		}

		/// <summary>
		/// Gets or sets Cnext services.
		/// </summary>
		[Import]
		public IServiceLocator Services { get; set; }

		/// <summary>
		/// Gets or sets the timeout.
		/// </summary>
		public TimeSpan Timeout { get; set; }

		/// <summary>
		/// Gets the export folder. The system writes a file with a default name into the folder.
		/// </summary>
		/// <value>The export path.</value>
		public string ExportPath { get; private set; }

		/// <summary>
		/// Gets a value indicating whether or not to replace user names with anonymous identifiers.
		/// </summary>
		/// <value><c>true</c> if it is encoded; otherwise, <c>false</c>.</value>
		public bool EncodeUserNames { get; private set; }

		/// <summary>
		/// Retrieves the service name.
		/// </summary>
		/// <returns>Current service name.</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		static string GetServiceName()
		{
			// Asks WMI for the Windows service running in this process. Returns the first match,
			// or null when the process is not hosted as a service.
			int pid = Process.GetCurrentProcess().Id;
			ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Service where ProcessId = " + pid);
			foreach (ManagementObject queryObj in searcher.Get())
			{
				return queryObj["Name"].ToString();
			}
			return null;
		}

		/// <summary>
		/// Starts the export.
		/// </summary>
		/// <returns>Always returns null.</returns>
		public override object Execute()
		{
			OnProgressChange(0);

			ISession session = Services.Get<ISession>();
			LicenseReportOptions options = new LicenseReportOptions { AnonymizeUserNames = EncodeUserNames };
			// The report is built in memory first, so the folder and file are only touched after
			// generation succeeds.
			using (StringWriter stringWriter = new StringWriter(CultureInfo.CurrentCulture))
			using (XmlTextWriter xtw = new XmlTextWriter(stringWriter))
			{
				session.GenerateLicenseReport(options, xtw);
				xtw.Flush();

				string path = Environment.ExpandEnvironmentVariables(ExportPath);
				// Resolves the relative default against the current directory and creates the
				// folder if absent.
				path = Path.GetFullPath(path);
				if (!Directory.Exists(path))
					Directory.CreateDirectory(path);

				string serviceName = GetServiceName();
				DateTime now = DateTime.Now;
				string pattern = "mmsystemlog";
				// With a service name the prefix becomes "mmsystemlog_<service>_", so several
				// services can share one folder.
				if (!String.IsNullOrEmpty(serviceName))
				{
					pattern = String.Format(CultureInfo.InvariantCulture, "{0}_{1}_", pattern, serviceName);
				}
				// Date parts are not zero-padded; 2:05:07.040 gives "_257040", so names neither
				// sort reliably nor are unique.
				string fileName = String.Format(CultureInfo.InvariantCulture, "{7}{0}{1}{2}_{3}{4}{5}{6}.xml", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond, pattern);

				string file = Path.Combine(path, fileName);

				// A write failure is logged and swallowed; the job still reports 100 percent.
				try
				{
					File.WriteAllText(file, stringWriter.ToString());
					Log.Current.Info(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "License report written to {0}.", file));
				}
				catch (Exception x)
				{
					Log.Current.Error(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Failed to write license report  to {0}: {1}", file, x.Message));
				}
			}
			OnProgressChange(100);
			return null;
		}

		#region IInitable Members

		/// <summary>
		/// Initializes the job.
		/// </summary>
		/// <param name="services">XML file containing the initialization parameters.</param>
		public void Init(XPathNavigator services)
		{
			XPathNavigator node;

			node = services.SelectSingleNode("ExportPath");
			if (node != null)
				ExportPath = node.InnerXml;

			node = services.SelectSingleNode("EncodeUserNames");
			if (node != null)
				EncodeUserNames = XmlConvert.ToBoolean(node.Value);
		}

		#endregion
	}
}
