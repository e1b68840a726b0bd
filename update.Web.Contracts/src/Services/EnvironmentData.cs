using System;
using System.CodeDom.Compiler;
using update.Lib.Contracts;

namespace update.Web.Contracts.Services {
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class EnvironmentData {
        public VerticalType Vertical {
            get;
            set;
        }

        public int StationNumber {
            get;
            set;
        }

        public string ApplicationName {
            get;
            set;
        }

        public string ApplicationUrl {
            get;
            set;
        }

        public string ApplicationPath {
            get;
            set;
        }

        public string CopyrightInfo {
            get;
            set;
        }

        public string StylesUri {
            get;
            set;
        }

        public string Version {
            get;
            set;
        }

        public LanguageUid CatalogBaseLanguage {
            get;
            set;
        }

        public bool IsCatalogMaintenanceStation {
            get;
            set;
        }
    }

}
