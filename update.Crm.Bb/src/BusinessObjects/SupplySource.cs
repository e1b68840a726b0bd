/** 
 * 
 * Generated Supply Source.
 * 
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Contracts.Services;

namespace update.Crm.Bb.BusinessObjects
{
    /// <summary>
    ///  Generated Business Object for Supply Source.
    ///   
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage()]
    [BusinessObject("BQ", Vertical = update.Lib.Contracts.VerticalType.Bb)]
    public class SupplySource : BusinessObjectBase
    {   
        /// <summary>
        /// Initializes a new instance of the SupplySource class.
        /// </summary>
        public SupplySource() : base(BusinessObjectTools.GetInfoAreaService("BQ")) {}

        /// <summary>
        /// Initializes a new instance of the SupplySource class.
        /// </summary>
        public SupplySource(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "BQ"), null) {}

        /// <summary>
        /// Initializes a new instance of the SupplySource class.
        /// </summary>
        /// <param name="recordId">id of the SupplySource record to load.</param>
        public SupplySource(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "BQ"), recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the SupplySource class.
        /// </summary>
        public SupplySource(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}

        /// <summary>
        /// Initializes a new instance of the SupplySource class.
        /// </summary>
        /// <param name="recordId">id of the SupplySource record to load.</param>
        public SupplySource(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the SupplySource class.
        /// </summary>
        /// <param name="bo">IBusinessObject to load values from.</param>
        public SupplySource(IBusinessObject bo) : base(bo) {}

        /// <summary>
        /// Create a new instance of SupplySource
        /// </summary>
        /// <returns>IBusinessObject</returns>
        public override IBusinessObject CreateInstance()
        {
            return new SupplySource(InfoArea);
        }
        public short CoGrp
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }
        public int CoNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }
        public string Department
        {
            get { return this.Get(2);}
            set { this.Set(2, value);}
        }
        public string ProdGrp
        {
            get { return this.Get(3);}
            set { this.Set(3, value);}
        }
        public string Product
        {
            get { return this.Get(4);}
            set { this.Set(4, value);}
        }
        public string ThirdPartyProdGrp
        {
            get { return this.Get(5);}
            set { this.Set(5, value);}
        }
        public string ThirdPartyProd
        {
            get { return this.Get(6);}
            set { this.Set(6, value);}
        }
        public string Competit
        {
            get { return this.Get(7);}
            set { this.Set(7, value);}
        }
        public string Dealer
        {
            get { return this.Get(8);}
            set { this.Set(8, value);}
        }
        public double Quantity
        {
            get { return this.GetDouble(9); }
            set { this.Set(9, value); }
        }
        public double UnitPrice
        {
            get { return this.GetDouble(10); }
            set { this.Set(10, value); }
        }
        public double Revenue
        {
            get { return this.GetDouble(11); }
            set { this.Set(11, value); }
        }
        public string Text
        {
            get { return this.Get(12);}
            set { this.Set(12, value);}
        }
        public string Objection
        {
            get { return this.Get(13);}
            set { this.Set(13, value);}
        }
        public string Currency
        {
            get { return this.Get(4005);}
            set { this.Set(4005, value);}
        }
        /// <summary>
        ///  Free Keyfield 1 
        ///   
        /// </summary>
        public string FreeK1
        {
            get { return this.Get(15);}
            set { this.Set(15, value);}
        }
        /// <summary>
        ///  Free Keyfield 2 
        ///   
        /// </summary>
        public string FreeK2
        {
            get { return this.Get(16);}
            set { this.Set(16, value);}
        }
        /// <summary>
        ///  Free Keyfield 3 
        ///   
        /// </summary>
        public string FreeK3
        {
            get { return this.Get(17);}
            set { this.Set(17, value);}
        }
        /// <summary>
        ///  Free Character 1 
        ///   
        /// </summary>
        public string FreeC1
        {
            get { return this.Get(18);}
            set { this.Set(18, value);}
        }
        /// <summary>
        ///  Free Character 2 
        ///   
        /// </summary>
        public string FreeC2
        {
            get { return this.Get(19);}
            set { this.Set(19, value);}
        }
        /// <summary>
        ///  Free Character 3 
        ///   
        /// </summary>
        public string FreeC3
        {
            get { return this.Get(20);}
            set { this.Set(20, value);}
        }
        /// <summary>
        ///  Free Number 1 
        ///   
        /// </summary>
        public int FreeN1
        {
            get { return this.GetInt32(21); }
            set { this.Set(21, value); }
        }
        /// <summary>
        ///  Free Number 2 
        ///   
        /// </summary>
        public int FreeN2
        {
            get { return this.GetInt32(22); }
            set { this.Set(22, value); }
        }
        /// <summary>
        ///  Free Number 3 
        ///   
        /// </summary>
        public int FreeN3
        {
            get { return this.GetInt32(23); }
            set { this.Set(23, value); }
        }
        /// <summary>
        ///  Free Date 1 
        ///   
        /// </summary>
        public System.DateTime FreeD1
        {
            get { return this.GetDate(24); }
            set { this.Set(24, value); }
        }
        /// <summary>
        ///  Free Date 2 
        ///   
        /// </summary>
        public System.DateTime FreeD2
        {
            get { return this.GetDate(25); }
            set { this.Set(25, value); }
        }
        /// <summary>
        ///  Free Date 3 
        ///   
        /// </summary>
        public System.DateTime FreeD3
        {
            get { return this.GetDate(26); }
            set { this.Set(26, value); }
        }
        /// <summary>
        ///  Free Boolean 1 
        ///   
        /// </summary>
        public bool FreeL1
        {
            get { return this.GetBoolean(27); }
            set { this.Set(27, value); }
        }
        /// <summary>
        ///  Free Boolean 2 
        ///   
        /// </summary>
        public bool FreeL2
        {
            get { return this.GetBoolean(28); }
            set { this.Set(28, value); }
        }
        /// <summary>
        ///  Free Boolean 3 
        ///   
        /// </summary>
        public bool FreeL3
        {
            get { return this.GetBoolean(29); }
            set { this.Set(29, value); }
        }
        /// <summary>
        ///  Free Decimal 1 
        ///   
        /// </summary>
        public double FreeDec1
        {
            get { return this.GetDouble(30); }
            set { this.Set(30, value); }
        }
        /// <summary>
        ///  Free Decimal 2 
        ///   
        /// </summary>
        public double FreeDec2
        {
            get { return this.GetDouble(31); }
            set { this.Set(31, value); }
        }
        /// <summary>
        ///  Free Decimal 3 
        ///   
        /// </summary>
        public double FreeDec3
        {
            get { return this.GetDouble(32); }
            set { this.Set(32, value); }
        }
        /// <summary>
        ///  Free Percentage 1 
        ///   
        /// </summary>
        public double FreeP1
        {
            get { return this.GetPercent(33, 0.0); }
            set { this.Set(33, value); }
        }
        /// <summary>
        ///  Free Percentage 2 
        ///   
        /// </summary>
        public double FreeP2
        {
            get { return this.GetPercent(34, 0.0); }
            set { this.Set(34, value); }
        }
        /// <summary>
        ///  Free Percentage 3 
        ///   
        /// </summary>
        public double FreeP3
        {
            get { return this.GetPercent(35, 0.0); }
            set { this.Set(35, value); }
        }
        /// <summary>
        ///  Creation Date 
        ///   
        /// </summary>
        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }
        /// <summary>
        ///  Modification Date 
        ///   
        /// </summary>
        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }
        /// <summary>
        ///  Deleted 
        ///   
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }
        /// <summary>
        ///  Number of Standard Activity 
        ///   
        /// </summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }
        /// <summary>
        ///  Modification activitiy 
        ///   
        /// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }
        /// <summary>
        ///  Creation time 
        ///   
        /// </summary>
        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }
        /// <summary>
        ///  Modification time 
        ///   
        /// </summary>
        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
