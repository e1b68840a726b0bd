using System.CodeDom.Compiler;

namespace update.Web.Contracts.Services {
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class InfoAreaData {
        public string InfoAreaId {
            get;
            set;
        }

        public string BaseInfoAreaId {
            get;
            set;
        }

        public string InfoAreaIdBase {
            get;
            set;
        }

        public string InfoAreaName {
            get;
            set;
        }

        public string Label {
            get;
            set;
        }

        public string LabelPlural {
            get;
            set;
        }

        public int Rights {
            get;
            set;
        }

        public bool IsVirtualInfoArea {
            get;
            set;
        }
    }

}
