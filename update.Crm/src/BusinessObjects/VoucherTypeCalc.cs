using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.BusinessObjects
{
    /// <summary>		
    /// Generated class for BusinessObject VoucherTypeCalc (PNr: 500000371)
    /// Created at: 2019-06-14 10:13:39		
    /// </summary>		
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("BA", Vertical = VerticalType.Base)]
    [BusinessObject("BL", Vertical = VerticalType.PEP)]
    [BusinessObject("BA", Vertical = VerticalType.CRM)]
    public class VoucherTypeCalc : BusinessObjectBase
    {
        #region CONSTRUCTORS

        /// <summary>Initializes a new instance of the <see cref="VoucherTypeCalc" /> class.</summary>
        public VoucherTypeCalc() : base(BusinessObjectTools.GetInfoAreaService(typeof(VoucherTypeCalc))) { }

        /// <summary>
		/// Initializes a new instance of the <see cref="VoucherTypeCalc" /> class.
		/// using given Configuration, Definition and Services
		/// </summary>
		/// <param name="services">The services.</param>
        public VoucherTypeCalc(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services,typeof(VoucherTypeCalc)), (string)null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="VoucherTypeCalc" /> class.
		/// using given Bussines Configuration, Configuration and RecordId
		/// </summary>
		/// <param name="services">The services.</param>
		/// <param name="recordId">The record id.</param>
        public VoucherTypeCalc(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services,typeof(VoucherTypeCalc)), recordId) { }

        /// <summary>Initializes a new instance of the <see cref="VoucherTypeCalc" /> class.</summary>
        /// <param name="infoArea">The infoArea.</param>
        /// <param name="defaultsName">Name of the defaults.</param>
        public VoucherTypeCalc(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

        /// <summary>Initializes a new instance of the <see cref="VoucherTypeCalc" /> class.</summary>
        /// <param name="infoArea">The infoArea.</param>
        /// <param name="recordId">The record id.</param>
        public VoucherTypeCalc(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        /// <summary>Initializes a new instance of the <see cref="VoucherTypeCalc" /> class.</summary>
        /// <param name="bo">An other businnessobject instance.</param>
        public VoucherTypeCalc(IBusinessObject bo) : base(bo) { }

        #endregion

        #region INITIALIZATION

        /// <summary>
        /// Creates a new instance of the VoucherTypeCalc class.
        /// </summary>
        /// <returns>IBusinessObject.</returns>
        public override IBusinessObject CreateInstance()
        {
            return new VoucherTypeCalc(InfoArea);
        }
        #endregion 

        #region PROPERTIES

        /// <summary>
        /// Type of voucher
        /// </summary>
        public string VoucherType { get { return Get(0); } set { Set(0, value); } }

        /// <summary>
        /// Quantity Factor
        /// </summary>
        public string QtyFactor { get { return Get(1); } set { Set(1, value); } }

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
        /// Tenant number
        /// </summary>
        public Int32 TenantNo { get { return this.GetInt32(4003); } set { this.Set(4003, value); } }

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
