/*
 * Serves the mobile login and home screens. It prepares login settings, logs in and out through
 * the CRM base session, builds the home index, and reports locale formatting once a user is logged
 * in. Each access to CrmBaseSession resolves the session from the service locator, so every call
 * acts on whatever session the locator returns at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.WebServices.Authentication;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;
using update.Mobile.Extensions;
using update.Mobile.Lib;
using update.Mobile.Models;
using LocaleSettings = update.Mobile.Models.LocaleSettings;
using LoginRequest = update.Crm.Contracts.LoginRequest;
using ApplicationType = update.Crm.Core.Contracts.ApplicationType;
using Language = update.Crm.Contracts.Services.Language;

namespace update.Mobile.Services
{
	[Export(typeof(IHomeService), Scope = "update/Session/CrmBase")]
	internal class HomeService : IHomeService
	{
		private readonly IServiceLocator _services;

		public HomeService([NotNull] IServiceLocator services)
		{
			_services = services;
		}

		public LoginSettings CreateLoginSettings()
		{
			var configuration = _services.Get<IConfigurationSession>().Configuration;

			var languageSettings = _services.Get<IUnitFactory>().GetLanguageSettings();

			List<Language> languages = null;

			LanguageUid? initialLanguage = null;

			// Without language settings the list stays null, and the session's current language is
			// offered.
			if (languageSettings != null)
			{
				languages = languageSettings.Select(ls => new Language { Uid = ls.CrmLanguage, Text = ls.Name }).ToList();

				// When enabled, a default-language entry with the invalid language uid is put
				// first and preselected.
				if (configuration.GetWebConfigValue("Login.EnableLoginInDefaultLanguage", false))
				{
					languages.Insert(index: 0, item: new Language { Uid = LanguageUid.Invalid, Text = update.Configuration.Texts.Current.TXT_Authentication_0 });
					initialLanguage = LanguageUid.Invalid;
				}
			}

			var storeCredentials = configuration.GetWebConfigValue("Login.StoreCredentials", false);

			return new LoginSettings
			{
				CurrentLanguage = initialLanguage ?? CrmBaseSession.Language,
				Languages = languages,
				StoreCredentials = storeCredentials
			};
		}

		public HomeIndex CreateHome(string name, int tab)
		{
			// A null name falls back to the home index named $Home.
			return _services.Get<IHeaderService>().CreateIndexWithTabs<HomeIndex>(name ?? "$Home", tab);
		}

		public void Login()
		{
			// Logs in without credentials and passes the invalid language uid.
			CrmBaseSession.Login(new LoginRequest
			{
				Language = LanguageUid.Invalid,
				ApplicationType = ApplicationType.Mobile,
				UserAgent = "CRM.mobile"
			});
		}

		public void Login(Login model)
		{
			// The client's time zone is described by a single offset range, which TimeZoneTools
			// turns into a standard time zone name for the login request.
			var timeZoneInfo = new LoginTimeZoneInfo
			{
				Signature = new LoginTimeZoneOffsetRange[1]
			};

			timeZoneInfo.Signature[0] = new LoginTimeZoneOffsetRange
			{
				Start = model.TimeZoneStart,
				End = model.TimeZoneEnd,
				Offset = model.TimeZoneOffset
			};

			CrmBaseSession.Login(new LoginRequest
			{
				LoginName = model.UserName,
				Password = model.Password,
				Language = LanguageUid.Parse(model.Language),
				ApplicationType = ApplicationType.Mobile,
				TimeZoneStandardName = TimeZoneTools.GetTimeZoneStandardNameFromInfo(timeZoneInfo),
				UserAgent = "CRM.mobile"
			});
		}

		public void Logout()
		{
			CrmBaseSession.Logout(LogoutOptions.Destroy);
		}

		public SessionStartupData CreateSessionStartupData()
		{
			var crmBaseSession = Session.Current.TryGet<ICrmBaseSession>();

			// Returns null until a CRM base session with a logged-in user exists.
			if (crmBaseSession == null || crmBaseSession.User == null)
			{
				return null;
			}

			return new SessionStartupData
			{
				LocaleSettings = CreateLocaleSettings()
			};
		}

		private LocaleSettings CreateLocaleSettings()
		{
			// Separator characters and boolean texts are converted with the invariant culture so
			// the client gets them as plain strings. Decimal and thousand separators come from the
			// currency settings.
			var typeConverter = CrmBaseSession.TypeConverter;

			return new LocaleSettings
			{
				DateFormat = typeConverter.DateTimeFormat.DateFormat,
				DateSeparator = typeConverter.DateTimeFormat.DateSeparatorChar.ToString(System.Globalization.CultureInfo.InvariantCulture),
				BooleanTrue = typeConverter.BooleanTrue.ToString(System.Globalization.CultureInfo.InvariantCulture),
				BooleanFalse = typeConverter.BooleanFalse.ToString(System.Globalization.CultureInfo.InvariantCulture),
				TimeSeparator = typeConverter.DateTimeFormat.TimeSeparatorChar.ToString(System.Globalization.CultureInfo.InvariantCulture),
				AmPm = typeConverter.DateTimeFormat.IsAmPm,
				DecimalSeparator = typeConverter.NumberFormatInfo.CurrencyDecimalSeparator,
				ThousandSeparator = typeConverter.NumberFormatInfo.CurrencyGroupSeparator
			};
		}

		/// <summary>
		/// Resolved on every access rather than cached in a field.
		/// </summary>
		private ICrmBaseSession CrmBaseSession
		{
			get
			{
				return _services.Get<ICrmBaseSession>();
			}
		}
	}
}
