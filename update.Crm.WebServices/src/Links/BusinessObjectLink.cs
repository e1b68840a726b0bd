#pragma warning disable 1591

namespace update.Crm.WebServices.Links {
    
    
    /// <summary>
    /// Diese Klasse repräsentiert einen Link auf ein Business Objekt. Der Link
    /// besteht aus der Angabe der UID des Business Objektes und der Definition
    /// der Bedeutung des Links (LinkName).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class BusinessObjectLink : global::System.IEquatable<BusinessObjectLink>, global::System.ICloneable {
        
        /// <summary>
        /// Can be null. Then it adds 0 to the hash, and equality still holds against another null.
        /// </summary>
        private global::update.Crm.Contracts.RecordUid _uid;
        private string _linkName;
        
        /// <summary>
        /// Es wird ein Standard-Konstruktor unterstützt.
        /// </summary>
        public BusinessObjectLink() {
        }
        
        /// <summary>
        /// Es wird ein parametrierter Contructor unterstützt.
        /// </summary>
        public BusinessObjectLink(update.Crm.Contracts.RecordUid uid, string linkName) {
            // The constructor stores the given references as they are. Only the copy constructor
            // clones.
            this._uid = uid;
            this._linkName = linkName;
        }
        
        /// <summary>
        /// Es werden die gültigen Daten von <see cref="BusinessObjectLink"/> aus einer anderen Instanz übernommen.
        /// </summary>
        public BusinessObjectLink(BusinessObjectLink toClone) {
            // Copies each member through ObjectTools.Clone, so the new link can be changed without
            // touching toClone. A null toClone throws a NullReferenceException here.
            this._uid = update.Lib.Contracts.ObjectTools.@Clone(toClone._uid);
            this._linkName = update.Lib.Contracts.ObjectTools.@Clone( toClone._linkName);
        }
        
        /// <summary>
        /// UID der logischen Eigenschaft
        /// Gibt die UID der logischen Eigenschaft an, auf die der Link zeigt.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public update.Crm.Contracts.RecordUid Uid {
            get {
                return this._uid;
            }
            set {
                this._uid = value;
            }
        }
        
        /// <summary>
        /// Name des Links
        /// Name/Bedeutung des Links
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkName {
            get {
                return this._linkName;
            }
            set {
                this._linkName = value;
            }
        }
        
        /// <summary>
        /// Vergleich für <see cref="BusinessObjectLink"/> Instanzen.
        /// </summary>
        public bool Equals(BusinessObjectLink other) {
            // Goes through the virtual Equals(object), so a subclass override decides equality
            // even when called through this typed overload. A null other returns false.
            return Equals((object)other);
        }
        
        /// <summary>
        /// Vergleicht Instanzen auf Gleichheit. Der Zugriff auf dieses Member ist aus Geschwisterklassen 
        /// möglich. Um die Gleichheit zu prüfen, benutzen Sie das eigentliche Equals(...) Member.
        /// </summary>
        protected bool IsEquals(BusinessObjectLink other) {
            // Does not check other for null. Callers must pass a non-null instance, as
            // Equals(object) does.
            return (global::update.Lib.Contracts.ObjectTools.@Equals(this._uid, other._uid) && global::update.Lib.Contracts.ObjectTools.@Equals(this._linkName, other._linkName));
        }
        
        /// <summary>
        /// Vergleichbedingung für <typeparam name="BusinessObjectLink"/> Instanzen.
        /// </summary>
        /// <param name="obj">Vergleichspartner.</param>
        public override bool Equals(object obj) {
            // The "as" cast gives null for null and for unrelated types, so both compare unequal
            // instead of throwing.
            BusinessObjectLink temp = (obj as BusinessObjectLink);
            return ((temp != null) && this.IsEquals(temp));
        }
        
        /// <summary>
        /// Berechnet den Hash Code für die Kompatibilitätsbereichkeit zu Wörterbüchern
        /// </summary>
        public override int GetHashCode() {
            // Adds the member hashes, so equal links always give equal hashes. Swapped values hash
            // the same but are not equal.
            return (global::update.Lib.Contracts.ObjectTools.@GetHashCode(this._uid) + global::update.Lib.Contracts.ObjectTools.@GetHashCode(this._linkName));
        }

        /// <summary>
        /// Überträgt alle Member des anderen Objektes
        /// </summary>
        public void Apply(BusinessObjectLink other)
        {
            // Copies references only. Unlike the copy constructor, this link and other then share
            // the same Uid instance.
            this._uid = other._uid;
            this._linkName = other._linkName;
        }
        
        /// <summary>
        /// Überträgt alle nicht null Member des anderen Objektes
        /// </summary>
        public void ApplyNonNulls(BusinessObjectLink other)
        {
            // A null member in other never overwrites this one, so this method can't clear a
            // field. Use Apply for that.
            if (!object.Equals(other._uid, null))
            {
                this._uid = other._uid;
            }
            if (!object.Equals(other._linkName, null))
            {
                this._linkName = other._linkName;
            }
        }

        /// <summary>
        /// Diese Methode klont die aktuelle Instanz.
        /// </summary>
        protected virtual object MakeClone() {
            // Virtual, so Clone and ICloneable.Clone return the runtime type once a subclass
            // overrides it.
            return new BusinessObjectLink(this);
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        public BusinessObjectLink Clone() {
            // The cast is valid only while every override returns this type or a subclass of it.
            return ((BusinessObjectLink)(MakeClone()));
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        object global::System.ICloneable.Clone() {
            // Explicit implementation for ICloneable callers. It shares the same MakeClone path,
            // so both clone routes behave alike.
            return MakeClone();
        }
    }
}

#pragma warning restore 1591
