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
	/// The <i>SupportInfo</i> BusinessObject supports the following business object
	/// types: <i>B1</i> <i>B1</i>
	/// </summary>
	/// <seealso cref="T:update.Crm.BusinessObjects.BusinessObjectBase" />
	[GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage()]
	[BusinessObjectAttribute("B1", Vertical=update.Lib.Contracts.VerticalType.WholesaleDistribution)]
	[BusinessObjectAttribute("B1", Vertical=update.Lib.Contracts.VerticalType.OilTrading)]
	public class SupportInfo : BusinessObjectBase
	{
		
		public SupportInfo() : 
				base(BusinessObjectTools.GetInfoAreaService("B1"))
		{
		}
		
		public SupportInfo(IServiceLocator @services) : 
				this(BusinessObjectTools.GetInfoAreaService(@services, "B1"), null)
		{
		}
		
		public SupportInfo(IServiceLocator @services, RecordId @recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(@services, "B1"), @recordId)
		{
		}
		
		public SupportInfo(IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		public SupportInfo(IInfoAreaService infoArea, RecordId @recordId) : 
				base(infoArea, @recordId)
		{
		}
		
		public SupportInfo(IBusinessObject bo) : 
				base(bo)
		{
		}
		
		/// <summary>
		/// Create new instance of <see cref="T:update.Crm.BusinessObjects.SupportInfo"/> with the same service locator.
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new SupportInfo(InfoArea, null);
		}
		
		/// <summary>
		/// Field <i>SupportInfo.Year</i> (fid: <b>0</b>).
		/// </summary>
		public short Year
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
		/// Field <i>SupportInfo.VisitCurrent</i> (fid: <b>1</b>).
		/// </summary>
		public short VisitCurrent
		{
			get
			{
				return GetInt16(1);
			}
			set
			{
				Set(1, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.VisitTarget</i> (fid: <b>2</b>).
		/// </summary>
		public short VisitTarget
		{
			get
			{
				return GetInt16(2);
			}
			set
			{
				Set(2, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.VisitDev</i> (fid: <b>3</b>).
		/// </summary>
		public double VisitDev
		{
			get
			{
				return GetPercent(3);
			}
			set
			{
				Set(3, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.VisitDevPY</i> (fid: <b>4</b>).
		/// </summary>
		public double VisitDevPY
		{
			get
			{
				return GetPercent(4);
			}
			set
			{
				Set(4, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.TelCurrent</i> (fid: <b>5</b>).
		/// </summary>
		public short TelCurrent
		{
			get
			{
				return GetInt16(5);
			}
			set
			{
				Set(5, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.TelTarget</i> (fid: <b>6</b>).
		/// </summary>
		public short TelTarget
		{
			get
			{
				return GetInt16(6);
			}
			set
			{
				Set(6, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.DevTel</i> (fid: <b>7</b>).
		/// </summary>
		public double DevTel
		{
			get
			{
				return GetPercent(7);
			}
			set
			{
				Set(7, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.DevTelPY</i> (fid: <b>8</b>).
		/// </summary>
		public double DevTelPY
		{
			get
			{
				return GetPercent(8);
			}
			set
			{
				Set(8, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.ContactCosts</i> (fid: <b>9</b>).
		/// </summary>
		public double ContactCosts
		{
			get
			{
				return GetDouble(9);
			}
			set
			{
				Set(9, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.MailingCurr</i> (fid: <b>11</b>).
		/// </summary>
		public short MailingCurr
		{
			get
			{
				return GetInt16(11);
			}
			set
			{
				Set(11, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.MailingTarg</i> (fid: <b>12</b>).
		/// </summary>
		public short MailingTarg
		{
			get
			{
				return GetInt16(12);
			}
			set
			{
				Set(12, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.MailingCosts</i> (fid: <b>15</b>).
		/// </summary>
		public double MailingCosts
		{
			get
			{
				return GetDouble(15);
			}
			set
			{
				Set(15, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.DevMailingCosts</i> (fid: <b>16</b>).
		/// </summary>
		public double DevMailingCosts
		{
			get
			{
				return GetPercent(16);
			}
			set
			{
				Set(16, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.TotalCosts</i> (fid: <b>17</b>).
		/// </summary>
		public double TotalCosts
		{
			get
			{
				return GetDouble(17);
			}
			set
			{
				Set(17, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.RevenueCurr</i> (fid: <b>18</b>).
		/// </summary>
		public double RevenueCurr
		{
			get
			{
				return GetDouble(18);
			}
			set
			{
				Set(18, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.DevRevenueCurr</i> (fid: <b>19</b>).
		/// </summary>
		public double DevRevenueCurr
		{
			get
			{
				return GetPercent(19);
			}
			set
			{
				Set(19, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.RevenuePlan</i> (fid: <b>20</b>).
		/// </summary>
		public double RevenuePlan
		{
			get
			{
				return GetDouble(20);
			}
			set
			{
				Set(20, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.OfferQty</i> (fid: <b>22</b>).
		/// </summary>
		public int OfferQty
		{
			get
			{
				return GetInt32(22);
			}
			set
			{
				Set(22, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.AvgOffCosts</i> (fid: <b>23</b>).
		/// </summary>
		public double AvgOffCosts
		{
			get
			{
				return GetDouble(23);
			}
			set
			{
				Set(23, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.OfferCostsYear</i> (fid: <b>24</b>).
		/// </summary>
		public double OfferCostsYear
		{
			get
			{
				return GetDouble(24);
			}
			set
			{
				Set(24, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.OrderQty</i> (fid: <b>25</b>).
		/// </summary>
		public int OrderQty
		{
			get
			{
				return GetInt32(25);
			}
			set
			{
				Set(25, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.OrderCostsYear</i> (fid: <b>27</b>).
		/// </summary>
		public double OrderCostsYear
		{
			get
			{
				return GetDouble(27);
			}
			set
			{
				Set(27, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.Person</i> (fid: <b>28</b>).
		/// </summary>
		public string Person
		{
			get
			{
				return Get(28);
			}
			set
			{
				Set(28, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.New</i> (fid: <b>4010</b>).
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
		/// Field <i>SupportInfo.Upd</i> (fid: <b>4011</b>).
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
		/// Field <i>SupportInfo.DelCd</i> (fid: <b>4013</b>).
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
		/// Field <i>SupportInfo.Astnr</i> (fid: <b>4012</b>).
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
		/// Field <i>SupportInfo.CmCd</i> (fid: <b>4014</b>).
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
		/// Field <i>SupportInfo.Currency</i> (fid: <b>4005</b>).
		/// </summary>
		public string Currency
		{
			get
			{
				return Get(4005);
			}
			set
			{
				Set(4005, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.CoGrp</i> (fid: <b>35</b>).
		/// </summary>
		public short CoGrp
		{
			get
			{
				return GetInt16(35);
			}
			set
			{
				Set(35, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.CoNo</i> (fid: <b>36</b>).
		/// </summary>
		public int CoNo
		{
			get
			{
				return GetInt32(36);
			}
			set
			{
				Set(36, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.PeGrp</i> (fid: <b>37</b>).
		/// </summary>
		public short PeGrp
		{
			get
			{
				return GetInt16(37);
			}
			set
			{
				Set(37, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.PeNo</i> (fid: <b>38</b>).
		/// </summary>
		public int PeNo
		{
			get
			{
				return GetInt32(38);
			}
			set
			{
				Set(38, value);
			}
		}
		
		/// <summary>
		/// Field <i>SupportInfo.NewTime</i> (fid: <b>4015</b>).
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
		/// Field <i>SupportInfo.UpdTime</i> (fid: <b>4016</b>).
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
