/*
 * Represents one choice of a WebConfigParameter, pairing a string value with a TextEntry label and
 * a plain label string. There is no base class and no value-type field, so ApplyNonNulls guards
 * every field. Equality and hashing combine just these three fields, and cloning runs through the
 * virtual MakeClone.
 */
namespace update.Configuration.Contracts {

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class WebConfigOption : System.IEquatable<WebConfigOption>, System.ICloneable {
        private string _value;
        private TextEntry _label;
        private string _labelString;
        public WebConfigOption()
        {
        }
        public WebConfigOption(string value, TextEntry label, string labelString)
        {
            this._value = value;
            this._label = label;
            this._labelString = labelString;
        }
        /// <summary>
        /// toClone must not be null. All three fields go through ObjectTools.Clone.
        /// </summary>
        public WebConfigOption(WebConfigOption toClone)
        {
            this._value = global::update.Lib.Contracts.ObjectTools.Clone<string>(toClone._value);
            this._label = global::update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._label);
            this._labelString = global::update.Lib.Contracts.ObjectTools.Clone<string>(toClone._labelString);
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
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
        public string LabelString {
            get {
                return this._labelString;
            }
            set {
                this._labelString = value;
            }
        }

        /// <summary>
        /// Casting to object routes the call through Equals(object), so null yields false.
        /// </summary>
        public bool Equals(WebConfigOption other)
        {
            return this.Equals((object)other);
        }

        /// <summary>
        /// Both labels count: two options with the same value but different LabelString strings are
        /// unequal. other must be non-null, because its fields are read directly.
        /// </summary>
        protected bool IsEquals(WebConfigOption other)
        {
            return (global::update.Lib.Contracts.ObjectTools.Equals<string>(this._value, other._value)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._label, other._label)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<string>(this._labelString, other._labelString));
        }

        public override bool Equals(object obj)
        {
            WebConfigOption target = (obj as WebConfigOption);
            return ((target != null) && this.IsEquals(target));
        }

        /// <summary>
        /// Adds the three field hashes. Swapping equal-typed values, such as _value and
        /// _labelString, can keep the sum unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            return (((global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._value) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._label)) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._labelString)));
        }

        /// <summary>
        /// Overwrites all three fields, including with nulls, and shares the _label reference with
        /// other.
        /// </summary>
        public void Apply(WebConfigOption other)
        {
            this._value = other._value;
            this._label = other._label;
            this._labelString = other._labelString;
        }
        /// <summary>
        /// All three fields are references, so each is guarded. An other with only _value set
        /// changes the value and keeps both labels.
        /// </summary>
        public void ApplyNonNulls(WebConfigOption other)
        {
            if ((!object.Equals(other._value, null)))
            {
                this._value = other._value;
            }
            if ((!object.Equals(other._label, null)))
            {
                this._label = other._label;
            }
            if ((!object.Equals(other._labelString, null)))
            {
                this._labelString = other._labelString;
            }
        }

        /// <summary>
        /// The one place that defines copying. Both Clone methods depend on it.
        /// </summary>
        protected virtual object MakeClone()
        {
            return new WebConfigOption(this);
        }
        /// <summary>
        /// The cast holds because MakeClone returns a WebConfigOption.
        /// </summary>
        public WebConfigOption Clone()
        {
            return ((WebConfigOption)(MakeClone()));
        }

        object global::System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
