#region Using Directives

using System;
using System.Collections.Generic;

using update.Lib.Collections;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Crm {
	/// <summary>
	/// This is the base class to manage values of fields.
	/// </summary>
	/// <remarks>
	/// This is typically used to set values for fields on info area forms.
	/// </remarks>
	internal class FieldValues : ICloneable {
		/// <summary>
		/// Values are indexed by field ID; a lookup of an unknown ID yields null rather than
		/// throwing.
		/// </summary>
		private readonly IndexedSet<FieldValue> _items;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public FieldValues() {
			// 200 is the initial capacity passed to the set.
			_items = new IndexedSet<FieldValue>(200);
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="values">
		/// The values of fields to initialize this object with.
		/// </param>
		public FieldValues([NotNullAttribute] FieldValues values) {
			// Parameter tests ("require")
			if (values == null) {
				throw new ArgumentNullException("values");
			}

			// The set is shared, not copied, so changes through either instance show in both; use
			// Clone for an independent copy.
			_items = values._items;
		}

		private FieldValues(IndexedSet<FieldValue> items) {
			_items = items;
		}

		/// <summary>
		/// Gets the value of a field.
		/// </summary>
		/// <param name="fieldId">  
		/// The id of the field.
		/// </param>
		/// <value>
		/// The field value for the field with the given id.
		/// </value>
		/// <remarks>
		/// If the field is unknown, this will return <c>null</c>.
		/// </remarks>
		public FieldValue this[int fieldId] {
			get { return _items[fieldId]; }
		}

		public IEnumerable<FieldValue> Items {
			get { return _items.Items; }
		}

		/// <summary>
		/// Determines whether the field has a value or whether it is not set.
		/// </summary>
		/// <param name="fieldId"> 
		/// The ID of the field to check the value of.
		/// </param>
		/// <returns>
		/// <c>true</c> - the field has a valid value set. <para/>
		/// <c>false</c> - the field is not set.
		/// </returns>
		public bool IsSet(int fieldId) {
			var value = this[fieldId];
			// An unknown field counts as not set.
			return value != null && value.IsSet;
		}

		/// <summary>
		/// Determines if the value of the field has been changed.
		/// </summary>
		/// <param name="fieldId"> 
		/// The ID of the field to check.
		/// </param>
		/// <returns>
		/// <c>true</c> - the value of the field has been changed. <para/>
		/// <c>false</c> - the value of the field is unchanged or unknown.
		/// </returns>
		public bool IsModified(int fieldId) {
			var value = this[fieldId];
			return value != null && value.IsChanged;
		}

		/// <summary>
		/// Sets the value for a field.
		/// </summary>
		/// <param name="fieldId">  
		/// The ID of the field to set the <paramref name="value"/> for.
		/// </param>
		/// <param name="value">
		/// The new string value to set.
		/// </param>
		/// <remarks>
		/// When the field doesn't exist, a new field value instance is created for 
		/// the field.
		/// </remarks>
		public void Set(int fieldId, string value) {
			// Setting a value on an unknown field first creates and registers the field, so after
			// Set the field always exists.
			Set(Assert(fieldId), value);
		}

		/// <summary>
		/// Clears the value of a field.
		/// </summary>
		/// <param name="fieldId">
		/// The ID of the field to clear the value of.
		/// </param>
		/// <remarks>
		/// Unknown fields are ignored.
		/// </remarks>
		public void Clear(int fieldId) {
			// Clear never creates a field, unlike Set.
			var field = _items[fieldId];
			if (field != null) {
				field.Clear();
			}
		}

		/// <summary>
		/// Gets the value of a field.
		/// </summary>
		/// <param name="fieldId">  
		/// The id of the field to get the value of.
		/// </param>
		/// <returns>
		/// The string value of the field with the given ID.
		/// </returns>
		/// <remarks>
		/// If the field is unknown, this will return an empty string.
		/// </remarks>
		public string Get(int fieldId) {
			var field = this[fieldId];
			if (field != null) {
				return field.Value;
			}

			return string.Empty;
		}

		/// <summary>
		/// Sets a string value 'directly' on the field.
		/// </summary>
		/// <param name="field">
		/// The fields to set 'unconverted' <paramref name="value"/> for.
		/// </param>
		/// <param name="value">
		/// The new string value to set.
		/// </param>
		protected virtual void Set(FieldValue field, string value) {
			field.Value = value;
		}

		[NotNullAttribute]
		private FieldValue Assert(int fieldId) {
			// Returns the existing entry when present so a repeated Set keeps the same FieldValue
			// instance.
			var field = _items[fieldId];
			if (field != null) {
				return field;
			}

			// Initialize a new field instance
			field = CreateField(fieldId);

			// Register the new field instance
			_items[fieldId] = field;

			return field;
		}

		/// <summary>
		/// Creates a new <see cref="FieldValue"/> instance for the field with the 
		/// given field ID.
		/// </summary>
		/// <param name="fieldId"> 
		/// The ID of the field to create the field value instance for.
		/// </param>
		/// <returns>
		/// The new <see cref="FieldValue"/> instance for the field with the ID 
		/// '<paramref name="fieldId"/>'.
		/// </returns>
		protected static FieldValue CreateField(int fieldId) {
			return new FieldValue(fieldId);
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone() {
			// How deep the copy goes depends on IndexedSet.Clone; the private constructor keeps
			// the cloned set without copying it again.
			return new FieldValues((IndexedSet<FieldValue>)_items.Clone());
		}

		#endregion
	}
}
