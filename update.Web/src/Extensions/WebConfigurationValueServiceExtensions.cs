using System;
using System.Globalization;
using System.IO;
using update.Configuration.Contracts;
using update.Lib;
using update.Lib.Logging;
using update.Lib.Web;
using update.Lib.Web.Json;

namespace update.Web.Extensions
{
	internal static class WebConfigurationValueServiceExtensions
	{
		/// <summary>
		/// Gets the given parameter value from web config, treats it as a file path (e.g.:"conf/myfile.json") relative to the
		/// application's base directory and returns the content of that file.
		/// </summary>
		/// <param name="service">web configuration service</param>
		/// <param name="name">the parameter name</param>
		/// <returns>the content of the file or null if no paramater was found</returns>
		public static string GetWebConfigFileContent(this IWebConfigurationValueService service, string name)
		{
			// The value is a path relative to the application base directory; a missing file makes
			// ReadAllText throw.
			string path = service[name];
			if (string.IsNullOrEmpty(path))
				return null;

			return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
		}

		/// <summary>
		/// Tries to get the given parameter value from web config. If the value turns out to be a file path (e.g.:"conf/myfile.json") 
		/// it reads the JSON content from that file. If the paramater value is a JSON it just returns the value as it is.
		/// </summary>
		/// <param name="service">web configuration service</param>
		/// <param name="name">the paramater name</param>
		/// <returns>the string representation of the JSON or null if no paramater was found</returns>
		public static string GetWebConfigJson(this IWebConfigurationValueService service, string name)
		{
			string webConfigValue = service[name];

			// Null, empty or whitespace values are returned unchanged, so callers may get an empty
			// or blank string as well as null.
			if (string.IsNullOrWhiteSpace(webConfigValue))
				return webConfigValue;

			//check if the webConfigValue is a json --> if so use it
			if (JsonConvert.IsJson(webConfigValue))
				return webConfigValue;

			//otherwise  GetWebConfigFileContent
			string value = service.GetWebConfigFileContent(name);

			// For "QuickSearch.Definition" a file path is accepted without the warning below.
			if (name == "QuickSearch.Definition")
				return value;

			// Any other parameter holding a path instead of JSON is still read from the file, but
			// a warning is logged.
			Log.Current.Warning(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "The Web Configuration Parameter '{0}' contains a path were a JSON was expected! Please copy and paste the content of the file into the Web Configuration Parameter instead.", name));
			return value;
		}
	}
}
