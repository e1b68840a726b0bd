using System;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    /// <summary>Prices and Discounts</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator","8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("KD", Vertical = VerticalType.Construction)]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("KD", Vertical = VerticalType.Services)]
    public
    class Conditions
        : BusinessObjectBase
    {
        public Conditions()
            : base(BusinessObjectTools.GetInfoAreaService("KD"))
        {
        }

        public Conditions(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "KD"))
        {
        }

        public Conditions(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "KD"), recordId)
        {
        }

        public Conditions(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Conditions(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public Conditions(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Conditions(InfoArea);
        }

        /// <summary>
        /// Item No., Pos.
        /// </summary>
        public string ItemNo
        {
            get { return Get(ConditionsFieldIds.ItemNo); }
            set { Set(ConditionsFieldIds.ItemNo, value); }
        }


        /// <summary>
        /// Condition, Pos.
        /// </summary>
        public short StatNo
        {
            get { return this.GetInt16(ConditionsFieldIds.StatNo); }
            set { Set(ConditionsFieldIds.StatNo, value); }
        }


        /// <summary>
        /// Unit price, Pos.
        /// </summary>
        public double Fixedprice
        {
            get { return this.GetDouble(ConditionsFieldIds.Fixedprice); }
            set { Set(ConditionsFieldIds.Fixedprice, value); }
        }


        /// <summary>
        /// New, Field.
        /// </summary>
        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }


        /// <summary>
        /// Upd, Field.
        /// </summary>
        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }


        /// <summary>
        /// DelCd, Field.
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }


        /// <summary>
        /// Astnr, Field.
        /// </summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }


        /// <summary>
        /// CmCd, Field.
        /// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }


        /// <summary>
        /// Currency, Field.
        /// </summary>
        public string Currency
        {
            get { return Get(4005); }
            set { Set(4005, value); }
        }


        /// <summary>
        /// FreeK1, Pos.
        /// </summary>
        public string FreeK1
        {
            get { return Get(ConditionsFieldIds.FreeK1); }
            set { Set(ConditionsFieldIds.FreeK1, value); }
        }


        /// <summary>
        /// FreeK2, Pos.
        /// </summary>
        public string FreeK2
        {
            get { return Get(ConditionsFieldIds.FreeK2); }
            set { Set(ConditionsFieldIds.FreeK2, value); }
        }


        /// <summary>
        /// FreeK3, Pos.
        /// </summary>
        public string FreeK3
        {
            get { return Get(ConditionsFieldIds.FreeK3); }
            set { Set(ConditionsFieldIds.FreeK3, value); }
        }


        /// <summary>
        /// FreeC1, Pos.
        /// </summary>
        public string FreeC1
        {
            get { return Get(ConditionsFieldIds.FreeC1); }
            set { Set(ConditionsFieldIds.FreeC1, value); }
        }


        /// <summary>
        /// FreeC2, Pos.
        /// </summary>
        public string FreeC2
        {
            get { return Get(ConditionsFieldIds.FreeC2); }
            set { Set(ConditionsFieldIds.FreeC2, value); }
        }


        /// <summary>
        /// FreeC3, Pos.
        /// </summary>
        public string FreeC3
        {
            get { return Get(ConditionsFieldIds.FreeC3); }
            set { Set(ConditionsFieldIds.FreeC3, value); }
        }


        /// <summary>
        /// FreeN1, Pos.
        /// </summary>
        public int FreeN1
        {
            get { return this.GetInt32(ConditionsFieldIds.FreeN1); }
            set { Set(ConditionsFieldIds.FreeN1, value); }
        }


        /// <summary>
        /// FreeN2, Pos.
        /// </summary>
        public int FreeN2
        {
            get { return this.GetInt32(ConditionsFieldIds.FreeN2); }
            set { Set(ConditionsFieldIds.FreeN2, value); }
        }


        /// <summary>
        /// FreeN3, Pos.
        /// </summary>
        public int FreeN3
        {
            get { return this.GetInt32(ConditionsFieldIds.FreeN3); }
            set { Set(ConditionsFieldIds.FreeN3, value); }
        }


        /// <summary>
        /// FreeD1, Pos.
        /// </summary>
        public System.DateTime FreeD1
        {
            get { return this.GetDate(ConditionsFieldIds.FreeD1); }
            set { Set(ConditionsFieldIds.FreeD1, value); }
        }


        /// <summary>
        /// FreeD2, Pos.
        /// </summary>
        public System.DateTime FreeD2
        {
            get { return this.GetDate(ConditionsFieldIds.FreeD2); }
            set { Set(ConditionsFieldIds.FreeD2, value); }
        }


        /// <summary>
        /// FreeD3, Pos.
        /// </summary>
        public System.DateTime FreeD3
        {
            get { return this.GetDate(ConditionsFieldIds.FreeD3); }
            set { Set(ConditionsFieldIds.FreeD3, value); }
        }


        /// <summary>
        /// FreeL1, Pos.
        /// </summary>
        public bool FreeL1
        {
            get { return this.GetBoolean(ConditionsFieldIds.FreeL1); }
            set { Set(ConditionsFieldIds.FreeL1, value); }
        }


        /// <summary>
        /// FreeL2, Pos.
        /// </summary>
        public bool FreeL2
        {
            get { return this.GetBoolean(ConditionsFieldIds.FreeL2); }
            set { Set(ConditionsFieldIds.FreeL2, value); }
        }


        /// <summary>
        /// FreeL3, Pos.
        /// </summary>
        public bool FreeL3
        {
            get { return this.GetBoolean(ConditionsFieldIds.FreeL3); }
            set { Set(ConditionsFieldIds.FreeL3, value); }
        }


        /// <summary>
        /// FreeDec1, Pos.
        /// </summary>
        public double FreeDec1
        {
            get { return this.GetDouble(ConditionsFieldIds.FreeDec1); }
            set { Set(ConditionsFieldIds.FreeDec1, value); }
        }


        /// <summary>
        /// FreeDec2, Pos.
        /// </summary>
        public double FreeDec2
        {
            get { return this.GetDouble(ConditionsFieldIds.FreeDec2); }
            set { Set(ConditionsFieldIds.FreeDec2, value); }
        }


        /// <summary>
        /// FreeDec3, Pos.
        /// </summary>
        public double FreeDec3
        {
            get { return this.GetDouble(ConditionsFieldIds.FreeDec3); }
            set { Set(ConditionsFieldIds.FreeDec3, value); }
        }


        /// <summary>
        /// FreeP1, Pos.
        /// </summary>
        public double FreeP1
        {
            get { return this.GetPercent(ConditionsFieldIds.FreeP1); }
            set { Set(ConditionsFieldIds.FreeP1, value); }
        }


        /// <summary>
        /// FreeP2, Pos.
        /// </summary>
        public double FreeP2
        {
            get { return this.GetPercent(ConditionsFieldIds.FreeP2); }
            set { Set(ConditionsFieldIds.FreeP2, value); }
        }


        /// <summary>
        /// FreeP3, Pos.
        /// </summary>
        public double FreeP3
        {
            get { return this.GetPercent(ConditionsFieldIds.FreeP3); }
            set { Set(ConditionsFieldIds.FreeP3, value); }
        }


        /// <summary>
        /// Item name, Field.
        /// </summary>
        public string ItemName
        {
            get { return Get(ConditionsFieldIds.ItemName); }
            set { Set(ConditionsFieldIds.ItemName, value); }
        }


        /// <summary>
        /// NewTime, Pos.
        /// </summary>
        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }


        /// <summary>
        /// UpdTime, Pos.
        /// </summary>
        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }

    }
}
