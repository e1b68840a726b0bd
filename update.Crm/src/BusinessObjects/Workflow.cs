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
    /// Generated class for BusinessObject Workflow (PNr: 228278)
    /// Created at: 2013-04-24 15:48:45		
    /// </summary>		
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("WF")]
    public class Workflow : BusinessObjectBase
    {
        #region CONSTRUCTORS

        /// <summary>Initializes a new instance of the <see cref="Workflow" /> class.</summary>
        public Workflow() : base(BusinessObjectTools.GetInfoAreaService("WF")) { }

        /// <summary>
		/// Initializes a new instance of the <see cref="Workflow" /> class.
		/// using given Configuration, Definition and Services
		/// </summary>
		/// <param name="services">The services.</param>
        public Workflow(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services,"WF"), (string)null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Workflow" /> class.
		/// using given Bussines Configuration, Configuration and RecordId
		/// </summary>
		/// <param name="services">The services.</param>
		/// <param name="recordId">The record id.</param>
        public Workflow(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services,"WF"), recordId) { }

        /// <summary>Initializes a new instance of the <see cref="Workflow" /> class.</summary>
        /// <param name="infoArea">The infoArea.</param>
        /// <param name="defaultsName">Name of the defaults.</param>
        public Workflow(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

        /// <summary>Initializes a new instance of the <see cref="Workflow" /> class.</summary>
        /// <param name="infoArea">The infoArea.</param>
        /// <param name="recordId">The record id.</param>
        public Workflow(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        /// <summary>Initializes a new instance of the <see cref="Workflow" /> class.</summary>
        /// <param name="bo">An other businnessobject instance.</param>
        public Workflow(IBusinessObject bo) : base(bo) { }

        #endregion

        #region INITIALIZATION

        /// <summary>
        /// Creates a new instance of the Workflow class.
        /// </summary>
        /// <returns>IBusinessObject.</returns>
        public override IBusinessObject CreateInstance()
        {
            return new Workflow(InfoArea);
        }
        #endregion 

        #region PROPERTIES

        /// <summary>
        /// Workflow Name
        /// </summary>
        public string Name { get { return Get(0); } set { Set(0, value); } }

        /// <summary>
        /// Workflow Title
        /// </summary>
        public string Title { get { return Get(1); } set { Set(1, value); } }

        /// <summary>
        /// Workflow Description
        /// </summary>
        public string Description { get { return Get(2); } set { Set(2, value); } }

        /// <summary>
        /// Workflow process data
        /// </summary>
        public string Processes { get { return Get(3); } set { Set(3, value); } }
        #endregion 
    }
}
