/*
 * Fills in application settings from child elements of an XML node, but only those the settings
 * object has not already set, so values set before the call take precedence over the node. Default
 * language falls back to the parent node, and session timeout falls back to the web.config
 * sessionState section. Authentication ticket settings are replaced on every call, either from an
 * AuthenticationSettings child or from defaults.
 */
using System;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Cryptography;
using update.Lib.Cryptography;
using update.Lib.Xml;
using System.Configuration;
using System.Web.Configuration;
using System.Globalization;

namespace update.Crm.Extensions
{
	public static class CrmBaseSettingsExtensions
	{
		public static void ExtendFrom(this CrmBaseApplicationSettings settings, XmlNode node)
		{
			if(!settings.Vertical.HasValue)
			{
				settings.Vertical = node.GetElementAs("Vertical", VerticalType.Unspecified);
			}
			if(!settings.ApplicationType.HasValue)
			{
				settings.ApplicationType = node.GetElementAs("ApplicationType", ApplicationType.Unknown);
			}
			if(!settings.StationNumber.HasValue)
			{
				settings.StationNumber = node.GetElementAs("StationNumber", -1);
			}
			if(settings.SystemPath == null)
			{
				settings.SystemPath = node.GetElementText("SystemFolder");
			}
			if(settings.CoreSystemPath == null)
			{
				settings.CoreSystemPath = node.GetElementText("CoreSystemFolder");
			}
			if(settings.UploadFileMimeTypes == null)
			{
				if(!string.IsNullOrEmpty(node.GetElementText("UploadFileMimeTypes")))
				{
					// Splits on ';' with no trimming, so "a;b" gives two entries and "a; b" keeps
					// the leading space in " b".
					settings.UploadFileMimeTypes = node.GetElementText("UploadFileMimeTypes").Split(';');
				}
			}
			// Uses the node's language pair only if it is valid, otherwise tries the parent's
			// pair; if neither is valid, DefaultLanguage stays unset for a later source.
			if(!settings.DefaultLanguage.HasValue)
			{
				// try reading language from node itself
				var defaultLanguage = new LanguageUid(node.GetElementAs("DefaultLanguage", unchecked((LanguageCode)(-1))), node.GetElementAs("DefaultLanguageNo", 0));

				// otherwise read from parent node
				var parent = node.ParentNode;
				if(!defaultLanguage.IsValid && parent != null)
				{
					defaultLanguage = new LanguageUid(parent.GetElementAs("DefaultLanguage", unchecked((LanguageCode)(-1))), parent.GetElementAs("DefaultLanguageNo", 0));
				}
				if(defaultLanguage.IsValid)
				{
					settings.DefaultLanguage = defaultLanguage;
				}
			}
			if (!settings.SessionTimeout.HasValue)
			{
				string timeoutString = node.GetElementText("SessionTimeout");
				if (!string.IsNullOrEmpty(timeoutString))
				{
					// "00:20:00" gives 20 minutes; malformed text throws instead of falling back
					// to web.config.
					settings.SessionTimeout = TimeSpan.Parse(timeoutString, CultureInfo.CurrentCulture);
				}
				else
				{
					//new way of handelling Session through web.config
					SessionStateSection sessionStateSection = ConfigurationManager.GetSection("system.web/sessionState") as SessionStateSection;
					if (sessionStateSection != null)
					{
						// A zero sessionState timeout leaves SessionTimeout null.
						if (sessionStateSection.Timeout.TotalSeconds > 0)
						{
							settings.SessionTimeout = sessionStateSection.Timeout;
						}
					}
				}
			}
			if(!settings.MaxCommunicationProcesses.HasValue)
			{
				settings.MaxCommunicationProcesses = node.GetElementAs("MaxCommunicationProcesses", 10);
			}
		    // Unlike the fields above, this is assigned on every call, overwriting any earlier
		    // AuthenticationTicketSettings.
		    var authSettings = new CryptographySettings();
		    var authNode = node.SelectSingleNode("AuthenticationSettings");
            if (authNode != null)
            {
                authSettings.Create(authNode.CreateNavigator());
            }
            else
            {
                authSettings.CreateDefault();
            }
            settings.AuthenticationTicketSettings = authSettings;
		}
	}
}
