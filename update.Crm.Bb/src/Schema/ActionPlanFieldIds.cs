using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "Z2" (Actions Plan). </summary>
	[FieldIds("Z2", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ActionPlanFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "OP Category"
		/// </summary>
		public const int OpportunityStatNo = 0;

		/// <summary>
		/// "OP Category Sequence No."
		/// </summary>
		public const int OpportunitySeqNo = 1;

		/// <summary>
		/// "Step Category"
		/// </summary>
		public const int StatNo = 2;

		/// <summary>
		/// "Step Category Sequence No."
		/// </summary>
		public const int SeqNo = 3;

		/// <summary>
		/// "Step"
		/// </summary>
		public const int Step = 4;

		/// <summary>
		/// "Date"
		/// </summary>
		public const int Date = 5;

		/// <summary>
		/// "Rep. ID"
		/// </summary>
		public const int RepID = 6;

		/// <summary>
		/// "Complete"
		/// </summary>
		public const int Ok = 7;

		/// <summary>
		/// "Lvl."
		/// </summary>
		public const int Level = 8;

		/// <summary>
		/// "To-Do"
		/// </summary>
		public const int Todo = 9;

		/// <summary>
		/// "New"
		/// </summary>
		public const int New = 4010;

		/// <summary>
		/// "Upd"
		/// </summary>
		public const int Upd = 4011;

		/// <summary>
		/// "DelCd"
		/// </summary>
		public const int DelCd = 4013;

		/// <summary>
		/// "Astnr"
		/// </summary>
		public const int Astnr = 4012;

		/// <summary>
		/// "CmCd"
		/// </summary>
		public const int CmCd = 4014;

		/// <summary>
		/// "Comp.Group"
		/// </summary>
		public const int CoGrp = 15;

		/// <summary>
		/// "Comp.no."
		/// </summary>
		public const int CoNo = 16;

		/// <summary>
		/// "Auth.id(G)"
		/// </summary>
		public const int RepGrpID = 17;

		/// <summary>
		/// "Auth.id(R)"
		/// </summary>
		public const int Rep = 18;

		/// <summary>
		/// "Auth.g.(G)"
		/// </summary>
		public const int RepGrp = 19;

		/// <summary>
		/// "New"
		/// </summary>
		public const int NewTime = 4015;

		/// <summary>
		/// "Upd"
		/// </summary>
		public const int UpdTime = 4016;
        /*$GeneratedEnd$*/
    }
}
