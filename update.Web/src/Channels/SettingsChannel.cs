/*
 * Stores and reads per-user settings through channel methods. Save writes or deletes each key,
 * Load returns one value, and Find writes every setting under a path as one element of key/value
 * pairs. Each of these three first passes its path to AssertValidClientPath. That check lets super
 * users reach any path and limits everyone else to paths whose first slash-separated segment ends
 * in ".Client". Save invalidates the cached output of Load and Find so clients fetch fresh values
 * after a change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Lib.Settings;
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Caching;
using update.Crm.Core.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Crm.Contracts;

namespace update.Web.Channels
{
	/// <summary>
	/// This channel is supposed to be used by the update client only.
	/// It allows modification / read of user specific settings for the client only. 
	/// Changes are saved immediately. 
	/// </summary>
	[Channel]
	public class SettingsChannel : Channel
	{
		/// <summary>
		/// A null value deletes the key instead of storing null. Keys are checked one at a time, so
		/// an invalid key partway through throws after the earlier entries were already saved or
		/// deleted.
		/// </summary>
		[ChannelMethod]
		[InvalidateCacheOutput("Load", typeof(SettingsChannel))]
		[InvalidateCacheOutput("Find", typeof(SettingsChannel))]
		public void Save(IDictionary<string, string> values)
		{
			var userSettingsService = Services.Get<IUserSettingsService>();
			foreach (var item in values)
			{
				string key = item.Key;
				AssertValidClientPath(key);
				if (item.Value == null)
				{
					userSettingsService.Delete(key);
				}
				else
				{
					userSettingsService.Save(key, item.Value);
				}
			}
		}

		[ChannelMethod]
		[CacheOutput(ClientTimeSpan = 60 * 60, Private = true, MustRevalidate = true)]
		public string Load(string path)
		{
			AssertValidClientPath(path);
			var userSettingsService = Services.Get<IUserSettingsService>();
			return userSettingsService.Load(path);
		}

		/// <summary>
		/// The default path "Web.Client" passes the client-path check for every user.
		/// </summary>
		[ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.GET)]
		[CacheOutput(ClientTimeSpan = 60 * 60, Private = true, MustRevalidate = true)]
		public void Find(IChannelWriter writer, string path = "Web.Client")
		{
			AssertValidClientPath(path);
			var userSettingsService = Services.Get<IUserSettingsService>();
			var settings = userSettingsService.Find(path);
			writer.WriteElementStart("settings");
			foreach (var setting in settings)
			{
				writer.Write(setting.Key, setting.Value);
			}
			writer.WriteElementEnd();
		}

		[ChannelMethod]
		public bool GetCoreConfigurationBooleanValue(string section, string option)
		{
			// Section and option are joined with "/", so section "A" and option "B" read the
			// setting "A/B".
			return Services.Get<ISettingsManager>().GetValueAs<bool>(
				Services, section + "/" + option);
		}

		[ChannelMethod]
		[Obsolete("This method has been deprecated and is only provided for backward compatibility.")]
		public IDictionary<string, VariableValue> GetVariableValues(string namePrefix)
		{
			IDictionary<string, VariableValue> result =
				Services.Get<IVariableService>().GetVariableValues(namePrefix);
			// A null from the service becomes an empty dictionary.
			return result ?? new Dictionary<string, VariableValue>();
		}

		private void AssertValidClientPath(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentException(
					"Failed to access settings! The settings path must not be null or empty.",
					"path");
			}

			if (CrmBaseSession.User.IsSuperUser)
			{
				// no restriction for superuser
				return;
			}

			// Only the first segment is tested: "Web.Client/Grid" passes, but "Web/Web.Client" is
			// denied because "Web" does not end with ".Client".
			var splitIntoSegments = path.Split("/");
			var configurationSection = splitIntoSegments[0];
			if (!configurationSection.EndsWith(".Client"))
			{
				throw new AccessDeniedException(string.Format(CultureInfo.InvariantCulture,
					"Failed to access settings! Inaccessible client path '{0}'.", path));
			}
		}
	}
}
