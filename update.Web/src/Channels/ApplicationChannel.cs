using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Web.Extensions;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts;
using update.Web.Contracts.Services;


using ChannelAttribute = update.Web.Base.Contracts.Channels.ChannelAttribute;
using ChannelMethodAttribute = update.Web.Base.Contracts.Channels.ChannelMethodAttribute;
using HttpMethodProtectionOptions = update.Web.Base.Contracts.Channels.HttpMethodProtectionOptions;
using update.Configuration.Extensions;
using update.Crm;
using update.Lib.Security;
using update.Server.Contracts;
using update.Web.Extensions;

namespace update.Web.Channels
{
    [Channel]
    public class ApplicationChannel : Channel, IAllowAnonymousAccess
    {
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Can't think of a better name! You?")]
        [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.Required)]
        [CacheOutput(Private = true, MustRevalidate = true, NoCache = true, ClientTimeSpan = 3600)]
        public virtual SessionStartupData GetStartupData(GetStartupDataOptions options)
        {
            if (options != null)
            {
                var theme = Services.Get<IWebTheme>();
                var oldThemeName = theme.Name;
                if (!string.IsNullOrEmpty(options.Theme))
                {
                    theme.TrySet(options.Theme);
                }
                else if (!string.IsNullOrEmpty(options.ThemePostfix) && !oldThemeName.EndsWith(options.ThemePostfix))
                {
                    theme.TrySet(oldThemeName + options.ThemePostfix);
                }
            }
            return Session.BuildStartupData();
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This is a method (and not a property) because it is remotely callable!")]
        [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.Required)]
        [CacheOutput(Private = true, MustRevalidate = true, NoCache = true, ClientTimeSpan = 3600)]
        public virtual LoginSettings GetLoginSettings()
        {
            var configSession = ConfigurationSession;
            var languages = configSession.GetUnits<LanguageSetting>(UnitLookupOptions.ConfigurationHierarchy)
                .Select(ls => new LoginLanguage { Uid = ls.CrmLanguage, Name = ls.Description })
                .ToList();

            LanguageUid currentLanguage;
            if (configSession.Configuration.GetWebConfigValue("Login.EnableLoginInDefaultLanguage", false))
            {
                currentLanguage = LanguageUid.Invalid;
                languages.Insert(0, new LoginLanguage { Uid = LanguageUid.Invalid, Name = Texts.Current.TXT_login_text_22 });
            }
            else
            {
                currentLanguage = CrmBaseSession.Language;
            }

            var defaultLayout = configSession.Configuration.GetWebConfigValue("DefaultLayout", (string) null);

            var crmAppSettings = CrmSession.Application.Settings;
            var webAppSettings = Session.Application.Settings;

            var result = new LoginSettings
            {
                CurrentLanguage = currentLanguage,
                CopyrightInfo = WebEnvironment.BuildCopyrightInfo(false),
                Languages = languages.ToList(),
                CanChangePhoneProfile = webAppSettings.CanChangePhoneProfile,
                CanChangeRoles = webAppSettings.CanChangeRoles,
                CanChangeLanguage = webAppSettings.CanChangeLanguage,
                ShowOptions = webAppSettings.ShowLoginOptions,
                SupportEmailAddress = crmAppSettings.SupportEmailAddress,
                DefaultLayout = defaultLayout,
            };

            return result;
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetSessionSettingsOptions
        {
            public bool IncludePhoneProfiles { get; set; }
            public bool IncludeRoles { get; set; }
            public bool IncludeLanguages { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetStartupDataOptions
        {
            public string Theme { get; set; }
            public string ThemePostfix { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class LoginSettings
        {
            public LoginSettings()
            {
                ShowOptions = true;
            }

            public LanguageUid CurrentLanguage { get; set; }
            public IList<LoginLanguage> Languages { get; set; }
            public string CopyrightInfo { get; set; }
            public bool CanChangePhoneProfile { get; set; }
            public bool CanChangeRoles { get; set; }
            public bool CanChangeLanguage { get; set; }
            public bool ShowOptions { get; set; }
            public string SupportEmailAddress { get; set; }
            public string DefaultLayout { get; set; }
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This is a method (and not a property) because it is remotely callable!")]
        [ChannelMethod]
        public virtual SessionSettings GetSessionSettings(GetSessionSettingsOptions options)
        {
            options = options ?? new GetSessionSettingsOptions();
            var result = new SessionSettings();
            var serviceLocator = Services;

            if (options.IncludeRoles)
            {
                var crmProcess = serviceLocator.Get<ICrmProcessService>();
                var activeRoles = crmProcess.GetCurrentRoles().ToDictionary(r => r.RoleId);
                var allRoles = crmProcess.GetCurrentRepRoles();

                result.Roles = allRoles.Select(r => new Role { RoleId = r.RoleId, IsChecked = (r.Default || r.Active || activeRoles.ContainsKey(r.RoleId)), Label = r.Label, CanBeUnchecked = !r.Active }).ToArrayOrNull();
            }

            if (options.IncludePhoneProfiles)
            {
                var phoneService = serviceLocator.Get<IPhoneService>();
                var currentProfile = phoneService.GetDefaultProfile();
                var additionalProfiles = new List<string>(phoneService.GetAdditionalProfiles() ?? new string[0]);
                if (!string.IsNullOrEmpty(currentProfile) && !additionalProfiles.Contains(currentProfile))
                {
                    additionalProfiles.Add(currentProfile);
                    additionalProfiles.Sort();
                }

                result.PhoneProfiles = additionalProfiles.Select(p => new PhoneProfile { IsChecked = p == currentProfile, Name = p, Label = p }).ToArrayOrNull();
            }

            if (options.IncludeLanguages)
            {
                var configSession = ConfigurationSession;
                var languages = configSession.GetUnits<LanguageSetting>(UnitLookupOptions.ConfigurationHierarchy)
                    .Select(ls => new LoginLanguage { Uid = ls.CrmLanguage, Name = ls.Name })
                    .ToArray();
                result.Languages = languages;
                result.CurrentLanguage = CrmBaseSession.Language;
            }

            return result;
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class Role
        {
            public string RoleId { get; set; }
            public string Label { get; set; }
            public bool IsChecked { get; set; }
            public bool CanBeUnchecked { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class PhoneProfile
        {
            public string Name { get; set; }
            public string Label { get; set; }
            public bool IsChecked { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class LoginLanguage
        {
            public LanguageUid Uid { get; set; }
            public string Name { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SessionSettings
        {
            public Role[] Roles { get; set; }
            public PhoneProfile[] PhoneProfiles { get; set; }
            public LoginLanguage[] Languages { get; set; }
            public LanguageUid CurrentLanguage { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ApplySessionSettingsOptions
        {
            [System.Xml.Serialization.XmlArrayItem("Item")]
            public string[] RoleIds { get; set; }
            public string PhoneProfile { get; set; }
            public int? Language { get; set; }
        }

        [ChannelMethod]
        public void ApplySessionSettings(ApplySessionSettingsOptions options)
        {
            var serviceLocator = Services;
            if (options.RoleIds != null)
            {
                serviceLocator.Get<ICrmProcessService>().SetCurrentRoles(options.RoleIds);
            }

            if (options.PhoneProfile != null)
            {
                var phoneService = serviceLocator.Get<IPhoneService>();
                if (string.IsNullOrEmpty(options.PhoneProfile))
                {
                    phoneService.IsEnabled = false;
                }
                else
                {
                    phoneService.SetProfile(options.PhoneProfile);
                }
            }

            if (options.Language.HasValue)
            {
                CrmBaseSession.Language = new LanguageUid(LanguageCode.Default, options.Language.Value);
            }
        }

        [ChannelMethod]
        [InvalidateCacheOutput(ChannelType = typeof(ApplicationChannel), MethodName = "GetLoginSettings")]
        public virtual LanguageUid SetCurrentLanguage(LanguageUid language)
        {
            var crmSession = CrmBaseSession;
            crmSession.Language = language;
            if (!language.IsValid)
            {
                ConfigurationSession.CrmLanguage = crmSession.Application.DefaultLanguage;
            }
            return crmSession.Language;
        }

        [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.Required)]
        public virtual void GetLanguages(IChannelWriter writer)
        {
            var languageCommand = Services.Get<ILanguagesService>();

            writer.WriteElementStart("languages");
            foreach (var language in languageCommand.Languages)
            {
                language.Feed(writer, language.Uid.No.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            writer.WriteElementEnd();
        }

        [ChannelMethod]
        public virtual bool SetTheme(string theme)
        {
            return Services.Get<IWebTheme>().TrySet(theme);
        }
    }
}
