using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisCategory : UnitBase, System.IEquatable<AnalysisCategory> 
    {        
        private TextEntry _categoryLabel;
        
        private int _otherMode;
        
        private string _roll;
        
        private TextEntry _otherLabel;
        
        private bool _multiValue;
        
        private AnalysisCritValue[] _values;

        public AnalysisCategory()
        {
        }

        public AnalysisCategory(AnalysisCategory toClone) : 
                base(toClone)
        {
            this._categoryLabel = ObjectTools.Clone<TextEntry>(toClone._categoryLabel);
            this._otherMode = ObjectTools.Clone(toClone._otherMode);
            this._roll = ObjectTools.Clone(toClone._roll);
            this._otherLabel = ObjectTools.Clone<TextEntry>(toClone._otherLabel);
            this._multiValue = ObjectTools.Clone(toClone._multiValue);
            this._values = ObjectTools.Clone<AnalysisCritValue>(toClone._values, (a) => ObjectTools.Clone<AnalysisCritValue>(a));
        }
        
        [DataMember()]
        public TextEntry CategoryLabel
        {
            get
            {
                return this._categoryLabel;
            }
            set
            {
                this._categoryLabel = value;
            }
        }
        
        [DataMember()]
        public int OtherMode
        {
            get
            {
                return this._otherMode;
            }
            set
            {
                this._otherMode = value;
            }
        }
        
        [DataMember()]
        public string Roll
        {
            get
            {
                return this._roll;
            }
            set
            {
                this._roll = value;
            }
        }
        
        [DataMember()]
        public TextEntry OtherLabel
        {
            get
            {
                return this._otherLabel;
            }
            set
            {
                this._otherLabel = value;
            }
        }
        
        [DataMember()]
        public bool MultiValue
        {
            get
            {
                return this._multiValue;
            }
            set
            {
                this._multiValue = value;
            }
        }
        
        [DataMember()]
        public AnalysisCritValue[] Values
        {
            get
            {
                return this._values;
            }
            set
            {
                this._values = value;
            }
        }

        public bool Equals(AnalysisCategory other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(AnalysisCategory other)
        {
            return 
                base.IsEquals(other) &&
                ObjectTools.Equals(this._categoryLabel, other._categoryLabel) &&
                ObjectTools.Equals(this._otherMode, other._otherMode) &&
                ObjectTools.Equals(this._roll, other._roll) &&
                ObjectTools.Equals(this._otherLabel, other._otherLabel) &&
                ObjectTools.Equals(this._multiValue, other._multiValue) &&
                ObjectTools.Equals(this._values, other._values, (a, b) => ObjectTools.Equals(a, b));
        }
        
        public override bool Equals(object obj)
        {      
            AnalysisCategory c = obj as AnalysisCategory;       
            return ((c != null) && this.IsEquals(c));      
        }
        
        
        public override int GetHashCode()
        {
            return 
                base.GetHashCode() +
                ObjectTools.GetHashCode(this._categoryLabel) +
                ObjectTools.GetHashCode(this._otherMode) +
                ObjectTools.GetHashCode(this._roll) +
                ObjectTools.GetHashCode(this._otherLabel) +
                ObjectTools.GetHashCode(this._multiValue) +
                ObjectTools.GetHashCode(this._values, a => ObjectTools.GetHashCode(a));
        }

        
        public void Apply(AnalysisCategory other)
        {
            base.Apply(other);
            this._categoryLabel = other._categoryLabel;
            this._otherMode = other._otherMode;
            this._roll = other._roll;
            this._otherLabel = other._otherLabel;
            this._multiValue = other._multiValue;
            this._values = other._values;
        }
        
        public void ApplyNonNulls(AnalysisCategory other)
        {
            base.ApplyNonNulls(other);
            if (!object.Equals(other._categoryLabel, null))
            {
                this._categoryLabel = other._categoryLabel;
            }
            this._otherMode = other._otherMode;
            if (!object.Equals(other._roll, null))
            {
                this._roll = other._roll;
            }
            if (!object.Equals(other._otherLabel, null))
            {
                this._otherLabel = other._otherLabel;
            }
            this._multiValue = other._multiValue;
            if (!object.Equals(other._values, null))
            {
                this._values = other._values;
            }
        }

        
        protected override object MakeClone()
        {
            return new AnalysisCategory(this);
        }
        
        public new AnalysisCategory Clone()
        {
            return (AnalysisCategory)this.MakeClone();
        }
    }
}
