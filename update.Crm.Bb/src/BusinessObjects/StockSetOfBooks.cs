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
	/// Class for object of business object type 'StockSetOfBooks'
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("BB", Vertical = VerticalType.Assembly)]
	public class StockSetOfBooks : update.Crm.BusinessObjects.StockSetOfBooks
	{
		/// <summary>
		/// standard constructor
		/// </summary>
		public StockSetOfBooks()
			: base(BusinessObjectTools.GetInfoAreaService("BB"), defaultsName: null)
		{
		}

		/// <summary>
		/// Constructor with reference to ServiceLocator
		/// </summary>
		/// <param name="services">any object of type <see cref="IServiceLocator"/></param>
		public StockSetOfBooks(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, "BB"), defaultsName: null)
		{
		}
		
		/// <summary>
		/// Constructor with reference to ServiceLocator
		/// </summary>
		/// <param name="services">any object of type <see cref="IServiceLocator"/></param>
		/// <param name="recordId"> reference to record that should be loaded into new object after instantiating</param>
		public StockSetOfBooks(IServiceLocator services, RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, "BB"), recordId)
		{
		}

		/// <summary>
		/// Constructor with reference to infoArea
		/// </summary>
		/// <param name="infoArea">infoarea this object should belong to</param>
		/// <param name="defaultsName">name of defaults that should be loaded into new object after instantiating</param>
		public StockSetOfBooks(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName)
		{}

		/// <summary>
		/// Constructor with reference to infoArea
		/// </summary>
		/// <param name="infoArea">infoarea this object should belong to</param>
		/// <param name="recordId"> reference to record that should be loaded into new object after instantiating</param>
		public StockSetOfBooks(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{}

		/// <summary>
		/// Standard constructor in BusinessObjects pattern
		/// Only used internally by the backend
		/// </summary>
		/// <param name="bo">parent object in business objects</param>
		public StockSetOfBooks(IBusinessObject bo)
			: base(bo)
		{}

		/// <summary>
		/// required as a base implementation
		/// </summary>
		/// <returns></returns>
		public override IBusinessObject CreateInstance()
		{
			return new StockSetOfBooks(this.InfoArea, (string)null);
		}
		/// <summary>
		///<para>Inventory statistic number</para>
		/// </summary>
		public short StatNo
		{
			get { return this.GetInt16(8); }
			set { this.Set(8, value); }
		}
		/// <summary>
		///<para>Sequential number of the stock inventory statistic</para>
		/// </summary>
		public int SeqNo
		{
			get { return this.GetInt32(9, 0); }
			set { this.Set(9, value); }
		}
	}
}
