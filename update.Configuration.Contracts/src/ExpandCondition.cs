namespace update.Configuration.Contracts
{
using System.Runtime.Serialization;
    
    [DataContract(Namespace="http://schema.vendor.example/eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class ExpandCondition : System.IEquatable<ExpandCondition>, System.ICloneable
    {
        
        private int _nr;
        
        private int _fieldId;
        
        private string _fieldValue;
        
        private string _compare;
        
        private string _alternateName;
        
        public ExpandCondition()
        {
        }
        
        public ExpandCondition(
                    int nr, 
                    int fieldId, 
                    string fieldValue, 
                    string compare, 
                    string alternateName)
        {
            this._nr = nr;
            this._fieldId = fieldId;
            this._fieldValue = fieldValue;
            this._compare = compare;
            this._alternateName = alternateName;
        }

        public ExpandCondition(ExpandCondition toClone)
        {
            this._nr = update.Lib.Contracts.ObjectTools.Clone(toClone._nr);
            this._fieldId = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldId);
            this._fieldValue = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldValue);
            this._compare = update.Lib.Contracts.ObjectTools.Clone(toClone._compare);
            this._alternateName = update.Lib.Contracts.ObjectTools.Clone(toClone._alternateName);
        }
        
        [DataMember()]
        public int Nr
        {
            get
            {
                return this._nr;
            }
            set
            {
                this._nr = value;
            }
        }
        
        [DataMember()]
        public int FieldId
        {
            get
            {
                return this._fieldId;
            }
            set
            {
                this._fieldId = value;
            }
        }
        
        [DataMember()]
        public string FieldValue
        {
            get
            {
                return this._fieldValue;
            }
            set
            {
                this._fieldValue = value;
            }
        }
        
        [DataMember()]
        public string Compare
        {
            get
            {
                return this._compare;
            }
            set
            {
                this._compare = value;
            }
        }
        
        [DataMember()]
        public string AlternateName
        {
            get
            {
                return this._alternateName;
            }
            set
            {
                this._alternateName = value;
            }
        }
        
        public bool Equals(ExpandCondition other)
        {
            return ((object)(this)).Equals(other);
        }
        
        protected bool IsEquals(ExpandCondition other)
        {
            return update.Lib.Contracts.ObjectTools.Equals(this._nr, other._nr)
                    && update.Lib.Contracts.ObjectTools.Equals(this._fieldId, other._fieldId)
                    && update.Lib.Contracts.ObjectTools.Equals(this._fieldValue, other._fieldValue)
                    && update.Lib.Contracts.ObjectTools.Equals(this._compare, other._compare)
                    && update.Lib.Contracts.ObjectTools.Equals(this._alternateName, other._alternateName);
        }
        
        public override bool Equals(object obj)
        {
            ExpandCondition tmp = (obj as ExpandCondition);
            return ((tmp != null) 
                        && this.IsEquals(tmp));
        }
        
        public override int GetHashCode()
        {
            return (update.Lib.Contracts.ObjectTools.GetHashCode(this._nr) 
                    + (update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldId) 
                    + (update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldValue) 
                    + (update.Lib.Contracts.ObjectTools.GetHashCode(this._compare) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._alternateName)))));
        }
        
        public void Apply(ExpandCondition other)
        {
            this._nr = other._nr;
            this._fieldId = other._fieldId;
            this._fieldValue = other._fieldValue;
            this._compare = other._compare;
            this._alternateName = other._alternateName;
        }
        
        public void ApplyNonNulls(ExpandCondition other)
        {
            this._nr = other._nr;
            this._fieldId = other._fieldId;
            if (!object.Equals(other._fieldValue, null))
            {
                this._fieldValue = other._fieldValue;
            }
            if (!object.Equals(other._compare, null))
            {
                this._compare = other._compare;
            }
            if (!object.Equals(other._alternateName, null))
            {
                this._alternateName = other._alternateName;
            }
        }
        
        protected virtual object MakeClone()
        {
            return new ExpandCondition(this);
        }

        public ExpandCondition Clone()
        {
            return ((ExpandCondition)(this.MakeClone()));
        }
        
        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
