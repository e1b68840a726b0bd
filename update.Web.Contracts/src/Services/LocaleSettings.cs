using System.CodeDom.Compiler;

namespace update.Web.Contracts.Services {
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class LocaleSettings {
        public string DateFormat {
            get;
            set;
        }

        public string DateFormatText {
            get;
            set;
        }

        public string DateSeparator {
            get;
            set;
        }

        public string BooleanTrue {
            get;
            set;
        }

        public string BooleanFalse {
            get;
            set;
        }

        public string TimeSeparator {
            get;
            set;
        }

        public bool AmPm {
            get;
            set;
        }

        public string DecimalSeparator {
            get;
            set;
        }

        public string ThousandSeparator {
            get;
            set;
        }
    }

}
