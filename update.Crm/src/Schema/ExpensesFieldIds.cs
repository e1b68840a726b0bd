namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("B2")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class ExpensesFieldIds
    {
        
        /// <summary>
        /// Original Order StatNo</summary>
        public const int StatNo = 0;
        
        /// <summary>
        /// Original Order SeqNo</summary>
        public const int SeqNo = 1;
        
        /// <summary>
        /// Original Order Date</summary>
        public const int Date = 2;
        
        /// <summary>
        /// Original Order RepID</summary>
        public const int RepID = 3;

        public const int Currency = 4005;

        /// <summary>
        /// Original Order DepDate</summary>
        public const int DepDate = 5;

        /// <summary>
        /// Original Order DepTime</summary>
        public const int DepTime = 6;

        /// <summary>
        /// Original Order DepCity</summary>
        public const int DepCity = 7;

        /// <summary>
        /// Original Order ArrivalDate</summary>
        public const int ArrivalDate = 8;

        /// <summary>
        /// Original Order ArrivalTime</summary>
        public const int ArrivalTime = 9;

        /// <summary>
        /// Original Order ArrivalCity</summary>
        public const int ArrivalCity = 10;

        /// <summary>
        /// Original Order VoucherTotal</summary>
        public const int VoucherTotal = 11;

        /// <summary>
        /// Original Order TotalAmount</summary>
        public const int TotalAmount = 12;

        /// <summary>
        /// Original Order TotalFlatRates</summary>
        public const int TotalFlatRates = 13;

        /// <summary>
        /// Original Order TotalTravelDurat</summary>
        public const int TotalTravelDurat = 14;

        /// <summary>
        /// Original Order BeginMileage</summary>
        public const int BeginMileage = 15;

        /// <summary>
        /// Original Order EndMileage</summary>
        public const int EndMileage = 16;

        /// <summary>
        /// Original Order MileagePriv</summary>
        public const int MileagePriv = 17;

        /// <summary>
        /// Original Order MileageBus</summary>
        public const int MileageBus = 18;
        
        /// <summary>
        /// EnumReferenced: CompanyCarFlag
        /// Original Order CompanyCar</summary>
        public const int CompanyCar = 19;

        /// <summary>
        /// Original Order PrivateCar</summary>
        public const int PrivateCar = 20;

        /// <summary>
        /// Original Order CarNo</summary>
        public const int CarNo = 21;

        /// <summary>
        /// Original Order FuelBills</summary>
        public const int FuelBills = 22;

        /// <summary>
        /// Original Order MileCharge</summary>
        public const int MileCharge = 23;

        /// <summary>
        /// Original Order MileAllow</summary>
        public const int MileAllow = 24;

        /// <summary>
        /// Original Order DateForeignBorderCross</summary>
        public const int DateForeignBorderCross = 25;

        /// <summary>
        /// Original Order TimeForeignBorderCross</summary>
        public const int TimeForeignBorderCross = 26;

        /// <summary>
        /// Original Order DateDomesticBorderCross</summary>
        public const int DateDomesticBorderCross = 27;

        /// <summary>
        /// Original Order TimeDomesticBorderCross</summary>
        public const int TimeDomesticBorderCross = 28;

        /// <summary>
        /// Original Order DomTripDuration</summary>
        public const int DomTripDuration = 29;

        /// <summary>
        /// Original Order ForTripDuration</summary>
        public const int ForTripDuration = 30;

        /// <summary>
        /// Original Order DomDailyRate</summary>
        public const int DomDailyRate = 31;

        /// <summary>
        /// Original Order DomAccomCosts</summary>
        public const int DomAccomCosts = 32;

        /// <summary>
        /// Original Order ForDailyRate</summary>
        public const int ForDailyRate = 33;

        /// <summary>
        /// Original Order ForAccomCosts</summary>
        public const int ForAccomCosts = 34;

        public static int JourneyDestPurpose;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public static int FreeK1;

        public static int FreeK2;

        public static int FreeK3;

        public static int FreeC1;

        public static int FreeC2;

        public static int FreeC3;

        public static int FreeN1;

        public static int FreeN2;

        public static int FreeN3;

        public static int FreeD1;

        public static int FreeD2;

        public static int FreeD3;

        public static int FreeL1;

        public static int FreeL2;

        public static int FreeL3;

        public static int FreeDec1;

        public static int FreeDec2;

        public static int FreeDec3;

        /// <summary>
        /// Original Order TenantNo</summary>
        public const int TenantNo = 4003;

        public static int RepGrpID;

        public static int Rep;

        public static int RepGrp;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
