namespace update.Crm.Bb.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
      using update.Lib;
      using update.Lib.Contracts;
      using update.Lib.Contracts.Services;
      using update.Crm.Bb;
      using update.Crm.Contracts;
      using update.Crm.Contracts.BusinessObjects;
      using update.Crm.Contracts.InfoAreaServices;
      using update.Crm.Extensions;

    /// <summary>
    /// Wettbewerber
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("OM", Vertical = VerticalType.CrmSales)]
    public class Competit : update.Crm.BusinessObjects.BusinessObjectBase
    {
          public Competit()
            :base(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("OM"))
          {}
          public Competit(update.Lib.Contracts.Services.IServiceLocator services)
            :this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "OM"))
          {}
          public Competit(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            :this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "OM"), recordId)
          {}
          public Competit(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}
          public Competit(IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : base(infoArea, recordId) {}

          public Competit(IBusinessObject bo)
            : base(bo)
          {}

          /// <summary>Creates new instance using injected infoArea.</summary>
          public override IBusinessObject CreateInstance()
          {
               return new Competit(this.InfoArea, null);
          }

        /// <summary>Competitor</summary>
        [update.Crm.BusinessObjects.BusinessObjectField("Competit")]
        public string Competit_
        {
            get { return Get(0); }
            set { Set(0, value); }
        }

        /// <summary>Product group</summary>
        public string ProdGrp
        {
            get { return Get(1); }
            set { Set(1, value); }
        }

        /// <summary>Product</summary>
        public string Product
        {
            get { return Get(2); }
            set { Set(2, value); }
        }

        /// <summary>Objection</summary>
        public string Objection
        {
            get { return Get(3); }
            set { Set(3, value); }
        }

        /// <summary>Unit price</summary>
        public double UnitPrice
        {
            get { return this.GetDouble(4); }
            set { this.Set(4, value); }
        }

        /// <summary>Discount</summary>
        public double Discnt
        {
            get { return this.GetDouble(5); }
            set { this.Set(5, value); }
        }

        /// <summary>Text</summary>
        public string Text
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        /// <summary>Created on</summary>
        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>Last change</summary>
        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>Deleted</summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>Ass.type</summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>Cost control</summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>Currency</summary>
        public string Currency
        {
            get { return Get(4005); }
            set { Set(4005, value); }
        }

        /// <summary>Key1</summary>
        public string FreeK1
        {
            get { return Get(13); }
            set { Set(13, value); }
        }

        /// <summary>Key2</summary>
        public string FreeK2
        {
            get { return Get(14); }
            set { Set(14, value); }
        }

        /// <summary>Key3</summary>
        public string FreeK3
        {
            get { return Get(15); }
            set { Set(15, value); }
        }

        /// <summary>Char1</summary>
        public string FreeC1
        {
            get { return Get(16); }
            set { Set(16, value); }
        }

        /// <summary>Char2</summary>
        public string FreeC2
        {
            get { return Get(17); }
            set { Set(17, value); }
        }

        /// <summary>Char3</summary>
        public string FreeC3
        {
            get { return Get(18); }
            set { Set(18, value); }
        }

        /// <summary>Number1</summary>
        public int FreeN1
        {
            get { return this.GetInt32(19); }
            set { this.Set(19, value); }
        }

        /// <summary>Number2</summary>
        public int FreeN2
        {
            get { return this.GetInt32(20); }
            set { this.Set(20, value); }
        }

        /// <summary>Number3</summary>
        public int FreeN3
        {
            get { return this.GetInt32(21); }
            set { this.Set(21, value); }
        }

        /// <summary>Date1</summary>
        public System.DateTime FreeD1
        {
            get { return this.GetDate(22); }
            set { this.Set(22, value); }
        }

        /// <summary>Date2</summary>
        public System.DateTime FreeD2
        {
            get { return this.GetDate(23); }
            set { this.Set(23, value); }
        }

        /// <summary>Date3</summary>
        public System.DateTime FreeD3
        {
            get { return this.GetDate(24); }
            set { this.Set(24, value); }
        }

        /// <summary>Flag1</summary>
        public bool FreeL1
        {
            get { return this.GetBoolean(25); }
            set { this.Set(25, value); }
        }

        /// <summary>Flag2</summary>
        public bool FreeL2
        {
            get { return this.GetBoolean(26); }
            set { this.Set(26, value); }
        }

        /// <summary>Flag3</summary>
        public bool FreeL3
        {
            get { return this.GetBoolean(27); }
            set { this.Set(27, value); }
        }

        /// <summary>Dec1</summary>
        public double FreeDec1
        {
            get { return this.GetDouble(28); }
            set { this.Set(28, value); }
        }

        /// <summary>Dec2</summary>
        public double FreeDec2
        {
            get { return this.GetDouble(29); }
            set { this.Set(29, value); }
        }

        /// <summary>Dec3</summary>
        public double FreeDec3
        {
            get { return this.GetDouble(30); }
            set { this.Set(30, value); }
        }

        /// <summary>Percent1</summary>
        public double FreeP1
        {
            get { return this.GetPercent(31); }
            set { this.Set(31, value); }
        }

        /// <summary>Percent2</summary>
        public double FreeP2
        {
            get { return this.GetPercent(32); }
            set { this.Set(32, value); }
        }

        /// <summary>Percent3</summary>
        public double FreeP3
        {
            get { return this.GetPercent(33); }
            set { this.Set(33, value); }
        }

        /// <summary>Department</summary>
        public string Department
        {
            get { return Get(34); }
            set { Set(34, value); }
        }

        /// <summary>SubPrj.Num</summary>
        public short ProjStno
        {
            get { return this.GetInt16(35); }
            set { this.Set(35, value); }
        }

        /// <summary>Project</summary>
        public int ProjNo
        {
            get { return this.GetInt32(36); }
            set { this.Set(36, value); }
        }

        /// <summary>Creation time</summary>
        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>Change time</summary>
        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }


    }
}
