using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using update.Configuration;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Setup;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Lib.Setup;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Extensions;
using update.Web.Contracts;
using update.Web.Services;
using System.Web.Configuration;

namespace update.Web.Channels
{
	[Channel]
	public class AdministrationChannel : Channel
	{
		[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class DesignResult
		{
			public string DesignerUrl { get; set; }
			public string Ticket { get; set; }
		}

		[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class GetSystemInfoOptions
		{
			public string UserName { get; set; }
			public string Text { get; set; }
			public string UserAgent { get; set; }
			public string PhoneVersion { get; set; }
			public string PlugInVersion { get; set; }
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod]
		public DesignResult Design()
		{
			var designerUrl = Services.Get<IWebApplication>().Settings.DesignerUrl;
			if ( string.IsNullOrEmpty(designerUrl) ) // only return ticket when designer url is configured
				throw new InvalidOperationException("Failed to create ticket for connection to designer. "
					+ "This is only allowed when a DesignerUrl is configured in the settings.");

			var baseApplication = Services.Get<ICrmBaseApplication>();

			var builder =
				new ObjectTicketBuilder<ConfigurationTicketContent> { Settings = baseApplication.Settings.AuthenticationTicketSettings };

			var content = new ConfigurationTicketContent { Url = WebRequest.Current.ApplicationUri };
			
			var cookieName = ((SessionStateSection)WebConfigurationManager.GetSection(
				"system.web/sessionState")).CookieName;
			
			var cookie = System.Web.HttpContext.Current.Request.Cookies.Get(cookieName);
			if ( cookie != null )
			{
				content.CookieName = cookieName;
				content.CookieValue = cookie.Value;
			}

			return new DesignResult {
				DesignerUrl = designerUrl,
				Ticket = builder.CreateTicket(content)
			};
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod]
		public void GetProcessStates(IChannelWriter writer)
		{
			var processService = Services.Get<ICrmProcessService>();
			
			writer.WriteArrayStart("processes");

			foreach ( var process in processService.FindProcesses(new FindProcessesOptions { Recursive = true }) )
			{
				var processState = processService.GetProcessState(process.ProcessId);

				writer.WriteElementStart("process");

				writer.WriteIfNotNull("id", process.Id);
				writer.WriteIfNotNull("label", process.Label);
				writer.Write("state", processState.ToString());
				writer.WriteIfNotNull("processId", process.ProcessId);
				writer.WriteIfNotNull("parentId", process.ParentId);

				writer.WriteElementEnd();
			}

			writer.WriteArrayEnd();
		}

		[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class RefreshOptions : update.Crm.Core.Contracts.RefreshOptions
		{
			/// <summary>
			/// Default constructor.
			/// </summary>
			public RefreshOptions()
			{
				this.ConfigurationRefreshOptions = update.Configuration.Contracts.RefreshOptions.All;
				this.CompiledScripts = true;
			}

			public update.Configuration.Contracts.RefreshOptions ConfigurationRefreshOptions { get; set; }
			public bool CompiledScripts { get; set; }
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod(AssertRole="Administration")]
		public void InvalidateCache(RefreshOptions options)
		{
			var services = this.Services;

			// default all to true
			options = options ?? new RefreshOptions();
						
			// invalidate crm caches
			services.Get<IMaintenanceService>().Refresh(options);
			services.Get<ICrmApplication>().Refresh();

			// refresh web.config
			ConfigurationSession.Refresh(options.ConfigurationRefreshOptions);

			// refresh csx cache
			if ( options.CompiledScripts )
				services.Get<IScriptManager>().InvalidateCache();

			var cache = services.TryGet<IRuntimeMemoryCache>();
			if ( cache != null ) // refresh output cache
				cache.InvalidateAll();
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod(AssertRole="Administration")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public void GetLogFileTail(IOutput output, long numberOfBytesFromEnd)
		{
			output.ContentType = "text/plain";
			output.Headers["Content-Disposition"] =
				MimeTools.EncodeContentDisposition("attachment", Path.GetFileName(Log.Current.FileName));
			
			var stream = output.GetOutputStream();

			if ( !Log.HasCurrent )
			{
				stream.Write(Encoding.UTF8.GetBytes("No log file available."));
				return;
			}

			var fileName = Log.Current.FileName;
			if ( fileName == null )
			{
				stream.Write(Encoding.UTF8.GetBytes("Logging to a file is not configured."));
				return;
			}

			try
			{
				var buffer = new byte[64 * 1024]; // 64 KB

				var fileSize = new FileInfo(fileName).Length;

				// get data from log file
				var writtenBytes = Math.Min(numberOfBytesFromEnd, fileSize);
				var startPosition = fileSize - writtenBytes;

				using ( var file = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) )
				{
					file.Seek(startPosition, SeekOrigin.Begin);
					
					var lastCharWasNewLine = startPosition == 0;
					int readBytes;

					while ( (readBytes = file.Read(buffer, 0, buffer.Length)) > 0 )
					{
						var index = 0;

						// remove first non complete line (except first time)
						for ( ; (!lastCharWasNewLine) && index < readBytes; index++ )
							lastCharWasNewLine = buffer[index] == 10; // new line

						stream.Write(buffer, index, readBytes - index);
					}

					file.Close();
				}
			}
			catch ( Exception exception )
			{
				if ( exception.IsCorruptingState() )
					throw;

				stream.Write(Encoding.UTF8.GetBytes(exception.ToString()));
			}
		}

		/// <channel group="Setup" backOffice="false"/>
		[ChannelMethod]
		public bool IsAuthenticated(string userName, string password)
		{
			return this.Services.Get<ICrmBaseSession>().IsAuthenticated(userName, password);
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod(AssertRole="Su")]
		public void SetEnableProfiling(bool enableProfiling)
		{
			this.Services.Get<IDiagnosticsService>().EnableProfiling = enableProfiling;
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public bool GetEnableProfiling()
		{
			return this.Services.Get<IDiagnosticsService>().EnableProfiling;
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod(AssertRole="su")]
		public void GetProfileSnapshotXml(XmlWriter writer)
		{
			this.Services.Get<IDiagnosticsService>().WriteProfileSnapshot(writer);
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod(AssertRole="su")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public string GetProfileSnapshot()
		{
			var service = this.Services.Get<IDiagnosticsService>();
			var builder = new StringBuilder(2000);
			using ( var writer = new StringWriter(builder) )
				service.WriteProfileSnapshot(writer);
			return builder.ToString();
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod(AssertRole = "su")]
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The channel engine requires us to use 'IWebExportWriter'!")]
		public void ExportProfileSnapshot(IOutput output, string contentType = "text/plain")
		{
			var service = this.Services.Get<IDiagnosticsService>();
			
			if ( MimeTypes.IsXml(contentType) )
			{
				using ( var writer = XmlWriter.Create(output.GetOutputStream()) )
					service.WriteProfileSnapshot(writer);
			}
			else
			{
				using ( var writer = new StreamWriter(output.GetOutputStream()) )
					service.WriteProfileSnapshot(writer);
			}
		}

		[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class GlobalWarningOptions
		{
			public bool IsWarningActive { get; set; }
			public System.DateTimeOffset WarningExpiration { get; set; }
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod(AssertRole = "su")]
		public void SendGlobalBackupWarning(GlobalWarningOptions globalWarningOptions)
		{
			var session = Services.Get<IWebSession>();

			if ( !globalWarningOptions.IsWarningActive )
				session.Application.Settings.ClearGlobalWarning();
			else
				session.Application.Settings.SetGlobalWarning(Texts.Current.TXT_error_text_107,
					globalWarningOptions.WarningExpiration);
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod(AssertRole = "su")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public void OverrideLogLevel(LogLevel logLevel)
		{
			Log.Current.OverrideLogLevel(logLevel);
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod(AssertRole = "su")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public void RestoreLogLevel()
		{
			Log.Current.RestoreLogLevel();
		}
		/// <channel group="Setup" backOffice="false"/>
		[ChannelMethod]
		public bool IsValidUserName(string userName)
		{
			return Services.Get<IAdministrationService>().IsValidUserName(userName);
		}

		/// <channel group="Setup" backOffice="false"/>
		[ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.POST)]
		[CacheOutput(ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
		public SystemInfo GetSystemInfo(GetSystemInfoOptions options)
		{
			var systemInfo = Services.Get<IAdministrationService>().BuildSystemInfo(options.UserName);

			if ( options.UserAgent != null )
				systemInfo.UserAgent = options.UserAgent;

			if ( options.PhoneVersion != null && systemInfo.Version != null )
				systemInfo.Version.PhoneVersion = options.PhoneVersion;

			if ( options.PlugInVersion != null && systemInfo.Version != null )
				systemInfo.Version.PlugInVersionAsOnClient = options.PlugInVersion;

            if (options.Text != null)
                systemInfo.Text = options.Text;

			return systemInfo;
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public IList<SetupIssue> ValidateSetup()
		{
			return SetupValidator.Validate(AppDomain.CurrentDomain.BaseDirectory);
		}

		/// <channel group="Setup" backOffice="true"/>
		[ChannelMethod]
		public void SendSystemInfoAsEmail(string emailAddress, GetSystemInfoOptions options)
		{
			var systemInfo = GetSystemInfo(options);

			Services.Get<IAdministrationService>().SendSystemInfoAsMail(emailAddress, systemInfo);
		}

		[ChannelMethod(AssertRole="3210000")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public DataModelLock GetDataModelLock()
		{
			return this.Services.Get<IDataModelEditor>().GetLock();
		}
		
		[ChannelMethod(AssertRole = "3210000")]
		public void ReleaseDataModelLock(RecordId recordId)
		{
			this.Services.Get<IDataModelEditor>().ReleaseLock(recordId);
		}
		
		[ChannelMethod(AssertRole="3210000", HttpMethodProtection = HttpMethodProtectionOptions.POST)]      
		public DataModelField[] GetFields(string infoAreaId)
		{
			return Services.Get<ISession>().DataModel.GetInfoAreas(false)
				.First(x => x.InfoAreaId == infoAreaId).GetFields(false);
		}
	}
}
