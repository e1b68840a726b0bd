using System;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    /// <summary>Competitors</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator","8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("Y3")]
    public
    class Competitor
        : BusinessObjectBase
    {
        public Competitor()
            : base(BusinessObjectTools.GetInfoAreaService("Y3"))
        {
        }

        public Competitor(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "Y3"))
        {
        }

        public Competitor(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "Y3"), recordId)
        {
        }

        public Competitor(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Competitor(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public Competitor(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Competitor(InfoArea);
        }

        /// <summary>
        /// OpportunityStatNo, Pos.
        /// </summary>
        public short OpportunityStatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }


        /// <summary>
        /// OpportunitySeqNo, Pos.
        /// </summary>
        public int OpportunitySeqNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }


        /// <summary>
        /// Competitor, Pos.
        /// </summary>
        [update.Crm.BusinessObjects.BusinessObjectFieldAttribute("Competitor")]
        public string Competitor_
        {
            get { return Get(2); }
            set { Set(2, value); }
        }


        /// <summary>
        /// Strength1, Pos.
        /// </summary>
        public string Strength1
        {
            get { return Get(3); }
            set { Set(3, value); }
        }


        /// <summary>
        /// Strength2, Pos.
        /// </summary>
        public string Strength2
        {
            get { return Get(4); }
            set { Set(4, value); }
        }


        /// <summary>
        /// Strength3, Pos.
        /// </summary>
        public string Strength3
        {
            get { return Get(5); }
            set { Set(5, value); }
        }


        /// <summary>
        /// Weakness1, Pos.
        /// </summary>
        public string Weakness1
        {
            get { return Get(6); }
            set { Set(6, value); }
        }


        /// <summary>
        /// Weakness2, Pos.
        /// </summary>
        public string Weakness2
        {
            get { return Get(7); }
            set { Set(7, value); }
        }


        /// <summary>
        /// Weakness3, Pos.
        /// </summary>
        public string Weakness3
        {
            get { return Get(8); }
            set { Set(8, value); }
        }


        /// <summary>
        /// UnitPrice, Pos.
        /// </summary>
        public double UnitPrice
        {
            get { return this.GetDouble(9); }
            set { this.Set(9, value); }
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
        /// Text, Pos.
        /// </summary>
        public string Text
        {
            get { return Get(11); }
            set { Set(11, value); }
        }


        /// <summary>
        /// FreeK1, Pos.
        /// </summary>
        public string FreeK1
        {
            get { return Get(12); }
            set { Set(12, value); }
        }


        /// <summary>
        /// FreeK2, Pos.
        /// </summary>
        public string FreeK2
        {
            get { return Get(13); }
            set { Set(13, value); }
        }


        /// <summary>
        /// FreeK3, Pos.
        /// </summary>
        public string FreeK3
        {
            get { return Get(14); }
            set { Set(14, value); }
        }


        /// <summary>
        /// FreeC1, Pos.
        /// </summary>
        public string FreeC1
        {
            get { return Get(15); }
            set { Set(15, value); }
        }


        /// <summary>
        /// FreeC2, Pos.
        /// </summary>
        public string FreeC2
        {
            get { return Get(16); }
            set { Set(16, value); }
        }


        /// <summary>
        /// FreeC3, Pos.
        /// </summary>
        public string FreeC3
        {
            get { return Get(17); }
            set { Set(17, value); }
        }


        /// <summary>
        /// FreeN1, Pos.
        /// </summary>
        public int FreeN1
        {
            get { return this.GetInt32(18); }
            set { this.Set(18, value); }
        }


        /// <summary>
        /// FreeN2, Pos.
        /// </summary>
        public int FreeN2
        {
            get { return this.GetInt32(19); }
            set { this.Set(19, value); }
        }


        /// <summary>
        /// FreeN3, Pos.
        /// </summary>
        public int FreeN3
        {
            get { return this.GetInt32(20); }
            set { this.Set(20, value); }
        }


        /// <summary>
        /// FreeD1, Pos.
        /// </summary>
        public System.DateTime FreeD1
        {
            get { return this.GetDate(21); }
            set { this.Set(21, value); }
        }


        /// <summary>
        /// FreeD2, Pos.
        /// </summary>
        public System.DateTime FreeD2
        {
            get { return this.GetDate(22); }
            set { this.Set(22, value); }
        }


        /// <summary>
        /// FreeD3, Pos.
        /// </summary>
        public System.DateTime FreeD3
        {
            get { return this.GetDate(23); }
            set { this.Set(23, value); }
        }


        /// <summary>
        /// FreeL1, Pos.
        /// </summary>
        public bool FreeL1
        {
            get { return this.GetBoolean(24); }
            set { this.Set(24, value); }
        }


        /// <summary>
        /// FreeL2, Pos.
        /// </summary>
        public bool FreeL2
        {
            get { return this.GetBoolean(25); }
            set { this.Set(25, value); }
        }


        /// <summary>
        /// FreeL3, Pos.
        /// </summary>
        public bool FreeL3
        {
            get { return this.GetBoolean(26); }
            set { this.Set(26, value); }
        }


        /// <summary>
        /// FreeDec1, Pos.
        /// </summary>
        public double FreeDec1
        {
            get { return this.GetDouble(27); }
            set { this.Set(27, value); }
        }


        /// <summary>
        /// FreeDec2, Pos.
        /// </summary>
        public double FreeDec2
        {
            get { return this.GetDouble(28); }
            set { this.Set(28, value); }
        }


        /// <summary>
        /// FreeDec3, Pos.
        /// </summary>
        public double FreeDec3
        {
            get { return this.GetDouble(29); }
            set { this.Set(29, value); }
        }


        /// <summary>
        /// FreeP1, Pos.
        /// </summary>
        public double FreeP1
        {
            get { return this.GetPercent(30); }
            set { this.Set(30, value); }
        }


        /// <summary>
        /// FreeP2, Pos.
        /// </summary>
        public double FreeP2
        {
            get { return this.GetPercent(31); }
            set { this.Set(31, value); }
        }


        /// <summary>
        /// FreeP3, Pos.
        /// </summary>
        public double FreeP3
        {
            get { return this.GetPercent(32); }
            set { this.Set(32, value); }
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
        /// CoGrp, Field.
        /// </summary>
        public short CoGrp
        {
            get { return this.GetInt16(40); }
            set { this.Set(40, value); }
        }


        /// <summary>
        /// CoNo, Field.
        /// </summary>
        public int CoNo
        {
            get { return this.GetInt32(41); }
            set { this.Set(41, value); }
        }


        /// <summary>
        /// UnitPrice2C, Pos.
        /// </summary>
        public string UnitPrice2C
        {
            get { return Get(42); }
            set { Set(42, value); }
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
