namespace update.Crm.BusinessObjects
{
	using System;
	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;
	using update.Crm.Contracts;
	using update.Crm.Extensions;
	using update.Crm.BusinessObjects;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Lib.Contracts.Services;
	using update.Crm.Schema;
	
	
	/// <summary>
	/// The <i>StockSetOfBooks</i> BusinessObject supports the following business object
	/// types: <i>BB</i> <i>BB</i>
	/// </summary>
	/// <seealso cref="T:update.Crm.BusinessObjects.BusinessObjectBase" />
	[GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage()]
	[BusinessObjectAttribute("BB", Vertical=update.Lib.Contracts.VerticalType.WholesaleDistribution)]
	[BusinessObjectAttribute("BB", Vertical=update.Lib.Contracts.VerticalType.OilTrading)]
	public class StockSetOfBooks : BusinessObjectBase
	{
		
		public StockSetOfBooks() : 
				base(BusinessObjectTools.GetInfoAreaService("BB"))
		{
		}
		
		public StockSetOfBooks(IServiceLocator @services) : 
				this(BusinessObjectTools.GetInfoAreaService(@services, "BB"), null)
		{
		}
		
		public StockSetOfBooks(IServiceLocator @services, RecordId @recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(@services, "BB"), @recordId)
		{
		}
		
		public StockSetOfBooks(IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		public StockSetOfBooks(IInfoAreaService infoArea, RecordId @recordId) : 
				base(infoArea, @recordId)
		{
		}
		
		public StockSetOfBooks(IBusinessObject bo) : 
				base(bo)
		{
		}
		
		/// <summary>
		/// Create new instance of <see cref="T:update.Crm.BusinessObjects.StockSetOfBooks"/> with the same service locator.
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new StockSetOfBooks(InfoArea, null);
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.Stock</i> (fid: <b>0</b>).
		/// </summary>
		public string Stock
		{
			get
			{
				return Get(0);
			}
			set
			{
				Set(0, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.SetofBooks</i> (fid: <b>1</b>).
		/// </summary>
		public string SetofBooks
		{
			get
			{
				return Get(1);
			}
			set
			{
				Set(1, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.New</i> (fid: <b>4010</b>).
		/// </summary>
		public DateTime New
		{
			get
			{
				return GetDate(4010);
			}
			set
			{
				Set(4010, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.Upd</i> (fid: <b>4011</b>).
		/// </summary>
		public DateTime Upd
		{
			get
			{
				return GetDate(4011);
			}
			set
			{
				Set(4011, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.DelCd</i> (fid: <b>4013</b>).
		/// </summary>
		public bool DelCd
		{
			get
			{
				return GetBoolean(4013);
			}
			set
			{
				Set(4013, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.Astnr</i> (fid: <b>4012</b>).
		/// </summary>
		public short Astnr
		{
			get
			{
				return GetInt16(4012);
			}
			set
			{
				Set(4012, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.CmCd</i> (fid: <b>4014</b>).
		/// </summary>
		public bool CmCd
		{
			get
			{
				return GetBoolean(4014);
			}
			set
			{
				Set(4014, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.TenantNo</i> (fid: <b>4003</b>).
		/// </summary>
		public int TenantNo
		{
			get
			{
				return GetInt32(4003);
			}
			set
			{
				Set(4003, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.NewTime</i> (fid: <b>4015</b>).
		/// </summary>
		public TimeSpan NewTime
		{
			get
			{
				return GetTime(4015);
			}
			set
			{
				Set(4015, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockSetOfBooks.UpdTime</i> (fid: <b>4016</b>).
		/// </summary>
		public TimeSpan UpdTime
		{
			get
			{
				return GetTime(4016);
			}
			set
			{
				Set(4016, value);
			}
		}
	}
}
