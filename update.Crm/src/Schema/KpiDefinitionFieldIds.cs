namespace update.Crm.Schema
{
	///<summary>
	/// This class holds the field ids for the info area KpiDefinition.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.36.
	///</remarks>
	[FieldIdsAttribute("K1")]
	public static class KpiDefinitionFieldIds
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
		/// This is the field Name
		/// </summary>
		public const int Name = 2;

		/// <summary>
		/// This is the field TargetValue
		/// </summary>
		public const int TargetValue = 3;

		/// <summary>
		/// This is the field InfoAreaID
		/// </summary>
		public const int InfoAreaID = 4;

		/// <summary>
		/// This is the field FieldID
		/// </summary>
		public const int FieldID = 5;

		/// <summary>
		/// This is the field CalculationMethod
		/// </summary>
		public const int CalculationMethod = 6;

		/// <summary>
		/// This is the field CalculationMethodOperandValue
		/// </summary>
		public const int CalculationMethodOperandValue = 7;

		/// <summary>
		/// This is the field CalculationPeriod
		/// </summary>
		public const int CalculationPeriod = 8;

		/// <summary>
		/// This is the field CalculationNextRunDate
		/// </summary>
		public const int CalculationNextRunDate = 9;

		/// <summary>
		/// This is the field CalculationNextRunTime
		/// </summary>
		public const int CalculationNextRunTime = 10;

		/// <summary>
		/// This is the field CalculationStartDate
		/// </summary>
		public const int CalculationStartDate = 11;

		/// <summary>
		/// This is the field CalculationStartTime
		/// </summary>
		public const int CalculationStartTime = 12;

		/// <summary>
		/// This is the field CalculationDuration
		/// </summary>
		public const int CalculationDuration = 13;

		/// <summary>
		/// This is the field CalculationDurationUnit
		/// </summary>
		public const int CalculationDurationUnit = 14;

		/// <summary>
		/// This is the field CalculationRepeatMode
		/// </summary>
		public const int CalculationRepeatMode = 15;

		/// <summary>
		/// This is the field CalculationRepeatInterval
		/// </summary>
		public const int CalculationRepeatInterval = 16;

		/// <summary>
		/// This is the field CalculationRepeatsOn
		/// </summary>
		public const int CalculationRepeatsOn = 17;

		/// <summary>
		/// This is the field CalculationRepeatStartsOn
		/// </summary>
		public const int CalculationRepeatStartsOn = 18;

		/// <summary>
		/// This is the field CalculationRepeatEndsOn
		/// </summary>
		public const int CalculationRepeatEndsOn = 19;

		/// <summary>
		/// This is the field CalculationRepeatEndsAfterCount
		/// </summary>
		public const int CalculationRepeatEndsAfterCount = 20;

		/// <summary>
		/// This is the field CalculationExecutionCount
		/// </summary>
		public const int CalculationExecutionCount = 21;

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
