using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;


namespace update.Crm.Bb.BusinessObjects
{
	/// <summary>
	/// Class for object of business object type 'StockContPosition'
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("B8", Vertical = VerticalType.Assembly)]
	public class StockContPosition : update.Crm.BusinessObjects.StockContPosition
	{
		/// <summary>
		/// standard constructor
		/// </summary>
		public StockContPosition()
			: base(BusinessObjectTools.GetInfoAreaService(typeof(StockContPosition)), defaultsName: null)
		{
		}

		/// <summary>
		/// Constructor with reference to ServiceLocator
		/// </summary>
		/// <param name="services">any object of type <see cref="IServiceLocator"/></param>
		public StockContPosition(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, typeof(StockContPosition)), defaultsName: null)
		{
		}
		
		/// <summary>
		/// Constructor with reference to ServiceLocator
		/// </summary>
		/// <param name="services">any object of type <see cref="IServiceLocator"/></param>
		/// <param name="recordId"> reference to record that should be loaded into new object after instantiating</param>
		public StockContPosition(IServiceLocator services, RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, typeof(StockContPosition)), recordId)
		{
		}

		/// <summary>
		/// Constructor with reference to infoArea
		/// </summary>
		/// <param name="infoArea">infoarea this object should belong to</param>
		/// <param name="defaultsName">name of defaults that should be loaded into new object after instantiating</param>
		public StockContPosition(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName)
		{}

		/// <summary>
		/// Constructor with reference to infoArea
		/// </summary>
		/// <param name="infoArea">infoarea this object should belong to</param>
		/// <param name="recordId"> reference to record that should be loaded into new object after instantiating</param>
		public StockContPosition(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{}

		/// <summary>
		/// Standard constructor in BusinessObjects pattern
		/// Only used internally by the backend
		/// </summary>
		/// <param name="bo">parent object in business objects</param>
		public StockContPosition(IBusinessObject bo)
			: base(bo)
		{}

		/// <summary>
		/// required as a base implementation
		/// </summary>
		/// <returns></returns>
		public override IBusinessObject CreateInstance()
		{
			return new StockContPosition(this.InfoArea, (string)null);
		}
		/// <summary>
		///<para>For limitation of the booking matrix</para>
		/// </summary>
		public string Department
		{
			get { return this.Get(6) as string; }
			set { Set(6, value); }
		}
		/// <summary>
		///<para>Product group</para>
		/// </summary>
		public string ProdGrp
		{
			get { return this.Get(7) as string; }
			set { Set(7, value); }
		}
		/// <summary>
		///<para>Product</para>
		/// </summary>
		public string Product
		{
			get { return this.Get(8) as string; }
			set { Set(8, value); }
		}
	}
}
