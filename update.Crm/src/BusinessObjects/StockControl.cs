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
	/// The <i>StockControl</i> BusinessObject supports the following business object
	/// types: <i>B7</i> <i>BV</i> <i>B7</i>
	/// </summary>
	/// <seealso cref="T:update.Crm.BusinessObjects.BusinessObjectBase" />
	[GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage()]
	[BusinessObjectAttribute("B7", Vertical=update.Lib.Contracts.VerticalType.WholesaleDistribution)]
	[BusinessObjectAttribute("BV", Vertical=update.Lib.Contracts.VerticalType.OilTrading)]
	[BusinessObjectAttribute("B7", Vertical=update.Lib.Contracts.VerticalType.ZeCommerce)]
	public class StockControl : BusinessObjectBase
	{
		
		public StockControl() : 
				base(BusinessObjectTools.GetInfoAreaService(typeof(StockControl)))
		{
		}
		
		public StockControl(IServiceLocator @services) : 
				this(BusinessObjectTools.GetInfoAreaService(@services, typeof(StockControl)), null)
		{
		}
		
		public StockControl(IServiceLocator @services, RecordId @recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(@services, typeof(StockControl)), @recordId)
		{
		}
		
		public StockControl(IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		public StockControl(IInfoAreaService infoArea, RecordId @recordId) : 
				base(infoArea, @recordId)
		{
		}
		
		public StockControl(IBusinessObject bo) : 
				base(bo)
		{
		}
		
		/// <summary>
		/// Create new instance of <see cref="T:update.Crm.BusinessObjects.StockControl"/> with the same service locator.
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new StockControl(InfoArea, null);
		}
		
		/// <summary>
		/// Field <i>StockControl.StatNo</i> (fid: <b>0</b>).
		/// </summary>
		public short StatNo
		{
			get
			{
				return GetInt16(0);
			}
			set
			{
				Set(0, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.SeqNo</i> (fid: <b>1</b>).
		/// </summary>
		public int SeqNo
		{
			get
			{
				return GetInt32(1);
			}
			set
			{
				Set(1, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.RepID</i> (fid: <b>2</b>).
		/// </summary>
		public int RepID
		{
			get
			{
				return GetInt32(2);
			}
			set
			{
				Set(2, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.Stock</i> (fid: <b>3</b>).
		/// </summary>
		public string Stock
		{
			get
			{
				return Get(3);
			}
			set
			{
				Set(3, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.StVType</i> (fid: <b>StockControlFieldIds.StVType</b>).
		/// </summary>
		public string StVType
		{
			get
			{
				return Get(StockControlFieldIds.StVType);
			}
			set
			{
				Set(StockControlFieldIds.StVType, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.QtyFactor</i> (fid: <b>StockControlFieldIds.QtyFactor</b>).
		/// </summary>
		public string QtyFactor
		{
			get
			{
				return Get(StockControlFieldIds.QtyFactor);
			}
			set
			{
				Set(StockControlFieldIds.QtyFactor, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.Date</i> (fid: <b>StockControlFieldIds.Date</b>).
		/// </summary>
		public DateTime Date
		{
			get
			{
				return GetDate(StockControlFieldIds.Date);
			}
			set
			{
				Set(StockControlFieldIds.Date, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.ForOwnProp</i> (fid: <b>StockControlFieldIds.ForOwnProp</b>).
		/// </summary>
		public string ForOwnProp
		{
			get
			{
				return Get(StockControlFieldIds.ForOwnProp);
			}
			set
			{
				Set(StockControlFieldIds.ForOwnProp, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.Text</i> (fid: <b>StockControlFieldIds.Text</b>).
		/// </summary>
		public string Text
		{
			get
			{
				return Get(StockControlFieldIds.Text);
			}
			set
			{
				Set(StockControlFieldIds.Text, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.DeliveryNoteNo</i> (fid: <b>StockControlFieldIds.DeliveryNoteNo</b>).
		/// </summary>
		public string DeliveryNoteNo
		{
			get
			{
				return Get(StockControlFieldIds.DeliveryNoteNo);
			}
			set
			{
				Set(StockControlFieldIds.DeliveryNoteNo, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.InventoryType</i> (fid: <b>StockControlFieldIds.InventoryType</b>).
		/// </summary>
		public string InventoryType
		{
			get
			{
				return Get(StockControlFieldIds.InventoryType);
			}
			set
			{
				Set(StockControlFieldIds.InventoryType, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.NoItems</i> (fid: <b>StockControlFieldIds.NoItems</b>).
		/// </summary>
		public int NoItems
		{
			get
			{
				return GetInt32(StockControlFieldIds.NoItems);
			}
			set
			{
				Set(StockControlFieldIds.NoItems, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.NumberofInventoryEffectiveItems</i> (fid: <b>StockControlFieldIds.NumberofInventoryEffectiveItems</b>).
		/// </summary>
		[BusinessObjectField("NumberofInventory-EffectiveItems")]
		public int NumberofInventoryEffectiveItems
		{
			get
			{
				return GetInt32(StockControlFieldIds.NumberofInventoryEffectiveItems);
			}
			set
			{
				Set(StockControlFieldIds.NumberofInventoryEffectiveItems, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.TransferToStock</i> (fid: <b>StockControlFieldIds.TransferToStock</b>).
		/// </summary>
		public string TransferToStock
		{
			get
			{
				return Get(StockControlFieldIds.TransferToStock);
			}
			set
			{
				Set(StockControlFieldIds.TransferToStock, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.RepGrpID</i> (fid: <b>StockControlFieldIds.RepGrpID</b>).
		/// </summary>
		public int RepGrpID
		{
			get
			{
				return GetInt32(StockControlFieldIds.RepGrpID);
			}
			set
			{
				Set(StockControlFieldIds.RepGrpID, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.TransferToEmployeeID</i> (fid: <b>StockControlFieldIds.TransferToEmployeeID</b>).
		/// </summary>
		public int TransferToEmployeeID
		{
			get
			{
				return GetInt32(StockControlFieldIds.TransferToEmployeeID);
			}
			set
			{
				Set(StockControlFieldIds.TransferToEmployeeID, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.TransferToEmployeeGrpID</i> (fid: <b>StockControlFieldIds.TransferToEmployeeGrpID</b>).
		/// </summary>
		public int TransferToEmployeeGrpID
		{
			get
			{
				return GetInt32(StockControlFieldIds.TransferToEmployeeGrpID);
			}
			set
			{
				Set(StockControlFieldIds.TransferToEmployeeGrpID, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.Rep</i> (fid: <b>StockControlFieldIds.Rep</b>).
		/// </summary>
		public string Rep
		{
			get
			{
				return Get(StockControlFieldIds.Rep);
			}
			set
			{
				Set(StockControlFieldIds.Rep, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.RepGrp</i> (fid: <b>StockControlFieldIds.RepGrp</b>).
		/// </summary>
		public string RepGrp
		{
			get
			{
				return Get(StockControlFieldIds.RepGrp);
			}
			set
			{
				Set(StockControlFieldIds.RepGrp, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.TransferToEmployee</i> (fid: <b>StockControlFieldIds.TransferToEmployee</b>).
		/// </summary>
		public string TransferToEmployee
		{
			get
			{
				return Get(StockControlFieldIds.TransferToEmployee);
			}
			set
			{
				Set(StockControlFieldIds.TransferToEmployee, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.TransferToEmployeeGrp</i> (fid: <b>StockControlFieldIds.TransferToEmployeeGrp</b>).
		/// </summary>
		public string TransferToEmployeeGrp
		{
			get
			{
				return Get(StockControlFieldIds.TransferToEmployeeGrp);
			}
			set
			{
				Set(StockControlFieldIds.TransferToEmployeeGrp, value);
			}
		}
		
		/// <summary>
		/// Field <i>StockControl.New</i> (fid: <b>4010</b>).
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
		/// Field <i>StockControl.Upd</i> (fid: <b>4011</b>).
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
		/// Field <i>StockControl.DelCd</i> (fid: <b>4013</b>).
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
		/// Field <i>StockControl.Astnr</i> (fid: <b>4012</b>).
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
		/// Field <i>StockControl.CmCd</i> (fid: <b>4014</b>).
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
		/// Field <i>StockControl.NewTime</i> (fid: <b>4015</b>).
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
		/// Field <i>StockControl.UpdTime</i> (fid: <b>4016</b>).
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
