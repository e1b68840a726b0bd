/*
 * Implements IApplicationSettings by reading directly from the saved settings, the application
 * domain, Windows Forms, the environment and the configuration manager.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using update.Users.Interfaces;

namespace update.Users.Wrappers
{
	class ApplicationSettings : IApplicationSettings
	{
		/// <summary>
		/// The users file last saved in the window, or null when none was.
		/// </summary>
		public string TargetFileName
		{
			// An empty saved name is reported as null, so callers need to test only for null.
			get { return String.IsNullOrEmpty(Settings.Default.FileName) ? null : Settings.Default.FileName; }
		}

		public string BaseDirectory
		{
			get { return AppDomain.CurrentDomain.BaseDirectory; }
		}

		public string ProductName
		{
			get { return Application.ProductName; }
		}

		public string EnvironmentUserName
		{
			get { return Environment.UserName; }
		}

		public string EnvironmentUserDomainName
		{
			get { return Environment.UserDomainName; }
		}

		public string GetAppSetting(string name)
		{
			// Returns null when the key is absent from appSettings.
			return ConfigurationManager.AppSettings[name];
		}

		public object GetConfigurationSection(string sectionName)
		{
			return ConfigurationManager.GetSection(sectionName);
		}

		public string ExpandEnvironmentVariables(string text)
		{
			// References to undefined variables are left exactly as written.
			return Environment.ExpandEnvironmentVariables(text);
		}
	}
}
