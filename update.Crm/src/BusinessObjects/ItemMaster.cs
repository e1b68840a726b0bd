using System;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;

namespace update.Crm.BusinessObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [BusinessObject("AR")]
    public class ItemMaster : BusinessObjectBase
    {
        public ItemMaster() : 
                base(BusinessObjectTools.GetInfoAreaService("AR"))
        {
        }
        public ItemMaster(IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "AR"))
        {
        }
        public ItemMaster(IServiceLocator services, RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "AR"), recordId)
        {
        }
        public ItemMaster(IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName)
        {
        }
        public ItemMaster(IInfoAreaService infoArea, RecordId recordId) : 
                base(infoArea, recordId)
        {
        }
        public ItemMaster(IBusinessObject bo) : 
                base(bo)
        {
        }
        public override IBusinessObject CreateInstance()
        {
            return new ItemMaster(InfoArea);
        }
        public string ItemNo
        {
            get
            {
                return this.Get(ItemMasterFieldIds.ItemNo);
            }
            set
            {
                this.Set(ItemMasterFieldIds.ItemNo, value);
            }
        }
        public string ItemName
        {
            get
            {
                return this.Get(ItemMasterFieldIds.ItemName);
            }
            set
            {
                this.Set(ItemMasterFieldIds.ItemName, value);
            }
        }
        public DateTime New
        {
            get
            {
                return this.GetDate(4010);
            }
            set
            {
                this.Set(4010, value);
            }
        }
        public DateTime Upd
        {
            get
            {
                return this.GetDate(4011);
            }
            set
            {
                this.Set(4011, value);
            }
        }
        public bool DelCd
        {
            get
            {
                return this.GetBoolean(4013);
            }
            set
            {
                this.Set(4013, value);
            }
        }
        public short Astnr
        {
            get
            {
                return this.GetInt16(4012);
            }
            set
            {
                this.Set(4012, value);
            }
        }
        public bool CmCd
        {
            get
            {
                return this.GetBoolean(4014);
            }
            set
            {
                this.Set(4014, value);
            }
        }
        public int PackUnit
        {
            get
            {
                return this.GetInt32(ItemMasterFieldIds.PackUnit);
            }
            set
            {
                this.Set(ItemMasterFieldIds.PackUnit, value);
            }
        }
        public string Image
        {
            get
            {
                return this.Get(ItemMasterFieldIds.Image);
            }
            set
            {
                this.Set(ItemMasterFieldIds.Image, value);
            }
        }
        public int LoopPostCounter1
        {
            get
            {
                return this.GetInt32(ItemMasterFieldIds.LoopPostCounter1);
            }
            set
            {
                this.Set(ItemMasterFieldIds.LoopPostCounter1, value);
            }
        }
        public int LoopPostCounter2
        {
            get
            {
                return this.GetInt32(ItemMasterFieldIds.LoopPostCounter2);
            }
            set
            {
                this.Set(ItemMasterFieldIds.LoopPostCounter2, value);
            }
        }
        public short StatNo
        {
            get
            {
                return this.GetInt16(ItemMasterFieldIds.StatNo);
            }
            set
            {
                this.Set(ItemMasterFieldIds.StatNo, value);
            }
        }
        public int SeqNo
        {
            get
            {
                return this.GetInt32(ItemMasterFieldIds.SeqNo);
            }
            set
            {
                this.Set(ItemMasterFieldIds.SeqNo, value);
            }
        }
        public short GlobalTextsStatNo
        {
            get
            {
                return this.GetInt16(ItemMasterFieldIds.GlobalTextsStatNo);
            }
            set
            {
                this.Set(ItemMasterFieldIds.GlobalTextsStatNo, value);
            }
        }
        public int GlobalTextsSeqNo
        {
            get
            {
                return this.GetInt32(ItemMasterFieldIds.GlobalTextsSeqNo);
            }
            set
            {
                this.Set(ItemMasterFieldIds.GlobalTextsSeqNo, value);
            }
        }
        public string Name
        {
            get
            {
                return this.Get(ItemMasterFieldIds.Name);
            }
            set
            {
                this.Set(ItemMasterFieldIds.Name, value);
            }
        }
        public bool ItemStructure
        {
            get
            {
                return this.GetBoolean(ItemMasterFieldIds.ItemStructure);
            }
            set
            {
                this.Set(ItemMasterFieldIds.ItemStructure, value);
            }
        }
        public TimeSpan NewTime
        {
            get
            {
                return this.GetTime(4015);
            }
            set
            {
                this.Set(4015, value);
            }
        }
        public TimeSpan UpdTime
        {
            get
            {
                return this.GetTime(4016);
            }
            set
            {
                this.Set(4016, value);
            }
        }
    }
}
