/** 
 * 
 * Generated Supporting Service Information.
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
    ///  Generated Business Object for Supporting Service Information.
    ///   
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage()]
    [BusinessObject("B1", Vertical = update.Lib.Contracts.VerticalType.Bb)]
    public class SupportInfo : update.Crm.BusinessObjects.SupportInfo 
    {   
        /// <summary>
        /// Initializes a new instance of the SupportInfo class.
        /// </summary>
        public SupportInfo() : base(BusinessObjectTools.GetInfoAreaService("B1"), null) {}

        /// <summary>
        /// Initializes a new instance of the SupportInfo class.
        /// </summary>
        public SupportInfo(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "B1"), null) {}

        /// <summary>
        /// Initializes a new instance of the SupportInfo class.
        /// </summary>
        /// <param name="recordId">id of the SupportInfo record to load.</param>
        public SupportInfo(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "B1"), recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the SupportInfo class.
        /// </summary>
        public SupportInfo(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}

        /// <summary>
        /// Initializes a new instance of the SupportInfo class.
        /// </summary>
        /// <param name="recordId">id of the SupportInfo record to load.</param>
        public SupportInfo(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the SupportInfo class.
        /// </summary>
        /// <param name="bo">IBusinessObject to load values from.</param>
        public SupportInfo(IBusinessObject bo) : base(bo) {}

        /// <summary>
        /// Create a new instance of SupportInfo
        /// </summary>
        /// <returns>IBusinessObject</returns>
        public override IBusinessObject CreateInstance()
        {
            return new SupportInfo(InfoArea);
        }
        /// <summary>
        ///  Support costs to sales revenue ratio 
        ///   
        /// </summary>
        public double DevContactCosts
        {
            get { return this.GetPercent(10, 0.0); }
            set { this.Set(10, value); }
        }
        /// <summary>
        ///  Difference between current and mail period number of orders 
        ///   
        /// </summary>
        public double DiffMail
        {
            get { return this.GetPercent(13, 0.0); }
            set { this.Set(13, value); }
        }
        /// <summary>
        ///  Deviation between current number of orders and the average number of orders for the last three analogous mail cycles 
        ///   
        /// </summary>
        public double DiffMailPY
        {
            get { return this.GetPercent(14, 0.0); }
            set { this.Set(14, value); }
        }
        /// <summary>
        ///  Comparing support costs with reported (CRM) revenue ratio 
        ///   
        /// </summary>
        public double CoststoRevratio
        {
            get { return this.GetPercent(21, 0.0); }
            set { this.Set(21, value); }
        }
        /// <summary>
        ///  Average shipping costs on previous orders per customer 
        ///   
        /// </summary>
        public double AvgOrdCosts
        {
            get { return this.GetDouble(26); }
            set { this.Set(26, value); }
        }
    }
}
