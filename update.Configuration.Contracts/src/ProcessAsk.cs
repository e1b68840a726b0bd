/*
 * Holds a data-contract unit that adds a name, an integer GetName, a description and an array of
 * ProcessAskItem entries to the shared UnitBase fields. The copy constructor builds a copy through
 * ObjectTools. Apply and ApplyNonNulls merge another instance into this one by assigning
 * references. Equality and hashing first defer to UnitBase and then fold in the four local fields,
 * so two instances match only when the base part and all four local fields agree.
 */
namespace update.Configuration.Contracts {

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class ProcessAsk : UnitBase, System.IEquatable<ProcessAsk> {
        private string _name;
        private int _getName;
        private string _description;
        private ProcessAskItem[] _items;
        /// <summary>
        /// Leaves the local fields at their defaults: null for the strings and the array, and zero
        /// for _getName.
        /// </summary>
        public ProcessAsk()
        {
        }
        public ProcessAsk(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, int getName, string description, ProcessAskItem[] items) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._name = name;
            this._getName = getName;
            this._description = description;
            this._items = items;
        }
        /// <summary>
        /// UnitBase copies its own fields first. Each local field then passes through
        /// ObjectTools.Clone, and the items array is handed over together with a delegate that
        /// ObjectTools.Clone can apply to each element. toClone must not be null, because its
        /// fields are read directly.
        /// </summary>
        public ProcessAsk(ProcessAsk toClone) : 
                base(toClone)
        {
            this._name = global::update.Lib.Contracts.ObjectTools.Clone<string>(toClone._name);
            this._getName = global::update.Lib.Contracts.ObjectTools.Clone<int>(toClone._getName);
            this._description = global::update.Lib.Contracts.ObjectTools.Clone<string>(toClone._description);
            this._items = global::update.Lib.Contracts.ObjectTools.Clone<ProcessAskItem>(toClone._items, new global::update.Lib.Contracts.CloneMethod<ProcessAskItem>(update.Lib.Contracts.ObjectTools.Clone<ProcessAskItem>));
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int GetName {
            get {
                return this._getName;
            }
            set {
                this._getName = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this._description;
            }
            set {
                this._description = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ProcessAskItem[] Items {
            get {
                return this._items;
            }
            set {
                this._items = value;
            }
        }

        /// <summary>
        /// Casting to object sends the call to the Equals(object) override, which turns a null
        /// argument into false before IsEquals runs.
        /// </summary>
        public bool Equals(ProcessAsk other)
        {
            return this.Equals((object)other);
        }

        /// <summary>
        /// Expects a non-null other, since it reads other's fields directly. base.IsEquals runs
        /// first, and the &amp;&amp; chain stops at the first field that differs. Items go to
        /// ObjectTools together with an element predicate instead of a reference check.
        /// </summary>
        protected bool IsEquals(ProcessAsk other)
        {
            return (base.IsEquals(other) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<string>(this._name, other._name)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<int>(this._getName, other._getName)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<string>(this._description, other._description)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<ProcessAskItem>(this._items, other._items, new global::update.Lib.Contracts.EqualsPredicate<ProcessAskItem>(update.Lib.Contracts.ObjectTools.Equals<ProcessAskItem>))));
        }

        public override bool Equals(object obj)
        {
            ProcessAsk target = (obj as ProcessAsk);
            return ((target != null) && this.IsEquals(target));
        }

        /// <summary>
        /// Adds the base hash to one term for each field that IsEquals compares. In the default
        /// unchecked context the addition wraps instead of throwing. The sum ignores field order,
        /// so swapping the name and description values can give the same hash, while Equals still
        /// tells the two apart.
        /// </summary>
        public override int GetHashCode()
        {
            return (((((base.GetHashCode() + global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._name)) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._getName)) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._description)) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<ProcessAskItem>(this._items, new global::update.Lib.Contracts.HashCoder<ProcessAskItem>(update.Lib.Contracts.ObjectTools.GetHashCode<ProcessAskItem>))));
        }

        /// <summary>
        /// Overwrites every field, including with nulls. The items array is assigned by reference,
        /// so afterwards both objects share one array, and a change to an element shows in both.
        /// </summary>
        public void Apply(ProcessAsk other)
        {
            base.Apply(other);
            this._name = other._name;
            this._getName = other._getName;
            this._description = other._description;
            this._items = other._items;
        }

        /// <summary>
        /// Takes only the fields that are non-null in other, so a null in other keeps this
        /// instance's value. _getName is an int and is always copied: for example, other._getName
        /// of 0 replaces this._getName of 5.
        /// </summary>
        public void ApplyNonNulls(ProcessAsk other)
        {
            base.ApplyNonNulls(other);
            if ((!object.Equals(other._name, null)))
            {
                this._name = other._name;
            }
            this._getName = other._getName;
            if (!object.Equals(other._description, null))
            {
                this._description = other._description;
            }
            if ((!object.Equals(other._items, null)))
            {
                this._items = other._items;
            }
        }
        protected override object MakeClone()
        {
            return new ProcessAsk(this);
        }

        /// <summary>
        /// Hides UnitBase.Clone so that it returns a ProcessAsk. The cast holds because the
        /// MakeClone override here builds the result with the copy constructor.
        /// </summary>
        public new ProcessAsk Clone()
        {
            return ((ProcessAsk)(this.MakeClone()));
        }
    }
}
