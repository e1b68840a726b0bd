/*
 * Holds a layout unit made of an array of WebConfigTab entries and a name, on top of UnitBase. The
 * clone constructor, Apply, ApplyNonNulls, equality and hashing each delegate to UnitBase first
 * and then handle the tabs array and the name.
 */
namespace update.Configuration.Contracts {

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class WebConfigLayout : UnitBase, System.IEquatable<WebConfigLayout> {
        private WebConfigTab[] _tabs;
        private string _name;
        public WebConfigLayout()
        {
        }
        public WebConfigLayout(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, WebConfigTab[] tabs, string name) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._tabs = tabs;
            this._name = name;
        }
        /// <summary>
        /// The UnitBase copy constructor copies the base fields first. The tabs array then goes to
        /// ObjectTools.Clone with a delegate for each element, followed by the name.
        /// </summary>
        public WebConfigLayout(WebConfigLayout toClone) : 
                base(toClone)
        {
            this._tabs = global::update.Lib.Contracts.ObjectTools.Clone<WebConfigTab>(toClone._tabs, new global::update.Lib.Contracts.CloneMethod<WebConfigTab>(update.Lib.Contracts.ObjectTools.Clone<WebConfigTab>));
            this._name = global::update.Lib.Contracts.ObjectTools.Clone<string>(toClone._name);
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public WebConfigTab[] Tabs {
            get {
                return this._tabs;
            }
            set {
                this._tabs = value;
            }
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

        /// <summary>
        /// Casting to object sends a null argument through Equals(object), which returns false.
        /// </summary>
        public bool Equals(WebConfigLayout other)
        {
            return this.Equals((object)other);
        }

        /// <summary>
        /// Checks the base fields, then the tabs, then the name. The tabs arrays are handed to
        /// ObjectTools with an element predicate instead of a reference check.
        /// </summary>
        protected bool IsEquals(WebConfigLayout other)
        {
            return (base.IsEquals(other) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<WebConfigTab>(this._tabs, other._tabs, new global::update.Lib.Contracts.EqualsPredicate<WebConfigTab>(update.Lib.Contracts.ObjectTools.Equals<WebConfigTab>))) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<string>(this._name, other._name)));
        }

        public override bool Equals(object obj)
        {
            WebConfigLayout target = (obj as WebConfigLayout);
            return ((target != null) && this.IsEquals(target));
        }
        /// <summary>
        /// Sums the base hash with a tabs term that uses an element hash delegate and a name term.
        /// The addition wraps in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            return (((base.GetHashCode() + global::update.Lib.Contracts.ObjectTools.GetHashCode<WebConfigTab>(this._tabs, new global::update.Lib.Contracts.HashCoder<WebConfigTab>(update.Lib.Contracts.ObjectTools.GetHashCode<WebConfigTab>))) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._name)));
        }
        /// <summary>
        /// Afterwards both layouts refer to the same tabs array, so replacing an element through
        /// one is seen by the other.
        /// </summary>
        public void Apply(WebConfigLayout other)
        {
            base.Apply(other);
            this._tabs = other._tabs;
            this._name = other._name;
        }

        /// <summary>
        /// A null tabs array or name in other leaves the current value, so this method cannot clear
        /// either field. Clearing takes Apply.
        /// </summary>
        public void ApplyNonNulls(WebConfigLayout other)
        {
            base.ApplyNonNulls(other);
            if ((!object.Equals(other._tabs, null)))
            {
                this._tabs = other._tabs;
            }
            if ((!object.Equals(other._name, null)))
            {
                this._name = other._name;
            }
        }

        protected override object MakeClone()
        {
            return new WebConfigLayout(this);
        }

        /// <summary>
        /// Hides UnitBase.Clone with a typed result. The cast holds because MakeClone builds a
        /// WebConfigLayout.
        /// </summary>
        public new WebConfigLayout Clone()
        {
            return ((WebConfigLayout)(this.MakeClone()));
        }
    }
}
