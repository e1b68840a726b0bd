using System;

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using update.Lib.Contracts;
using update.Lib.Contracts.Services;

using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;

using update.Crm.Extensions;

using update.Crm.BusinessObjects;
namespace update.Crm.Bb.BusinessObjects
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	#pragma warning disable IDE1006 /* Naming rule violation */
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[BusinessObject("UP", Vertical = VerticalType.Bb)]	public class OrderItem : BusinessObjectBase
	{
		public OrderItem() : base(BusinessObjectTools.GetInfoAreaService("UP")) { }
		public OrderItem(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "UP"), (string)null) { }
		public OrderItem(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "UP"), recordId) { }
		public OrderItem(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public OrderItem(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public OrderItem(IBusinessObject bo) : base(bo) { }

		public override IBusinessObject CreateInstance() { return new OrderItem(InfoArea, (string)null); }
		
		public short OrderStatNo { get { return this.GetInt16(0); } set { this.Set(0, value); } }
		
		public int OrderSeqNo { get { return this.GetInt32(1); } set { this.Set(1, value); } }
		
		public int PosNo { get { return this.GetInt32(2); } set { this.Set(2, value); } }
		
		public string ItemNo { get { return Get(3); } set { Set(3, value); } }
		
		public string ItemName { get { return Get(4); } set { Set(4, value); } }
		
		public string Department { get { return Get(5); } set { Set(5, value); } }
		
		public string ProdGrp { get { return Get(6); } set { Set(6, value); } }
		
		public string Product { get { return Get(7); } set { Set(7, value); } }
		
		public double Quantity { get { return this.GetDouble(8); } set { this.Set(8, value); } }
		
		public double SellingPrice { get { return this.GetDouble(9); } set { this.Set(9, value); } }
		
		public double PurchasePrice { get { return this.GetDouble(10); } set { this.Set(10, value); } }
		
		public double DiscP { get { return this.GetPercent(11); } set { this.Set(11, value); } }
		
		public double MarginP { get { return this.GetPercent(12); } set { this.Set(12, value); } }
		
		public double Margin { get { return this.GetDouble(13); } set { this.Set(13, value); } }
		
		public double GrossLinePrice { get { return this.GetDouble(14); } set { this.Set(14, value); } }
		
		public double NetLinePrice { get { return this.GetDouble(15); } set { this.Set(15, value); } }
		
		public double OrderRebateP { get { return this.GetPercent(16); } set { this.Set(16, value); } }
		
		public double LineValue { get { return this.GetDouble(17); } set { this.Set(17, value); } }
		
		public double QtyDelivered { get { return this.GetDouble(18); } set { this.Set(18, value); } }
		
		public DateTime DelivDate { get { return this.GetDate(19); } set { this.Set(19, value); } }
		
		public bool OrderProcessing { get { return this.GetBoolean(20); } set { this.Set(20, value); } }
		
		public double QtyUnit { get { return this.GetDouble(21); } set { this.Set(21, value); } }
		
		public string Packagingunit { get { return Get(22); } set { Set(22, value); } }
		
		public string Description { get { return Get(23); } set { Set(23, value); } }
		
		public string FreeK1 { get { return Get(24); } set { Set(24, value); } }
		
		public string FreeK2 { get { return Get(25); } set { Set(25, value); } }
		
		public string FreeK3 { get { return Get(26); } set { Set(26, value); } }
		
		public string FreeC1 { get { return Get(27); } set { Set(27, value); } }
		
		public string FreeC2 { get { return Get(28); } set { Set(28, value); } }
		
		public string FreeC3 { get { return Get(29); } set { Set(29, value); } }
		
		public int FreeN1 { get { return this.GetInt32(30); } set { this.Set(30, value); } }
		
		public int FreeN2 { get { return this.GetInt32(31); } set { this.Set(31, value); } }
		
		public int FreeN3 { get { return this.GetInt32(32); } set { this.Set(32, value); } }
		
		public DateTime FreeD1 { get { return this.GetDate(33); } set { this.Set(33, value); } }
		
		public DateTime FreeD2 { get { return this.GetDate(34); } set { this.Set(34, value); } }
		
		public DateTime FreeD3 { get { return this.GetDate(35); } set { this.Set(35, value); } }
		
		public bool FreeL1 { get { return this.GetBoolean(36); } set { this.Set(36, value); } }
		
		public bool FreeL2 { get { return this.GetBoolean(37); } set { this.Set(37, value); } }
		
		public bool FreeL3 { get { return this.GetBoolean(38); } set { this.Set(38, value); } }
		
		public double FreeDec1 { get { return this.GetDouble(39); } set { this.Set(39, value); } }
		
		public double FreeDec2 { get { return this.GetDouble(40); } set { this.Set(40, value); } }
		
		public double FreeDec3 { get { return this.GetDouble(41); } set { this.Set(41, value); } }
		
		public double FreeDec4 { get { return this.GetDouble(42); } set { this.Set(42, value); } }
		
		public double FreeDec5 { get { return this.GetDouble(43); } set { this.Set(43, value); } }
		
		public string DelivNoteNo { get { return Get(44); } set { Set(44, value); } }
		
		public string InvoiceNo { get { return Get(45); } set { Set(45, value); } }
		
		public DateTime OrderDate { get { return this.GetDate(46); } set { this.Set(46, value); } }
		
		public DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }
		
		public DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }
		
		public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }
		
		public short Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }
		
		public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }
		
		public string Currency { get { return Get(4005); } set { Set(4005, value); } }
		
		public double FreeP1 { get { return this.GetPercent(53); } set { this.Set(53, value); } }
		
		public double FreeP2 { get { return this.GetPercent(54); } set { this.Set(54, value); } }
		
		public double FreeP3 { get { return this.GetPercent(55); } set { this.Set(55, value); } }
		
		public string FreeK4 { get { return Get(56); } set { Set(56, value); } }
		
		public string FreeK5 { get { return Get(57); } set { Set(57, value); } }
		
		public string FreeC4 { get { return Get(58); } set { Set(58, value); } }
		
		public string FreeC5 { get { return Get(59); } set { Set(59, value); } }
		
		public string FreeC6 { get { return Get(60); } set { Set(60, value); } }
		
		public string FreeC7 { get { return Get(61); } set { Set(61, value); } }
		
		public string FreeC8 { get { return Get(62); } set { Set(62, value); } }
		
		public string FreeC9 { get { return Get(63); } set { Set(63, value); } }
		
		public string FreeC10 { get { return Get(64); } set { Set(64, value); } }
		
		public int FreeN4 { get { return this.GetInt32(65); } set { this.Set(65, value); } }
		
		public int FreeN5 { get { return this.GetInt32(66); } set { this.Set(66, value); } }
		
		public int FreeN6 { get { return this.GetInt32(67); } set { this.Set(67, value); } }
		
		public int FreeN7 { get { return this.GetInt32(68); } set { this.Set(68, value); } }
		
		public int FreeN8 { get { return this.GetInt32(69); } set { this.Set(69, value); } }
		
		public int FreeN9 { get { return this.GetInt32(70); } set { this.Set(70, value); } }
		
		public int FreeN10 { get { return this.GetInt32(71); } set { this.Set(71, value); } }
		
		public DateTime FreeD4 { get { return this.GetDate(72); } set { this.Set(72, value); } }
		
		public DateTime FreeD5 { get { return this.GetDate(73); } set { this.Set(73, value); } }
		
		public double FreeDec6 { get { return this.GetDouble(74); } set { this.Set(74, value); } }
		
		public double FreeDec7 { get { return this.GetDouble(75); } set { this.Set(75, value); } }
		
		public double FreeDec8 { get { return this.GetDouble(76); } set { this.Set(76, value); } }
		
		public double FreeP4 { get { return this.GetPercent(77); } set { this.Set(77, value); } }
		
		public double FreeP5 { get { return this.GetPercent(78); } set { this.Set(78, value); } }
		
		public double FreeP6 { get { return this.GetPercent(79); } set { this.Set(79, value); } }
		
		public double FreeP7 { get { return this.GetPercent(80); } set { this.Set(80, value); } }
		
		public double FreeP8 { get { return this.GetPercent(81); } set { this.Set(81, value); } }
		
		public string FreeCPos1 { get { return Get(82); } set { Set(82, value); } }
		
		public string FreeCPos2 { get { return Get(83); } set { Set(83, value); } }
		
		public string FreeCPos3 { get { return Get(84); } set { Set(84, value); } }
		
		public double VATTaxRate { get { return this.GetPercent(85); } set { this.Set(85, value); } }
		
		public double VATabs { get { return this.GetDouble(86); } set { this.Set(86, value); } }
		
		public double ValueinclVAT { get { return this.GetDouble(87); } set { this.Set(87, value); } }
		
		public string UP2VSellingPrice { get { return Get(88); } set { Set(88, value); } }
		
		public string UP2VPurchasePrice { get { return Get(89); } set { Set(89, value); } }
		
		public string UP2VGrossLinePrice { get { return Get(90); } set { Set(90, value); } }
		
		public string UP2VNetLinePrice { get { return Get(91); } set { Set(91, value); } }
		
		public string UP2VLineValue { get { return Get(92); } set { Set(92, value); } }
		
		public string UP2VValueinclVAT { get { return Get(93); } set { Set(93, value); } }
		
		public short CoGrp { get { return this.GetInt16(94); } set { this.Set(94, value); } }
		
		public int CoNo { get { return this.GetInt32(95); } set { this.Set(95, value); } }
		
		public string HeadExtKey { get { return Get(96); } set { Set(96, value); } }
		
		public string PosExtKey { get { return Get(97); } set { Set(97, value); } }
		
		public string Branch { get { return Get(98); } set { Set(98, value); } }
		
		public string Charge { get { return Get(99); } set { Set(99, value); } }
		
		public string ProductGroup { get { return Get(100); } set { Set(100, value); } }
		
		public double DifferentialQuantity { get { return this.GetDouble(101); } set { this.Set(101, value); } }
		
		public string DelivCond1 { get { return Get(102); } set { Set(102, value); } }
		
		public string DelivCond2 { get { return Get(103); } set { Set(103, value); } }
		
		public int SalesRepID { get { return this.GetInt32(104); } set { this.Set(104, value); } }
		
		public string Document1 { get { return Get(105); } set { Set(105, value); } }
		
		public string Document2 { get { return Get(106); } set { Set(106, value); } }
		
		public string MatchupStatus { get { return Get(107); } set { Set(107, value); } }
		
		public DateTime MatchupDate { get { return this.GetDate(108); } set { this.Set(108, value); } }
		
		public TimeSpan MatchupTime { get { return this.GetTime(109); } set { this.Set(109, value); } }
		
		public string MatchupMode { get { return Get(110); } set { Set(110, value); } }
		
		public string DeliveringPlant { get { return Get(111); } set { Set(111, value); } }
		
		public string PositionType { get { return Get(112); } set { Set(112, value); } }
		
		public string ConditionType { get { return Get(113); } set { Set(113, value); } }
		
		public string SalesQtyUnit { get { return Get(114); } set { Set(114, value); } }
		
		public string PaymentConditions { get { return Get(115); } set { Set(115, value); } }
		
		public int SalesRepGrpID { get { return this.GetInt32(116); } set { this.Set(116, value); } }
		
		public string SalesRep { get { return Get(117); } set { Set(117, value); } }
		
		public string SalesRepGrp { get { return Get(118); } set { Set(118, value); } }
		
		public short StatNo { get { return this.GetInt16(119); } set { this.Set(119, value); } }
		
		public int SeqNo { get { return this.GetInt32(120); } set { this.Set(120, value); } }
		
		public string LinkType { get { return Get(4006); } set { Set(4006, value); } }
		
		public short LinkStatNo { get { return this.GetInt16(4007); } set { this.Set(4007, value); } }
		
		public int LinkSeqNo { get { return this.GetInt32(4008); } set { this.Set(4008, value); } }
		
		public string Link { get { return Get(124); } set { Set(124, value); } }
		
		public string ItemMaster { get { return Get(125); } set { Set(125, value); } }
		
		public bool StockIneffective { get { return this.GetBoolean(126); } set { this.Set(126, value); } }
		
		public string StockIneffectiveInventory { get { return Get(127); } set { Set(127, value); } }
		
		public bool ManualPurchase { get { return this.GetBoolean(128); } set { this.Set(128, value); } }
		
		public double PurchaseOrderQuantity { get { return this.GetDouble(129); } set { this.Set(129, value); } }
		
		public short StockStatNo { get { return this.GetInt16(130); } set { this.Set(130, value); } }
		
		public int StockSeqNo { get { return this.GetInt32(131); } set { this.Set(131, value); } }
		
		public int PackUnit { get { return this.GetInt32(132); } set { this.Set(132, value); } }
		
		public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }
		
		public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
		
	}
	#pragma warning restore IDE1006 /* Naming rule violation */
}
