using System;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a field of an update statement which uses its <see cref="FieldId"/> to identify a field
	/// and the value to be written into it.
	/// </summary>
	public interface IUpdateField : ICloneable
	{
		/// <summary>
		/// FieldId is read-only; only Value can change after creation.
		/// </summary>
		int FieldId { get; }
		string Value { get; set; }
	}
}
