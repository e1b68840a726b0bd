using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using update.Configuration.Contracts;

namespace update.Web.Contracts.Services {
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class SessionStartupData {
        public SessionEnvironmentData Environment {
            get;
            set;
        }

        public UserIdentity Identity {
            get;
            set;
        }

        public IDictionary<string, string> WebConfigValues {
            get;
            set;
        }

        public CommonTexts CommonTexts {
            get;
            set;
        }

        public ICollection<Image> Images {
            get;
            set;
        }

        public ICollection<ActionTemplate> Pages {
            get;
            set;
        }

        public ICollection<InfoAreaData> InfoAreas {
            get;
            set;
        }

        public LocaleSettings LocaleSettings {
            get;
            set;
        }

        public MiscellaneousSettings MiscellaneousSettings {
            get;
            set;
        }

        public UserSettings UserSettings {
            get;
            set;
        }
    }

}
