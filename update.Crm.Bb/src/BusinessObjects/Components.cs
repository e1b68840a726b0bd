namespace update.Crm.Bb.BusinessObjects {
	using update.Crm.BusinessObjects;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Extensions;
	using System;
	
	/// <summary>
	/// Information about fields that is related to the materials that is either delivered or are being installed. The components must be used in conjunction with the exit event k_W_MM_BaugVorl_002  (Determine Underlying Values of Component Area).
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	[BusinessObjectAttribute("KO", Vertical=update.Lib.Contracts.VerticalType.ServiceAddon)]
	public class Components : BusinessObjectBase {
		
		public Components() : 
				base(BusinessObjectTools.GetInfoAreaService("KO")) {
		}
		
		public Components(update.Lib.Contracts.Services.IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "KO"), (string)null) {
		}
		
		public Components(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "KO"), recordId) {
		}
		
		public Components(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName=null) : 
				base(infoArea, defaultsName) {
		}
		
		public Components(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
				base(infoArea, recordId) {
		}
		
		public Components(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
				base(bo) {
		}
		
		public override IBusinessObject CreateInstance() {
			return new Components(InfoArea);
		}
		
		/// <summary>
		/// Status Type of Installed Base
		/// </summary>
		public short InstBaseStatNo {
			get {
				return this.GetInt16(0);
			}
			set {
				this.Set(0, value);
			}
		}
		
		/// <summary>
		/// Installation sequence number in the installed base
		/// </summary>
		public int InstBaseSeqNo {
			get {
				return this.GetInt32(1);
			}
			set {
				this.Set(1, value);
			}
		}
		
		/// <summary>
		/// Position Number
		/// </summary>
		public int PosNo {
			get {
				return this.GetInt32(2);
			}
			set {
				this.Set(2, value);
			}
		}
		
		/// <summary>
		/// Material number
		/// </summary>
		public string ItemNo {
			get {
				return this.Get(3);
			}
			set {
				this.Set(3, value);
			}
		}
		
		/// <summary>
		/// Short text
		/// </summary>
		public string ItemName {
			get {
				return this.Get(4);
			}
			set {
				this.Set(4, value);
			}
		}
		
		/// <summary>
		/// Product Hierarchy
		/// </summary>
		public string ProdGrp {
			get {
				return this.Get(5);
			}
			set {
				this.Set(5, value);
			}
		}
		
		/// <summary>
		/// Product Category
		/// </summary>
		public string Product {
			get {
				return this.Get(6);
			}
			set {
				this.Set(6, value);
			}
		}
		
		/// <summary>
		/// Manufacturer
		/// </summary>
		public string Producer {
			get {
				return this.Get(7);
			}
			set {
				this.Set(7, value);
			}
		}
		
		/// <summary>
		/// Service contract content
		/// </summary>
		public string ServContNo {
			get {
				return this.Get(8);
			}
			set {
				this.Set(8, value);
			}
		}
		
		/// <summary>
		/// Maint.interval/maintenance contract
		/// </summary>
		public string ServInterval {
			get {
				return this.Get(9);
			}
			set {
				this.Set(9, value);
			}
		}
		
		/// <summary>
		/// Flat price
		/// </summary>
		public double FlatRate {
			get {
				return this.GetDouble(10);
			}
			set {
				this.Set(10, value);
			}
		}
		
		/// <summary>
		/// Reaction Time
		/// </summary>
		public string ReactTime {
			get {
				return this.Get(11);
			}
			set {
				this.Set(11, value);
			}
		}
		
		/// <summary>
		/// Object description
		/// </summary>
		public string Text {
			get {
				return this.Get(12);
			}
			set {
				this.Set(12, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeK1 {
			get {
				return this.Get(13);
			}
			set {
				this.Set(13, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeK2 {
			get {
				return this.Get(14);
			}
			set {
				this.Set(14, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeK3 {
			get {
				return this.Get(15);
			}
			set {
				this.Set(15, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC1 {
			get {
				return this.Get(16);
			}
			set {
				this.Set(16, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC2 {
			get {
				return this.Get(17);
			}
			set {
				this.Set(17, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC3 {
			get {
				return this.Get(18);
			}
			set {
				this.Set(18, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN1 {
			get {
				return this.GetInt32(19);
			}
			set {
				this.Set(19, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN2 {
			get {
				return this.GetInt32(20);
			}
			set {
				this.Set(20, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN3 {
			get {
				return this.GetInt32(21);
			}
			set {
				this.Set(21, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public System.DateTime FreeD1 {
			get {
				return this.GetDate(22);
			}
			set {
				this.Set(22, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public System.DateTime FreeD2 {
			get {
				return this.GetDate(23);
			}
			set {
				this.Set(23, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public System.DateTime FreeD3 {
			get {
				return this.GetDate(24);
			}
			set {
				this.Set(24, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public bool FreeL1 {
			get {
				return this.GetBoolean(25);
			}
			set {
				this.Set(25, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public bool FreeL2 {
			get {
				return this.GetBoolean(26);
			}
			set {
				this.Set(26, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public bool FreeL3 {
			get {
				return this.GetBoolean(27);
			}
			set {
				this.Set(27, value);
			}
		}
		
		/// <summary>
		/// Date of Creation of the Installed Base
		/// </summary>
		public System.DateTime New {
			get {
				return this.GetDate(4010);
			}
			set {
				this.Set(4010, value);
			}
		}
		
		/// <summary>
		/// Inst.base record last updated
		/// </summary>
		public System.DateTime Upd {
			get {
				return this.GetDate(4011);
			}
			set {
				this.Set(4011, value);
			}
		}
		
		/// <summary>
		/// Deletion indicator
		/// </summary>
		public bool DelCd {
			get {
				return this.GetBoolean(4013);
			}
			set {
				this.Set(4013, value);
			}
		}
		
		/// <summary>
		/// EDM Asset No.
		/// </summary>
		public short Astnr {
			get {
				return this.GetInt16(4012);
			}
			set {
				this.Set(4012, value);
			}
		}
		
		/// <summary>
		/// Copied
		/// </summary>
		public bool CmCd {
			get {
				return this.GetBoolean(4014);
			}
			set {
				this.Set(4014, value);
			}
		}
		
		/// <summary>
		/// Manufacturers Part
		/// </summary>
		public string Supplier {
			get {
				return this.Get(33);
			}
			set {
				this.Set(33, value);
			}
		}
		
		/// <summary>
		/// Vendor
		/// </summary>
		public string Supplier2 {
			get {
				return this.Get(34);
			}
			set {
				this.Set(34, value);
			}
		}
		
		/// <summary>
		/// Currency Key
		/// </summary>
		public string Currency {
			get {
				return this.Get(4005);
			}
			set {
				this.Set(4005, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeDec1 {
			get {
				return this.GetDouble(36);
			}
			set {
				this.Set(36, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeDec2 {
			get {
				return this.GetDouble(37);
			}
			set {
				this.Set(37, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeDec3 {
			get {
				return this.GetDouble(38);
			}
			set {
				this.Set(38, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeP1 {
			get {
				return this.GetPercent(39);
			}
			set {
				this.Set(39, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeP2 {
			get {
				return this.GetPercent(40);
			}
			set {
				this.Set(40, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeP3 {
			get {
				return this.GetPercent(41);
			}
			set {
				this.Set(41, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeK4 {
			get {
				return this.Get(42);
			}
			set {
				this.Set(42, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeK5 {
			get {
				return this.Get(43);
			}
			set {
				this.Set(43, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC4 {
			get {
				return this.Get(44);
			}
			set {
				this.Set(44, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC5 {
			get {
				return this.Get(45);
			}
			set {
				this.Set(45, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC6 {
			get {
				return this.Get(46);
			}
			set {
				this.Set(46, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC7 {
			get {
				return this.Get(47);
			}
			set {
				this.Set(47, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC8 {
			get {
				return this.Get(48);
			}
			set {
				this.Set(48, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC9 {
			get {
				return this.Get(49);
			}
			set {
				this.Set(49, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public string FreeC10 {
			get {
				return this.Get(50);
			}
			set {
				this.Set(50, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN4 {
			get {
				return this.GetInt32(51);
			}
			set {
				this.Set(51, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN5 {
			get {
				return this.GetInt32(52);
			}
			set {
				this.Set(52, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN6 {
			get {
				return this.GetInt32(53);
			}
			set {
				this.Set(53, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN7 {
			get {
				return this.GetInt32(54);
			}
			set {
				this.Set(54, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN8 {
			get {
				return this.GetInt32(55);
			}
			set {
				this.Set(55, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN9 {
			get {
				return this.GetInt32(56);
			}
			set {
				this.Set(56, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public int FreeN10 {
			get {
				return this.GetInt32(57);
			}
			set {
				this.Set(57, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public System.DateTime FreeD4 {
			get {
				return this.GetDate(58);
			}
			set {
				this.Set(58, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public System.DateTime FreeD5 {
			get {
				return this.GetDate(59);
			}
			set {
				this.Set(59, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeDec4 {
			get {
				return this.GetDouble(60);
			}
			set {
				this.Set(60, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeDec5 {
			get {
				return this.GetDouble(61);
			}
			set {
				this.Set(61, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeDec6 {
			get {
				return this.GetDouble(62);
			}
			set {
				this.Set(62, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeDec7 {
			get {
				return this.GetDouble(63);
			}
			set {
				this.Set(63, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeDec8 {
			get {
				return this.GetDouble(64);
			}
			set {
				this.Set(64, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeP4 {
			get {
				return this.GetPercent(65);
			}
			set {
				this.Set(65, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeP5 {
			get {
				return this.GetPercent(66);
			}
			set {
				this.Set(66, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeP6 {
			get {
				return this.GetPercent(67);
			}
			set {
				this.Set(67, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeP7 {
			get {
				return this.GetPercent(68);
			}
			set {
				this.Set(68, value);
			}
		}
		
		/// <summary>
		/// Free Field
		/// </summary>
		public double FreeP8 {
			get {
				return this.GetPercent(69);
			}
			set {
				this.Set(69, value);
			}
		}
		
		/// <summary>
		/// Customer's Position
		/// </summary>
		public string FreeCPos1 {
			get {
				return this.Get(70);
			}
			set {
				this.Set(70, value);
			}
		}
		
		/// <summary>
		/// Customer's Position
		/// </summary>
		public string FreeCPos2 {
			get {
				return this.Get(71);
			}
			set {
				this.Set(71, value);
			}
		}
		
		/// <summary>
		/// Customer's Position
		/// </summary>
		public string FreeCPos3 {
			get {
				return this.Get(72);
			}
			set {
				this.Set(72, value);
			}
		}
		
		/// <summary>
		/// KO2VFlatRate
		/// </summary>
		public string KO2VFlatRate {
			get {
				return this.Get(73);
			}
			set {
				this.Set(73, value);
			}
		}
		
		public short CoGrp {
			get {
				return this.GetInt16(74);
			}
			set {
				this.Set(74, value);
			}
		}
		
		public int CoNo {
			get {
				return this.GetInt32(75);
			}
			set {
				this.Set(75, value);
			}
		}
		
		public string HeadExtKey {
			get {
				return this.Get(76);
			}
			set {
				this.Set(76, value);
			}
		}
		
		public string PosExtKey {
			get {
				return this.Get(77);
			}
			set {
				this.Set(77, value);
			}
		}
		
		public string Branch {
			get {
				return this.Get(78);
			}
			set {
				this.Set(78, value);
			}
		}
		
		public string Charge {
			get {
				return this.Get(79);
			}
			set {
				this.Set(79, value);
			}
		}
		
		public string ProductGroup {
			get {
				return this.Get(80);
			}
			set {
				this.Set(80, value);
			}
		}
		
		public double DifferentialQuantity {
			get {
				return this.GetDouble(81);
			}
			set {
				this.Set(81, value);
			}
		}
		
		public string DelivCond1 {
			get {
				return this.Get(82);
			}
			set {
				this.Set(82, value);
			}
		}
		
		public string DelivCond2 {
			get {
				return this.Get(83);
			}
			set {
				this.Set(83, value);
			}
		}
		
		/// <summary>
		/// Service Representative
		/// </summary>
		public int SalesRepID {
			get {
				return this.GetInt32(84);
			}
			set {
				this.Set(84, value);
			}
		}
		
		/// <summary>
		/// Freetext Field
		/// </summary>
		public string Document1 {
			get {
				return this.Get(85);
			}
			set {
				this.Set(85, value);
			}
		}
		
		/// <summary>
		/// Freetext Field
		/// </summary>
		public string Document2 {
			get {
				return this.Get(86);
			}
			set {
				this.Set(86, value);
			}
		}
		
		/// <summary>
		/// Key Characteristic for Installed Base Status
		/// </summary>
		public string MatchupStatus {
			get {
				return this.Get(87);
			}
			set {
				this.Set(87, value);
			}
		}
		
		/// <summary>
		/// Date of the last match-up processing in the component area
		/// </summary>
		public System.DateTime MatchupDate {
			get {
				return this.GetDate(88);
			}
			set {
				this.Set(88, value);
			}
		}
		
		/// <summary>
		/// Time of the last match-up processing in the component area
		/// </summary>
		public System.TimeSpan MatchupTime {
			get {
				return this.GetTime(89);
			}
			set {
				this.Set(89, value);
			}
		}
		
		/// <summary>
		/// Match-Up Mode
		/// </summary>
		public string MatchupMode {
			get {
				return this.Get(90);
			}
			set {
				this.Set(90, value);
			}
		}
		
		/// <summary>
		/// Service Representative
		/// </summary>
		public int SalesRepGrpID {
			get {
				return this.GetInt32(91);
			}
			set {
				this.Set(91, value);
			}
		}
		
		/// <summary>
		/// Service Representative
		/// </summary>
		public string SalesRep {
			get {
				return this.Get(92);
			}
			set {
				this.Set(92, value);
			}
		}
		
		/// <summary>
		/// Service Representative
		/// </summary>
		public string SalesRepGrp {
			get {
				return this.Get(93);
			}
			set {
				this.Set(93, value);
			}
		}
		
		/// <summary>
		/// Status Type
		/// </summary>
		public short StatNo {
			get {
				return this.GetInt16(94);
			}
			set {
				this.Set(94, value);
			}
		}
		
		/// <summary>
		/// Sequence Number
		/// </summary>
		public int SeqNo {
			get {
				return this.GetInt32(95);
			}
			set {
				this.Set(95, value);
			}
		}
		
		/// <summary>
		/// Calculation Tool Loop Post Counter
		/// </summary>
		public int LoopPostCounter1 {
			get {
				return this.GetInt32(96);
			}
			set {
				this.Set(96, value);
			}
		}
		
		/// <summary>
		/// Calculation Tool Loop Post Counter
		/// </summary>
		public int LoopPostCounter2 {
			get {
				return this.GetInt32(97);
			}
			set {
				this.Set(97, value);
			}
		}
		
		/// <summary>
		/// Create Time
		/// </summary>
		public System.TimeSpan NewTime {
			get {
				return this.GetTime(4015);
			}
			set {
				this.Set(4015, value);
			}
		}
		
		/// <summary>
		/// Changed Time
		/// </summary>
		public System.TimeSpan UpdTime {
			get {
				return this.GetTime(4016);
			}
			set {
				this.Set(4016, value);
			}
		}
	}
}
