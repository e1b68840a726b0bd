using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Annotations;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Web.Offline;
using update.Web.Contracts.Offline;
using update.Lib.Extensions;
using System.Reflection;

namespace update.Web
{
    public static class WebEnvironment
    {
        [StructLayout(LayoutKind.Sequential)]
        [GeneratedCode("win32.api.generator", "8.0")]
        private struct OSVERSIONINFO
        {
            public int VersionInfoSize;
            public int MajorVersion;
            public int MinorVersion;
            public int BuildNumber;
            public int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string VersionText;
        }

        public const string WebPatchHistoryFileName = "web_Patch_History.txt";
        public const string PatchHistoryFilePostfix = "_patch_history.txt";

        [DllImport("kernel32.Dll")]
        [GeneratedCode("win32.api.generator", "8.0")]
        static extern short GetVersionEx(ref OSVERSIONINFO o);

        private static string _copyrightInfo;

        private static PatchHistory _patchHistory;

        [NotNull]
        public static PatchHistory PatchHistory
        {
            get
            {
                var patchHistory = _patchHistory;

                if (patchHistory == null)
                {
                    lock (typeof(WebEnvironment))
                    {
                        patchHistory = _patchHistory;

                        if (patchHistory == null)
                        {
                            var offlineSettings = OfflineSettings.Create();
                            _patchHistory = PatchHistory.CreateInstance((offlineSettings == null || (offlineSettings.ThisMachinesRole != MachineRole.WebServer) ? "web" : "webOffline") + PatchHistoryFilePostfix,
                                                                        PatchHistoryOptions.SortAndWriteStartSeparator | PatchHistoryOptions.NormalizeMultipleWhitespaceCharacters);
                            patchHistory = _patchHistory;
                        }
                    }
                }

                return patchHistory;
            }
        }

        public static string BuildCopyrightInfo(bool hideVersionInfo = false)
        {
            if (_copyrightInfo != null)
            {
                return _copyrightInfo;
            }

            var copyright = Copyright.Get("App_Code").Replace("(C)", "Copyright &copy;");
            copyright = new Regex("201[56]").Replace(copyright, string.Format("{0}", DateTime.Now.Year));

            var sb = new StringBuilder();

            sb.Append("<div><span class='clsText'>");
            sb.Append(ProductName);
            if (!hideVersionInfo)
            {
                sb.Append(",&nbsp;Version&nbsp;");
                sb.Append(Version);

                var thePatchHistory = PatchHistory;
                var latestPatchVersion = (thePatchHistory.LatestPatchVersion);

                if (!string.IsNullOrEmpty(latestPatchVersion))
                {
                    sb.Append("&nbsp;(");
                    sb.Append(latestPatchVersion);
                    sb.Append(")&nbsp;");
                }
            }

            sb.Append(" - ");
            sb.Append(VerticalName);

            if ( Application.IsEnterpriseVersion )
            {
                sb.AppendFormat("<i> [{0}]</i>", "Enterprise Edition");
            }
            sb.Append("<br>");

            sb.Append(copyright);
            sb.Append(", <a class='clsNotVisited' target='_blank' ");
            sb.Append("href='http://www.belnevo.com' title='Visit Belnevo Software GmbH'>www.belnevo.com</a><br />");
            sb.Append("</span></div>");

            _copyrightInfo = sb.ToString();
            return _copyrightInfo;
        }

        public static string ProductName
        {
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                object[] arr = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), true);
                if (arr.Length == 0)
                {
                    return null;
                }
                var productAttribute = arr[0] as AssemblyProductAttribute;
                if (productAttribute != null)
                {
                    return productAttribute.Product;
                }
                return null;
            }
        }

        public static Version Version
        {
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                var assemblyName = assembly.GetName();

                var version = assemblyName.Version;
                return version;
            }
        }

        public static string VerticalName
        {
            get
            {
                return Application.Current.TryGet<ICrmBaseApplication>().BuildVersionString(VersionStringType.PatchLevel);
            }
        }

        public static string OsVersion
        {
            get
            {
                var windowsVersion = Environment.OSVersion.ToString();

                var servicePack = OSServicePack;

                return !string.IsNullOrEmpty(servicePack) ? (windowsVersion + " - " +  servicePack) : windowsVersion;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("update.FxCop.NamingRules", "NC1002:MemberPropertyNaming", Justification = "False positive!")]
        public static string OSServicePack
        {
            get
            {
                var osVersionInfo = new OSVERSIONINFO { VersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFO)) };
                GetVersionEx(ref osVersionInfo);
                if (!string.IsNullOrEmpty(osVersionInfo.VersionText))
                {
                    return osVersionInfo.VersionText;
                }
                return null;
            }
        }
    }
}
