namespace update.Crm.Schema
{
	using System;

	/// <summary>
	/// InfoAreaIdAttribute can be used to mark <see cref="string"/> fields
	/// as containers of <see cref="IInfoAreaSchema.InfoAreaId"/> values.
	/// </summary>
	/// <example>
	/// <code>
	/// public static class SomeInfoAreaNames
	/// {
	///		// The attribute is only allowed for string fields
	///		[InfoAreaId("Person")]
	///		public static string Person; // initialized once before any (static) access during runtime
	/// }
	/// </code>
	/// </example>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class InfoAreaIdAttribute : Attribute
	{
		/// <summary>
		/// Creates new <see cref="InfoAreaIdAttribute"/> class instance.
		/// </summary>
		/// <param name="infoAreaName">
		/// The field value is the name of the info area.
		/// </param>
		public InfoAreaIdAttribute(string infoAreaName)
		{
			// The name is looked up in the schema and the field receives the schema's info area
			// id, which may differ from this name.
			InfoAreaName = infoAreaName;
		}

		/// <summary>
		/// Gets the name of the info area.
		/// </summary>
		public string InfoAreaName { get; private set; }
	}
}
