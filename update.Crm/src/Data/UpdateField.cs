using System;
using System.Globalization;

namespace update.Crm.Data
{
	/// <summary>
	/// Represents a single update field inside an <see cref="UpdateStatement"/>.
	/// </summary>
	/// <remarks>Notice that a statement might contain two field objects with the same field id,
	/// such as in the assignment of field 1 to something mathematical based on fields 2 and 5, where
	/// field 2 might also be assigned. I.e. the field collection is not a dictionary of field id to field.</remarks>
	public class UpdateField : update.Crm.Contracts.Data.IUpdateField, ICloneable, IPreparableField
	{
		private int _fieldId;

		/// <summary>
		/// Constructs an <see cref="UpdateField"/> instance.
		/// </summary>
		/// <param name="fieldId">A field id.</param>
		public UpdateField(int fieldId)
		{
			FieldId = fieldId;
		}

		/// <summary>
		/// Gets the field id.
		/// </summary>
		public int FieldId
		{
			get
			{
				return _fieldId;
			}
			set
			{
				// Once the field is prepared, its id can no longer be changed.
				if (IsPrepared)
				{
					throw new InvalidOperationException("Property FieldId is read only once the statement has been prepared.");
				}
				_fieldId = value;
			}
		}

		/// <summary>
		/// Gets or sets the value to set for the field.
		/// </summary>
		public string Value { get; set; }

		/// <summary>
		/// Gets or sets whether this field is prepared for execution.
		/// </summary>
		/// <remarks>Implementors of this interface may reject to change this property once it has been set to <c>true</c>.</remarks>
		public bool IsPrepared { get; set; }

		/// <summary>
		/// Gets a representation of this object as a string.
		/// </summary>
		/// <returns>A string containing the field id.</returns>
		public override string ToString()
		{
			return FieldId.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Clones this object, including its status as a prepared object.
		/// </summary>
		/// <returns>A clone.</returns>
		public virtual object Clone()
		{
			var clone = new UpdateField(FieldId);
			BuildClone(clone);
			return clone;
		}

		/// <summary>
		/// Builds the internal state of a cloned object.
		/// </summary>
		/// <param name="clone">An object to update with state.</param>
		protected virtual void BuildClone(UpdateField clone)
		{
			// The prepared flag is copied last. Setting it before the constructor assigned FieldId
			// would make that assignment throw.
			clone.IsPrepared = IsPrepared;
		}
	}
}
