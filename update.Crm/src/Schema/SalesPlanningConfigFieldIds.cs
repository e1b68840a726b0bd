namespace update.Crm.Schema
{
	using update.Lib.Contracts;

	/// <summary> FieldIDs for tabfile 'P6' (PrePlanCon - Sales Planning Configuration).</summary>
	[FieldIds("P6")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class SalesPlanningConfigFieldIds
	{
		/// <summary>This field identifies the status number.</summary>
		public const int StatNo = 0;
		/// <summary>This field identifies the sequence number within the status.</summary>
		public const int SeqNo = 1;
		/// <summary>This field identifies the tenant.</summary>
		public const int TenantNo = 4003;
		/// <summary>This field contains the fiscal year of the planning data.</summary>
		public const int FiscalYear = 3;
		/// <summary>This field contains the hierarchy level 1.</summary>
		public const int HierarchyLevel1 = 4;
		/// <summary>This field contains the hierarchy level 2.</summary>
		public const int HierarchyLevel2 = 5;
		/// <summary>This field contains the hierarchy level 3.</summary>
		public const int HierarchyLevel3 = 6;
		/// <summary>This field contains the hierarchy level 4.</summary>
		public const int HierarchyLevel4 = 7;
		/// <summary>This field contains the hierarchy level 5.</summary>
		public const int HierarchyLevel5 = 8;
		/// <summary>This field contains the hierarchy level 6.</summary>
		public const int HierarchyLevel6 = 9;
		/// <summary>This field contains the currency of the data.</summary>
		public const int Currency = 4005;
		/// <summary>This field contains 'Y' in the case the yearly plan should be aggregated by the related company.</summary>
		public const int AggregationCompanyY = 11;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 1 should be aggregated by the related company.</summary>
		public const int AggregationCompanyHL1 = 12;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 2 should be aggregated by the related company.</summary>
		public const int AggregationCompanyHL2 = 13;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 3 should be aggregated by the related company.</summary>
		public const int AggregationCompanyHL3 = 14;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 4 should be aggregated by the related company.</summary>
		public const int AggregationCompanyHL4 = 15;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 5 should be aggregated by the related company.</summary>
		public const int AggregationCompanyHL5 = 16;
		/// <summary>This field contains 'Y' in the case the yearly plan should be aggregated to the next higher level by the reporting sales rep.</summary>
		public const int AggregationRepY = 17;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 1 should be aggregated to the next higher level by the reporting sales rep.</summary>
		public const int AggregationRepHL1 = 18;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 2 should be aggregated to the next higher level by the reporting sales rep.</summary>
		public const int AggregationRepHL2 = 19;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 3 should be aggregated to the next higher level by the reporting sales rep.</summary>
		public const int AggregationRepHL3 = 20;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 4 should be aggregated to the next higher level by the reporting sales rep.</summary>
		public const int AggregationRepHL4 = 21;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 5 should be aggregated to the next higher level by the reporting sales rep.</summary>
		public const int AggregationRepHL5 = 22;
		/// <summary>This field contains 'Y' in the case the yearly plan should be aggregated by the related company.</summary>
		public const int AggregationCountryY = 23;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 1 should be aggregated by the related country.</summary>
		public const int AggregationCountryHL1 = 24;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 2 should be aggregated by the related country.</summary>
		public const int AggregationCountryHL2 = 25;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 3 should be aggregated by the related country.</summary>
		public const int AggregationCountryHL3 = 26;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 4 should be aggregated by the related country.</summary>
		public const int AggregationCountryHL4 = 27;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 5 should be aggregated by the related country.</summary>
		public const int AggregationCountryHL5 = 28;
		/// <summary>This field contains 'Y' in the case the yearly plan should be aggregated to the next higher level by the fiscal year.</summary>
		public const int AggregationFiscalYearY = 29;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 1 should be aggregated to the next higher level by the fiscal year.</summary>
		public const int AggregationFiscalYearHL1 = 30;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 2 should be aggregated to the next higher level by the fiscal year.</summary>
		public const int AggregationFiscalYearHL2 = 31;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 3 should be aggregated to the next higher level by the fiscal year.</summary>
		public const int AggregationFiscalYearHL3 = 32;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 4 should be aggregated to the next higher level by the fiscal year.</summary>
		public const int AggregationFiscalYearHL4 = 33;
		/// <summary>This field contains 'Y' in the case the plan data per hierarchy level 5 should be aggregated to the next higher level by the fiscal year.</summary>
		public const int AggregationFiscalYearHL5 = 34;
		/// <summary>This field contains the planned growth in percent.</summary>
		public const int PlannedGrowth = 35;
		/// <summary>This field contains the estimated growth per year in percent.</summary>
		public const int MarketGrowth = 36;
		/// <summary>This field contains the planned date for the end of the year.</summary>
		public const int PlannedEndDate = 37;
		/// <summary>This field contains the planned average price (PlannedGrowth / MarketGrowth / price * 100.00) to sell one unit.</summary>
		public const int Price = 38;
		/// <summary>This field contains the phasing of the plan in month 1.</summary>
		public const int DistributionM1 = 39;
		/// <summary>This field contains the phasing of the plan in month 2.</summary>
		public const int DistributionM2 = 40;
		/// <summary>This field contains the phasing of the plan in month 3.</summary>
		public const int DistributionM3 = 41;
		/// <summary>This field contains the phasing of the plan in month 4.</summary>
		public const int DistributionM4 = 42;
		/// <summary>This field contains the phasing of the plan in month 5.</summary>
		public const int DistributionM5 = 43;
		/// <summary>This field contains the phasing of the plan in month 6.</summary>
		public const int DistributionM6 = 44;
		/// <summary>This field contains the phasing of the plan in month 7.</summary>
		public const int DistributionM7 = 45;
		/// <summary>This field contains the phasing of the plan in month 8.</summary>
		public const int DistributionM8 = 46;
		/// <summary>This field contains the phasing of the plan in month 9.</summary>
		public const int DistributionM9 = 47;
		/// <summary>This field contains the phasing of the plan in month 10.</summary>
		public const int DistributionM10 = 48;
		/// <summary>This field contains the phasing of the plan in month 11.</summary>
		public const int DistributionM11 = 49;
		/// <summary>This field contains the phasing of the plan in month 12.</summary>
		public const int DistributionM12 = 50;
		/// <summary>This field contains 'Y' in the case the plan input should be distributed equlally over the year.</summary>
		public const int EqualDistribution = 51;
		/// <summary>This field identifies the ID of the user who created the tab file record.</summary>
		public const int New = 4010;
		/// <summary>This field identifies the ID of the user who last updated the tab file record.</summary>
		public const int Upd = 4011;
		/// <summary>This field contains the deletion class of the record.</summary>
		public const int DelCd = 4013;
		/// <summary>This field contains the asterix code of the record.</summary>
		public const int Astnr = 4012;
		/// <summary>This field contains the interlock (sales cycle, activity template) company number.</summary>
		public const int CmCd = 4014;
		/// <summary>This field contains the rights to change to Forecasting Data Entry respectively Sales Plan Data Entry etc. The field is combined based on the PreCase Tile number for the module: 1 = Forecasting Data Entry, 2 = ?, 4 = ?, 8 = Sales Plan Data Entry, 16 = Cost Plan Data Entry, 32 = Sales Planning Configuration, 64 = Sales Plan Department.</summary>
		public const int FcRightMonths = 57;
		/// <summary>This field contains 'Y' in the case the sales plan should be aggregated to the next higher level by sales reps.</summary>
		public const int AggregationRepSameLevel = 58;
		/// <summary>This field contains 'Y' in the case the sales plan should be aggregated by countries.</summary>
		public const int AggregationCountrySameLevel = 59;
		/// <summary>This field contains 'Y' in the case the sales plan should be aggregated to the next higher level by fiscal years.</summary>
		public const int AggregationFiscalYearSameLevel = 60;
		/// <summary>This field identifies the time when the tab file record was created.</summary>
		public const int NewTime = 4015;
		/// <summary>This field identifies the time when the tab file record was updated.</summary>
		public const int UpdTime = 4016;
	}
}
