/** 
 * 
 * Generated Marketing Measures.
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
    ///  Generated Business Object for Marketing Measures.
    ///   
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage()]
    [BusinessObject("B4", Vertical = update.Lib.Contracts.VerticalType.Bb)]
    public class Voucher : update.Crm.BusinessObjects.Voucher 
    {   
        /// <summary>
        /// Initializes a new instance of the Voucher class.
        /// </summary>
        public Voucher() : base(BusinessObjectTools.GetInfoAreaService("B4"), null) {}

        /// <summary>
        /// Initializes a new instance of the Voucher class.
        /// </summary>
        public Voucher(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "B4"), null) {}

        /// <summary>
        /// Initializes a new instance of the Voucher class.
        /// </summary>
        /// <param name="recordId">id of the Voucher record to load.</param>
        public Voucher(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "B4"), recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the Voucher class.
        /// </summary>
        public Voucher(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}

        /// <summary>
        /// Initializes a new instance of the Voucher class.
        /// </summary>
        /// <param name="recordId">id of the Voucher record to load.</param>
        public Voucher(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the Voucher class.
        /// </summary>
        /// <param name="bo">IBusinessObject to load values from.</param>
        public Voucher(IBusinessObject bo) : base(bo) {}

        /// <summary>
        /// Create a new instance of Voucher
        /// </summary>
        /// <returns>IBusinessObject</returns>
        public override IBusinessObject CreateInstance()
        {
            return new Voucher(InfoArea);
        }
        /// <summary>
        ///  Coupon No. 
        ///   
        /// </summary>
        public int PosNo
        {
            get { return this.GetInt32(2); }
            set { this.Set(2, value); }
        }
        /// <summary>
        ///  Contact Status No. 
        ///   
        /// </summary>
        public short StatNo
        {
            get { return this.GetInt16(35); }
            set { this.Set(35, value); }
        }
    }
}
