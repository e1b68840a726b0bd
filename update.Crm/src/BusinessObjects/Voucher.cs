using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.BusinessObjects
{
    /// <summary>		
    /// Generated class for BusinessObject Voucher (PNr: 229743)
    /// Created at: 2018-12-20 15:09:30		
    /// </summary>		
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("B4", Vertical = VerticalType.Base)]
    [BusinessObject("B4", Vertical = VerticalType.CRM)]
    public class Voucher : BusinessObjectBase
    {
        #region CONSTRUCTORS

        /// <summary>Initializes a new instance of the <see cref="Voucher" /> class.</summary>
        public Voucher() : base(BusinessObjectTools.GetInfoAreaService("B4")) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Voucher" /> class.
        /// using given Configuration, Definition and Services
        /// </summary>
        /// <param name="services">The services.</param>
        public Voucher(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "B4"), (string)null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Voucher" /> class.
        /// using given Bussines Configuration, Configuration and RecordId
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="recordId">The record id.</param>
        public Voucher(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "B4"), recordId) { }

        /// <summary>Initializes a new instance of the <see cref="Voucher" /> class.</summary>
        /// <param name="infoArea">The infoArea.</param>
        /// <param name="defaultsName">Name of the defaults.</param>
        public Voucher(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

        /// <summary>Initializes a new instance of the <see cref="Voucher" /> class.</summary>
        /// <param name="infoArea">The infoArea.</param>
        /// <param name="recordId">The record id.</param>
        public Voucher(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        /// <summary>Initializes a new instance of the <see cref="Voucher" /> class.</summary>
        /// <param name="bo">An other businnessobject instance.</param>
        public Voucher(IBusinessObject bo) : base(bo) { }

        #endregion

        #region INITIALIZATION

        /// <summary>
        /// Creates a new instance of the Voucher class.
        /// </summary>
        /// <returns>IBusinessObject.</returns>
        public override IBusinessObject CreateInstance()
        {
            return new Voucher(InfoArea);
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// ExpensesStatNo
        /// </summary>
        public short ExpensesStatNo { get { return this.GetInt16(0); } set { this.Set(0, value); } }

        /// <summary>
        /// ExpensesSeqNo
        /// </summary>
        public int ExpensesSeqNo { get { return this.GetInt32(1); } set { this.Set(1, value); } }

        /// <summary>
        /// CustVNo
        /// </summary>
        public string CustVNo { get { return Get(3); } set { Set(3, value); } }

        /// <summary>
        /// VoucherType
        /// </summary>
        public string VoucherType { get { return Get(4); } set { Set(4, value); } }

        /// <summary>
        /// Amount
        /// </summary>
        public Double Amount { get { return this.GetDouble(5); } set { this.Set(5, value); } }

        /// <summary>
        /// VAT
        /// </summary>
        public string VAT { get { return Get(6); } set { Set(6, value); } }

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get { return Get(7); } set { Set(7, value); } }

        /// <summary>
        /// New
        /// </summary>
        public DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }

        /// <summary>
        /// Upd
        /// </summary>
        public DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }

        /// <summary>
        /// DelCd
        /// </summary>
        public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }

        /// <summary>
        /// Astnr
        /// </summary>
        public Int16 Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }

        /// <summary>
        /// CmCd
        /// </summary>
        public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }

        /// <summary>
        /// Currency
        /// </summary>
        public string Currency { get { return Get(4005); } set { Set(4005, value); } }

        /// <summary>
        /// FreeK1
        /// </summary>
        public string FreeK1 { get { return Get(VoucherFieldIds.FreeK1); } set { Set(VoucherFieldIds.FreeK1, value); } }

        /// <summary>
        /// FreeK2
        /// </summary>
        public string FreeK2 { get { return Get(VoucherFieldIds.FreeK2); } set { Set(VoucherFieldIds.FreeK2, value); } }

        /// <summary>
        /// FreeK3
        /// </summary>
        public string FreeK3 { get { return Get(VoucherFieldIds.FreeK3); } set { Set(VoucherFieldIds.FreeK3, value); } }

        /// <summary>
        /// FreeC1
        /// </summary>
        public string FreeC1 { get { return Get(VoucherFieldIds.FreeC1); } set { Set(VoucherFieldIds.FreeC1, value); } }

        /// <summary>
        /// FreeC2
        /// </summary>
        public string FreeC2 { get { return Get(VoucherFieldIds.FreeC2); } set { Set(VoucherFieldIds.FreeC2, value); } }

        /// <summary>
        /// FreeC3
        /// </summary>
        public string FreeC3 { get { return Get(VoucherFieldIds.FreeC3); } set { Set(VoucherFieldIds.FreeC3, value); } }

        /// <summary>
        /// FreeN1
        /// </summary>
        public int FreeN1 { get { return this.GetInt32(VoucherFieldIds.FreeN1); } set { this.Set(VoucherFieldIds.FreeN1, value); } }

        /// <summary>
        /// FreeN2
        /// </summary>
        public int FreeN2 { get { return this.GetInt32(VoucherFieldIds.FreeN2); } set { this.Set(VoucherFieldIds.FreeN2, value); } }

        /// <summary>
        /// FreeN3
        /// </summary>
        public int FreeN3 { get { return this.GetInt32(VoucherFieldIds.FreeN3); } set { this.Set(VoucherFieldIds.FreeN3, value); } }

        /// <summary>
        /// FreeD1
        /// </summary>
        public DateTime FreeD1 { get { return this.GetDate(VoucherFieldIds.FreeD1); } set { this.Set(VoucherFieldIds.FreeD1, value); } }

        /// <summary>
        /// FreeD2
        /// </summary>
        public DateTime FreeD2 { get { return this.GetDate(VoucherFieldIds.FreeD2); } set { this.Set(VoucherFieldIds.FreeD2, value); } }

        /// <summary>
        /// FreeD3
        /// </summary>
        public DateTime FreeD3 { get { return this.GetDate(VoucherFieldIds.FreeD3); } set { this.Set(VoucherFieldIds.FreeD3, value); } }

        /// <summary>
        /// FreeL1
        /// </summary>
        public bool FreeL1 { get { return this.GetBoolean(VoucherFieldIds.FreeL1); } set { this.Set(VoucherFieldIds.FreeL1, value); } }

        /// <summary>
        /// FreeL2
        /// </summary>
        public bool FreeL2 { get { return this.GetBoolean(VoucherFieldIds.FreeL2); } set { this.Set(VoucherFieldIds.FreeL2, value); } }

        /// <summary>
        /// FreeL3
        /// </summary>
        public bool FreeL3 { get { return this.GetBoolean(VoucherFieldIds.FreeL3); } set { this.Set(VoucherFieldIds.FreeL3, value); } }

        /// <summary>
        /// FreeDec1
        /// </summary>
        public double FreeDec1 { get { return this.GetDouble(VoucherFieldIds.FreeDec1); } set { this.Set(VoucherFieldIds.FreeDec1, value); } }

        /// <summary>
        /// FreeDec2
        /// </summary>
        public double FreeDec2 { get { return this.GetDouble(VoucherFieldIds.FreeDec2); } set { this.Set(VoucherFieldIds.FreeDec2, value); } }

        /// <summary>
        /// FreeDec3
        /// </summary>
        public double FreeDec3 { get { return this.GetDouble(VoucherFieldIds.FreeDec3); } set { this.Set(VoucherFieldIds.FreeDec3, value); } }

        /// <summary>
        /// FreeP1
        /// </summary>
        public double FreeP1 { get { return this.GetPercent(VoucherFieldIds.FreeP1); } set { this.Set(VoucherFieldIds.FreeP1, value); } }

        /// <summary>
        /// FreeP2
        /// </summary>
        public double FreeP2 { get { return this.GetPercent(VoucherFieldIds.FreeP2); } set { this.Set(VoucherFieldIds.FreeP2, value); } }

        /// <summary>
        /// FreeP3
        /// </summary>
        public double FreeP3 { get { return this.GetPercent(VoucherFieldIds.FreeP3); } set { this.Set(VoucherFieldIds.FreeP3, value); } }

        /// <summary>
        /// SeqNo
        /// </summary>
        public int SeqNo { get { return this.GetInt32(VoucherFieldIds.SeqNo); } set { this.Set(VoucherFieldIds.SeqNo, value); } }

        /// <summary>
        /// NewTime
        /// </summary>
        public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }

        /// <summary>
        /// UpdTime
        /// </summary>
        public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
        #endregion 
    }
}
