using System;
using System.CodeDom.Compiler;
using update.Lib.Contracts;

namespace update.Web.Contracts.Services {
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class SessionEnvironmentData: EnvironmentData {
        public DateTime StartTime {
            get;
            set;
        }

        public string Theme {
            get;
            set;
        }

        public string ImagesUri {
            get;
            set;
        }

        public LanguageUid Language {
            get;
            set;
        }

        public bool IsLanguageLicensed {
            get;
            set;
        }

        public bool IsConfigurationReadOnly {
            get;
            set;
        }

        public bool IsOfflineClient {
            get;
            set;
        }

        public bool IsEnterpriseVersion {
            get;
            set;
        }
    }

}
