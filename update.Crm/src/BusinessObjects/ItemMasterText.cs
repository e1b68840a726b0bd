using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator","8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("AT", Vertical = VerticalType.Travel)]
    [BusinessObject("AT", Vertical = VerticalType.Tourist)]
    public class ItemMasterText : BusinessObjectBase
    {
        
        public ItemMasterText() : base(BusinessObjectTools.GetInfoAreaService("AT")) { }
        public ItemMasterText(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "AT"), null) { }
        public ItemMasterText(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "AT"), recordId) { }
        public ItemMasterText(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
        public ItemMasterText(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        public ItemMasterText(IBusinessObject bo) : base(bo) { }

        public override IBusinessObject CreateInstance()
         {
             return new ItemMasterText(InfoArea);
         }

        public string Lang { get { return this.Get(ItemMasterTextFieldIds.Lang);} set{ this.Set(ItemMasterTextFieldIds.Lang, value);} }
        public string Document { get { return this.Get(ItemMasterTextFieldIds.Document);} set{ this.Set(ItemMasterTextFieldIds.Document, value);} }
        public string Description { get { return this.Get(ItemMasterTextFieldIds.Description);} set{ this.Set(ItemMasterTextFieldIds.Description, value);} }
        public string IntDescrip { get { return this.Get(ItemMasterTextFieldIds.IntDescrip);} set{ this.Set(ItemMasterTextFieldIds.IntDescrip, value);} }

        public DateTime New { get { return this.GetDate(4010);} set{ this.Set(4010, value);} }
        public DateTime Upd { get { return this.GetDate(4011);} set{ this.Set(4011, value);} }
        public bool DelCd { get { return this.GetBoolean(4013);} set{ this.Set(4013, value);} }
        public short Astnr { get { return this.GetInt16(4012);} set{ this.Set(4012, value);} }
        public bool CmCd { get { return this.GetBoolean(4014);} set{ this.Set(4014, value);} }
        public short StatNo { get { return this.GetInt16(ItemMasterTextFieldIds.StatNo);} set{ this.Set(ItemMasterTextFieldIds.StatNo, value);} }
        public int SeqNo { get { return this.GetInt32(ItemMasterTextFieldIds.SeqNo);} set{ this.Set(ItemMasterTextFieldIds.SeqNo, value);} }
        public TimeSpan NewTime { get { return this.GetTime(4015);} set{ this.Set(4015, value);} }
        public TimeSpan UpdTime { get { return this.GetTime(4016);} set{ this.Set(4016, value);} }
    }
}
