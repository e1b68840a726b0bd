using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Extensions;

namespace update.Crm.Bb.BusinessObjects
{
	/// <summary>
	/// <para>Item master</para>
	/// </summary>
	/// <remarks>
	/// <para>Summary description for ItemMaster.</para>
	/// <para>Info area: Item master data (AR)</para>
	/// </remarks>
	[ExcludeFromCodeCoverage]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[BusinessObject("AR", Vertical = update.Lib.Contracts.VerticalType.Energy)]
	public class ItemMaster : update.Crm.BusinessObjects.ItemMaster
	{
		/// <summary>
		/// Default constructor. Asks <see cref="BusinessObjectTools.GetInfoAreaService"/> to get an service interface for the info area.
		/// </summary>
		public ItemMaster() : base(BusinessObjectTools.GetInfoAreaService("AR"))
		{}

		/// <summary>
		/// Constructor for a new business object, using the service locator to find the correct service interface depended on logged in user etc.
		/// </summary>
		/// <param name="services">Service locator</param>
		public ItemMaster(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "AR"))
		{}

		/// <summary>
		/// Constructor fetching an existing business object, using the service locator to find the correct service interface depended on logged in user etc.
		/// </summary>
		public ItemMaster(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "AR"), recordId)
		{}

		/// <summary>
		/// Constructor for a new business object
		/// </summary>
		/// <param name="infoArea">Service interface for the info area</param>
		/// <param name="defaultsName">Default name for defaults</param>
		public ItemMaster(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{}

		/// <summary>
		/// Constructor fetching an existing business object.
		/// </summary>
		/// <param name="infoArea">Service interface for the info area</param>
		/// <param name="recordId">Id of object to fetch</param>
		public ItemMaster(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{}

		/// <summary>
		/// Casting constructor
		/// </summary>
		/// <param name="bo">BusinessObject to cast</param>
		public ItemMaster(IBusinessObject bo) : base(bo)
		{}

		/// <inheritdoc/>
		public override IBusinessObject CreateInstance()
		{
			return new ItemMaster(this.InfoArea);
		}

		/// <summary>
		/// <para>Department</para>
		/// <para>Type = String, min = 1, max = 16</para>
		/// </summary>
		public string Department
		{
			get { return Get(2); }
			set { Set(2, value); }
		}

		/// <summary>
		/// <para>Product Group modtaget</para>
		/// <para>Type = ProductGroup, min = 1, max = 4</para>
		/// </summary>
		public string ProdGrp
		{
			get { return Get(3); }
			set { Set(3, value); }
		}

		/// <summary>
		/// <para>Product</para>
		/// <para>Type = String, min = 1, max = 20</para>
		/// </summary>
		public string Product
		{
			get { return Get(4); }
			set { Set(4, value); }
		}

		/// <summary>
		/// <para>Q.ty/unit</para>
		/// <para>Type = Quantity, min = 18,7</para>
		/// </summary>
		public Double QtyUnit
		{
			get { return this.GetDouble(9); }
			set { this.Set(9, value); }
		}

		/// <summary>
		/// <para>Packagingunit</para>
		/// <para>Type = String, min = 1, max = 3</para>
		/// </summary>
		public string Packagingunit
		{
			get { return Get(10); }
			set { Set(10, value); }
		}

		/// <summary>
		/// <para>Quantity Price</para>
		/// <para>Type = Bool</para>
		/// </summary>
		public Boolean QuantityPrice
		{
			get { return this.GetBoolean(31); }
			set { this.Set(31, value); }
		}

		/// <summary>
		/// <para>Free Prc1</para>
		/// <para>Type = Integer, min = 20,5</para>
		/// </summary>
		public Double FreeP1
		{
			get { return this.GetPercent(35); }
			set { this.Set(35, value); }
		}

		/// <summary>
		/// <para>Free Prc2</para>
		/// <para>Type = Integer, min = 20,5</para>
		/// </summary>
		public Double FreeP2
		{
			get { return this.GetPercent(36); }
			set { this.Set(36, value); }
		}

		/// <summary>
		/// <para>Free Prc3</para>
		/// <para>Type = Integer, min = 20,5</para>
		/// </summary>
		public Double FreeP3
		{
			get { return this.GetPercent(37); }
			set { this.Set(37, value); }
		}

		/// <summary>
		/// <para>Free Cod4</para>
		/// <para>Type = String, min = 1, max = 10</para>
		/// </summary>
		public string FreeC4
		{
			get { return Get(38); }
			set { Set(38, value); }
		}

		/// <summary>
		/// <para>Free Cod5</para>
		/// <para>Type = String, min = 1, max = 10</para>
		/// </summary>
		public string FreeC5
		{
			get { return Get(39); }
			set { Set(39, value); }
		}

		/// <summary>
		/// <para>Free Cod6</para>
		/// <para>Type = String, min = 1, max = 10</para>
		/// </summary>
		public string FreeC6
		{
			get { return Get(40); }
			set { Set(40, value); }
		}

		/// <summary>
		/// <para>Vares kategori</para>
		/// <para>Type = String, min = 1, max = 10</para>
		/// </summary>
		public string ProductCategory
		{
			get { return Get(41); }
			set { Set(41, value); }
		}

		/// <summary>
		/// <para>Stock Ineffective</para>
		/// <para>Type = Bool</para>
		/// </summary>
		public Boolean StockIneffective
		{
			get { return this.GetBoolean(43); }
			set { this.Set(43, value); }
		}
	}
}
