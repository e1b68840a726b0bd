namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using update.Crm.Contracts.Records;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Data;
    using System.Xml.Serialization;
    
    public partial class MailMergeOptions : MailMergeResultsBase {
    }
}
