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
    [BusinessObject("SM", Vertical = VerticalType.CrmWeb)]
	public class DifferentialQuantity : BusinessObjectBase
	{	
        #region ------------------- Constructors -------------------

        // 1. Standard constructor
        public DifferentialQuantity()
            : base(BusinessObjectTools.GetInfoAreaService("SM"))
		{ }
		
	    // 2. Constructor with service locator
	    public DifferentialQuantity(update.Lib.Contracts.Services.IServiceLocator services)
	        : this(BusinessObjectTools.GetInfoAreaService(services, "SM"))
		{ }

	    // 3. Constructor with service locator and record ID
	    public DifferentialQuantity(update.Lib.Contracts.Services.IServiceLocator services, RecordId recordId)
	        : this(BusinessObjectTools.GetInfoAreaService(services, "SM"), recordId) 
		{ }
		
	    // 4. Constructor with service object and optional name of defaults record
	    public DifferentialQuantity(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName) 
		{ }

		// 5. Constructor with service object and record ID
	    public DifferentialQuantity(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{ }		

	    // 6. Constructor with a BusinessObject
	    public DifferentialQuantity(IBusinessObject bo)
			: base(bo)
		{ }	

		// 99. Create a new business object for the same info area.
		public override IBusinessObject CreateInstance()
		{
			return new DifferentialQuantity(InfoArea);
		}


        #endregion


        #region ------------- Business Object properties -------------

		public string ProdGrp
		{
			get { return this.Get(0); }
			set { this.Set(0, value);}
		}	
	
		public string Product
		{
			get { return this.Get(1); }
			set { this.Set(1, value);}
		}	
	
		public string ItemNo
		{
			get { return this.Get(2); }
			set { this.Set(2, value);}
		}	
	
		public double SM1stBulkQty
		{
			get { return this.GetDouble(3); }
			set { this.Set(3, value);}
		}	
	
		public double SM2ndBulkQty
		{
			get { return this.GetDouble(4); }
			set { this.Set(4, value);}
		}	
	
		public double SM3rdBulkQty
		{
			get { return this.GetDouble(5); }
			set { this.Set(5, value);}
		}	
	
		public double SM4thBulkQty
		{
			get { return this.GetDouble(6); }
			set { this.Set(6, value);}
		}	
	
		public double SM5thBulkQty
		{
			get { return this.GetDouble(7); }
			set { this.Set(7, value);}
		}	
	
		public double SM6thBulkQty
		{
			get { return this.GetDouble(8); }
			set { this.Set(8, value);}
		}	
	
		public double SM7thBulkQty
		{
			get { return this.GetDouble(9); }
			set { this.Set(9, value);}
		}	
	
		public double SM8thBulkQty
		{
			get { return this.GetDouble(10); }
			set { this.Set(10, value);}
		}	
	
		public double SM9thBulkQty
		{
			get { return this.GetDouble(11); }
			set { this.Set(11, value);}
		}	
	
		public double SM10thBulkQty
		{
			get { return this.GetDouble(12); }
			set { this.Set(12, value);}
		}	
	
		public DateTime New
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value);}
		}	
	
		public DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value);}
		}	
	
		public bool DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value);}
		}	
	
		public Int16 Astnr
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value);}
		}	
	
		public bool CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value);}
		}	
	
		public Int32 FreeN1
		{
			get { return this.GetInt32(18); }
			set { this.Set(18, value);}
		}	
	
		public TimeSpan NewTime
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value);}
		}	
	
		public TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value);}
		}	
	
		#endregion


    }
}
#pragma warning restore 0618, 1591
