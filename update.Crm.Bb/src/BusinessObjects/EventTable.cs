#pragma warning disable 0618, 1591
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts;

namespace update.Crm.Bb.BusinessObjects
{
	
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
    [BusinessObject("I6", Vertical = VerticalType.CrmWeb)]
	public class EventTable : update.Crm.BusinessObjects.EventTable
	{	
        #region ------------------- Constructors -------------------

        // 1. Standard constructor
        public EventTable()
            : base(BusinessObjectTools.GetInfoAreaService("I6"), (string)null)
		{ }
		
	    // 2. Constructor with service locator
	    public EventTable(update.Lib.Contracts.Services.IServiceLocator services)
	        : this(BusinessObjectTools.GetInfoAreaService(services, "I6"), (string)null)
		{ }

	    // 3. Constructor with service locator and record ID
	    public EventTable(update.Lib.Contracts.Services.IServiceLocator services, RecordId recordId)
	        : this(BusinessObjectTools.GetInfoAreaService(services, "I6"), recordId) 
		{ }
		
	    // 4. Constructor with service object and optional name of defaults record
	    public EventTable(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName) 
		{ }

		// 5. Constructor with service object and record ID
	    public EventTable(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{ }		

	    // 6. Constructor with a BusinessObject
	    public EventTable(IBusinessObject bo)
			: base(bo)
		{ }	

		// 99. Create a new business object for the same info area.
		public override IBusinessObject CreateInstance()
		{
			return new EventTable(InfoArea);
		}


        #endregion


        #region ------------- Business Object properties -------------

		public string ActivType
		{
			get { return this.Get(49); }
			set { this.Set(49, value);}
		}	
	
		#endregion


    }
}
#pragma warning restore 0618, 1591
