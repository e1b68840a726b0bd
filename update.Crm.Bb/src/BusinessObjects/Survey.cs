/** 
 * 
 * Generated Generate Questionary.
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
    ///  Generated Business Object for Generate Questionary.
    ///   
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage()]
    [BusinessObject("U1", Vertical = update.Lib.Contracts.VerticalType.Bb)]
    public class Survey : update.Crm.BusinessObjects.Survey 
    {   
        /// <summary>
        /// Initializes a new instance of the Survey class.
        /// </summary>
        public Survey() : base(BusinessObjectTools.GetInfoAreaService("U1"), null) {}

        /// <summary>
        /// Initializes a new instance of the Survey class.
        /// </summary>
        public Survey(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "U1"), null) {}

        /// <summary>
        /// Initializes a new instance of the Survey class.
        /// </summary>
        /// <param name="recordId">id of the Survey record to load.</param>
        public Survey(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "U1"), recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the Survey class.
        /// </summary>
        public Survey(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}

        /// <summary>
        /// Initializes a new instance of the Survey class.
        /// </summary>
        /// <param name="recordId">id of the Survey record to load.</param>
        public Survey(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}
        
        /// <summary>
        /// Initializes a new instance of the Survey class.
        /// </summary>
        /// <param name="bo">IBusinessObject to load values from.</param>
        public Survey(IBusinessObject bo) : base(bo) {}

        /// <summary>
        /// Create a new instance of Survey
        /// </summary>
        /// <returns>IBusinessObject</returns>
        public override IBusinessObject CreateInstance()
        {
            return new Survey(InfoArea);
        }
        /// <summary>
        ///  Department 
        ///   
        /// </summary>
        public string Department
        {
            get { return this.Get(40);}
            set { this.Set(40, value);}
        }
    }
}
