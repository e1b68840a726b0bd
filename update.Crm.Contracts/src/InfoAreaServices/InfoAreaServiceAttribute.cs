/*
 * Marks a class with an info area ID or alias string; the constructor stores it unchecked, so null
 * is accepted.
 */
using System;

namespace update.Crm.Contracts.InfoAreaServices
{
	/// <summary>
	/// AllowMultiple keeps its default of false, so a class can carry this attribute only once.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class InfoAreaServiceAttribute : Attribute
	{
		#region construction
		public InfoAreaServiceAttribute(string infoAreaIdOrAlias)
		{
			InfoAreaIdOrAlias = infoAreaIdOrAlias;
		}
		#endregion

		#region public properties
		public string InfoAreaIdOrAlias { get; private set; }
		#endregion
	}
}
