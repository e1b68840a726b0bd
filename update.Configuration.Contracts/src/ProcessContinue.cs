/*
 * Describes a unit that adds a name, a display text and an array of ProcessContinueOption choices
 * to the UnitBase fields. Construction, copying through ObjectTools, reference-sharing Apply,
 * null-skipping ApplyNonNulls, and base-first equality and hashing all follow one pattern. The
 * options array is compared, hashed and cloned through element delegates handed to ObjectTools.
 */
namespace update.Configuration.Contracts {

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class ProcessContinue : UnitBase, System.IEquatable<ProcessContinue> {
        private string _name;
        private TextEntry _displayText;
        private ProcessContinueOption[] _options;
        public ProcessContinue()
        {
        }
        public ProcessContinue(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, TextEntry displayText, ProcessContinueOption[] options) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._name = name;
            this._displayText = displayText;
            this._options = options;
        }
        /// <summary>
        /// Runs the UnitBase copy constructor first, then clones the local fields. The options
        /// array goes to ObjectTools with a delegate for each element, and toClone must not be
        /// null.
        /// </summary>
        public ProcessContinue(ProcessContinue toClone) : 
                base(toClone)
        {
            this._name = global::update.Lib.Contracts.ObjectTools.Clone<string>(toClone._name);
            this._displayText = global::update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._displayText);
            this._options = global::update.Lib.Contracts.ObjectTools.Clone<ProcessContinueOption>(toClone._options, new global::update.Lib.Contracts.CloneMethod<ProcessContinueOption>(update.Lib.Contracts.ObjectTools.Clone<ProcessContinueOption>));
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
        public TextEntry DisplayText {
            get {
                return this._displayText;
            }
            set {
                this._displayText = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ProcessContinueOption[] Options {
            get {
                return this._options;
            }
            set {
                this._options = value;
            }
        }

        /// <summary>
        /// Casting to object lands in Equals(object), which returns false for null or for any
        /// object that is not a ProcessContinue.
        /// </summary>
        public bool Equals(ProcessContinue other)
        {
            return this.Equals((object)other);
        }

        /// <summary>
        /// The base fields decide first, then name, display text and options, stopping at the first
        /// difference. The options arrays are handed to ObjectTools with an element predicate
        /// instead of a reference check.
        /// </summary>
        protected bool IsEquals(ProcessContinue other)
        {
            return (base.IsEquals(other) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<string>(this._name, other._name)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._displayText, other._displayText)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<ProcessContinueOption>(this._options, other._options, new global::update.Lib.Contracts.EqualsPredicate<ProcessContinueOption>(update.Lib.Contracts.ObjectTools.Equals<ProcessContinueOption>))));
        }

        public override bool Equals(object obj)
        {
            ProcessContinue target = (obj as ProcessContinue);
            return ((target != null) && this.IsEquals(target));
        }

        /// <summary>
        /// Adds the base hash and one term for each local field. Addition wraps in the default
        /// unchecked context, and field order does not affect the sum.
        /// </summary>
        public override int GetHashCode()
        {
            return ((((base.GetHashCode() + global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._name)) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._displayText)) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<ProcessContinueOption>(this._options, new global::update.Lib.Contracts.HashCoder<ProcessContinueOption>(update.Lib.Contracts.ObjectTools.GetHashCode<ProcessContinueOption>))));
        }

        /// <summary>
        /// Assigns references, so _displayText and the options array become shared with other
        /// instead of copied. A null in other clears the field here.
        /// </summary>
        public void Apply(ProcessContinue other)
        {
            base.Apply(other);
            this._name = other._name;
            this._displayText = other._displayText;
            this._options = other._options;
        }

        /// <summary>
        /// Leaves a field untouched when other's value is null. For example, an other with only
        /// _name set changes just the name here, besides whatever base.ApplyNonNulls takes.
        /// </summary>
        public void ApplyNonNulls(ProcessContinue other)
        {
            base.ApplyNonNulls(other);
            if ((!object.Equals(other._name, null)))
            {
                this._name = other._name;
            }
            if ((!object.Equals(other._displayText, null)))
            {
                this._displayText = other._displayText;
            }
            if ((!object.Equals(other._options, null)))
            {
                this._options = other._options;
            }
        }

        protected override object MakeClone()
        {
            return new ProcessContinue(this);
        }

        /// <summary>
        /// Hides UnitBase.Clone with a typed result. The cast holds because MakeClone here builds a
        /// ProcessContinue.
        /// </summary>
        public new ProcessContinue Clone()
        {
            return ((ProcessContinue)(this.MakeClone()));
        }
    }
}
