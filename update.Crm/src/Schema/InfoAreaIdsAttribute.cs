using System;

namespace update.Crm.Schema
{
	using update.Lib.Contracts;

	/// <summary>
	/// InfoAreaIdsAttribute can be used to mark a class which contains
	/// <see cref="string"/> values that match to InfoArea identifiers.
	/// </summary>
	/// <remarks>
	/// This attribute, if applied to a class, does not enforce the type constructor to initialize
	/// any fields.
	/// </remarks>
	/// <seealso cref="InfoAreaIdAttribute"/>
	/// <example>
	/// <code>
	/// [InfoAreaIds]
	/// public static class SomeInfoAreaNames
	/// {
	///		public static string Person; // initialized once before any (static) access during runtime
	/// }
	/// </code>
	/// </example>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class InfoAreaIdsAttribute : Attribute
	{
		/// <summary>
		/// Default marks the attribute used when none matches the schema's vertical.
		/// </summary>
		private VerticalType _vertical;

		/// <summary>
		/// Gets the vertical type for the <see cref="InfoAreaIdsAttribute"/> 
		/// attribute.
		/// </summary>
		public VerticalType Vertical
		{
			get { return _vertical; }
			set { _vertical = value; }
		}
	}
}
