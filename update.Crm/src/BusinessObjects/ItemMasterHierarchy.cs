using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator","8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("IS")]
    public class ItemMasterHierarchy : BusinessObjectBase
    {
        
        public ItemMasterHierarchy() : base(BusinessObjectTools.GetInfoAreaService("IS")) { }
        public ItemMasterHierarchy(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "IS"), null) { }
        public ItemMasterHierarchy(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "IS"), recordId) { }
        public ItemMasterHierarchy(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
        public ItemMasterHierarchy(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        public ItemMasterHierarchy(IBusinessObject bo) : base(bo) { }

        public override IBusinessObject CreateInstance()
         {
             return new ItemMasterHierarchy(InfoArea);
         }

        public short StatNo { get { return this.GetInt16(0);} set{ this.Set(0, value);} }
        public int SeqNo { get { return this.GetInt32(1);} set{ this.Set(1, value);} }
        public short ItemMasterStatNo { get { return this.GetInt16(2);} set{ this.Set(2, value);} }
        public int ItemMasterSeqNo { get { return this.GetInt32(3);} set{ this.Set(3, value);} }
        public short ItemMasterStatNo2 { get { return this.GetInt16(4);} set{ this.Set(4, value);} }
        public int ItemMasterSeqNo2 { get { return this.GetInt32(5);} set{ this.Set(5, value);} }
        [BusinessObjectField("Type")]
        public string Type_ { get { return this.Get(6);} set{ this.Set(6, value);} }
        public string BundleCode { get { return this.Get(7);} set{ this.Set(7, value);} }
        public string ItemNo { get { return this.Get(8);} set{ this.Set(8, value);} }
        public string ItemNo2 { get { return this.Get(9);} set{ this.Set(9, value);} }
        public bool Alternative { get { return this.GetBoolean(10);} set{ this.Set(10, value);} }
        public DateTime StartDate { get { return this.GetDate(11);} set{ this.Set(11, value);} }
        public DateTime EndDate { get { return this.GetDate(12);} set{ this.Set(12, value);} }
        public int Quantity { get { return this.GetInt32(13);} set{ this.Set(13, value);} }
        public int MaxQuantity { get { return this.GetInt32(14);} set{ this.Set(14, value);} }
        public short ItemMasterHierarchyStatNo1 { get { return this.GetInt16(15);} set{ this.Set(15, value);} }
        public int ItemMasterHierarchySeqNo1 { get { return this.GetInt32(16);} set{ this.Set(16, value);} }
        public short ItemMasterHierarchyStatNo2 { get { return this.GetInt16(17);} set{ this.Set(17, value);} }
        public int ItemMasterHierarchySeqNo2 { get { return this.GetInt32(18);} set{ this.Set(18, value);} }
        public short ItemMasterHierarchyStatNo3 { get { return this.GetInt16(19);} set{ this.Set(19, value);} }
        public int ItemMasterHierarchySeqNo3 { get { return this.GetInt32(20);} set{ this.Set(20, value);} }
        public short ItemMasterHierarchyStatNo4 { get { return this.GetInt16(21);} set{ this.Set(21, value);} }
        public int ItemMasterHierarchySeqNo4 { get { return this.GetInt32(22);} set{ this.Set(22, value);} }
        public short ItemMasterHierarchyStatNo5 { get { return this.GetInt16(23);} set{ this.Set(23, value);} }
        public int ItemMasterHierarchySeqNo5 { get { return this.GetInt32(24);} set{ this.Set(24, value);} }
        public short ItemMasterHierarchyStatNo6 { get { return this.GetInt16(25);} set{ this.Set(25, value);} }
        public int ItemMasterHierarchySeqNo6 { get { return this.GetInt32(26);} set{ this.Set(26, value);} }
        public short ItemMasterHierarchyStatNo7 { get { return this.GetInt16(27);} set{ this.Set(27, value);} }
        public int ItemMasterHierarchySeqNo7 { get { return this.GetInt32(28);} set{ this.Set(28, value);} }
        public short ItemMasterHierarchyStatNo8 { get { return this.GetInt16(29);} set{ this.Set(29, value);} }
        public int ItemMasterHierarchySeqNo8 { get { return this.GetInt32(30);} set{ this.Set(30, value);} }
        public short ItemMasterHierarchyStatNo9 { get { return this.GetInt16(31);} set{ this.Set(31, value);} }
        public int ItemMasterHierarchySeqNo9 { get { return this.GetInt32(32);} set{ this.Set(32, value);} }
        public short ItemMasterHierarchyStatNo10 { get { return this.GetInt16(33);} set{ this.Set(33, value);} }
        public int ItemMasterHierarchySeqNo10 { get { return this.GetInt32(34);} set{ this.Set(34, value);} }
        public string ItemMaster { get { return this.Get(35);} set{ this.Set(35, value);} }
        public string ItemMaster2 { get { return this.Get(36);} set{ this.Set(36, value);} }

        public DateTime New { get { return this.GetDate(4010);} set{ this.Set(4010, value);} }
        public DateTime Upd { get { return this.GetDate(4011);} set{ this.Set(4011, value);} }
        public bool DelCd { get { return this.GetBoolean(4013);} set{ this.Set(4013, value);} }
        public short Astnr { get { return this.GetInt16(4012);} set{ this.Set(4012, value);} }
        public bool CmCd { get { return this.GetBoolean(4014);} set{ this.Set(4014, value);} }
        public bool Generated { get { return this.GetBoolean(42);} set{ this.Set(42, value);} }
        public TimeSpan NewTime { get { return this.GetTime(4015);} set{ this.Set(4015, value);} }
        public TimeSpan UpdTime { get { return this.GetTime(4016);} set{ this.Set(4016, value);} }
    }
}
