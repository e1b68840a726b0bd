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
    [BusinessObject("D2")]
    public class CustomerDocuments : BusinessObjectBase
    {
        public CustomerDocuments() 
        : base(BusinessObjectTools.GetInfoAreaService("D2"))
        {}

        public CustomerDocuments(IServiceLocator services) 
        : this(BusinessObjectTools.GetInfoAreaService(services, "D2"))
        {}

        public CustomerDocuments(IServiceLocator services, RecordId recordId) 
        : this(BusinessObjectTools.GetInfoAreaService(services, "D2"), recordId)
        {}

        public CustomerDocuments(IInfoAreaService infoArea, string defaultsName = null) 
        : base(infoArea, defaultsName)
        {}

        public CustomerDocuments(IInfoAreaService infoArea, RecordId recordId) 
        : base(infoArea, recordId)
        {}

        public CustomerDocuments(IBusinessObject bo) : base(bo)
        {}

        public override IBusinessObject CreateInstance()
        {
            return new CustomerDocuments(InfoArea);
        }

        // ======================================
        // ATTRIBUTES
        // --------------------------------------

        public Int16 StatNo { get {return this.GetInt16(0);} set { this.Set(0, value);} }
        public Int32 SeqNo { get {return this.GetInt32(1);} set { this.Set(1, value);} }
        public String DocClass { get { return this.Get(2);} set { this.Set(2, value);} }
        public DateTime Date { get {return this.GetDate(3);} set { this.Set(3, value);} }
        public Boolean OLE { get {return this.GetBoolean(4);} set { this.Set(4, value);} }
        public Boolean Private { get {return this.GetBoolean(5);} set { this.Set(5, value);} }
        public String Name { get { return this.Get(6);} set { this.Set(6, value);} }
        public String Keyword { get { return this.Get(7);} set { this.Set(7, value);} }
        public String Format { get { return this.Get(8);} set { this.Set(8, value);} }
        public String Server { get { return this.Get(9);} set { this.Set(9, value);} }
        public Int32 Length { get {return this.GetInt32(10);} set { this.Set(10, value);} }
        public Int32 OwnerID { get {return this.GetInt32(11);} set { this.Set(11, value);} }
        public String Company { get { return this.Get(12);} set { this.Set(12, value);} }
        public String Person { get { return this.Get(13);} set { this.Set(13, value);} }
        public DateTime New { get {return this.GetDate(4010);} set { this.Set(4010, value);} }
        public DateTime Upd { get {return this.GetDate(4011);} set { this.Set(4011, value);} }
        public Boolean DelCd { get {return this.GetBoolean(4013);} set { this.Set(4013, value);} }
        public Int16 Astnr { get {return this.GetInt16(4012);} set { this.Set(4012, value);} }
        public Boolean CmCd { get {return this.GetBoolean(4014);} set { this.Set(4014, value);} }
        public String FreeK1 { get { return this.Get(19);} set { this.Set(19, value);} }
        public String FreeK2 { get { return this.Get(20);} set { this.Set(20, value);} }
        public String FreeK3 { get { return this.Get(21);} set { this.Set(21, value);} }
        public String FreeC1 { get { return this.Get(22);} set { this.Set(22, value);} }
        public String FreeC2 { get { return this.Get(23);} set { this.Set(23, value);} }
        public String FreeC3 { get { return this.Get(24);} set { this.Set(24, value);} }
        public Double FreeDec1 { get {return this.GetDouble(25);} set { this.Set(25, value);} }
        public Double FreeDec2 { get {return this.GetDouble(26);} set { this.Set(26, value);} }
        public Double FreeDec3 { get {return this.GetDouble(27);} set { this.Set(27, value);} }
        public Int16 CoGrp { get {return this.GetInt16(28);} set { this.Set(28, value);} }
        public Int32 CoNo { get {return this.GetInt32(29);} set { this.Set(29, value);} }
        public Int16 PeGrp { get {return this.GetInt16(30);} set { this.Set(30, value);} }
        public Int32 PeNo { get {return this.GetInt32(31);} set { this.Set(31, value);} }
        public Int32 OwnerGrpID { get {return this.GetInt32(32);} set { this.Set(32, value);} }
        public String Owner { get { return this.Get(33);} set { this.Set(33, value);} }
        public String OwnerGrp { get { return this.Get(34);} set { this.Set(34, value);} }
        public Boolean Encrypted { get {return this.GetBoolean(35);} set { this.Set(35, value);} }
        public String ContentType { get { return this.Get(36);} set { this.Set(36, value);} }
        public TimeSpan NewTime { get {return this.GetTime(4015);} set { this.Set(4015, value);} }
        public TimeSpan UpdTime { get {return this.GetTime(4016);} set { this.Set(4016, value);} }

        public string DocumentKey { get {return this.Get(InfoArea.KeySchema.DocumentKeyFieldId);} 
                                  set {this.Set(InfoArea.KeySchema.DocumentKeyFieldId, value);} }  

        public new IDocumentsInfoAreaService InfoArea {get { return (IDocumentsInfoAreaService)base.InfoArea; }}
    }
}
