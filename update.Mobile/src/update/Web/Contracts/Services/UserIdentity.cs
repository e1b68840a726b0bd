using System.CodeDom.Compiler;
using System.Collections.Generic;
using update.Crm.Contracts;

namespace update.Web.Contracts.Services
{
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class UserIdentity
    {
        public string UserName { get; set; }
        public bool IsSuperUser { get; set; }
        public string RepName { get; set; }
        public int RepId { get; set; }
        public int DeputyRepId { get; set; }
        public int SuperiorRepId { get; set; }
        public int OrgGroupId { get; set; }
        public int TenantNo { get; set; }
        public int GroupLeaderRepId { get; set; }
        public string TenantName { get; set; }
        public RecordUid PersonUid { get; set; }
        public RecordUid CompanyUid { get; set; }
        public IList<string> RoleIds { get; set; }
    }
} 
