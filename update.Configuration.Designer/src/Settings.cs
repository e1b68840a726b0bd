#region Usings

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using update.Configuration.Contracts;
using update.Lib;

#endregion

namespace update.Configuration.Designer {
    public class SettingValue {
        public SettingValue(SettingName name) {
            Name = name;
            // IntValue starts at Int32.MinValue, not 0, so a zero that was set differs from the
            // starting value.
            IntValue = Int32.MinValue;
        }

        public SettingName Name { get; set; }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public int IntValue { get; set; }

        public string StringValue { get; set; }
    }

    public static class Settings {
        #region Implementation

        public static Version Version {
            // Version and DisplayVersion come from properties of the settings object rather than a
            // SettingName lookup.
            get { return DesignerApplication.Current.Settings.Version; }
        }

        public static string DisplayVersion {
            get { return DesignerApplication.Current.Settings.DisplayVersion; }
        }

        public static string Title {
            get { return DesignerApplication.Current.Settings.GetString(SettingName.Title); }
        }

        public static string StartPage {
            get { return DesignerApplication.Current.Settings.GetString(SettingName.StartPage); }
        }

        public static string LoginPage {
            get { return DesignerApplication.Current.Settings.GetString(SettingName.LoginPage); }
        }

        public static string AdminLevel {
            get { return DesignerApplication.Current.Settings.GetString(SettingName.AdminLevel); }
        }

        public static bool SuperUserCanAdministrateAuthentication {
            get { return DesignerApplication.Current.Settings.GetBoolean(SettingName.SuperUserCanAdministrateAuthentication); }
        }

        public static bool EnableVerticalBase {
            get { return DesignerApplication.Current.Settings.GetBoolean(SettingName.EnableVerticalBase); }
        }

        /// <summary>
        /// Also read on each request by DesignerApplication's access check, so its value affects
        /// access control.
        /// </summary>
        public static bool EnableAnonymousAccess {
            get { return DesignerApplication.Current.Settings.GetBoolean(SettingName.EnableAnonymousAccess); }
        }

        public static bool EnableSingleSignIn {
            get { return DesignerApplication.Current.Settings.GetBoolean(SettingName.EnableSingleSignIn); }
        }

        public static bool EnableInteractiveLogins {
            get { return DesignerApplication.Current.Settings.GetBoolean(SettingName.EnableInteractiveLogins); }
        }

        /// <summary>
        /// Falls back to -1 when the setting yields no number.
        /// </summary>
        public static int FixedConfigId {
            get { return DesignerApplication.Current.Settings.GetInt32(SettingName.FixedConfigId, -1); }
        }

        public static int FixedVerticalId {
			// The vertical is stored as a string and converted to an id by
			// VerticalIds.ToVerticalId.
			get { return VerticalIds.ToVerticalId(DesignerApplication.Current.Settings.GetString(SettingName.FixedVertical)); }
        }

        public static string FixedApplicationName {
            get { return DesignerApplication.Current.Settings.GetString(SettingName.FixedApplicationName); }
        }

        public static string DefaultApplicationName {
            get { return DesignerApplication.Current.Settings.GetString(SettingName.DefaultApplicationName); }
        }

        public static string UserGroup {
            // Reads the DesignerMode setting, not one named after user groups.
            get { return DesignerApplication.Current.Settings.GetString(SettingName.DesignerMode); }
        }

        public static DesignerConfigMode ConfigMode {
			// Falls back to DesignerConfigMode.None.
			get { return DesignerApplication.Current.Settings.GetEnum(SettingName.ConfigMode, DesignerConfigMode.None); }
        }

        public static string AuthorizationUrl {
            get { return DesignerApplication.Current.Settings.GetString(SettingName.AuthorizationUrl); }
        }

        public static ISet<string> ConfigNamesWithoutReasonForChange {
            get { return DesignerApplication.Current.Settings.ConfigNamesWithoutReasonForChange; }
        }

        public static string WebUrl {
            get { return DesignerApplication.Current.Settings.GetString(SettingName.WebUrl); }
        }

        #endregion

        public static void WriteVersionInfo(string text) {
            string copyright = Copyright.Get("App_Code").Replace("(C)", "&copy;");
            HttpContext.Current.Response.Write(copyright
            + ", <a target='_blank' href='http://www.vendor.example' title='" + text + " Example Vendor Ltd'>www.vendor.example</a>"
            + "<br />"
            + "Version&nbsp;" + Version + ".");
        }
    }
}
