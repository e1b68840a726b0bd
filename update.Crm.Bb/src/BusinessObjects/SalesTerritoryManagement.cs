using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.Bb.BusinessObjects
{
	/// <summary>
	/// Sales territory
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("SD", Vertical = update.Lib.Contracts.VerticalType.Bb)]
	public class SalesTerritoryManagement : update.Crm.BusinessObjects.SalesTerritoryManagement
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SalesTerritoryManagement() : base(BusinessObjectTools.GetInfoAreaService("SD"))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		public SalesTerritoryManagement(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "SD"))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		/// <param name="recordId">Record identifier</param>
		public SalesTerritoryManagement(IServiceLocator services, global::update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "SD"), recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="defaultsName">Defaults sheet name (optional)</param>
		public SalesTerritoryManagement(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="recordId">Record identifier</param>
		public SalesTerritoryManagement(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bo">Business object instance</param>
		public SalesTerritoryManagement(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creates a new instance of the business object
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new SalesTerritoryManagement(this.InfoArea);
		}

		/// <summary>
		/// Gets or sets the 'Status sales territory'-field.
		/// </summary>
        public short SalesSectorStatNo
        {
		    get { return this.GetInt16(6); }
		    set {  this.Set(6, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sequence sales territory'-field.
		/// </summary>
        public int SalesSectorSeqNo
        {
		    get { return this.GetInt32(7); }
		    set {  this.Set(7, value); }
        }

		/// <summary>
		/// Gets or sets the 'Valid for properties'-field.
		/// </summary>
        public Boolean ValidForProperties
        {
		    get { return this.GetBoolean(12); }
		    set {  this.Set(12, value); }
        }

		/// <summary>
		/// Gets or sets the 'Unused (19)'-field.
		/// </summary>
        public string F19_UNUSED
        {
		    get { return this.Get(19); }
		    set { this.Set(19, value); }
        }

		/// <summary>
		/// Gets or sets the 'Department'-field.
		/// </summary>
        public string Department
        {
		    get { return this.Get(20); }
		    set { this.Set(20, value); }
        }

		/// <summary>
		/// Gets or sets the 'Product group'-field.
		/// </summary>
        public string ProdGrp
        {
		    get { return this.Get(21); }
		    set { this.Set(21, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sales territory'-field.
		/// </summary>
        public string SalesSector
        {
		    get { return this.Get(24); }
		    set { this.Set(24, value); }
        }

		/// <summary>
		/// Gets or sets the 'Unused (28)'-field.
		/// </summary>
        public string F28_UNUSED
        {
		    get { return this.Get(28); }
		    set { this.Set(28, value); }
        }

	}
}
