namespace update.Crm.BusinessObjects {
    using System;
    using update;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Lib.Contracts.Services;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts;
    using update.Crm.Extensions;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("B2")]
    public class Expenses : BusinessObjectBase {

        public Expenses() 
			: base(BusinessObjectTools.GetInfoAreaService("B2")) { }

        public Expenses(IServiceLocator services) 
			: this(BusinessObjectTools.GetInfoAreaService(services, "B2")) { }

        public Expenses(IServiceLocator services, RecordId recordId) 
			: this(BusinessObjectTools.GetInfoAreaService(services, "B2"), recordId) { }

        public Expenses(IInfoAreaService infoArea, string defaultsName=null) 
			: base(infoArea, defaultsName) { }

        public Expenses(IInfoAreaService infoArea, RecordId recordId) 
			: base(infoArea, recordId) { }

        public Expenses(IBusinessObject bo) : base(bo) { }

        public override IBusinessObject CreateInstance() { return new Expenses(InfoArea); }

		public short StatNo {
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}

		public int SeqNo {
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}

		public DateTime Date {
			get { return this.GetDate(2); }
			set { this.Set(2, value); }
		}

		public int RepID {
			get { return this.GetInt32(3); }
			set { this.Set(3, value); }
		}

		public string Currency {
			get { return this.Get(4005); }
			set { this.Set(4005, value); }
		}

		public DateTime DepDate {
			get { return this.GetDate(5); }
			set { this.Set(5, value); }
		}

		public TimeSpan DepTime {
			get { return this.GetTime(6); }
			set { this.Set(6, value); }
		}

		public string DepCity {
			get { return this.Get(7); }
			set { this.Set(7, value); }
		}

		public DateTime ArrivalDate {
			get { return this.GetDate(8); }
			set { this.Set(8, value); }
		}

		public TimeSpan ArrivalTime {
			get { return this.GetTime(9); }
			set { this.Set(9, value); }
		}

		public string ArrivalCity {
			get { return this.Get(10); }
			set { this.Set(10, value); }
		}

		public double VoucherTotal {
			get { return this.GetDouble(11); }
			set { this.Set(11, value); }
		}

		public double TotalAmount {
			get { return this.GetDouble(12); }
			set { this.Set(12, value); }
		}

		public double TotalFlatRates {
			get { return this.GetDouble(13); }
			set { this.Set(13, value); }
		}

		public double TotalTravelDurat {
			get { return this.GetDouble(14); }
			set { this.Set(14, value); }
		}

		public int BeginMileage {
			get { return this.GetInt32(15); }
			set { this.Set(15, value); }
		}

		public int EndMileage {
			get { return this.GetInt32(16); }
			set { this.Set(16, value); }
		}

		public int MileagePriv {
			get { return this.GetInt32(17); }
			set { this.Set(17, value); }
		}

		public int MileageBus {
			get { return this.GetInt32(18); }
			set { this.Set(18, value); }
		}

		public bool CompanyCar {
			get { return this.GetBoolean(19); }
			set { this.Set(19, value); }
		}

		public bool PrivateCar {
			get { return this.GetBoolean(20); }
			set { this.Set(20, value); }
		}

		public string CarNo {
			get { return this.Get(21); }
			set { this.Set(21, value); }
		}

		public double FuelBills {
			get { return this.GetDouble(22); }
			set { this.Set(22, value); }
		}

		public double MileCharge {
			get { return this.GetDouble(23); }
			set { this.Set(23, value); }
		}

		public double MileAllow {
			get { return this.GetDouble(24); }
			set { this.Set(24, value); }
		}

		public DateTime DateForeignBorderCross {
			get { return this.GetDate(25); }
			set { this.Set(25, value); }
		}

		public TimeSpan TimeForeignBorderCross {
			get { return this.GetTime(26); }
			set { this.Set(26, value); }
		}

		public DateTime DateDomesticBorderCross {
			get { return this.GetDate(27); }
			set { this.Set(27, value); }
		}

		public TimeSpan TimeDomesticBorderCross {
			get { return this.GetTime(28); }
			set { this.Set(28, value); }
		}

		public double DomTripDuration {
			get { return this.GetDouble(29); }
			set { this.Set(29, value); }
		}

		public double ForTripDuration {
			get { return this.GetDouble(30); }
			set { this.Set(30, value); }
		}

		public double DomDailyRate {
			get { return this.GetDouble(31); }
			set { this.Set(31, value); }
		}

		public double DomAccomCosts {
			get { return this.GetDouble(32); }
			set { this.Set(32, value); }
		}

		public double ForDailyRate {
			get { return this.GetDouble(33); }
			set { this.Set(33, value); }
		}

		public double ForAccomCosts {
			get { return this.GetDouble(34); }
			set { this.Set(34, value); }
		}

		public string JourneyDestPurpose {
			get { return this.Get(update.Crm.Schema.ExpensesFieldIds.JourneyDestPurpose); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.JourneyDestPurpose, value); }
		}

		public DateTime New {
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}

		public DateTime Upd {
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}

		public bool DelCd {
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}

		public short Astnr {
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}

		public bool CmCd {
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}

		public string FreeK1 {
			get { return this.Get(update.Crm.Schema.ExpensesFieldIds.FreeK1); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeK1, value); }
		}

		public string FreeK2 {
			get { return this.Get(update.Crm.Schema.ExpensesFieldIds.FreeK2); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeK2, value); }
		}

		public string FreeK3 {
			get { return this.Get(update.Crm.Schema.ExpensesFieldIds.FreeK3); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeK3, value); }
		}

		public string FreeC1 {
			get { return this.Get(update.Crm.Schema.ExpensesFieldIds.FreeC1); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeC1, value); }
		}

		public string FreeC2 {
			get { return this.Get(update.Crm.Schema.ExpensesFieldIds.FreeC2); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeC2, value); }
		}

		public string FreeC3 {
			get { return this.Get(update.Crm.Schema.ExpensesFieldIds.FreeC3); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeC3, value); }
		}

		public int FreeN1 {
			get { return this.GetInt32(update.Crm.Schema.ExpensesFieldIds.FreeN1); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeN1, value); }
		}

		public int FreeN2 {
			get { return this.GetInt32(update.Crm.Schema.ExpensesFieldIds.FreeN2); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeN2, value); }
		}

		public int FreeN3 {
			get { return this.GetInt32(update.Crm.Schema.ExpensesFieldIds.FreeN3); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeN3, value); }
		}

		public DateTime FreeD1 {
			get { return this.GetDate(update.Crm.Schema.ExpensesFieldIds.FreeD1); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeD1, value); }
		}

		public DateTime FreeD2 {
			get { return this.GetDate(update.Crm.Schema.ExpensesFieldIds.FreeD2); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeD2, value); }
		}

		public DateTime FreeD3 {
			get { return this.GetDate(update.Crm.Schema.ExpensesFieldIds.FreeD3); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeD3, value); }
		}

		public bool FreeL1 {
			get { return this.GetBoolean(update.Crm.Schema.ExpensesFieldIds.FreeL1); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeL1, value); }
		}

		public bool FreeL2 {
			get { return this.GetBoolean(update.Crm.Schema.ExpensesFieldIds.FreeL2); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeL2, value); }
		}

		public bool FreeL3 {
			get { return this.GetBoolean(update.Crm.Schema.ExpensesFieldIds.FreeL3); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeL3, value); }
		}

		public double FreeDec1 {
			get { return this.GetDouble(update.Crm.Schema.ExpensesFieldIds.FreeDec1); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeDec1, value); }
		}

		public double FreeDec2 {
			get { return this.GetDouble(update.Crm.Schema.ExpensesFieldIds.FreeDec2); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeDec2, value); }
		}

		public double FreeDec3 {
			get { return this.GetDouble(update.Crm.Schema.ExpensesFieldIds.FreeDec3); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.FreeDec3, value); }
		}

		public int TenantNo {
			get { return this.GetInt32(4003); }
			set { this.Set(4003, value); }
		}

		public int RepGrpID {
			get { return this.GetInt32(update.Crm.Schema.ExpensesFieldIds.RepGrpID); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.RepGrpID, value); }
		}

		public string Rep {
			get { return this.Get(update.Crm.Schema.ExpensesFieldIds.Rep); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.Rep, value); }
		}

		public string RepGrp {
			get { return this.Get(update.Crm.Schema.ExpensesFieldIds.RepGrp); }
			set { this.Set(update.Crm.Schema.ExpensesFieldIds.RepGrp, value); }
		}

		public TimeSpan NewTime {
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}

		public TimeSpan UpdTime {
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}
    }
}
