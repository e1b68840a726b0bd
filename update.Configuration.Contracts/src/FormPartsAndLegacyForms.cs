/*
 * Defines serializable data contracts that describe forms. A FormItem carries its events and two
 * arrays of key/value attributes. A LegacyForm holds tabs made of LegacyFormRow rows and can nest
 * child forms. LegacyFormControl adds a name and class name to UnitBase. Every type follows one
 * pattern: private fields exposed as DataMember properties, a copy constructor that clones field
 * by field, Equals and GetHashCode built from the same fields, Apply and ApplyNonNulls to take
 * state from another instance, and Clone routed through a virtual MakeClone. The two UnitBase
 * subclasses run the base class step before their own fields in each of these methods.
 */
using System;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	
		/// <summary>
		/// The DataContract namespace and each property name form the XML names that
		/// DataContractSerializer reads and writes. Renaming a property or changing the namespace
		/// therefore breaks exchange with data already written in the old shape. No DataMember sets
		/// an Order, so members are written in alphabetical order of their names.
		/// </summary>
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.update.com/update.eight/data")]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class FormItem : IEquatable<FormItem>, ICloneable
		{
			#region auto fields
			private String _itemId;
			private FormItemType _itemType;
			private String _type;
			private FormEvent[] _events;
			private update.Lib.Contracts.Xml.RawXmlString _options;
			private update.Lib.Contracts.Xml.RawXmlString _binding;
			/// <summary>
			/// The -1 initializer gives ProcessId its starting value for instances built with the
			/// parameterless constructor. DataContractSerializer creates objects without running
			/// constructors or field initializers, so a deserialized FormItem whose data lacks
			/// ProcessId ends up with 0, not -1.
			/// </summary>
			private int _processId = -1;
			private ProcessState _processState;
			private FormAttribute[] _domElementAttributes;
			private FormAttribute[] _styleAttributes;
			#endregion // auto fields

			#region construction
			/// <summary>
			/// Leaves every reference field null and ProcessId at -1; callers set the properties
			/// afterward.
			/// </summary>
			public FormItem() {}

			/// <summary>
			/// Stores each argument as given, without copying. Arrays passed in stay shared with
			/// the caller, so changing an element of the caller's events array later shows through
			/// Events. The processId argument replaces the -1 initializer.
			/// </summary>
			public FormItem(String itemId, FormItemType itemType, String type, FormEvent[] events, update.Lib.Contracts.Xml.RawXmlString options, update.Lib.Contracts.Xml.RawXmlString binding, int processId, ProcessState processState, FormAttribute[] domElementAttributes, FormAttribute[] styleAttributes)
			{
				this._itemId = itemId;
				this._itemType = itemType;
				this._type = type;
				this._events = events;
				this._options = options;
				this._binding = binding;
				this._processId = processId;
				this._processState = processState;
				this._domElementAttributes = domElementAttributes;
				this._styleAttributes = styleAttributes;

			}

			/// <summary>
			/// Copy constructor behind MakeClone. Each field goes through ObjectTools.Clone. The
			/// three arrays use the overload that also takes ObjectTools.Clone&lt;T&gt; as the
			/// per-element cloner, so nested events and attributes are handled by their element
			/// cloner as well. Throws NullReferenceException when toClone is null, because its
			/// fields are read directly.
			/// </summary>
			public FormItem (FormItem toClone)
			{
				_processId = -1;
				_itemId = ObjectTools.Clone(toClone._itemId);
				_itemType = ObjectTools.Clone(toClone._itemType);
				_type = ObjectTools.Clone(toClone._type);
				_events = ObjectTools.Clone(toClone._events, ObjectTools.Clone<FormEvent>);
				_options = ObjectTools.Clone (toClone._options);
				_binding = ObjectTools.Clone (toClone._binding);
				_processId = ObjectTools.Clone(toClone._processId);
				_processState = ObjectTools.Clone(toClone._processState);
				_domElementAttributes = ObjectTools.Clone(toClone._domElementAttributes, ObjectTools.Clone<FormAttribute>);
				_styleAttributes = ObjectTools.Clone(toClone._styleAttributes, ObjectTools.Clone<FormAttribute>);
			}
			#endregion // construction


			#region auto properties

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String ItemId
				{
					get { return _itemId;}
					set { _itemId = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public FormItemType ItemType
				{
					get { return _itemType;}
					set { _itemType = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Type
				{
					get { return _type;}
					set { _type = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public FormEvent[] Events
				{
					get { return _events;}
					set { _events = value;}
				}
			

			
				/// <summary>
				/// Options and Binding hold RawXmlString rather than String. They are cloned,
				/// compared and hashed through the same ObjectTools calls as the other single-value
				/// fields.
				/// </summary>
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public update.Lib.Contracts.Xml.RawXmlString Options
				{
					get { return _options;}
					set { _options = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public update.Lib.Contracts.Xml.RawXmlString Binding
				{
					get { return _binding;}
					set { _binding = value;}
				}
			

			
				/// <summary>
				/// ProcessId is an int and can never be null, which is why ApplyNonNulls copies it
				/// without a check.
				/// </summary>
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public int ProcessId
				{
					get { return _processId;}
					set { _processId = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public ProcessState ProcessState
				{
					get { return _processState;}
					set { _processState = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public FormAttribute[] DomElementAttributes
				{
					get { return _domElementAttributes;}
					set { _domElementAttributes = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public FormAttribute[] StyleAttributes
				{
					get { return _styleAttributes;}
					set { _styleAttributes = value;}
				}
			
			#endregion // auto properties

			#region IEquatable<FormItem>

			/// <summary>
			/// Delegates to Equals(Object), so the typed and untyped paths share one null check and
			/// one comparison. Equals(null) returns false instead of throwing.
			/// </summary>
			public bool Equals(FormItem other)
			{
				return Equals((Object)other);
			}

			/// <summary>
			/// Compares fields in declaration order, and &amp;&amp; stops at the first mismatch.
			/// The arrays go through the overload that takes ObjectTools.Equals&lt;T&gt; as element
			/// comparer. Precondition: other is not null, which holds because only Equals(Object)
			/// calls this, after its null check.
			/// </summary>
			protected bool IsEquals(FormItem other)
			{
				return 
					/* _itemId */ ObjectTools.Equals( _itemId, other._itemId) &&
					/* _itemType */ ObjectTools.Equals( _itemType, other._itemType) &&
					/* _type */ ObjectTools.Equals( _type, other._type) &&
					/* _events */ ObjectTools.Equals( _events, other._events, ObjectTools.Equals<FormEvent>) &&
					/* _options */ ObjectTools.Equals( _options, other._options) &&
					/* _binding */ ObjectTools.Equals( _binding, other._binding) &&
					/* _processId */ ObjectTools.Equals( _processId, other._processId) &&
					/* _processState */ ObjectTools.Equals( _processState, other._processState) &&
					/* _domElementAttributes */ ObjectTools.Equals( _domElementAttributes, other._domElementAttributes, ObjectTools.Equals<FormAttribute>) &&
					/* _styleAttributes */ ObjectTools.Equals( _styleAttributes, other._styleAttributes, ObjectTools.Equals<FormAttribute>);
			}

			/// <summary>
			/// The as-cast yields null for a null argument or an object of another type, and false
			/// is then returned without calling IsEquals. An instance of a class derived from
			/// FormItem passes the cast and is compared on the FormItem fields only.
			/// </summary>
			public override bool Equals(Object obj)
			{
				FormItem castOjb = (obj as FormItem);
				return castOjb != null && this.IsEquals(castOjb);
			}

			/// <summary>
			/// Sums the hash of every field that IsEquals compares, so equal items always hash the
			/// same. In the default unchecked context the sum wraps silently on overflow. Changing
			/// any property while the item is a dictionary key or sits in a HashSet changes its
			/// hash, and the entry can then no longer be found.
			/// </summary>
			public override int GetHashCode()
			{
				return 
					/* _itemId */ ObjectTools.GetHashCode( _itemId) +
					/* _itemType */ ObjectTools.GetHashCode( _itemType) +
					/* _type */ ObjectTools.GetHashCode( _type) +
					/* _events */ ObjectTools.GetHashCode( _events, ObjectTools.GetHashCode<FormEvent>) +
					/* _options */ ObjectTools.GetHashCode( _options) +
					/* _binding */ ObjectTools.GetHashCode( _binding) +
					/* _processId */ ObjectTools.GetHashCode( _processId) +
					/* _processState */ ObjectTools.GetHashCode( _processState) +
					/* _domElementAttributes */ ObjectTools.GetHashCode( _domElementAttributes, ObjectTools.GetHashCode<FormAttribute>) +
					/* _styleAttributes */ ObjectTools.GetHashCode( _styleAttributes, ObjectTools.GetHashCode<FormAttribute>);
			}
			#endregion // IEquatable<FormItem>

			#region Apply methods
			/// <summary>
			/// Overwrites every field with other's value, nulls included, by plain assignment.
			/// Arrays and RawXmlString values become shared between both instances, so changing an
			/// element of Events on one shows on the other. Clone the source first when the two
			/// must stay independent. Throws NullReferenceException if other is null.
			/// </summary>
			public void Apply (FormItem other)
			{
				this._itemId = other._itemId;
				this._itemType = other._itemType;
				this._type = other._type;
				this._events = other._events;
				this._options = other._options;
				this._binding = other._binding;
				this._processId = other._processId;
				this._processState = other._processState;
				this._domElementAttributes = other._domElementAttributes;
				this._styleAttributes = other._styleAttributes;
			}
			
			/// <summary>
			/// Merges other into this instance, copying a field only when other's value is not
			/// null. A null in other keeps this instance's value, so this method can never clear a
			/// field. Example: this.Type "a", other.Type null and other.ItemId "x" leave Type "a"
			/// and set ItemId "x". A boxed value type is never null, so any value-typed field
			/// always passes the check.
			/// </summary>
			public void ApplyNonNulls (FormItem other)
			{
				if (!object.Equals(other._itemId, null)) this._itemId = other._itemId;
				if (!object.Equals(other._itemType, null)) this._itemType = other._itemType;
				if (!object.Equals(other._type, null)) this._type = other._type;
				if (!object.Equals(other._events, null)) this._events = other._events;
				if (!object.Equals(other._options, null)) this._options = other._options;
				if (!object.Equals(other._binding, null)) this._binding = other._binding;
				// ProcessId is copied even when other still holds the -1 default, so merging a
				// partly filled item resets this ProcessId to -1.
				this._processId = other._processId;
				if (!object.Equals(other._processState, null)) this._processState = other._processState;
				if (!object.Equals(other._domElementAttributes, null)) this._domElementAttributes = other._domElementAttributes;
				if (!object.Equals(other._styleAttributes, null)) this._styleAttributes = other._styleAttributes;
			}
			#endregion // Apply methods

			#region cloning

			/// <summary>
			/// Virtual so that a derived class can return its own type through Clone and
			/// ICloneable.Clone; this version builds the copy with the copy constructor.
			/// </summary>
			protected virtual object MakeClone() {
				return new FormItem(this);
			}

			/// <summary>
			/// Typed wrapper over MakeClone. The cast holds as long as any override returns a
			/// FormItem or a derived type.
			/// </summary>
			public FormItem Clone() {
				return (FormItem)MakeClone();
			}
			#endregion // cloning

			/// <summary>
			/// Explicit ICloneable implementation, reachable only through an ICloneable reference;
			/// it returns the same kind of copy as Clone.
			/// </summary>
			object System.ICloneable.Clone()
			{
				return MakeClone();
			}
		}
	
		/// <summary>
		/// Ties an event name to a handler string and its FormEventHandlerType. FormItem keeps
		/// these in its Events array and passes ObjectTools.Clone&lt;FormEvent&gt;,
		/// Equals&lt;FormEvent&gt; and GetHashCode&lt;FormEvent&gt; as the element delegates.
		/// </summary>
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.update.com/update.eight/data")]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class FormEvent : IEquatable<FormEvent>, ICloneable
		{
			#region auto fields
			private String _eventName;
			private FormEventHandlerType _handlerType;
			private String _handler;
			#endregion // auto fields

			#region construction
			public FormEvent() {}

			/// <summary>
			/// Stores the arguments as given, without copying.
			/// </summary>
			public FormEvent(String eventName, FormEventHandlerType handlerType, String handler)
			{
				this._eventName = eventName;
				this._handlerType = handlerType;
				this._handler = handler;

			}

			/// <summary>
			/// Copies the three fields through ObjectTools.Clone; throws NullReferenceException
			/// when toClone is null.
			/// </summary>
			public FormEvent (FormEvent toClone)
			{
				_eventName = ObjectTools.Clone(toClone._eventName);
				_handlerType = ObjectTools.Clone(toClone._handlerType);
				_handler = ObjectTools.Clone(toClone._handler);
			}
			#endregion // construction


			#region auto properties

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String EventName
				{
					get { return _eventName;}
					set { _eventName = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public FormEventHandlerType HandlerType
				{
					get { return _handlerType;}
					set { _handlerType = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Handler
				{
					get { return _handler;}
					set { _handler = value;}
				}
			
			#endregion // auto properties

			#region IEquatable<FormEvent>

			public bool Equals(FormEvent other)
			{
				return Equals((Object)other);
			}

			/// <summary>
			/// Precondition: other is not null, which Equals(Object) guarantees. Compares
			/// EventName, then HandlerType, then Handler.
			/// </summary>
			protected bool IsEquals(FormEvent other)
			{
				return 
					/* _eventName */ ObjectTools.Equals( _eventName, other._eventName) &&
					/* _handlerType */ ObjectTools.Equals( _handlerType, other._handlerType) &&
					/* _handler */ ObjectTools.Equals( _handler, other._handler);
			}

			public override bool Equals(Object obj)
			{
				FormEvent castOjb = (obj as FormEvent);
				return castOjb != null && this.IsEquals(castOjb);
			}

			/// <summary>
			/// The sum does not depend on field order. Example: EventName "a" with Handler "b" and
			/// EventName "b" with Handler "a" give the same hash whenever ObjectTools.GetHashCode
			/// depends only on the string, yet Equals tells the two apart.
			/// </summary>
			public override int GetHashCode()
			{
				return 
					/* _eventName */ ObjectTools.GetHashCode( _eventName) +
					/* _handlerType */ ObjectTools.GetHashCode( _handlerType) +
					/* _handler */ ObjectTools.GetHashCode( _handler);
			}
			#endregion // IEquatable<FormEvent>

			#region Apply methods
			public void Apply (FormEvent other)
			{
				this._eventName = other._eventName;
				this._handlerType = other._handlerType;
				this._handler = other._handler;
			}
			
			/// <summary>
			/// A null EventName or Handler in other leaves this instance's value in place. To clear
			/// a field, use the property setter or Apply.
			/// </summary>
			public void ApplyNonNulls (FormEvent other)
			{
				if (!object.Equals(other._eventName, null)) this._eventName = other._eventName;
				if (!object.Equals(other._handlerType, null)) this._handlerType = other._handlerType;
				if (!object.Equals(other._handler, null)) this._handler = other._handler;
			}
			#endregion // Apply methods

			#region cloning

			protected virtual object MakeClone() {
				return new FormEvent(this);
			}

			public FormEvent Clone() {
				return (FormEvent)MakeClone();
			}
			#endregion // cloning

			object System.ICloneable.Clone()
			{
				return MakeClone();
			}
		}
	
		/// <summary>
		/// A single key/value pair of strings. FormItem uses this one type for both its DOM element
		/// attribute array and its style attribute array. Nothing here enforces unique keys, so an
		/// array may hold the same Key twice, and both entries count in equality and hashing.
		/// </summary>
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.update.com/update.eight/data")]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class FormAttribute : IEquatable<FormAttribute>, ICloneable
		{
			#region auto fields
			private String _key;
			private String _value;
			#endregion // auto fields

			#region construction
			public FormAttribute() {}

			public FormAttribute(String key, String value)
			{
				this._key = key;
				this._value = value;

			}

			/// <summary>
			/// Copies Key and Value through ObjectTools.Clone; throws NullReferenceException when
			/// toClone is null.
			/// </summary>
			public FormAttribute (FormAttribute toClone)
			{
				_key = ObjectTools.Clone(toClone._key);
				_value = ObjectTools.Clone(toClone._value);
			}
			#endregion // construction


			#region auto properties

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Key
				{
					get { return _key;}
					set { _key = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Value
				{
					get { return _value;}
					set { _value = value;}
				}
			
			#endregion // auto properties

			#region IEquatable<FormAttribute>

			public bool Equals(FormAttribute other)
			{
				return Equals((Object)other);
			}

			protected bool IsEquals(FormAttribute other)
			{
				return 
					/* _key */ ObjectTools.Equals( _key, other._key) &&
					/* _value */ ObjectTools.Equals( _value, other._value);
			}

			public override bool Equals(Object obj)
			{
				FormAttribute castOjb = (obj as FormAttribute);
				return castOjb != null && this.IsEquals(castOjb);
			}

			/// <summary>
			/// Example of a collision: Key "w" with Value "h" and Key "h" with Value "w" sum to the
			/// same hash if ObjectTools.GetHashCode depends only on the string, while IsEquals
			/// reports them unequal.
			/// </summary>
			public override int GetHashCode()
			{
				return 
					/* _key */ ObjectTools.GetHashCode( _key) +
					/* _value */ ObjectTools.GetHashCode( _value);
			}
			#endregion // IEquatable<FormAttribute>

			#region Apply methods
			public void Apply (FormAttribute other)
			{
				this._key = other._key;
				this._value = other._value;
			}
			
			/// <summary>
			/// A null Key or Value in other is skipped, so this method cannot clear either one;
			/// Apply can.
			/// </summary>
			public void ApplyNonNulls (FormAttribute other)
			{
				if (!object.Equals(other._key, null)) this._key = other._key;
				if (!object.Equals(other._value, null)) this._value = other._value;
			}
			#endregion // Apply methods

			#region cloning

			protected virtual object MakeClone() {
				return new FormAttribute(this);
			}

			public FormAttribute Clone() {
				return (FormAttribute)MakeClone();
			}
			#endregion // cloning

			object System.ICloneable.Clone()
			{
				return MakeClone();
			}
		}
	
		
		/// <summary>
		/// Extends UnitBase with a name, a hook, tabs, nested child forms, size, a label, an int
		/// FormType and an attribute list given both by name and as an object. Because Children is
		/// LegacyForm[], a form is a tree, and Clone, Equals and GetHashCode each walk every
		/// descendant, so their cost grows with the whole subtree. There is no all-fields
		/// constructor; callers set properties after the parameterless one.
		/// </summary>
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.update.com/update.eight/data")]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class LegacyForm : UnitBase, IEquatable<LegacyForm>
		{
			#region auto fields
			private String _name;
			private String _hook;
			private LegacyFormTab[] _tabs;
			private LegacyForm[] _children;
			/// <summary>
			/// Width and Height are kept as strings; no parsing or range check happens here.
			/// </summary>
			private String _width;
			private String _height;
			private TextEntry _label;
			private int _formType;
			/// <summary>
			/// AttributeListName and AttributeList are separate fields, and nothing here keeps them
			/// in step. Setting one leaves the other as it was, and both take part in equality.
			/// </summary>
			private String _attributeListName;
			private AttributeList _attributeList;
			#endregion // auto fields

			#region construction
			public LegacyForm() {}

			/// <summary>
			/// Runs UnitBase's copy constructor first, so inherited state is copied before the
			/// form's own fields. The children array passes ObjectTools.Clone&lt;LegacyForm&gt; as
			/// element cloner, so each nested form is handed to that cloner in turn, recursing down
			/// the tree.
			/// </summary>
			public LegacyForm (LegacyForm toClone) : base (toClone)
			{
				_name = ObjectTools.Clone(toClone._name);
				_hook = ObjectTools.Clone(toClone._hook);
				_tabs = ObjectTools.Clone(toClone._tabs, ObjectTools.Clone<LegacyFormTab>);
				_children = ObjectTools.Clone(toClone._children, ObjectTools.Clone<LegacyForm>);
				_width = ObjectTools.Clone(toClone._width);
				_height = ObjectTools.Clone(toClone._height);
				_label = ObjectTools.Clone(toClone._label);
				_formType = ObjectTools.Clone(toClone._formType);
				_attributeListName = ObjectTools.Clone(toClone._attributeListName);
				_attributeList = ObjectTools.Clone(toClone._attributeList);
			}
			#endregion // construction


			#region auto properties

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Name
				{
					get { return _name;}
					set { _name = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Hook
				{
					get { return _hook;}
					set { _hook = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public LegacyFormTab[] Tabs
				{
					get { return _tabs;}
					set { _tabs = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public LegacyForm[] Children
				{
					get { return _children;}
					set { _children = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Width
				{
					get { return _width;}
					set { _width = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Height
				{
					get { return _height;}
					set { _height = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public TextEntry Label
				{
					get { return _label;}
					set { _label = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public int FormType
				{
					get { return _formType;}
					set { _formType = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String AttributeListName
				{
					get { return _attributeListName;}
					set { _attributeListName = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public AttributeList AttributeList
				{
					get { return _attributeList;}
					set { _attributeList = value;}
				}
			
			#endregion // auto properties

			#region IEquatable<LegacyForm>

			public bool Equals(LegacyForm other)
			{
				return Equals((Object)other);
			}

			/// <summary>
			/// Checks UnitBase's fields through base.IsEquals first, and &amp;&amp; skips the
			/// form's own fields once the base part differs. It is declared without override, so it
			/// is reached through this class's Equals(Object).
			/// </summary>
			protected bool IsEquals(LegacyForm other)
			{
				return base.IsEquals(other) &&
					/* _name */ ObjectTools.Equals( _name, other._name) &&
					/* _hook */ ObjectTools.Equals( _hook, other._hook) &&
					/* _tabs */ ObjectTools.Equals( _tabs, other._tabs, ObjectTools.Equals<LegacyFormTab>) &&
					/* _children */ ObjectTools.Equals( _children, other._children, ObjectTools.Equals<LegacyForm>) &&
					/* _width */ ObjectTools.Equals( _width, other._width) &&
					/* _height */ ObjectTools.Equals( _height, other._height) &&
					/* _label */ ObjectTools.Equals( _label, other._label) &&
					/* _formType */ ObjectTools.Equals( _formType, other._formType) &&
					/* _attributeListName */ ObjectTools.Equals( _attributeListName, other._attributeListName) &&
					/* _attributeList */ ObjectTools.Equals( _attributeList, other._attributeList);
			}

			/// <summary>
			/// A LegacyForm compared with a LegacyFormControl returns false, because the cast fails
			/// even though both extend UnitBase.
			/// </summary>
			public override bool Equals(Object obj)
			{
				LegacyForm castOjb = (obj as LegacyForm);
				return castOjb != null && this.IsEquals(castOjb);
			}

			/// <summary>
			/// Adds the base hash to the sum of the same fields IsEquals checks, keeping equal
			/// forms at equal hashes.
			/// </summary>
			public override int GetHashCode()
			{
				return base.GetHashCode() +
					/* _name */ ObjectTools.GetHashCode( _name) +
					/* _hook */ ObjectTools.GetHashCode( _hook) +
					/* _tabs */ ObjectTools.GetHashCode( _tabs, ObjectTools.GetHashCode<LegacyFormTab>) +
					/* _children */ ObjectTools.GetHashCode( _children, ObjectTools.GetHashCode<LegacyForm>) +
					/* _width */ ObjectTools.GetHashCode( _width) +
					/* _height */ ObjectTools.GetHashCode( _height) +
					/* _label */ ObjectTools.GetHashCode( _label) +
					/* _formType */ ObjectTools.GetHashCode( _formType) +
					/* _attributeListName */ ObjectTools.GetHashCode( _attributeListName) +
					/* _attributeList */ ObjectTools.GetHashCode( _attributeList);
			}
			#endregion // IEquatable<LegacyForm>

			#region Apply methods
			/// <summary>
			/// base.Apply copies the inherited fields first. Arrays are shared with other
			/// afterward, including Children, so both forms then point at the same child form
			/// objects.
			/// </summary>
			public void Apply (LegacyForm other)
			{
				base.Apply(other);
				this._name = other._name;
				this._hook = other._hook;
				this._tabs = other._tabs;
				this._children = other._children;
				this._width = other._width;
				this._height = other._height;
				this._label = other._label;
				this._formType = other._formType;
				this._attributeListName = other._attributeListName;
				this._attributeList = other._attributeList;
			}
			
			/// <summary>
			/// base.ApplyNonNulls merges the inherited fields first, under whatever rule UnitBase
			/// applies, and then each non-null field of this form is copied.
			/// </summary>
			public void ApplyNonNulls (LegacyForm other)
			{
				base.ApplyNonNulls(other);
				if (!object.Equals(other._name, null)) this._name = other._name;
				if (!object.Equals(other._hook, null)) this._hook = other._hook;
				if (!object.Equals(other._tabs, null)) this._tabs = other._tabs;
				if (!object.Equals(other._children, null)) this._children = other._children;
				if (!object.Equals(other._width, null)) this._width = other._width;
				if (!object.Equals(other._height, null)) this._height = other._height;
				if (!object.Equals(other._label, null)) this._label = other._label;
				// FormType is an int and is copied unconditionally, so a source built with the
				// parameterless constructor, whose FormType is 0, resets this form's FormType to
				// 0.
				this._formType = other._formType;
				if (!object.Equals(other._attributeListName, null)) this._attributeListName = other._attributeListName;
				if (!object.Equals(other._attributeList, null)) this._attributeList = other._attributeList;
			}
			#endregion // Apply methods

			#region cloning

			/// <summary>
			/// Overrides UnitBase's MakeClone, so a Clone called through a UnitBase reference still
			/// produces a full LegacyForm.
			/// </summary>
			protected override object MakeClone() {
				return new LegacyForm(this);
			}

			/// <summary>
			/// new hides UnitBase's Clone only to give a typed return. Both paths end in the same
			/// MakeClone override, so either one yields a LegacyForm.
			/// </summary>
			public new LegacyForm Clone() {
				return (LegacyForm)MakeClone();
			}
			#endregion // cloning

		}
		
		/// <summary>
		/// Adds Name and ClassName strings to UnitBase, chaining cloning, equality, hashing and
		/// Apply to the base class before its own two fields.
		/// </summary>
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.update.com/update.eight/data")]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class LegacyFormControl : UnitBase, IEquatable<LegacyFormControl>
		{
			#region auto fields
			private String _name;
			private String _className;
			#endregion // auto fields

			#region construction
			public LegacyFormControl() {}

			/// <summary>
			/// Base copy constructor first, then the two strings; throws NullReferenceException
			/// when toClone is null.
			/// </summary>
			public LegacyFormControl (LegacyFormControl toClone) : base (toClone)
			{
				_name = ObjectTools.Clone(toClone._name);
				_className = ObjectTools.Clone(toClone._className);
			}
			#endregion // construction


			#region auto properties

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Name
				{
					get { return _name;}
					set { _name = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String ClassName
				{
					get { return _className;}
					set { _className = value;}
				}
			
			#endregion // auto properties

			#region IEquatable<LegacyFormControl>

			public bool Equals(LegacyFormControl other)
			{
				return Equals((Object)other);
			}

			/// <summary>
			/// base.IsEquals first, then Name and ClassName; a difference in the inherited fields
			/// ends the check early.
			/// </summary>
			protected bool IsEquals(LegacyFormControl other)
			{
				return base.IsEquals(other) &&
					/* _name */ ObjectTools.Equals( _name, other._name) &&
					/* _className */ ObjectTools.Equals( _className, other._className);
			}

			public override bool Equals(Object obj)
			{
				LegacyFormControl castOjb = (obj as LegacyFormControl);
				return castOjb != null && this.IsEquals(castOjb);
			}

			public override int GetHashCode()
			{
				return base.GetHashCode() +
					/* _name */ ObjectTools.GetHashCode( _name) +
					/* _className */ ObjectTools.GetHashCode( _className);
			}
			#endregion // IEquatable<LegacyFormControl>

			#region Apply methods
			public void Apply (LegacyFormControl other)
			{
				base.Apply(other);
				this._name = other._name;
				this._className = other._className;
			}
			
			/// <summary>
			/// base.ApplyNonNulls first; a null Name or ClassName in other keeps this control's
			/// value.
			/// </summary>
			public void ApplyNonNulls (LegacyFormControl other)
			{
				base.ApplyNonNulls(other);
				if (!object.Equals(other._name, null)) this._name = other._name;
				if (!object.Equals(other._className, null)) this._className = other._className;
			}
			#endregion // Apply methods

			#region cloning

			/// <summary>
			/// Overrides UnitBase's MakeClone, so cloning through a base reference keeps the
			/// LegacyFormControl type.
			/// </summary>
			protected override object MakeClone() {
				return new LegacyFormControl(this);
			}

			/// <summary>
			/// Hides the base Clone to return LegacyFormControl; it ends in the same MakeClone
			/// override.
			/// </summary>
			public new LegacyFormControl Clone() {
				return (LegacyFormControl)MakeClone();
			}
			#endregion // cloning

		}
	
		/// <summary>
		/// A numbered tab with a label, attributes and options kept as raw strings, and an array of
		/// LegacyFormRow rows. It does not extend UnitBase, so it declares its own virtual
		/// MakeClone and implements ICloneable directly.
		/// </summary>
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.update.com/update.eight/data")]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class LegacyFormTab : IEquatable<LegacyFormTab>, ICloneable
		{
			#region auto fields
			private int _tabId;
			private TextEntry _label;
			private String _attributes;
			private String _options;
			private LegacyFormRow[] _rows;
			#endregion // auto fields

			#region construction
			public LegacyFormTab() {}

			/// <summary>
			/// Stores the arguments as given, so the rows array stays shared with the caller.
			/// </summary>
			public LegacyFormTab(int tabId, TextEntry label, String attributes, String options, LegacyFormRow[] rows)
			{
				this._tabId = tabId;
				this._label = label;
				this._attributes = attributes;
				this._options = options;
				this._rows = rows;

			}

			/// <summary>
			/// TabId, label and strings go through ObjectTools.Clone, and rows use
			/// ObjectTools.Clone&lt;LegacyFormRow&gt; as element cloner. Throws
			/// NullReferenceException when toClone is null.
			/// </summary>
			public LegacyFormTab (LegacyFormTab toClone)
			{
				_tabId = ObjectTools.Clone(toClone._tabId);
				_label = ObjectTools.Clone(toClone._label);
				_attributes = ObjectTools.Clone(toClone._attributes);
				_options = ObjectTools.Clone(toClone._options);
				_rows = ObjectTools.Clone(toClone._rows, ObjectTools.Clone<LegacyFormRow>);
			}
			#endregion // construction


			#region auto properties

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public int TabId
				{
					get { return _tabId;}
					set { _tabId = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public TextEntry Label
				{
					get { return _label;}
					set { _label = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Attributes
				{
					get { return _attributes;}
					set { _attributes = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public String Options
				{
					get { return _options;}
					set { _options = value;}
				}
			

			
				[global::System.Runtime.Serialization.DataMemberAttribute()]
				public LegacyFormRow[] Rows
				{
					get { return _rows;}
					set { _rows = value;}
				}
			
			#endregion // auto properties

			#region IEquatable<LegacyFormTab>

			public bool Equals(LegacyFormTab other)
			{
				return Equals((Object)other);
			}

			/// <summary>
			/// TabId is compared first, but a matching id is not enough: two tabs with the same
			/// TabId and different rows are unequal.
			/// </summary>
			protected bool IsEquals(LegacyFormTab other)
			{
				return 
					/* _tabId */ ObjectTools.Equals( _tabId, other._tabId) &&
					/* _label */ ObjectTools.Equals( _label, other._label) &&
					/* _attributes */ ObjectTools.Equals( _attributes, other._attributes) &&
					/* _options */ ObjectTools.Equals( _options, other._options) &&
					/* _rows */ ObjectTools.Equals( _rows, other._rows, ObjectTools.Equals<LegacyFormRow>);
			}

			public override bool Equals(Object obj)
			{
				LegacyFormTab castOjb = (obj as LegacyFormTab);
				return castOjb != null && this.IsEquals(castOjb);
			}

			/// <summary>
			/// Sums the same five fields IsEquals compares, so equal tabs hash the same; overflow
			/// wraps in an unchecked context.
			/// </summary>
			public override int GetHashCode()
			{
				return 
					/* _tabId */ ObjectTools.GetHashCode( _tabId) +
					/* _label */ ObjectTools.GetHashCode( _label) +
					/* _attributes */ ObjectTools.GetHashCode( _attributes) +
					/* _options */ ObjectTools.GetHashCode( _options) +
					/* _rows */ ObjectTools.GetHashCode( _rows, ObjectTools.GetHashCode<LegacyFormRow>);
			}
			#endregion // IEquatable<LegacyFormTab>

			#region Apply methods
			public void Apply (LegacyFormTab other)
			{
				this._tabId = other._tabId;
				this._label = other._label;
				this._attributes = other._attributes;
				this._options = other._options;
				this._rows = other._rows;
			}
			
			/// <summary>
			/// TabId is copied unconditionally. Example: this.TabId 3 merged with a source built by
			/// the parameterless constructor becomes 0, while a null Label in that source leaves
			/// this Label unchanged.
			/// </summary>
			public void ApplyNonNulls (LegacyFormTab other)
			{
				this._tabId = other._tabId;
				if (!object.Equals(other._label, null)) this._label = other._label;
				if (!object.Equals(other._attributes, null)) this._attributes = other._attributes;
				if (!object.Equals(other._options, null)) this._options = other._options;
				if (!object.Equals(other._rows, null)) this._rows = other._rows;
			}
			#endregion // Apply methods

			#region cloning

			/// <summary>
			/// Virtual so a derived tab type can return its own instance through Clone and
			/// ICloneable.Clone.
			/// </summary>
			protected virtual object MakeClone() {
				return new LegacyFormTab(this);
			}

			public LegacyFormTab Clone() {
				return (LegacyFormTab)MakeClone();
			}
			#endregion // cloning

			/// <summary>
			/// Explicit ICloneable implementation; returns the same copy MakeClone builds.
			/// </summary>
			object System.ICloneable.Clone()
			{
				return MakeClone();
			}
		}
	
}
