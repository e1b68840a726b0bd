namespace update.Crm.Contracts {

	using System;

	using update.Lib.Contracts.Annotations;

	/// <summary>
	/// Holds a field together with its value.
	/// </summary>
	public class FieldAndValue {

		/// <summary>
		/// Creates an empty instance of the <see cref="FieldAndValue"/> class.
		/// </summary>
		public FieldAndValue() {
		}

		/// <summary>
		/// Creates a copy of the specified <see cref="FieldAndValue"/>.
		/// </summary>
		/// <param name="fieldAndValue">The instance to copy.</param>
		public FieldAndValue([NotNull] FieldAndValue fieldAndValue) {
			// The copy constructor rejects null and copies both strings.
			if (fieldAndValue == null)
				throw new ArgumentNullException("fieldAndValue");
			Field = fieldAndValue.Field;
			Value = fieldAndValue.Value;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="FieldAndValue"/> class.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <param name="value">The value.</param>
		public FieldAndValue(string field, string value) {
			// An empty field name is rejected, but the value may be null or empty.
			if (string.IsNullOrEmpty(field))
				throw new ArgumentException("Parameter 'field' cannot be null or empty.", "field");
			Field = field;
			Value = value;
		}

		/// <summary>
		/// Gets or sets the field.
		/// </summary>
		/// <value>The field.</value>
		public string Field { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public string Value { get; set; }
	}
}
