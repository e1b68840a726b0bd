namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.Reminder.</summary>
	[FieldIds("ER", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ReminderFieldIds
	{
		/// <summary>ReminderStatNo</summary>
		public const int ReminderStatNo=1;
		/// <summary>ReminderNo</summary>
		public const int ReminderNo=2;
	}
}
