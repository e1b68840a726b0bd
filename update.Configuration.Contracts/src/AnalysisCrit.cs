using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisCrit : System.IEquatable<AnalysisCrit>, System.ICloneable 
    {        
        private int _nr;
        
        private string _valueFrom;
        
        private string _valueTo;
        
        private string _critType;

        public AnalysisCrit()
        {
        }

        
        public AnalysisCrit(
                    int nr, 
                    string valueFrom, 
                    string valueTo, 
                    string critType)
        {
            this._nr = nr;
            this._valueFrom = valueFrom;
            this._valueTo = valueTo;
            this._critType = critType;
        }
        
        public AnalysisCrit(AnalysisCrit toClone)
        {
            this._nr = ObjectTools.Clone(toClone._nr);
            this._valueFrom = ObjectTools.Clone(toClone._valueFrom);
            this._valueTo = ObjectTools.Clone(toClone._valueTo);
            this._critType = ObjectTools.Clone(toClone._critType);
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
        public string ValueFrom
        {
            get
            {
                return this._valueFrom;
            }
            set
            {
                this._valueFrom = value;
            }
        }
        
        [DataMember()]
        public string ValueTo
        {
            get
            {
                return this._valueTo;
            }
            set
            {
                this._valueTo = value;
            }
        }
        
        [DataMember()]
        public string CritType
        {
            get
            {
                return this._critType;
            }
            set
            {
                this._critType = value;
            }
        }

        public bool Equals(AnalysisCrit other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(AnalysisCrit other)
        {
            return 
                ObjectTools.Equals(this._nr, other._nr) &&
                ObjectTools.Equals(this._valueFrom, other._valueFrom) &&
                ObjectTools.Equals(this._valueTo, other._valueTo) &&
                ObjectTools.Equals(this._critType, other._critType);
        }
        
        public override bool Equals(object obj)
        {      
            AnalysisCrit c = obj as AnalysisCrit;       
            return ((c != null) && this.IsEquals(c));      
        }
        
        
        public override int GetHashCode()
        {
            return 
                ObjectTools.GetHashCode(this._nr) +
                ObjectTools.GetHashCode(this._valueFrom) +
                ObjectTools.GetHashCode(this._valueTo) +
                ObjectTools.GetHashCode(this._critType);
        }

        
        public void Apply(AnalysisCrit other)
        {
            this._nr = other._nr;
            this._valueFrom = other._valueFrom;
            this._valueTo = other._valueTo;
            this._critType = other._critType;
        }
        
        public void ApplyNonNulls(AnalysisCrit other)
        {
            this._nr = other._nr;
            if (!object.Equals(other._valueFrom, null))
            {
                this._valueFrom = other._valueFrom;
            }
            if (!object.Equals(other._valueTo, null))
            {
                this._valueTo = other._valueTo;
            }
            if (!object.Equals(other._critType, null))
            {
                this._critType = other._critType;
            }
        }

        
        protected virtual object MakeClone()
        {
            return new AnalysisCrit(this);
        }
        
        public AnalysisCrit Clone()
        {
            return (AnalysisCrit)this.MakeClone();
        }

        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
