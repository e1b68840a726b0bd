/*
 * Applies a batch of web configuration value changes sent by a mobile client and answers with the
 * resulting value set as JSON. The Changes parameter is parsed as a JSON array of [name, value]
 * pairs and written through an update command limited to the current configuration. The response
 * then holds either the fault, or every value visible through the configuration hierarchy followed
 * by Success.
 */
namespace update.Mobile.Services
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Runtime.Serialization.Json;
	using System.Text;

	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Lib;
	using update.Lib.Contracts;
	using update.Lib.Extensions;
	using update.Lib.Logging;
	using update.Mobile.Services.Extensions;
	using update.Mobile.Services.Lib;
	using update.Web.Base.Extensions;
	using update.Web.Base.Contracts.Channels;
	
	[Export(Name = "MobileService/ChangeConfiguration", Scope = "update/Application")]
	public sealed class ChangeConfigurationService : IMobileService, IVersionedService
	{
		
		public void ProcessRequest(RequestContext context)
		{
			MobileJsonWriter jsonWriter = new MobileJsonWriter(context.Output);
			IConfigurationSession configSession = context.Services.Get<IConfigurationSession>();
			IConfiguration configuration = configSession.Configuration;

			DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(Array));
			string input = context["Changes"];

			Log.Current.Debug(LogFacilities.WebConfig, input);

			object obj;
			using(MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(input)))
			{
				obj = jsonSerializer.ReadObject(stream);
			}

			Fault fault = null;
			List<WebConfigValue> values = new List<WebConfigValue>(); 
			// Each entry must be an array whose first item is a string name; a second item that is
			// not a string, such as null, is stored as a null value.
			foreach(object[] array in (object[])obj)
			{
				string name = (string)array[0];
				string value = array[1] as string;
				values.Add(new WebConfigValue { Name = name, Value = value });
			}
			// An empty array skips the update entirely and still returns the current values.
			if (values.Count > 0)
			{
				IUpdateUnitsCommand<WebConfigValue> command = configSession.GetUnitService<IWebConfigValueService>().CreateCommand<IUpdateUnitsCommand<WebConfigValue>>();
				command.UnitLookupScope = UnitLookupScope.NoInheritance;
				command.Units = values;
				try
				{
					command.Execute();
				}
				catch (Exception exc)
				{
					fault = new Fault(exc);
				}
			}

			jsonWriter.WriteElementStart(string.Empty);
			if (fault != null)
			{
				jsonWriter.Write(fault, "StatusInfo");
			}
			else
			{
				IEnumerable<WebConfigValue> list = configSession.GetUnits<WebConfigValue>(UnitLookupOptions.ConfigurationHierarchy);
				if (list != null)
				{
					jsonWriter.WriteArrayStart("WebConfigValue");
					foreach (WebConfigValue webConfigValue in list)
					{
						jsonWriter.WriteArrayStart();
						jsonWriter.Write(webConfigValue.Name);
						jsonWriter.Write(webConfigValue.Value);
						// The third item is 1 when the value belongs to the session's own
						// configuration and 0 when it comes from elsewhere in the hierarchy.
						jsonWriter.Write(webConfigValue.ConfigurationId == configuration.Id ? 1 : 0);
						jsonWriter.WriteArrayEnd();
					}
					jsonWriter.WriteArrayEnd();
				}

				jsonWriter.Write("Success", "true");
			}
			jsonWriter.WriteElementEnd();
		}

		
		public bool SupportsAsynchronousExecution
		{
			get
			{
				return false;
			}
		}

		public string Version
		{
			
			get
			{
				return "1.1";
			}
		}

		public string VersionInfo
		{
			get
			{
				return string.Empty;
			}
		}
	}
}
