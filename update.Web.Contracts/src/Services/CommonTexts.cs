using System.CodeDom.Compiler;

namespace update.Web.Contracts.Services {
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class CommonTexts {
        public string Loading {
            get;
            set;
        }

        public string AccessDenied {
            get;
            set;
        }

        public string AccessDeniedTip {
            get;
            set;
        }

        public string LinkedRecordDoesNotExist {
            get;
            set;
        }

        public string LinkedRecordDoesNotExistTip {
            get;
            set;
        }

        public string ShowHide {
            get;
            set;
        }

        public string NavigateBlockedWarning {
            get;
            set;
        }

        public string NavigateBlockedError {
            get;
            set;
        }

        public string ApplicationStarted {
            get;
            set;
        }

        public string TipMustField {
            get;
            set;
        }

        public string TipNoDeleteField {
            get;
            set;
        }

        public string MustFieldMarker {
            get;
            set;
        }

        public string NoDeleteFieldMarker {
            get;
            set;
        }

        public string SvgNotInstalled {
            get;
            set;
        }

        public string HeaderFromTo {
            get;
            set;
        }

        public string HeaderFromToOf {
            get;
            set;
        }

        public string NoValue {
            get;
            set;
        }

        public string CloseButtonText {
            get;
            set;
        }

        public string BackButtonText {
            get;
            set;
        }

        public string ApplyButtonText {
            get;
            set;
        }

        public string CancelButtonText {
            get;
            set;
        }

        public string HotkeyShift {
            get;
            set;
        }

        public string HotkeyCtrl {
            get;
            set;
        }

        public string HotkeyAlt {
            get;
            set;
        }
    }

}
