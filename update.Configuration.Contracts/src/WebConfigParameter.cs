/*
 * Describes a parameter unit with a name, label, type string, field length, an array of
 * WebConfigOption choices, an options-from string, an info area id and a field id, on top of
 * UnitBase. The copy constructor copies through ObjectTools, with an element delegate for the
 * options. Apply overwrites every field by reference, while ApplyNonNulls takes only the non-null
 * references plus both ints. Equality and hashing defer to UnitBase before folding in all eight
 * local fields, in the same order.
 */
namespace update.Configuration.Contracts {

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class WebConfigParameter : UnitBase, System.IEquatable<WebConfigParameter> {
        private string _name;
        private TextEntry _label;
        private string _type;
        private int _fieldLen;
        private WebConfigOption[] _options;
        private string _optionsFrom;
        private string _infoAreaId;
        private int _fieldId;

        /// <summary>
        /// Leaves _fieldLen and _fieldId at zero and the reference fields at null.
        /// </summary>
        public WebConfigParameter()
        {
        }
        /// <summary>
        /// Passes the six unit fields to UnitBase and stores the rest as given, so options holds
        /// the caller's own array instance.
        /// </summary>
        public WebConfigParameter(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, TextEntry label, string type, int fieldLen, WebConfigOption[] options, string optionsFrom, string infoAreaId, int fieldId) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._name = name;
            this._label = label;
            this._type = type;
            this._fieldLen = fieldLen;
            this._options = options;
            this._optionsFrom = optionsFrom;
            this._infoAreaId = infoAreaId;
            this._fieldId = fieldId;
        }
        /// <summary>
        /// Copies the base fields first. Every local field then passes through ObjectTools.Clone,
        /// and options is handed over with a delegate for each element. toClone must not be null.
        /// </summary>
        public WebConfigParameter(WebConfigParameter toClone) : 
                base(toClone)
        {
            this._name = update.Lib.Contracts.ObjectTools.Clone<string>(toClone._name);
            this._label = update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._label);
            this._type = update.Lib.Contracts.ObjectTools.Clone<string>(toClone._type);
            this._fieldLen = update.Lib.Contracts.ObjectTools.Clone<int>(toClone._fieldLen);
            this._options = update.Lib.Contracts.ObjectTools.Clone<WebConfigOption>(toClone._options, new update.Lib.Contracts.CloneMethod<WebConfigOption>(update.Lib.Contracts.ObjectTools.Clone<WebConfigOption>));
            this._optionsFrom = update.Lib.Contracts.ObjectTools.Clone<string>(toClone._optionsFrom);
            this._infoAreaId = update.Lib.Contracts.ObjectTools.Clone<string>(toClone._infoAreaId);
            this._fieldId = update.Lib.Contracts.ObjectTools.Clone<int>(toClone._fieldId);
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
        public TextEntry Label {
            get {
                return this._label;
            }
            set {
                this._label = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return this._type;
            }
            set {
                this._type = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FieldLen {
            get {
                return this._fieldLen;
            }
            set {
                this._fieldLen = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public WebConfigOption[] Options {
            get {
                return this._options;
            }
            set {
                this._options = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OptionsFrom {
            get {
                return this._optionsFrom;
            }
            set {
                this._optionsFrom = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string InfoAreaId {
            get {
                return this._infoAreaId;
            }
            set {
                this._infoAreaId = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FieldId {
            get {
                return this._fieldId;
            }
            set {
                this._fieldId = value;
            }
        }

        /// <summary>
        /// Casting to object routes the call through Equals(object), which returns false for null
        /// or for any other type.
        /// </summary>
        public bool Equals(WebConfigParameter other)
        {
            return this.Equals((object)other);
        }

        /// <summary>
        /// Runs eight local comparisons after base.IsEquals and stops at the first mismatch. The
        /// options arrays are handed to ObjectTools with an element predicate instead of a
        /// reference check, and other must be non-null.
        /// </summary>
        protected bool IsEquals(WebConfigParameter other)
        {
            return (base.IsEquals(other) &&
            (update.Lib.Contracts.ObjectTools.Equals<string>(this._name, other._name)) &&
            (update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._label, other._label)) &&
            (update.Lib.Contracts.ObjectTools.Equals<string>(this._type, other._type)) &&
            (update.Lib.Contracts.ObjectTools.Equals<int>(this._fieldLen, other._fieldLen)) &&
            (update.Lib.Contracts.ObjectTools.Equals<WebConfigOption>(this._options, other._options, new update.Lib.Contracts.EqualsPredicate<WebConfigOption>(update.Lib.Contracts.ObjectTools.Equals<WebConfigOption>))) &&
            (update.Lib.Contracts.ObjectTools.Equals<string>(this._optionsFrom, other._optionsFrom)) &&
            (update.Lib.Contracts.ObjectTools.Equals<string>(this._infoAreaId, other._infoAreaId)) &&
            (update.Lib.Contracts.ObjectTools.Equals<int>(this._fieldId, other._fieldId)));
        }

        public override bool Equals(object obj)
        {
            WebConfigParameter target = (obj as WebConfigParameter);
            return ((target != null) && this.IsEquals(target));
        }

        /// <summary>
        /// Adds the base hash and one term for each local field, in the same order IsEquals uses.
        /// Overflow wraps in the default unchecked context, and reordered equal-typed values can
        /// share a sum.
        /// </summary>
        public override int GetHashCode()
        {
            return ((((((((base.GetHashCode() + update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._name)) +
            update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._label)) +
            update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._type)) +
            update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._fieldLen)) +
            update.Lib.Contracts.ObjectTools.GetHashCode<WebConfigOption>(this._options, new update.Lib.Contracts.HashCoder<WebConfigOption>(update.Lib.Contracts.ObjectTools.GetHashCode<WebConfigOption>))) +
            update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._optionsFrom)) +
            update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._infoAreaId)) +
            update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._fieldId));
        }

        /// <summary>
        /// Overwrites every field, including with nulls. The options array and label become shared
        /// with other, so editing an option through one parameter changes the other.
        /// </summary>
        public void Apply(WebConfigParameter other)
        {
            base.Apply(other);
            this._name = other._name;
            this._label = other._label;
            this._type = other._type;
            this._fieldLen = other._fieldLen;
            this._options = other._options;
            this._optionsFrom = other._optionsFrom;
            this._infoAreaId = other._infoAreaId;
            this._fieldId = other._fieldId;
        }

        /// <summary>
        /// Keeps the current value wherever other holds null, for the six reference fields. For
        /// example, an other with _name "x", _fieldLen 0 and every reference field but the name
        /// null changes the name to "x" and sets _fieldLen and _fieldId to 0. The label, type,
        /// options and both strings stay as they were.
        /// </summary>
        public void ApplyNonNulls(WebConfigParameter other)
        {
            base.ApplyNonNulls(other);
            if ((!object.Equals(other._name, null)))
            {
                this._name = other._name;
            }
            if ((!object.Equals(other._label, null)))
            {
                this._label = other._label;
            }
            if ((!object.Equals(other._type, null)))
            {
                this._type = other._type;
            }
            // An int has no null state, so any value here, zero included, replaces the earlier
            // length.
            this._fieldLen = other._fieldLen;
            if ((!object.Equals(other._options, null)))
            {
                this._options = other._options;
            }
            if ((!object.Equals(other._optionsFrom, null)))
            {
                this._optionsFrom = other._optionsFrom;
            }
            if ((!object.Equals(other._infoAreaId, null)))
            {
                this._infoAreaId = other._infoAreaId;
            }
            // Always copied for the same reason as _fieldLen.
            this._fieldId = other._fieldId;
        }

        protected override object MakeClone()
        {
            return new WebConfigParameter(this);
        }

        /// <summary>
        /// Hides UnitBase.Clone so that it returns a WebConfigParameter. The cast holds because
        /// MakeClone uses the copy constructor.
        /// </summary>
        public new WebConfigParameter Clone()
        {
            return ((WebConfigParameter)(MakeClone()));
        }
    }
}
