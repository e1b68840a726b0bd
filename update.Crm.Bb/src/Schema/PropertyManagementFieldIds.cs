namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.PropertyManagement.</summary>
	[FieldIds("OZ", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class PropertyManagementFieldIds
	{
		/// <summary>ProjectsStatNo</summary>
		public const int ProjectsStatNo=0;
		/// <summary>ProjectsSeqNo</summary>
		public const int ProjectsSeqNo=1;
		/// <summary>StatNo</summary>
		public const int StatNo=2;
		/// <summary>SeqNo</summary>
		public const int SeqNo=3;
		/// <summary>Department</summary>
		public const int Department=4;
		/// <summary>ProdGrp</summary>
		public const int ProdGrp=5;
		/// <summary>AccountManagerRepID</summary>
		public const int AccountManagerRepID=6;
		/// <summary>AccountManagerRepGrpID</summary>
		public const int AccountManagerRepGrpID=7;
		/// <summary>ManagementFunction</summary>
		public const int ManagementFunction=8;
		/// <summary>RepID</summary>
		public const int RepID=9;
		/// <summary>CoGrp</summary>
		public const int CoGrp=10;
		/// <summary>CoNo</summary>
		public const int CoNo=11;
		/// <summary>PeGrp</summary>
		public const int PeGrp=12;
		/// <summary>PeNo</summary>
		public const int PeNo=13;
		/// <summary>ValidFrom</summary>
		public const int ValidFrom=14;
		/// <summary>ValidTo</summary>
		public const int ValidTo=15;
		/// <summary>MainContactPerson</summary>
		public const int MainContactPerson=16;
		/// <summary>Generated</summary>
		public const int Generated=17;
		/// <summary>TenantNo</summary>
		public const int TenantNo=4003;
		/// <summary>AccountManagerRep</summary>
		public const int AccountManagerRep=19;
		/// <summary>AccountManagerRepGrp</summary>
		public const int AccountManagerRepGrp=20;
		/// <summary>Rep</summary>
		public const int Rep=21;
		/// <summary>Company</summary>
		public const int Company=22;
		/// <summary>Person</summary>
		public const int Person=23;
		/// <summary>New</summary>
		public const int New=4010;
		/// <summary>Upd</summary>
		public const int Upd=4011;
		/// <summary>DelCd</summary>
		public const int DelCd=4013;
		/// <summary>Astnr</summary>
		public const int Astnr=4012;
		/// <summary>CmCd</summary>
		public const int CmCd=4014;
		/// <summary>NewTime</summary>
		public const int NewTime=4015;
		/// <summary>UpdTime</summary>
		public const int UpdTime=4016;
	}
}
