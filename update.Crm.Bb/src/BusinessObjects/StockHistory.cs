using System;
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
	/// Class for object of business object type 'StockHistory'
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("BH", Vertical = VerticalType.Assembly)]
	public class StockHistory : BusinessObjectBase
	{

		/// <summary>
		/// standard constructor
		/// </summary>
		public StockHistory()
			: base(BusinessObjectTools.GetInfoAreaService("BH"))
		{
		}
			/// <summary>
		/// Constructor with reference to ServiceLocator
		/// </summary>
		/// <param name="services">any object of type <see cref="IServiceLocator"/></param>
		public StockHistory(IServiceLocator services)
			: this (BusinessObjectTools.GetInfoAreaService(services, "BH"), defaultsName: null)
		{
		}
		
		/// <summary>
		/// Constructor with reference to ServiceLocator
		/// </summary>
		/// <param name="services">any object of type <see cref="IServiceLocator"/></param>
		/// <param name="recordId"> reference to record that should be loaded into new object after instantiating</param>
		public StockHistory(IServiceLocator services, RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, "BH"), recordId)
		{
		}

		/// <summary>
		/// Constructor with reference to infoArea
		/// </summary>
		/// <param name="infoArea">infoarea this object should belong to</param>
		/// <param name="defaultsName">name of defaults that should be loaded into new object after instantiating</param>
		public StockHistory(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName)
		{}

		/// <summary>
		/// Constructor with reference to infoArea
		/// </summary>
		/// <param name="infoArea">infoarea this object should belong to</param>
		/// <param name="recordId"> reference to record that should be loaded into new object after instantiating</param>
		public StockHistory(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{}
		/// <summary>
		/// Standard constructor in BusinessObjects pattern
		/// Only used internally by the backend
		/// </summary>
		/// <param name="bo">parent object in business objects</param>
		public StockHistory(IBusinessObject bo)
			: base(bo)
		{}

		/// <summary>
		/// required as a base implementation
		/// </summary>
		/// <returns></returns>
		public override IBusinessObject CreateInstance()
		{
			return new StockHistory(this.InfoArea, (string)null);
		}
		/// <summary>
		///<para>Inventory statistic number</para>
		/// </summary>
		public short StockStatNo
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}
		/// <summary>
		///<para>Sequential number of the stock inventory statistic</para>
		/// </summary>
		public int StockSeqNo
		{
			get { return this.GetInt32(1, 0); }
			set { this.Set(1, value); }
		}
		/// <summary>
		///<para>Statistic number</para>
		/// </summary>
		public short StatNo
		{
			get { return this.GetInt16(2); }
			set { this.Set(2, value); }
		}
		/// <summary>
		///<para>Sequential number of the statistic event</para>
		/// </summary>
		public int SeqNo
		{
			get { return this.GetInt32(3, 0); }
			set { this.Set(3, value); }
		}
		/// <summary>
		///<para>Quantity change</para>
		/// </summary>
		public double QtyChange
		{
			get { return this.GetDouble(4); }
			set { this.Set(4, value); }
		}
		/// <summary>
		///<para>Stock quantity before event</para>
		/// </summary>
		public double QtyBefore
		{
			get { return this.GetDouble(5); }
			set { this.Set(5, value); }
		}
		/// <summary>
		///<para>Stock quantity after event</para>
		/// </summary>
		public double QtyAfter
		{
			get { return this.GetDouble(6); }
			set { this.Set(6, value); }
		}
		/// <summary>
		///<para>Linking criterion</para>
		/// </summary>
		public string LinkType
		{
			get { return this.Get(4006) as string; }
			set { Set(4006, value); }
		}
		/// <summary>
		///<para>Stock statistic number</para>
		/// </summary>
		public short LinkStatNo
		{
			get { return this.GetInt16(4007); }
			set { this.Set(4007, value); }
		}
		/// <summary>
		///<para>Sequential number of the stock statistic</para>
		/// </summary>
		public int LinkSeqNo
		{
			get { return this.GetInt32(4008, 0); }
			set { this.Set(4008, value); }
		}
		/// <summary>
		///<para>Status “Statistic deleted by cumulation“</para>
		/// </summary>
		public bool Deleted
		{
			get { return this.GetBoolean(10); }
			set { this.Set(10, value); }
		}
		/// <summary>
		///<para>Quantity was inventorized</para>
		/// </summary>
		public bool Stocktaking
		{
			get { return this.GetBoolean(11); }
			set { this.Set(11, value); }
		}
		/// <summary>
		///<para>Voucher type</para>
		/// </summary>
		public string VoucherType
		{
			get { return this.Get(12) as string; }
			set { Set(12, value); }
		}
		/// <summary>
		///<para>Type key for event</para>
		/// </summary>
		public string StVType
		{
			get { return this.Get(13) as string; }
			set { Set(13, value); }
		}
		/// <summary>
		///<para>Client no.</para>
		/// </summary>
		public int TenantNo
		{
			get { return this.GetInt32(4003, 0); }
			set { this.Set(4003, value); }
		}
		/// <summary>
		///<para>Link to object</para>
		/// </summary>
		public string Link
		{
			get { return this.Get(15) as string; }
			set { Set(15, value); }
		}
		/// <summary>
		///<para>Date - creation</para>
		/// </summary>
		public DateTime New
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}
		/// <summary>
		///<para>Date - last change</para>
		/// </summary>
		public DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}
		/// <summary>
		///<para>Deleted User</para>
		/// </summary>
		public bool DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}
		/// <summary>
		///<para>User ID - created</para>
		/// </summary>
		public short Astnr
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}
		/// <summary>
		///<para>Creator who created the data record</para>
		/// </summary>
		public bool CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}
		/// <summary>
		///<para>Time - creation</para>
		/// </summary>
		public System.TimeSpan NewTime
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}
		/// <summary>
		///<para>Time - last change</para>
		/// </summary>
		public System.TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}
	}
}
