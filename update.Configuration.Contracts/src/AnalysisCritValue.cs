using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisCritValue : System.IEquatable<AnalysisCritValue>, System.ICloneable 
    {
        private AnalysisCrit[] _crits;
        
        private string _refValue;
        
        private string _subCategoryName;
        
        private AnalysisCategory _subCategory;
        
        private TextEntry _label;
        
        private int _nr;

        public AnalysisCritValue()
        {
        }

        
        public AnalysisCritValue(
                    TextEntry label, 
                    int nr, 
                    AnalysisCrit[] crits, 
                    string refValue, 
                    string subCategoryName, 
                    AnalysisCategory subCategory)
        {
            this._label = label;
            this._nr = nr;
            this._crits = crits;
            this._refValue = refValue;
            this._subCategoryName = subCategoryName;
            this._subCategory = subCategory;
        }
        
        public AnalysisCritValue(AnalysisCritValue toClone)
        {
            this._label = ObjectTools.Clone<TextEntry>(toClone._label);
            this._nr = ObjectTools.Clone(toClone._nr);
            this._crits = ObjectTools.Clone<AnalysisCrit>(toClone._crits, (a) => ObjectTools.Clone<AnalysisCrit>(a));
            this._refValue = ObjectTools.Clone(toClone._refValue);
            this._subCategoryName = ObjectTools.Clone(toClone._subCategoryName);
            this._subCategory = ObjectTools.Clone<AnalysisCategory>(toClone._subCategory);
        }
        
        [DataMember()]
        public TextEntry Label
        {
            get
            {
                return this._label;
            }
            set
            {
                this._label = value;
            }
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
        public AnalysisCrit[] Crits
        {
            get
            {
                return this._crits;
            }
            set
            {
                this._crits = value;
            }
        }
        
        [DataMember()]
        public string RefValue
        {
            get
            {
                return this._refValue;
            }
            set
            {
                this._refValue = value;
            }
        }
        
        [DataMember()]
        public string SubCategoryName
        {
            get
            {
                return this._subCategoryName;
            }
            set
            {
                this._subCategoryName = value;
            }
        }
        
        [DataMember()]
        public AnalysisCategory SubCategory
        {
            get
            {
                return this._subCategory;
            }
            set
            {
                this._subCategory = value;
            }
        }

        public bool Equals(AnalysisCritValue other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(AnalysisCritValue other)
        {
            return 
                ObjectTools.Equals(this._label, other._label) &&
                ObjectTools.Equals(this._nr, other._nr) &&
                ObjectTools.Equals(this._crits, other._crits, (a, b) => ObjectTools.Equals(a, b)) &&
                ObjectTools.Equals(this._refValue, other._refValue) &&
                ObjectTools.Equals(this._subCategoryName, other._subCategoryName) &&
                ObjectTools.Equals(this._subCategory, other._subCategory);
        }
        
        public override bool Equals(object obj)
        {      
            AnalysisCritValue c = obj as AnalysisCritValue;       
            return ((c != null) && this.IsEquals(c));      
        }
        
        
        public override int GetHashCode()
        {
            return 
                ObjectTools.GetHashCode(this._label) +
                ObjectTools.GetHashCode(this._nr) +
                ObjectTools.GetHashCode(this._crits, a => ObjectTools.GetHashCode(a)) +
                ObjectTools.GetHashCode(this._refValue) +
                ObjectTools.GetHashCode(this._subCategoryName) +
                ObjectTools.GetHashCode(this._subCategory);
        }

        
        public void Apply(AnalysisCritValue other)
        {
            this._label = other._label;
            this._nr = other._nr;
            this._crits = other._crits;
            this._refValue = other._refValue;
            this._subCategoryName = other._subCategoryName;
            this._subCategory = other._subCategory;
        }
        
        public void ApplyNonNulls(AnalysisCritValue other)
        {
            if (!object.Equals(other._label, null))
            {
                this._label = other._label;
            }
            this._nr = other._nr;
            if (!object.Equals(other._crits, null))
            {
                this._crits = other._crits;
            }
            if (!object.Equals(other._refValue, null))
            {
                this._refValue = other._refValue;
            }
            if (!object.Equals(other._subCategoryName, null))
            {
                this._subCategoryName = other._subCategoryName;
            }
            if (!object.Equals(other._subCategory, null))
            {
                this._subCategory = other._subCategory;
            }
        }

        
        protected virtual object MakeClone()
        {
            return new AnalysisCritValue(this);
        }
        
        public AnalysisCritValue Clone()
        {
            return (AnalysisCritValue)this.MakeClone();
        }

        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
