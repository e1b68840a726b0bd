#pragma warning disable 1591

namespace update.Crm.WebServices.Filters {
    
    /// <summary>
    /// DataContractSerializer needs these known types to read a subclass from a member declared as
    /// FilterValue, such as LValue and RValue. A new value kind must be listed here too.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(ConstantFilterValue))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(NamedFieldFilterValue))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(FieldIdFilterValue))]
    [global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConstantFilterValue))]
    [global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(NamedFieldFilterValue))]
    [global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(FieldIdFilterValue))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class FilterValue : global::System.IEquatable<FilterValue>, global::System.ICloneable {
        
        /// <summary>
        /// Es wird ein Standard-Konstruktor unterstützt.
        /// </summary>
        public FilterValue() {
        }
        
        /// <summary>
        /// Es wird ein parametrierter Contructor unterstützt.
        /// </summary>
        public FilterValue(FilterValue toClone) {
        }
        
        /// <summary>
        /// Vergleich für <see cref="FilterValue"/> Instanzen.
        /// </summary>
        public bool Equals(FilterValue other) {
            // Goes through the virtual Equals(object), so subclass overrides decide the result.
            return Equals((object)other);
        }
        
        /// <summary>
        /// Vergleicht Instanzen auf Gleichheit. Der Zugriff auf dieses Member ist aus Geschwisterklassen 
        /// möglich. Um die Gleichheit zu prüfen, benutzen Sie das eigentliche Equals(...) Member.
        /// </summary>
        protected bool IsEquals(FilterValue other) {
            // The base type has no data, so it adds nothing to a subclass comparison. Subclasses
            // chain to it with base.IsEquals.
            return true;
        }
        
        /// <summary>
        /// Vergleichbedingung für <typeparam name="FilterValue"/> Instanzen.
        /// </summary>
        /// <param name="obj">Vergleichspartner.</param>
        public override bool Equals(object obj) {
            // True for any FilterValue instance. Subclasses override this to compare type and
            // data.
            return (obj is FilterValue);
        }
        
        /// <summary>
        /// Berechnet den Hash Code für die Kompatibilitätsbereichkeit zu Wörterbüchern
        /// </summary>
        public override int GetHashCode() {
            // This is a constant per type. Subclasses add it to their member hashes, so it shifts
            // every hash by the same amount.
            return typeof(FilterValue).GetHashCode();
        }

        /// <summary>
        /// Überträgt alle Member des anderen Objektes
        /// </summary>
        public void Apply(FilterValue other)
        {
        }
        
        /// <summary>
        /// Überträgt alle nicht null Member des anderen Objektes
        /// </summary>
        public void ApplyNonNulls(FilterValue other)
        {
        }

        /// <summary>
        /// Diese Methode klont die aktuelle Instanz.
        /// </summary>
        protected virtual object MakeClone() {
            // Subclasses override this so Clone keeps their runtime type and data.
            return new FilterValue(this);
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        public FilterValue Clone() {
            // The cast holds as long as each override returns an instance of its own type.
            return ((FilterValue)(MakeClone()));
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        object global::System.ICloneable.Clone() {
            // ICloneable entry point. It uses the same virtual MakeClone as Clone().
            return MakeClone();
        }
    }
    
    /// <summary>
    /// A comparison operand that holds a literal value as a string.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class ConstantFilterValue : FilterValue, global::System.IEquatable<ConstantFilterValue> {
        
        /// <summary>
        /// Can be null. Equality and hashing both accept null.
        /// </summary>
        private string _value;
        
        /// <summary>
        /// Es wird ein Standard-Konstruktor unterstützt.
        /// </summary>
        public ConstantFilterValue() {
        }
        
        /// <summary>
        /// Es wird ein parametrierter Contructor unterstützt.
        /// </summary>
        public ConstantFilterValue(string value) {
            // Stores the string as given.
            this._value = value;
        }
        
        /// <summary>
        /// Es werden die gültigen Daten von <see cref="ConstantFilterValue"/> aus einer anderen Instanz übernommen.
        /// </summary>
        public ConstantFilterValue(ConstantFilterValue toClone) : 
                base(toClone) {
            // The base call runs first. A null toClone throws.
            this._value = update.Lib.Contracts.ObjectTools.@Clone( toClone._value);
        }
        
        /// <summary>
        /// Value
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }
        
        /// <summary>
        /// Vergleich für <see cref="ConstantFilterValue"/> Instanzen.
        /// </summary>
        public bool Equals(ConstantFilterValue other) {
            // Routed through Equals(object) so the typed and untyped overloads always agree.
            return Equals((object)other);
        }
        
        /// <summary>
        /// Vergleicht Instanzen auf Gleichheit. Der Zugriff auf dieses Member ist aus Geschwisterklassen 
        /// möglich. Um die Gleichheit zu prüfen, benutzen Sie das eigentliche Equals(...) Member.
        /// </summary>
        protected bool IsEquals(ConstantFilterValue other) {
            // The "as" cast in Equals(object) means only instances of this type or a subclass get
            // here.
            return (base.IsEquals(other) && update.Lib.Contracts.ObjectTools.@Equals(this._value, other._value));
        }
        
        /// <summary>
        /// Vergleichbedingung für <typeparam name="ConstantFilterValue"/> Instanzen.
        /// </summary>
        /// <param name="obj">Vergleichspartner.</param>
        public override bool Equals(object obj) {
            // Any other FilterValue subclass, or null, yields false.
            ConstantFilterValue temp = (obj as ConstantFilterValue);
            return ((temp != null) && this.IsEquals(temp));
        }
        
        /// <summary>
        /// Berechnet den Hash Code für die Kompatibilitätsbereichkeit zu Wörterbüchern
        /// </summary>
        public override int GetHashCode() {
            // Keeps the rule that equal values give equal hashes: the base constant plus the value
            // hash.
            return (base.GetHashCode() + update.Lib.Contracts.ObjectTools.@GetHashCode(this._value));
        }

        /// <summary>
        /// Überträgt alle Member des anderen Objektes
        /// </summary>
        public void Apply(ConstantFilterValue other)
        {
            // The base does nothing today. The call keeps the chain intact if the base ever gains
            // members.
            base.Apply(other);
            this._value = other._value;
        }
        
        /// <summary>
        /// Überträgt alle nicht null Member des anderen Objektes
        /// </summary>
        public void ApplyNonNulls(ConstantFilterValue other)
        {
            base.ApplyNonNulls(other);
            // A null Value in other leaves this one unchanged.
            if (!object.Equals(other._value, null))
            {
                this._value = other._value;
            }
        }

        /// <summary>
        /// Diese Methode klont die aktuelle Instanz.
        /// </summary>
        protected override object MakeClone() {
            // Overrides the base so that a clone made through a FilterValue reference is still a
            // ConstantFilterValue.
            return new ConstantFilterValue(this);
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        public new ConstantFilterValue Clone() {
            // "new" hides the base Clone only to return the derived type. The virtual MakeClone
            // does the real work either way.
            return ((ConstantFilterValue)(MakeClone()));
        }
    }
    
    /// <summary>
    /// A comparison operand that refers to a field by its numeric ID.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class FieldIdFilterValue : FilterValue, global::System.IEquatable<FieldIdFilterValue> {
        
        /// <summary>
        /// Defaults to 0 when it is not set or not sent.
        /// </summary>
        private int _fieldId;
        
        /// <summary>
        /// Es wird ein Standard-Konstruktor unterstützt.
        /// </summary>
        public FieldIdFilterValue() {
        }
        
        /// <summary>
        /// Es wird ein parametrierter Contructor unterstützt.
        /// </summary>
        public FieldIdFilterValue(int fieldId) {
            this._fieldId = fieldId;
        }
        
        /// <summary>
        /// Es werden die gültigen Daten von <see cref="FieldIdFilterValue"/> aus einer anderen Instanz übernommen.
        /// </summary>
        public FieldIdFilterValue(FieldIdFilterValue toClone) : 
                base(toClone) {
            // An int copies by value, so this is a plain copy.
            this._fieldId = update.Lib.Contracts.ObjectTools.@Clone( toClone._fieldId);
        }
        
        /// <summary>
        /// FieldId
        /// </summary>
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
        /// Vergleich für <see cref="FieldIdFilterValue"/> Instanzen.
        /// </summary>
        public bool Equals(FieldIdFilterValue other) {
            return Equals((object)other);
        }
        
        /// <summary>
        /// Vergleicht Instanzen auf Gleichheit. Der Zugriff auf dieses Member ist aus Geschwisterklassen 
        /// möglich. Um die Gleichheit zu prüfen, benutzen Sie das eigentliche Equals(...) Member.
        /// </summary>
        protected bool IsEquals(FieldIdFilterValue other) {
            // The field IDs are compared by value.
            return (base.IsEquals(other) && update.Lib.Contracts.ObjectTools.@Equals(this._fieldId, other._fieldId));
        }
        
        /// <summary>
        /// Vergleichbedingung für <typeparam name="FieldIdFilterValue"/> Instanzen.
        /// </summary>
        /// <param name="obj">Vergleichspartner.</param>
        public override bool Equals(object obj) {
            // Only a FieldIdFilterValue can be equal. The same number in another value kind is
            // not.
            FieldIdFilterValue temp = (obj as FieldIdFilterValue);
            return ((temp != null) && this.IsEquals(temp));
        }
        
        /// <summary>
        /// Berechnet den Hash Code für die Kompatibilitätsbereichkeit zu Wörterbüchern
        /// </summary>
        public override int GetHashCode() {
            // The base constant plus the ID hash.
            return (base.GetHashCode() + update.Lib.Contracts.ObjectTools.@GetHashCode(this._fieldId));
        }

        /// <summary>
        /// Überträgt alle Member des anderen Objektes
        /// </summary>
        public void Apply(FieldIdFilterValue other)
        {
            base.Apply(other);
            this._fieldId = other._fieldId;
        }
        
        /// <summary>
        /// Überträgt alle nicht null Member des anderen Objektes
        /// </summary>
        public void ApplyNonNulls(FieldIdFilterValue other)
        {
            base.ApplyNonNulls(other);
            // There is no null check here because an int is never null. The ID is always copied,
            // and that includes 0.
            this._fieldId = other._fieldId;
        }

        /// <summary>
        /// Diese Methode klont die aktuelle Instanz.
        /// </summary>
        protected override object MakeClone() {
            // Keeps the runtime type when cloning through a base reference.
            return new FieldIdFilterValue(this);
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        public new FieldIdFilterValue Clone() {
            return ((FieldIdFilterValue)(MakeClone()));
        }
    }
    
    /// <summary>
    /// A comparison operand that refers to a field by name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class NamedFieldFilterValue : FilterValue, global::System.IEquatable<NamedFieldFilterValue> {
        
        /// <summary>
        /// Can be null. A null name compares equal only to another null name.
        /// </summary>
        private string _fieldName;
        
        /// <summary>
        /// Es wird ein Standard-Konstruktor unterstützt.
        /// </summary>
        public NamedFieldFilterValue() {
        }
        
        /// <summary>
        /// Es wird ein parametrierter Contructor unterstützt.
        /// </summary>
        public NamedFieldFilterValue(string fieldName) {
            this._fieldName = fieldName;
        }
        
        /// <summary>
        /// Es werden die gültigen Daten von <see cref="NamedFieldFilterValue"/> aus einer anderen Instanz übernommen.
        /// </summary>
        public NamedFieldFilterValue(NamedFieldFilterValue toClone) : 
                base(toClone) {
            // Cloned through ObjectTools, so the copy does not depend on toClone afterwards.
            this._fieldName = update.Lib.Contracts.ObjectTools.@Clone( toClone._fieldName);
        }
        
        /// <summary>
        /// FieldName
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldName {
            get {
                return this._fieldName;
            }
            set {
                this._fieldName = value;
            }
        }

        /// <summary>
        /// Vergleich für <see cref="NamedFieldFilterValue"/> Instanzen.
        /// </summary>
        public bool Equals(NamedFieldFilterValue other) {
            return Equals((object)other);
        }
        
        /// <summary>
        /// Vergleicht Instanzen auf Gleichheit. Der Zugriff auf dieses Member ist aus Geschwisterklassen 
        /// möglich. Um die Gleichheit zu prüfen, benutzen Sie das eigentliche Equals(...) Member.
        /// </summary>
        protected bool IsEquals(NamedFieldFilterValue other) {
            // Field names are compared through ObjectTools.Equals.
            return (base.IsEquals(other) && update.Lib.Contracts.ObjectTools.@Equals(this._fieldName, other._fieldName));
        }
        
        /// <summary>
        /// Vergleichbedingung für <typeparam name="NamedFieldFilterValue"/> Instanzen.
        /// </summary>
        /// <param name="obj">Vergleichspartner.</param>
        public override bool Equals(object obj) {
            // A ConstantFilterValue with the same string is still not equal, because the cast
            // fails.
            NamedFieldFilterValue temp = (obj as NamedFieldFilterValue);
            return ((temp != null) && this.IsEquals(temp));
        }
        
        /// <summary>
        /// Berechnet den Hash Code für die Kompatibilitätsbereichkeit zu Wörterbüchern
        /// </summary>
        public override int GetHashCode() {
            // The base constant plus the name hash.
            return (base.GetHashCode() + update.Lib.Contracts.ObjectTools.@GetHashCode(this._fieldName));
        }

        /// <summary>
        /// Überträgt alle Member des anderen Objektes
        /// </summary>
        public void Apply(NamedFieldFilterValue other)
        {
            base.Apply(other);
            this._fieldName = other._fieldName;
        }
        
        /// <summary>
        /// Überträgt alle nicht null Member des anderen Objektes
        /// </summary>
        public void ApplyNonNulls(NamedFieldFilterValue other)
        {
            base.ApplyNonNulls(other);
            // A null name in other keeps the current name.
            if (!object.Equals(other._fieldName, null))
            {
                this._fieldName = other._fieldName;
            }
        }

        /// <summary>
        /// Diese Methode klont die aktuelle Instanz.
        /// </summary>
        protected override object MakeClone() {
            // Keeps the runtime type when cloning through a base reference.
            return new NamedFieldFilterValue(this);
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        public new NamedFieldFilterValue Clone() {
            return ((NamedFieldFilterValue)(MakeClone()));
        }
    }
}

#pragma warning restore 1591
