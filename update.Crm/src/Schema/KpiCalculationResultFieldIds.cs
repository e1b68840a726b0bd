namespace update.Crm.Schema
{
	///<summary>
	/// This class holds the field ids for the info area KpiCalculationResult.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.36.
	///</remarks>
	[FieldIdsAttribute("K3")]
	public static class KpiCalculationResultFieldIds
	{
		/// <summary>
		/// This is the field StatNo
		/// </summary>
		public const int StatNo = 0;

		/// <summary>
		/// This is the field SeqNo
		/// </summary>
		public const int SeqNo = 1;

		/// <summary>
		/// This is the field TargetValue
		/// </summary>
		public const int TargetValue = 2;

		/// <summary>
		/// This is the field ResultValue
		/// </summary>
		public const int ResultValue = 3;

		/// <summary>
		/// This is the field Attainment
		/// </summary>
		public const int Attainment = 4;

		/// <summary>
		/// This is the field Deviation
		/// </summary>
		public const int Deviation = 5;

		/// <summary>
		/// This is the field CsvSize
		/// </summary>
		public const int CsvSize = 6;

		/// <summary>
		/// This is the field KpiDefinitionStatNo
		/// </summary>
		public const int KpiDefinitionStatNo = 7;

		/// <summary>
		/// This is the field KpiDefinitionSeqNo
		/// </summary>
		public const int KpiDefinitionSeqNo = 8;

		/// <summary>
		/// This is the field KpiDefinitionLink
		/// </summary>
		public const int KpiDefinitionLink = 14;

		/// <summary>
		/// This is the field New
		/// </summary>
		public const int New = 4010;

		/// <summary>
		/// This is the field Upd
		/// </summary>
		public const int Upd = 4011;

		/// <summary>
		/// This is the field DelCd
		/// </summary>
		public const int DelCd = 4013;

		/// <summary>
		/// This is the field Astnr
		/// </summary>
		public const int Astnr = 4012;

		/// <summary>
		/// This is the field CmCd
		/// </summary>
		public const int CmCd = 4014;

		/// <summary>
		/// This is the field NewTime
		/// </summary>
		public const int NewTime = 4015;

		/// <summary>
		/// This is the field UpdTime
		/// </summary>
		public const int UpdTime = 4016;
	}
}
