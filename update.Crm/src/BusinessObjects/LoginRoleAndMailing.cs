namespace update.Crm.BusinessObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using Contracts;
    using Contracts.BusinessObjects;
    using Contracts.InfoAreaServices;
    using Extensions;
    using update.Lib.Contracts.Services;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("R2")]
    public class LoginRole : BusinessObjectBase
    {
        public LoginRole()
            : base(BusinessObjectTools.GetInfoAreaService("R2"))
        {
        }

        public LoginRole(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "R2"), (string)null)
        {
        }

        public LoginRole(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "R2"), recordId)
        {
        }

        public LoginRole(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public LoginRole(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public LoginRole(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new LoginRole(InfoArea, (string)null);
        }

        public short StatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        public int SeqNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        public string Name
        {
            get { return Get(2); }
            set { Set(2, value); }
        }

        [BusinessObjectField("LoginRole")]
        public string LoginRole_
        {
            get { return Get(3); }
            set { Set(3, value); }
        }

        public string Rights
        {
            get { return Get(4); }
            set { Set(4, value); }
        }

        public int Priority
        {
            get { return this.GetInt32(5); }
            set { this.Set(5, value); }
        }

        public string DesignerConfig
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        public string Desktop
        {
            get { return Get(7); }
            set { Set(7, value); }
        }

        public bool Inactive
        {
            get { return this.GetBoolean(8); }
            set { this.Set(8, value); }
        }

        public int TenantNo
        {
            get { return this.GetInt32(4003); }
            set { this.Set(4003, value); }
        }

        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        public bool ReadOnly
        {
            get { return this.GetBoolean(15); }
            set { this.Set(15, value); }
        }

        public bool FreeL1
        {
            get { return this.GetBoolean(16); }
            set { this.Set(16, value); }
        }

        public bool FreeL2
        {
            get { return this.GetBoolean(17); }
            set { this.Set(17, value); }
        }

        public bool FreeL3
        {
            get { return this.GetBoolean(18); }
            set { this.Set(18, value); }
        }

        public double FreeDec1
        {
            get { return this.GetDouble(19); }
            set { this.Set(19, value); }
        }

        public double FreeDec2
        {
            get { return this.GetDouble(20); }
            set { this.Set(20, value); }
        }

        public double FreeDec3
        {
            get { return this.GetDouble(21); }
            set { this.Set(21, value); }
        }

        public string Category
        {
            get { return Get(22); }
            set { Set(22, value); }
        }

        public string Module
        {
            get { return Get(23); }
            set { Set(23, value); }
        }

        public string Device
        {
            get { return Get(24); }
            set { Set(24, value); }
        }

        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("BR")]
    public class Mailing : BusinessObjectBase
    {
        public Mailing()
            : base(BusinessObjectTools.GetInfoAreaService("BR"))
        {
        }

        public Mailing(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "BR"), (string)null)
        {
        }

        public Mailing(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "BR"), recordId)
        {
        }

        public Mailing(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Mailing(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public Mailing(IBusinessObject bo)
            : base(bo)
        {
        }
        
        public override IBusinessObject CreateInstance()
        {
            return new Mailing(InfoArea, (string)null);
        }

        public System.DateTime Date
        {
            get { return this.GetDate(update.Crm.Schema.MailingFieldIds.Date); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.Date, value); }
        }

        public string Activity
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.Activity); }
            set { Set(update.Crm.Schema.MailingFieldIds.Activity, value); }
        }

        public short Level
        {
            get { return this.GetInt16(update.Crm.Schema.MailingFieldIds.Level); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.Level, value); }
        }

        public string Result
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.Result); }
            set { Set(update.Crm.Schema.MailingFieldIds.Result, value); }
        }

        public string ActR1
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.ActR1); }
            set { Set(update.Crm.Schema.MailingFieldIds.ActR1, value); }
        }

        public string ActR2
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.ActR2); }
            set { Set(update.Crm.Schema.MailingFieldIds.ActR2, value); }
        }

        public string ActR3
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.ActR3); }
            set { Set(update.Crm.Schema.MailingFieldIds.ActR3, value); }
        }

        public string ActR4
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.ActR4); }
            set { Set(update.Crm.Schema.MailingFieldIds.ActR4, value); }
        }

        public string ActR5
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.ActR5); }
            set { Set(update.Crm.Schema.MailingFieldIds.ActR5, value); }
        }

        public bool Status
        {
            get { return this.GetBoolean(update.Crm.Schema.MailingFieldIds.Status); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.Status, value); }
        }

        public short SalesNo
        {
            get { return this.GetInt16(update.Crm.Schema.MailingFieldIds.SalesNo); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.SalesNo, value); }
        }

        public string Person
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.Person); }
            set { Set(update.Crm.Schema.MailingFieldIds.Person, value); }
        }

        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        public string Currency
        {
            get { return Get(4005); }
            set { Set(4005, value); }
        }

        public short CoGrp
        {
            get { return this.GetInt16(update.Crm.Schema.MailingFieldIds.CoGrp); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.CoGrp, value); }
        }

        public int CoNo
        {
            get { return this.GetInt32(update.Crm.Schema.MailingFieldIds.CoNo); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.CoNo, value); }
        }

        public short PeGrp
        {
            get { return this.GetInt16(update.Crm.Schema.MailingFieldIds.PeGrp); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.PeGrp, value); }
        }

        public int PeNo
        {
            get { return this.GetInt32(update.Crm.Schema.MailingFieldIds.PeNo); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.PeNo, value); }
        }

        public short ActivityStatNo
        {
            get { return this.GetInt16(update.Crm.Schema.MailingFieldIds.ActivityStatNo); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.ActivityStatNo, value); }
        }

        public int ActivitySeqNo
        {
            get { return this.GetInt32(update.Crm.Schema.MailingFieldIds.ActivitySeqNo); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.ActivitySeqNo, value); }
        }

        public string Company
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.Company); }
            set { Set(update.Crm.Schema.MailingFieldIds.Company, value); }
        }

        public short StatNo
        {
            get { return this.GetInt16(update.Crm.Schema.MailingFieldIds.StatNo); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.StatNo, value); }
        }

        public int SeqNo
        {
            get { return this.GetInt32(update.Crm.Schema.MailingFieldIds.SeqNo); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.SeqNo, value); }
        }

        public string Channel
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.Channel); }
            set { Set(update.Crm.Schema.MailingFieldIds.Channel, value); }
        }

        [BusinessObjectField("Ref-Activity")]
        public string RefActivity
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.RefActivity); }
            set { Set(update.Crm.Schema.MailingFieldIds.RefActivity, value); }
        }

        public short CampaignStatNo
        {
            get { return this.GetInt16(update.Crm.Schema.MailingFieldIds.CampaignStatNo); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.CampaignStatNo, value); }
        }

        public int CampaignSeqNo
        {
            get { return this.GetInt32(update.Crm.Schema.MailingFieldIds.CampaignSeqNo); }
            set { this.Set(update.Crm.Schema.MailingFieldIds.CampaignSeqNo, value); }
        }

        public string Campaign
        {
            get { return Get(update.Crm.Schema.MailingFieldIds.Campaign); }
            set { Set(update.Crm.Schema.MailingFieldIds.Campaign, value); }
        }

        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
