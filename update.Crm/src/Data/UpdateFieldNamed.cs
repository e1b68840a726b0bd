using System;

namespace update.Crm.Data
{
	/// <summary>
	/// Represents a single update field inside an <see cref="UpdateStatement"/>.
	/// </summary>
	/// <remarks>Notice that a statement might contain two field objects with the same field id,
	/// such as in the assignment of field 1 to something mathematical based on fields 2 and 5, where
	/// field 2 might also be assigned. I.e. the field collection is not a dictionary of field id to field.</remarks>
	internal sealed class UpdateFieldNamed : update.Crm.Contracts.Data.IUpdateField, ICloneable, INamedField, IPreparableField
	{
		/// <summary>
		/// The field id when it has been prepared.
		/// </summary>
		private int _fieldId;

		/// <summary>
		/// The symbolic name.
		/// </summary>
		private string _fieldName;

		/// <summary>
		/// Constructs an <see cref="UpdateFieldNamed"/> instance.
		/// </summary>
		/// <param name="fieldName">A symbolic field name.</param>
		public UpdateFieldNamed(string fieldName)
		{
			FieldName = fieldName;
		}

		/// <summary>
		/// Gets the symbolic name of the field.
		/// </summary>
		/// <remarks>Symbolic names can be obtained through <see cref="update.Crm.Contracts.Schema.IInfoAreaSchema.ToFieldName"/>.</remarks>
		public string FieldName
		{
			get
			{
				return _fieldName;
			}
			set
			{
				if (IsPrepared)
				{
					throw new InvalidOperationException("Property FieldName is read only once the statement has been prepared.");
				}
				_fieldName = value;
			}
		}

		/// <summary>
		/// Gets or sets a field id.
		/// </summary>
		/// <exception cref="InvalidOperationException">If attempting to read the property before the statement has been prepared.</exception>
		public int FieldId
		{
			get
			{
				// The id exists only after PrepareSetFields has resolved the name, so reading it
				// earlier throws rather than returning 0.
				if (!IsPrepared)
				{
					throw new InvalidOperationException("Property FieldId must not be accessed before the statement has been prepared.");
				}
				return _fieldId;
			}
			// There is no prepared check here, so preparation can store the resolved id.
			set
			{
				_fieldId = value;
			}
		}

		/// <summary>
		/// Gets or sets whether this field is prepared for execution.
		/// </summary>
		/// <remarks>Implementors of this interface may reject to change this property once it has been set to <c>true</c>.</remarks>
		public bool IsPrepared { get; set; }

		/// <summary>
		/// Gets or sets the value to set for the field.
		/// </summary>
		public string Value { get; set; }

		/// <summary>
		/// Gets a representation of this object as a string.
		/// </summary>
		/// <returns>A string containing the field name.</returns>
		public override string ToString()
		{
			return FieldName;
		}

		/// <summary>
		/// Clones this object, including its status as a prepared object.
		/// </summary>
		/// <returns>A clone.</returns>
		public object Clone()
		{
			var clone = new UpdateFieldNamed(FieldName);
			// The private field is read directly, because the FieldId getter throws on an
			// unprepared field.
			clone.FieldId = _fieldId;
			// The prepared flag is copied after FieldName, because the FieldName setter throws on
			// a prepared field.
			clone.IsPrepared = IsPrepared;
			return clone;
		}
	}
}
