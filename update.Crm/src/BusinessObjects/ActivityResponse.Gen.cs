using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage()]
    [BusinessObjectAttribute("AN")]
    public class ActivityResponse : BusinessObjectBase
    {
        public ActivityResponse()
            : base(BusinessObjectTools.GetInfoAreaService("AN"))
        {
        }

        public ActivityResponse(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AN"))
        {
        }

        public ActivityResponse(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AN"), recordId)
        {
        }

        public ActivityResponse(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public ActivityResponse(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public ActivityResponse(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new ActivityResponse(this.InfoArea);
        }

        public short ActivityStatNo { get { return this.GetInt16(0); } set { this.Set(0, value); } }
        public int ActivitySeqNo { get { return this.GetInt32(1); } set { this.Set(1, value); } }
        public string Activity { get { return this.Get(2); } set { this.Set(2, value); } }
        public string ActResponse { get { return this.Get(3); } set { this.Set(3, value); } }
        public short StatNo { get { return this.GetInt16(4); } set { this.Set(4, value); } }
        public int SeqNo { get { return this.GetInt32(5); } set { this.Set(5, value); } }
        public short CampaignStatNo { get { return this.GetInt16(6); } set { this.Set(6, value); } }
        public int CampaignSeqNo { get { return this.GetInt32(7); } set { this.Set(7, value); } }
        [BusinessObjectField("E-mail")]
        public string Email { get { return this.Get(8); } set { this.Set(8, value); } }
        public string Code { get { return this.Get(9); } set { this.Set(9, value); } }
        public int MaxNumberofAttempts { get { return this.GetInt32(10); } set { this.Set(10, value); } }
        [BusinessObjectField("Follow-upActStatNo")]
        public short FollowupActStatNo { get { return this.GetInt16(11); } set { this.Set(11, value); } }
        [BusinessObjectField("Follow-upActNo")]
        public int FollowupActNo { get { return this.GetInt32(12); } set { this.Set(12, value); } }
        public int ActualNumber { get { return this.GetInt32(13); } set { this.Set(13, value); } }
        public int TargetNumber { get { return this.GetInt32(14); } set { this.Set(14, value); } }
        public int IndividualPoints { get { return this.GetInt32(15); } set { this.Set(15, value); } }
        public string ConnectionType { get { return this.Get(17); } set { this.Set(17, value); } }
        public string ActivityFormat { get { return this.Get(18); } set { this.Set(18, value); } }
        public string CondCompany { get { return this.Get(19); } set { this.Set(19, value); } }
        public string CondPerson { get { return this.Get(20); } set { this.Set(20, value); } }
        public string File { get { return this.Get(21); } set { this.Set(21, value); } }
        public string CondFile { get { return this.Get(22); } set { this.Set(22, value); } }
        [BusinessObjectField("Follow-upAct")]
        public string FollowupAct { get { return this.Get(23); } set { this.Set(23, value); } }
        [BusinessObjectField("Follow-upActLevel")]
        public string FollowupActLevel { get { return this.Get(24); } set { this.Set(24, value); } }
        [BusinessObjectField("Follow-upActVariant")]
        public string FollowupActVariant { get { return this.Get(25); } set { this.Set(25, value); } }
        [BusinessObjectField("Follow-upActName")]
        public string FollowupActName { get { return this.Get(26); } set { this.Set(26, value); } }
        [BusinessObjectField("Follow-upActKey")]
        public string FollowupActKey { get { return this.Get(27); } set { this.Set(27, value); } }
        public DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }
        public DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }
        public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }
        public short Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }
        public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }
        public string Result { get { return this.Get(33); } set { this.Set(33, value); } }
        public string Registration { get { return this.Get(34); } set { this.Set(34, value); } }
        public string Participation { get { return this.Get(35); } set { this.Set(35, value); } }
        public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }
        public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
    }
}
