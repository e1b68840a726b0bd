namespace update.Crm.Schema
{
	using update.Crm.Contracts.Links;
	using update.Crm.Contracts.Schema;
	using update.Crm.Core.Contracts;
	using update.Crm.Extensions;

	/// <summary>
	/// Custom field id declarations.
	/// </summary>
	[FieldIdsAttribute("KP")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.eight", "8.0")]
	public static class PersonCustomFieldIds
	{
		/// <summary>
		/// Entry form specific custom field "Main attendee" field id.
		/// </summary>
		[FieldId("KP", "MainPerson", Optional = true)]
		public static int MainPerson = -1;

		/// <summary>
		/// Entry form specific custom field "Company"/"Private Person" field id.
		/// </summary>
		[FieldId("KP", "PrivatePerson", Optional = true)]
		public static int PrivatePerson = -1;
	}
}
