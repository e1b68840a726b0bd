/*
 * Static helpers that push configuration values into a CRM base session and open configuration
 * sessions. ApplyConfiguration does nothing for unauthenticated sessions; otherwise it sets the
 * base currency, calls ApplyLocaleConfiguration, and then refreshes the database schema if one is
 * registered. ApplyLocaleConfiguration starts from the session's own locale settings, overrides a
 * field only when its configured value is non-empty and not "server", and hands the result back
 * through ChangeLocaleSettings. CreateDefaultConfigurationSession delegates to
 * CreateConfigurationSession with no user, and UpdateLastLoginDate swaps the stored last-login
 * timestamp for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace update.Crm
{
	using update.Crm.Contracts;
	using update.Lib.Contracts;
	using update.Lib.ComponentModel;
	using update.Lib;
	using update.Configuration.Contracts;
	using update.Crm.Contracts.Schema;
	using update.Crm.Core.Contracts;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Crm.Contracts.Services;
	using update.Configuration.Extensions;
	using IConfiguration = update.Configuration.Contracts.IConfiguration;
	using LoginRequest = update.Configuration.Contracts.LoginRequest;

	/// <summary>
	/// Special methods for operation with internal CRM sessions 
	/// </summary>
	internal static class CrmSessionTools
	{
		/// <summary>
		/// Applies the configuration.
		/// </summary>
		/// <param name="session">The session.</param>
		public static void ApplyConfiguration(ICrmBaseSession session, IConfiguration config)
		{
			Requires.NotNull(session, nameof(session));
			Requires.NotNull(config, nameof(config));
			// An unauthenticated session gets no currency, no locale changes and no schema
			// refresh.
			if (!session.IsAuthenticated())
				return;
			// When the parameter is not configured, 0 is used as the base currency.
			var baseCurrency = config.GetParameterValue("Locale.BaseCurrency", 0);
			session.BaseCurrency = baseCurrency;

			// Apply locale config to principal
			ApplyLocaleConfiguration(session, config);

			// Refresh the schema of cached database
			var schema = session.Services.TryGet<IDatabaseSchema>();
			// The schema service is optional, so the refresh runs only when one is registered in
			// the session's services.
			if (schema != null)
			{
				schema.Refresh(DatabaseSchemaRefreshOptions.Full);
			}
		}

		/// <summary>
		/// Applies the locale settings stored in the configuration.
		/// </summary>
		/// <param name="session">The session.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void ApplyLocaleConfiguration(ICrmBaseSession session, IConfiguration config)
		{
			if (session == null) throw new ArgumentNullException("session");
			if (config == null) throw new ArgumentNullException("config");

			// Get the basic locale settings
			var settings = session.BuildLocaleSettings();

			// Apply configured date/time settings
			var dateStyleString = config.GetWebConfigValue("Locale.Date.DisplayFormat");
			// The value "server" keeps what BuildLocaleSettings produced. Enum.Parse is
			// case-sensitive and throws on a name that is not a member of the enum.
			if (!string.IsNullOrEmpty(dateStyleString) && String.CompareOrdinal(dateStyleString, "server") != 0)
				settings.DateFormat = (DateFormatType) Enum.Parse(typeof (DateFormatType), dateStyleString);
			var dateSeparatorString = config.GetWebConfigValue("Locale.Date.Separator");
			// Only the first character is used, so a configured value of "-/" yields '-'.
			if (!string.IsNullOrEmpty(dateSeparatorString) && String.CompareOrdinal(dateSeparatorString, "server") != 0)
				settings.DateSeparator = dateSeparatorString[0];
			var timeStyleString = config.GetWebConfigValue("Locale.Time.DisplayFormat");
			if (!string.IsNullOrEmpty(timeStyleString) && String.CompareOrdinal(timeStyleString, "server") != 0)
				settings.TimeFormatFlags = (TimeFormatFlagsType) Enum.Parse(typeof (TimeFormatFlagsType), timeStyleString);
			var timeSeparatorString = config.GetWebConfigValue("Locale.Time.Separator");
			if (!string.IsNullOrEmpty(timeSeparatorString) && String.CompareOrdinal(timeSeparatorString, "server") != 0)
				settings.TimeSeparator = timeSeparatorString[0];
			var decimalSeparatorString = config.GetWebConfigValue("Locale.Number.DecimalSeparator");
			if (!string.IsNullOrEmpty(decimalSeparatorString) && String.CompareOrdinal(decimalSeparatorString, "server") != 0)
				settings.DecimalSeparator = decimalSeparatorString[0];
			var thousandSeparatorString = config.GetWebConfigValue("Locale.Number.ThousandsSeparator");
			// The keyword "space" maps to ' ' and is tested before the generic branch. Any other
			// non-empty value except "server" contributes its first character.
			if (String.CompareOrdinal("space", thousandSeparatorString) == 0)
				settings.ThousandSeparator = ' ';
			else if (!string.IsNullOrEmpty(thousandSeparatorString) && String.CompareOrdinal(thousandSeparatorString, "server") != 0)
				settings.ThousandSeparator = thousandSeparatorString[0];

			// Overwrite the user's timezone setting if one is configured, too
			var mode = config.GetWebConfigValue("Locale.Time.Timezone");
			if (!string.IsNullOrEmpty(mode))
			{
				// "client" takes the time zone supplied at login, keeping the current one when
				// that is null. "server" keeps the current one, and any other string is used
				// verbatim as the standard time zone name.
				if (String.CompareOrdinal(mode, "client") == 0)
					settings.TimezoneStandardName = session.LoginTimeZoneStandardName ?? settings.TimezoneStandardName;
				else if (String.CompareOrdinal(mode, "server") != 0)
					settings.TimezoneStandardName = mode;
			}

			var databaseSortString = config.GetWebConfigValue("Database.SortCollation");
			if (!string.IsNullOrEmpty(databaseSortString) && String.CompareOrdinal(databaseSortString, "server") != 0)
				settings.DatabaseSort = databaseSortString;

			var lcidString = config.GetWebConfigValue("Locale.LCID");
			if (!string.IsNullOrEmpty(lcidString) && String.CompareOrdinal(lcidString, "server") != 0)
				settings.LCID = lcidString.TryParseInt32(settings.LCID);

			// Apply the modified locale settings
			session.ChangeLocaleSettings(settings);
		}

		/// <summary>
		/// Creates the default configuration session.
		/// </summary>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public static IConfigurationSession CreateDefaultConfigurationSession()
		{
			// Passing no user means the login runs as "DefaultUser" with rep group 0.
			var application = Application.Current.Get<ICrmBaseApplication>();
			return CreateConfigurationSession(null, application.DefaultLanguage);
		}

		/// <summary>
		/// Creates the configuration session.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="language">The language.</param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public static IConfigurationSession CreateConfigurationSession(ICrmPrincipalBase user, LanguageUid language)
		{
			// Create a new configuration session object
			var configSession = Session.Current.Create<IConfigurationSession>();

			// Get the user parameters
			int repGroupId = 0;
			string userName = null;
			if (user != null)
			{
				repGroupId = user.RepGroupId;
				// Negative rep group ids are clamped, so -1 becomes 0, the same value used when
				// there is no user.
				if (repGroupId < 0) repGroupId = 0;
				userName = user.UserName;
			}
			// A missing user or an empty user name logs in as "DefaultUser".
			if (string.IsNullOrEmpty(userName))
				userName = "DefaultUser";

			// Log into the configuration session
			var loginRequest = new LoginRequest { UserName = userName, RepGroupId = repGroupId, CrmLanguage = language };
			configSession.Login(loginRequest);

			// Success
			return configSession;
		}

		/// <summary>
		/// Updates the last login date.
		/// </summary>
		/// <param name="services">The services.</param>
		/// <param name="login">The login.</param>
		/// <returns>The previous last login date.</returns>
		public static DateTime UpdateLastLoginDate(IServiceLocator services, DateTime login)
		{
			if (services == null) throw new ArgumentNullException("services");
			var previousLastLogin = DateTime.MinValue;
			var userSettings = services.TryGet<IUserSettingsService>();
			// Without a user settings service nothing is stored and DateTime.MinValue is returned.
			if (userSettings == null) return previousLastLogin;
			// A missing or unparsable stored value yields DateTime.MinValue. RoundtripKind keeps
			// the DateTimeKind recorded by the "o" format written below.
			if (!DateTime.TryParse(userSettings.Load(LastLoginSettingsKey), null, DateTimeStyles.RoundtripKind, out previousLastLogin))
				previousLastLogin = DateTime.MinValue; 
			// The new timestamp is saved even when the previous one could not be read, in the
			// culture-independent round-trip "o" format.
			userSettings.Save(LastLoginSettingsKey, login.ToString("o", CultureInfo.CurrentCulture));
			return previousLastLogin;
		}

		/// <summary>
		/// The same key is used for both the load and the save, so each call returns the timestamp
		/// stored by the previous call.
		/// </summary>
		private const string LastLoginSettingsKey = "Web/Authentication/LastLogin";
	}
}
