using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Info Area Ids for _Bb
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [InfoAreaIds(Vertical = VerticalType.Bb)]
    public static class InfoAreaIdsBb {
        public const string Accounts = "BK";
        public const string ActionPlan = "Z2";
        public const string Allocation = "BZ";
        public const string CompanyHierarchy = "FB";
        public const string Competit = "OM";
        public const string Components = "KO";
        public const string Consolidation = "KS";
        public const string CreditControl = "KK";
        public const string DifferentialQuantity = "SM";
        public const string ExchRateTable = "WK";
        public const string ExtProjectKey = "XO";
        public const string Forecast = "FC";
        public const string IndustryTable = "BT";
        public const string LeadStatus = "PI";
        public const string OfferItem = "AP";
        public const string OfferItemPartDelivery = "AL";
        public const string OrderItem = "UP";
        public const string PartnerRole = "RO";
        public const string PriceList = "PL";
        public const string Products = "OP";
        public const string Project = "PJ";
        public const string ProjectOverview = "OU";
        public const string Projects = "OJ";
        public const string ProjectsParticipant = "OB";
        public const string ProjKey = "OL";
        public const string ProjKeyTable = "LT";
        public const string ProjNote = "ON";
        public const string ProjSelection = "OS";
        public const string ProjSelection1 = "O1";
        public const string ProjSelection2 = "O2";
        public const string PropertyManagement = "OZ";
        public const string RelationLevel = "BL";
        public const string SalesFunnel = "AY";
        public const string SalesSectorCoPartner = "VP";
        public const string ServiceContract = "WR";
        public const string ServiceContractPosition = "WP";
        public const string Specialisation = "SP";
        public const string Stock = "B6";
        public const string StockContPosition = "B8";
        public const string StockControl = "B7";
        public const string StockHistory = "BH";
        public const string SupplySource = "BQ";
        public const string TelemarketingPrep = "TP";
        public const string VoucherTypeCalc = "BA";
        public const string WorkflowDesigner = "Z1";
    }
}
