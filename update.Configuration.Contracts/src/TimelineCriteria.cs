#pragma warning disable 1591

namespace update.Configuration.Contracts
{
	/// <summary>
	/// One display criterion of a timeline area: a field and an operator with a from and a to
	/// value, plus an image and a style for matching entries. All seven values take part in
	/// equality and hashing.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public  class TimelineCriteria : global::System.IEquatable<TimelineCriteria>, global::System.ICloneable
	{

		private int _critNr;

		private int _fieldId;

		private string _operator;

		private string _valueFrom;

		private string _valueTo;

		private string _image;

		private string _style;

		public TimelineCriteria()
		{
		}

		/// <summary>
		/// The operator parameter is written with @ because "operator" is a C# keyword.
		/// </summary>
		public TimelineCriteria(int critNr, int fieldId, string @operator, string valueFrom, string valueTo, string image, string style)
		{
			_critNr = critNr;
			_fieldId = fieldId;
			_operator = @operator;
			_valueFrom = valueFrom;
			_valueTo = valueTo;
			_image = image;
			_style = style;
		}

		#region CopyCtor

		/// <summary>
		/// Creates a copy of the specified <see cref="TimelineCriteria" />.
		/// </summary>
		/// <param name="toClone">The <see cref="TimelineCriteria" /> to copy.</param>
		public TimelineCriteria (TimelineCriteria toClone)
		{
			// Strings and integers are copied here, and none of these fields holds a mutable
			// object.
			_critNr = update.Lib.Contracts.ObjectTools.Clone(toClone._critNr);
			_fieldId = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldId);
			_operator = update.Lib.Contracts.ObjectTools.Clone(toClone._operator);
			_valueFrom = update.Lib.Contracts.ObjectTools.Clone(toClone._valueFrom);
			_valueTo = update.Lib.Contracts.ObjectTools.Clone(toClone._valueTo);
			_image = update.Lib.Contracts.ObjectTools.Clone(toClone._image);
			_style = update.Lib.Contracts.ObjectTools.Clone(toClone._style);
		}

		#endregion

#pragma warning disable 1591
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  int CritNr
		{
			get { return _critNr; }
			set { _critNr = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  int FieldId
		{
			get { return _fieldId; }
			set { _fieldId = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string ValueFrom
		{
			get { return _valueFrom; }
			set { _valueFrom = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string ValueTo
		{
			get { return _valueTo; }
			set { _valueTo = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string Image
		{
			get { return _image; }
			set { _image = value; }
		}
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string Style
		{
			get { return _style; }
			set { _style = value; }
		}
#pragma warning restore 1591

		#region equals / GetHashCode

		/// <summary>
		/// Determines whether the specified <see cref="TimelineCriteria"/> is equal to
		/// the current <see cref="TimelineCriteria"/>.
		/// </summary>
		/// <param name="other">The <see cref="TimelineCriteria"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="TimelineCriteria"/> is
		/// equal to the current <see cref="TimelineCriteria"/>; otherwise, <c>false</c>.
		/// </returns>
		/// <seealso cref="GetHashCode"/>
		public bool Equals(TimelineCriteria other)
		{
			// The typed overload delegates to Equals(object) so that both paths give the same
			// result, and a null argument gives false.
			return ((object)this).Equals(other);
		}

		/// <summary>
		/// Does the equals check based on the deep property values of the instance of this class and <paramref name="other" />.
		/// </summary>
		/// <param name="other">The <see cref="TimelineCriteria" /> to compare the values with.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="TimelineCriteria" /> object equals current object; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsEquals(TimelineCriteria other)
		{
			// The order of the checks has no effect on the result, only on how soon a difference
			// is detected; the integer fields are cheapest and come first.
			return update.Lib.Contracts.ObjectTools.Equals<int>(_critNr, other._critNr)
				&& update.Lib.Contracts.ObjectTools.Equals<int>(_fieldId, other._fieldId)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_operator, other._operator)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_valueFrom, other._valueFrom)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_valueTo, other._valueTo)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_image, other._image)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_style, other._style);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="TimelineCriteria"/>.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal
		/// to the current <see cref="System.Object"/>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			TimelineCriteria c = obj as TimelineCriteria;
			return c != null ? IsEquals(c) : false;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			// Every field that takes part in equality is also hashed here; a field added to one
			// method must be added to the other, or equal records could get different hashes.
			return update.Lib.Contracts.ObjectTools.GetHashCode<int>(_critNr)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<int>(_fieldId)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_operator)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_valueFrom)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_valueTo)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_image)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_style);
		}

		#endregion
		#region IApplyable

		/// <summary>
		/// Applies all content from the specified <see cref="TimelineCriteria" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get the values from.</param>
		public void Apply(TimelineCriteria other)
		{
			_critNr = other._critNr;
			_fieldId = other._fieldId;
			_operator = other._operator;
			_valueFrom = other._valueFrom;
			_valueTo = other._valueTo;
			_image = other._image;
			_style = other._style;
		}
		#endregion
		#region IApplyNonNulls

		/// <summary>
		/// Applies all non-null settings from the specified <see cref="TimelineCriteria" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get non-null values from.</param>
		public void ApplyNonNulls(TimelineCriteria other)
		{
			// The integer numbers are always copied, even when zero, because a value type cannot
			// signal "not set".
			_critNr = other._critNr;
			_fieldId = other._fieldId;
			// Null strings are skipped, but an empty string counts as set and replaces the current
			// value.
			if (!object.Equals(other._operator, null))
				_operator = other._operator;
			if (!object.Equals(other._valueFrom, null))
				_valueFrom = other._valueFrom;
			if (!object.Equals(other._valueTo, null))
				_valueTo = other._valueTo;
			if (!object.Equals(other._image, null))
				_image = other._image;
			if (!object.Equals(other._style, null))
				_style = other._style;
		}
		#endregion
		#region CloneRoundtripping

		/// <summary>
		/// Virtual hook behind both Clone methods, so a subclass needs to override only this one
		/// member.
		/// </summary>
		protected virtual object MakeClone()
		{
			return new TimelineCriteria(this);
		}

		/// <summary>
		/// Implements a strong type <see cref="global::System.ICloneable.Clone" /> method for <see cref="TimelineCriteria" />.
		/// Creates a new <see cref="TimelineCriteria" /> and initializes it as a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="TimelineCriteria" /> that is a copy of this instance.</returns>
		public TimelineCriteria Clone()
		{
			return (TimelineCriteria)MakeClone();
		}

		object global::System.ICloneable.Clone()
		{
			return MakeClone();
		}
		#endregion
	}
}
#pragma warning restore 1591
