using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.BusinessObjects
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("ER")]
    public class Reminder : BusinessObjectBase
    {
        public Reminder()
            : 
                base(BusinessObjectTools.GetInfoAreaService("ER"))
        {
        }

        public Reminder(update.Lib.Contracts.Services.IServiceLocator services)
            : 
                this(
                BusinessObjectTools.GetInfoAreaService(services, "ER"))
        {
        }

        public Reminder(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            :
                this(
                BusinessObjectTools.GetInfoAreaService(services, "ER"), recordId)
        {
        }

        public Reminder(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {         
        }

        public Reminder(IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {         
        }

        public Reminder(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Reminder(InfoArea, (string)null);
        }

        public int RepGrpID
        {
            get { return this.GetInt32(0, 0); }
            set { this.Set(0, value); }
        }
        public System.DateTime DueDate
        {
            get { return this.GetDate(3); }
            set { this.Set(3, value); }
        }
        public System.TimeSpan DueTime
        {
            get { return this.GetTime(4); }
            set { this.Set(4, value); }
        }
        public string Subject
        {
            get { return Get(5); }
            set { Set(5, value); }
        }
        public string LinkType
        {
            get { return Get(4006); }
            set { Set(4006, value); }
        }
        public short LinkStatNo
        {
            get { return this.GetInt16(4007); }
            set { this.Set(4007, value); }
        }
        public int LinkSeqNo
        {
            get { return this.GetInt32(4008, 0); }
            set { this.Set(4008, value); }
        }
        public short LinkPosNo
        {
            get { return this.GetInt16(9); }
            set { this.Set(9, value); }
        }
        public int TenantNo
        {
            get { return this.GetInt32(4003, 0); }
            set { this.Set(4003, value); }
        }
        public string RepGrp
        {
            get { return Get(11); }
            set { Set(11, value); }
        }
        public string Link
        {
            get { return Get(12); }
            set { Set(12, value); }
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
