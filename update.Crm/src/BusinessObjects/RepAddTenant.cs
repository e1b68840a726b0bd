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
    [BusinessObject("M3")]
    public class RepAddTenant : BusinessObjectBase
    {
        public RepAddTenant()
            : 
                base(BusinessObjectTools.GetInfoAreaService("M3"))
        {
        }

        public RepAddTenant(update.Lib.Contracts.Services.IServiceLocator services)
            :
                this(
                BusinessObjectTools.GetInfoAreaService(services, "M3"))
        {
        }

        public RepAddTenant(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            :
                this(
                BusinessObjectTools.GetInfoAreaService(services, "M3"), recordId)
        {
        }

        public RepAddTenant(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {         
        }

        public RepAddTenant(IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {         
        }

        public RepAddTenant(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new RepAddTenant(InfoArea, (string)null);
        }

        public int RepID
        {
            get { return this.GetInt32(0, 0); }
            set { this.Set(0, value); }
        }
        public int AddTenantNo
        {
            get { return this.GetInt32(1, 0); }
            set { this.Set(1, value); }
        }
        public string Rep
        {
            get { return Get(2); }
            set { Set(2, value); }
        }
        public string AddTenantName
        {
            get { return Get(3); }
            set { Set(3, value); }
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
