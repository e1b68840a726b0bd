using System.CodeDom.Compiler;

namespace update.Web.Contracts.Services {
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class UserSettings {
        public string QuickSearchType {
            get;
            set;
        }
    }

}
