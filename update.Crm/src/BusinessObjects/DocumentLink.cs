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
    [BusinessObject("D3")]
    public class DocumentLink : BusinessObjectBase
    {
        public DocumentLink() 
        : base(BusinessObjectTools.GetInfoAreaService("D3"))
        {}

        public DocumentLink(IServiceLocator services) 
        : this(BusinessObjectTools.GetInfoAreaService(services, "D3"))
        {}

        public DocumentLink(IServiceLocator services, RecordId recordId) 
        : this(BusinessObjectTools.GetInfoAreaService(services, "D3"), recordId)
        {}

        public DocumentLink(IInfoAreaService infoArea, string defaultsName = null) 
        : base(infoArea, defaultsName)
        {}

        public DocumentLink(IInfoAreaService infoArea, RecordId recordId) 
        : base(infoArea, recordId)
        {}

        public DocumentLink(IBusinessObject bo) : base(bo)
        {}

        public override IBusinessObject CreateInstance()
        {
            return new DocumentLink(InfoArea);
        }

        // ======================================
        // ATTRIBUTES
        // --------------------------------------

        public Int16 DocumentsStatNo { get {return this.GetInt16(0);} set { this.Set(0, value);} }
        public Int32 DocumentsSeqNo { get {return this.GetInt32(1);} set { this.Set(1, value);} }
        public Int16 StatNo { get {return this.GetInt16(2);} set { this.Set(2, value);} }
        public Int32 SeqNo { get {return this.GetInt32(3);} set { this.Set(3, value);} }
        public String LinkType { get { return this.Get(4006);} set { this.Set(4006, value);} }
        public Int16 LinkStatNo { get {return this.GetInt16(4007);} set { this.Set(4007, value);} }
        public Int32 LinkSeqNo { get {return this.GetInt32(4008);} set { this.Set(4008, value);} }
        public Int32 TenantNo { get {return this.GetInt32(4003);} set { this.Set(4003, value);} }
        public String Text { get { return this.Get(8);} set { this.Set(8, value);} }
        public String Link { get { return this.Get(9);} set { this.Set(9, value);} }
        public DateTime New { get {return this.GetDate(4010);} set { this.Set(4010, value);} }
        public DateTime Upd { get {return this.GetDate(4011);} set { this.Set(4011, value);} }
        public Boolean DelCd { get {return this.GetBoolean(4013);} set { this.Set(4013, value);} }
        public Int16 Astnr { get {return this.GetInt16(4012);} set { this.Set(4012, value);} }
        public Boolean CmCd { get {return this.GetBoolean(4014);} set { this.Set(4014, value);} }
        public Boolean ContainsMergeFields { get {return this.GetBoolean(15);} set { this.Set(15, value);} }
        public Int16 ActivityStatNo { get {return this.GetInt16(16);} set { this.Set(16, value);} }
        public Int32 ActivitySeqNo { get {return this.GetInt32(17);} set { this.Set(17, value);} }
        public String Activity { get { return this.Get(18);} set { this.Set(18, value);} }
        public Int16 CoGrp { get {return this.GetInt16(19);} set { this.Set(19, value);} }
        public Int32 CoNo { get {return this.GetInt32(20);} set { this.Set(20, value);} }
        public Int16 PeGrp { get {return this.GetInt16(21);} set { this.Set(21, value);} }
        public Int32 PeNo { get {return this.GetInt32(22);} set { this.Set(22, value);} }
        public String Company { get { return this.Get(23);} set { this.Set(23, value);} }
        public String Person { get { return this.Get(24);} set { this.Set(24, value);} }
        public TimeSpan NewTime { get {return this.GetTime(4015);} set { this.Set(4015, value);} }
        public TimeSpan UpdTime { get {return this.GetTime(4016);} set { this.Set(4016, value);} }
    }
}
