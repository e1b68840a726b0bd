#pragma warning disable 1591

namespace update.Configuration.Contracts
{
	/// <summary>
	/// Data contract for a user-interface form: its name, items, events, DOM and style attributes,
	/// and raw XML options. Every array is compared, hashed and cloned element by element, and the
	/// base unit values are handled first throughout.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public  class Form : UnitBase, global::System.IEquatable<Form>
	{
		/// <summary>
		/// The name of the form.
		/// </summary>
		private string _name;

		private FormItem[] _items;

		private FormEvent[] _events;

		/// <summary>
		/// DOM-element and style attributes share the FormAttribute type but are kept in separate
		/// arrays, so they are compared and applied independently.
		/// </summary>
		private FormAttribute[] _domElementAttributes;

		private FormAttribute[] _styleAttributes;

		/// <summary>
		/// Additional option fields
		/// </summary>
		private update.Lib.Contracts.Xml.RawXmlString _options;

		public Form()
		{
		}

		#region CopyCtor

		/// <summary>
		/// Creates a copy of the specified <see cref="Form" />.
		/// </summary>
		/// <param name="toClone">The <see cref="Form" /> to copy.</param>
		public Form (Form toClone)
			: base(toClone)
		{
			_name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
			_items = update.Lib.Contracts.ObjectTools.Clone<FormItem>(toClone._items, update.Lib.Contracts.ObjectTools.Clone<FormItem>);
			_events = update.Lib.Contracts.ObjectTools.Clone<FormEvent>(toClone._events, update.Lib.Contracts.ObjectTools.Clone<FormEvent>);
			_domElementAttributes = update.Lib.Contracts.ObjectTools.Clone<FormAttribute>(toClone._domElementAttributes, update.Lib.Contracts.ObjectTools.Clone<FormAttribute>);
			_styleAttributes = update.Lib.Contracts.ObjectTools.Clone<FormAttribute>(toClone._styleAttributes, update.Lib.Contracts.ObjectTools.Clone<FormAttribute>);
			// The options are raw XML and are copied as one whole value rather than field by
			// field.
			_options = update.Lib.Contracts.ObjectTools.Clone<update.Lib.Contracts.Xml.RawXmlString>(toClone._options);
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
		public  FormItem[] Items
		{
			get { return _items; }
			set { _items = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  FormEvent[] Events
		{
			get { return _events; }
			set { _events = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  FormAttribute[] DomElementAttributes
		{
			get { return _domElementAttributes; }
			set { _domElementAttributes = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  FormAttribute[] StyleAttributes
		{
			get { return _styleAttributes; }
			set { _styleAttributes = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public update.Lib.Contracts.Xml.RawXmlString Options
		{
			get { return _options; }
			set { _options = value; }
		}
#pragma warning restore 1591

		#region equals / GetHashCode

		/// <summary>
		/// Determines whether the specified <see cref="Form"/> is equal to
		/// the current <see cref="Form"/>.
		/// </summary>
		/// <param name="other">The <see cref="Form"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="Form"/> is
		/// equal to the current <see cref="Form"/>; otherwise, <c>false</c>.
		/// </returns>
		/// <seealso cref="GetHashCode"/>
		public bool Equals(Form other)
		{
			// Routes through Equals(object) so that a null argument returns false.
			return ((object)this).Equals(other);
		}

		/// <summary>
		/// Does the equals check based on the deep property values of the instance of this class and <paramref name="other" />.
		/// </summary>
		/// <param name="other">The <see cref="Form" /> to compare the values with.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="Form" /> object equals current object; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsEquals(Form other)
		{
			// Each array comparison takes its element comparer as a delegate; the options are
			// compared as a single value.
			return base.IsEquals(other)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_name, other._name)
				&& update.Lib.Contracts.ObjectTools.Equals<FormItem>(_items, other._items, update.Lib.Contracts.ObjectTools.Equals<FormItem>)
				&& update.Lib.Contracts.ObjectTools.Equals<FormEvent>(_events, other._events, update.Lib.Contracts.ObjectTools.Equals<FormEvent>)
				&& update.Lib.Contracts.ObjectTools.Equals<FormAttribute>(_domElementAttributes, other._domElementAttributes, update.Lib.Contracts.ObjectTools.Equals<FormAttribute>)
				&& update.Lib.Contracts.ObjectTools.Equals<FormAttribute>(_styleAttributes, other._styleAttributes, update.Lib.Contracts.ObjectTools.Equals<FormAttribute>)
				&& update.Lib.Contracts.ObjectTools.Equals<update.Lib.Contracts.Xml.RawXmlString>(_options, other._options);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="Form"/>.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal
		/// to the current <see cref="System.Object"/>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			Form c = obj as Form;
			return c != null ? IsEquals(c) : false;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			// Every array hash is derived from its elements, which matches the element-wise
			// equality; the overall sum may wrap on overflow.
			return base.GetHashCode()
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_name)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<FormItem>(_items, update.Lib.Contracts.ObjectTools.GetHashCode<FormItem>)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<FormEvent>(_events, update.Lib.Contracts.ObjectTools.GetHashCode<FormEvent>)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<FormAttribute>(_domElementAttributes, update.Lib.Contracts.ObjectTools.GetHashCode<FormAttribute>)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<FormAttribute>(_styleAttributes, update.Lib.Contracts.ObjectTools.GetHashCode<FormAttribute>)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<update.Lib.Contracts.Xml.RawXmlString>(_options);
		}

		#endregion
		#region IApplyable

		/// <summary>
		/// Applies all content from the specified <see cref="Form" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get the values from.</param>
		public void Apply(Form other)
		{
			base.Apply(other);
			_name = other._name;
			// Apply shares the source's arrays and options by reference, unlike the deep copy made
			// by the constructor, so mutating one form's arrays afterwards affects the other.
			_items = other._items;
			_events = other._events;
			_domElementAttributes = other._domElementAttributes;
			_styleAttributes = other._styleAttributes;
			_options = other._options;
		}
		#endregion
		#region IApplyNonNulls

		/// <summary>
		/// Applies all non-null settings from the specified <see cref="Form" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get non-null values from.</param>
		public void ApplyNonNulls(Form other)
		{
			base.ApplyNonNulls(other);
			if (!object.Equals(other._name, null))
				_name = other._name;
			// Each array is replaced whole or kept whole; the elements are never merged, so a
			// non-null empty source array clears the items.
			if (!object.Equals(other._items, null))
				_items = other._items;
			if (!object.Equals(other._events, null))
				_events = other._events;
			if (!object.Equals(other._domElementAttributes, null))
				_domElementAttributes = other._domElementAttributes;
			if (!object.Equals(other._styleAttributes, null))
				_styleAttributes = other._styleAttributes;
			if (!object.Equals(other._options, null))
				_options = other._options;
		}
		#endregion
		#region CloneRoundtripping

		/// <summary>
		/// Returns a new <see cref="Form" /> that is a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="Form" /> that is a copy of this instance.</returns>
		protected override object MakeClone()
		{
			// Returns a Form through the base clone mechanism; a derived form must override this,
			// or the cast in Clone yields only a Form copy.
			return new Form(this);
		}

		/// <summary>
		/// Implements a strong type <see cref="global::System.ICloneable" /> clone method for <see cref="Form" />.
		/// Creates a new <see cref="Form" /> and initializes it as a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="Form" /> that is a copy of this instance.</returns>
		public Form Clone()
		{
			return (Form)MakeClone();
		}
		#endregion
	}
}
#pragma warning restore 1591
