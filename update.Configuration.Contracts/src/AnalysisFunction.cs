#pragma warning disable 1591

namespace update.Configuration.Contracts
{
	/// <summary>
	/// Data contract for an analysis function, carrying a name and the function name on top of the
	/// base unit values. Equality, hashing, copying and applying all chain to the base class first,
	/// so a new field must be added to each of those members or copies and comparisons will
	/// silently ignore it.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public  class AnalysisFunction : UnitBase, global::System.IEquatable<AnalysisFunction>
	{
		private string _name;

		/// <summary>
		/// The name of the analysis function to execute.
		/// </summary>
		private string _functionName;

		public AnalysisFunction()
		{
		}

		#region CopyCtor

		/// <summary>
		/// Creates a copy of the specified <see cref="AnalysisFunction" />.
		/// </summary>
		/// <param name="toClone">The <see cref="AnalysisFunction" /> to copy.</param>
		public AnalysisFunction (AnalysisFunction toClone)
			: base(toClone)
		{
			// The copy constructor runs the base copy before these lines, so base values are
			// already set when the own fields are copied.
			_name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
			_functionName = update.Lib.Contracts.ObjectTools.Clone(toClone._functionName);
		}

		#endregion

#pragma warning disable 1591
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string FunctionName
		{
			get { return _functionName; }
			set { _functionName = value; }
		}
#pragma warning restore 1591

		#region equals / GetHashCode

		/// <summary>
		/// Determines whether the specified <see cref="AnalysisFunction"/> is equal to
		/// the current <see cref="AnalysisFunction"/>.
		/// </summary>
		/// <param name="other">The <see cref="AnalysisFunction"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="AnalysisFunction"/> is
		/// equal to the current <see cref="AnalysisFunction"/>; otherwise, <c>false</c>.
		/// </returns>
		/// <seealso cref="GetHashCode"/>
		public bool Equals(AnalysisFunction other)
		{
			// The typed overload routes through the object overload, so a null argument yields
			// false and both paths always agree.
			return ((object)this).Equals(other);
		}

		/// <summary>
		/// Does the equals check based on the deep property values of the instance of this class and <paramref name="other" />.
		/// </summary>
		/// <param name="other">The <see cref="AnalysisFunction" /> to compare the values with.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="AnalysisFunction" /> object equals current object; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsEquals(AnalysisFunction other)
		{
			// Base values are compared first; the && chain stops at the first difference, so later
			// fields are not compared once one differs.
			return base.IsEquals(other)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_name, other._name)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_functionName, other._functionName);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="AnalysisFunction"/>.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal
		/// to the current <see cref="System.Object"/>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			AnalysisFunction c = obj as AnalysisFunction;
			// A null or an object of another type is never equal; IsEquals itself assumes a
			// non-null argument.
			return c != null ? IsEquals(c) : false;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			// Field hashes are summed, so the result can overflow and wrap; that is harmless in an
			// unchecked context, and equal values still give equal sums.
			return base.GetHashCode()
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_name)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_functionName);
		}

		#endregion
		#region IApplyable

		/// <summary>
		/// Applies all content from the specified <see cref="AnalysisFunction" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get the values from.</param>
		public void Apply(AnalysisFunction other)
		{
			// Apply copies every field, nulls included, so after the call this instance mirrors
			// the source, including its base values.
			base.Apply(other);
			_name = other._name;
			_functionName = other._functionName;
		}
		#endregion
		#region IApplyNonNulls

		/// <summary>
		/// Applies all non-null settings from the specified <see cref="AnalysisFunction" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get non-null values from.</param>
		public void ApplyNonNulls(AnalysisFunction other)
		{
			base.ApplyNonNulls(other);
			// A null in the source leaves the current value untouched, which lets a partial record
			// act as an overlay.
			if (!object.Equals(other._name, null))
				_name = other._name;
			if (!object.Equals(other._functionName, null))
				_functionName = other._functionName;
		}
		#endregion
		#region CloneRoundtripping

		/// <summary>
		/// Returns a new <see cref="AnalysisFunction" /> that is a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="AnalysisFunction" /> that is a copy of this instance.</returns>
		protected override object MakeClone()
		{
			// Subclasses override MakeClone so that Clone returns the most derived type; the cast
			// in Clone depends on that.
			return new AnalysisFunction(this);
		}

		/// <summary>
		/// Implements a strong type <see cref="global::System.ICloneable" /> clone method for <see cref="AnalysisFunction" />.
		/// Creates a new <see cref="AnalysisFunction" /> and initializes it as a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="AnalysisFunction" /> that is a copy of this instance.</returns>
		public AnalysisFunction Clone()
		{
			return (AnalysisFunction)MakeClone();
		}
		#endregion
	}
}
#pragma warning restore 1591
