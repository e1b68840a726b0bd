namespace update.Crm.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Lib.Contracts.Services;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("C4")]
    public class DistributedLogic : BusinessObjectBase
    {
        public DistributedLogic() 
        : base(BusinessObjectTools.GetInfoAreaService("C4"))
        {}

        public DistributedLogic(IServiceLocator services) 
        : this(BusinessObjectTools.GetInfoAreaService(services, "C4"))
        {}

        public DistributedLogic(IServiceLocator services, RecordId recordId) 
        : this(BusinessObjectTools.GetInfoAreaService(services, "C4"), recordId)
        {}

        public DistributedLogic(IInfoAreaService infoArea, string defaultsName = null) 
        : base(infoArea, defaultsName)
        {}

        public DistributedLogic(IInfoAreaService infoArea, RecordId recordId) 
        : base(infoArea, recordId)
        {}

        public DistributedLogic(IBusinessObject bo) : base(bo)
        {}

        public override IBusinessObject CreateInstance()
        {
            return new DistributedLogic(InfoArea);
        }

        // ======================================
        // ATTRIBUTES
        // --------------------------------------

        public Int16 StatNo { get {return this.GetInt16(0);} set { this.Set(0, value);} }
        public String FileCode { get { return this.Get(1);} set { this.Set(1, value);} }
        public Int16 FieldNumber { get {return this.GetInt16(2);} set { this.Set(2, value);} }
        public String Condition { get { return this.Get(3);} set { this.Set(3, value);} }
        public String StatName { get { return this.Get(4);} set { this.Set(4, value);} }
        public String FileName { get { return this.Get(5);} set { this.Set(5, value);} }
        public String FieldName { get { return this.Get(6);} set { this.Set(6, value);} }
        public DateTime New { get {return this.GetDate(4010);} set { this.Set(4010, value);} }
        public DateTime Upd { get {return this.GetDate(4011);} set { this.Set(4011, value);} }
        public Boolean DelCd { get {return this.GetBoolean(4013);} set { this.Set(4013, value);} }
        public Int16 Astnr { get {return this.GetInt16(4012);} set { this.Set(4012, value);} }
        public Boolean CmCd { get {return this.GetBoolean(4014);} set { this.Set(4014, value);} }
        public Boolean UseDisjunction { get {return this.GetBoolean(12);} set { this.Set(12, value);} }
        public TimeSpan NewTime { get {return this.GetTime(4015);} set { this.Set(4015, value);} }
        public TimeSpan UpdTime { get {return this.GetTime(4016);} set { this.Set(4016, value);} }
    }
}
