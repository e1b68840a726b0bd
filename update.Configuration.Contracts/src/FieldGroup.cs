#pragma warning disable 1591

namespace update.Configuration.Contracts {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;
    
    [GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.vendor.example/vendor.eight/data")]
    public class FieldGroup : UnitBase, System.IEquatable<FieldGroup> {
        
        private string _name;
        
        private FieldControl[] _controls;
        
        private FieldControl _defaultControl;
        
        private string _description;
        public FieldGroup() {
        }
        
        public FieldGroup(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, FieldControl[] controls, FieldControl defaultControl, string description) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId) {
            this._name = name;
            this._controls = controls;
            this._defaultControl = defaultControl;
            this._description = description;
        }
        
        public FieldGroup(FieldGroup toClone) : base(toClone) {
            this._name = ObjectTools.Clone(toClone._name);
            this._controls = ObjectTools.Clone<FieldControl>(toClone._controls, ObjectTools.Clone<FieldControl>);
            this._defaultControl = ObjectTools.Clone(toClone._defaultControl);
            this._description = ObjectTools.Clone(toClone._description);
        }
    
        
        [DataMember]
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }

        [DataMember]
        public FieldControl[] Controls {
            get {
                return this._controls;
            }
            set {
                this._controls = value;
            }
        }

        [DataMember]
        public FieldControl DefaultControl {
            get {
                return this._defaultControl;
            }
            set {
                this._defaultControl = value;
            }
        }

        [DataMember]
        public string Description {
            get {
                return this._description;
            }
            set {
                this._description = value;
            }
        }
        
        public bool Equals(FieldGroup other) {
            return Equals((object)other);
        }

        protected bool IsEquals(FieldGroup other) {
            return base.IsEquals(other)
                && ObjectTools.Equals(this._name, other._name)
                && ObjectTools.Equals(this._controls, other._controls, ObjectTools.Equals<FieldControl>)
                && ObjectTools.Equals(this._defaultControl, other._defaultControl)
                && ObjectTools.Equals(this._description, other._description)
                ;
        }

        public override bool Equals(object obj) {
            FieldGroup that = obj as FieldGroup;
            return that != null && IsEquals(that);
        }

        public override int GetHashCode() {
            return base.GetHashCode()
				+ ObjectTools.GetHashCode(this._name)
				+ ObjectTools.GetHashCode(this._controls, ObjectTools.GetHashCode<FieldControl>)
				+ ObjectTools.GetHashCode(this._defaultControl)
				+ ObjectTools.GetHashCode(this._description)
				;
        }

        public void Apply(FieldGroup other) {
			base.Apply(other);
            this._name = other._name;
            this._controls = other._controls;
            this._defaultControl = other._defaultControl;
            this._description = other._description;
        }

        public void ApplyNonNulls(FieldGroup other) {
			base.ApplyNonNulls(other);
            if (!Equals(other._name, null)) {
                this._name = other._name;
            }
            if (!Equals(other._controls, null)) {
                this._controls = other._controls;
            }
            if (!Equals(other._defaultControl, null)) {
                this._defaultControl = other._defaultControl;
            }
            if (!Equals(other._description, null)) {
                this._description = other._description;
            }
        }

        protected override object MakeClone() {
            return new FieldGroup(this);
        }

        new public FieldGroup Clone() {
            return (FieldGroup) MakeClone();
        }
    }
}

#pragma warning restore 1591
