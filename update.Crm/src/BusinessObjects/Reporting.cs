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
    [BusinessObject("BW")]
    public class Reporting : BusinessObjectBase
    {
        public Reporting()
            : 
                base(BusinessObjectTools.GetInfoAreaService("BW"))
        {
        }

        public Reporting(update.Lib.Contracts.Services.IServiceLocator services)
            :
                this(
                BusinessObjectTools.GetInfoAreaService(services, "BW"))
        {
        }

        public Reporting(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            :
                this(
                BusinessObjectTools.GetInfoAreaService(services, "BW"), recordId)
        {
        }

        public Reporting(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {         
        }

        public Reporting(IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {         
        }

        public Reporting(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Reporting(InfoArea, (string)null);
        }

        public int RepGrpID
        {
            get { return this.GetInt32(0, 0); }
            set { this.Set(0, value); }
        }
        public short StatNo
        {
            get { return this.GetInt16(1); }
            set { this.Set(1, value); }
        }
        public int SeqNo
        {
            get { return this.GetInt32(2, 0); }
            set { this.Set(2, value); }
        }
        public int ReportstoID
        {
            get { return this.GetInt32(3, 0); }
            set { this.Set(3, value); }
        }
        public string ReportFunction
        {
            get { return Get(4); }
            set { Set(4, value); }
        }
        public string RepGrp
        {
            get { return Get(5); }
            set { Set(5, value); }
        }
        public string Reportsto
        {
            get { return Get(6); }
            set { Set(6, value); }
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
