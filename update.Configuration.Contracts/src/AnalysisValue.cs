using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisValue : System.IEquatable<AnalysisValue>, System.ICloneable 
    {        
        private int _id;
        
        private string _name;
        
        private string _type;
        
        private string _formula;
        
        private TextEntry _label;
        
        private string _fixedStatType;
        
        private string _options;

        public AnalysisValue()
        {
        }

        
        public AnalysisValue(
                    int id, 
                    string name, 
                    string type, 
                    string formula, 
                    TextEntry label, 
                    string fixedStatType, 
                    string options)
        {
            this._id = id;
            this._name = name;
            this._type = type;
            this._formula = formula;
            this._label = label;
            this._fixedStatType = fixedStatType;
            this._options = options;
        }
        
        public AnalysisValue(AnalysisValue toClone)
        {
            this._id = ObjectTools.Clone(toClone._id);
            this._name = ObjectTools.Clone(toClone._name);
            this._type = ObjectTools.Clone(toClone._type);
            this._formula = ObjectTools.Clone(toClone._formula);
            this._label = ObjectTools.Clone<TextEntry>(toClone._label);
            this._fixedStatType = ObjectTools.Clone(toClone._fixedStatType);
            this._options = ObjectTools.Clone(toClone._options);
        }
        
        [DataMember()]
        public int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
        
        [DataMember()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        
        [DataMember()]
        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        
        [DataMember()]
        public string Formula
        {
            get
            {
                return this._formula;
            }
            set
            {
                this._formula = value;
            }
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
        public string FixedStatType
        {
            get
            {
                return this._fixedStatType;
            }
            set
            {
                this._fixedStatType = value;
            }
        }
        
        [DataMember()]
        public string Options
        {
            get
            {
                return this._options;
            }
            set
            {
                this._options = value;
            }
        }

        public bool Equals(AnalysisValue other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(AnalysisValue other)
        {
            return 
                ObjectTools.Equals(this._id, other._id) &&
                ObjectTools.Equals(this._name, other._name) &&
                ObjectTools.Equals(this._type, other._type) &&
                ObjectTools.Equals(this._formula, other._formula) &&
                ObjectTools.Equals(this._label, other._label) &&
                ObjectTools.Equals(this._fixedStatType, other._fixedStatType) &&
                ObjectTools.Equals(this._options, other._options);
        }
        
        public override bool Equals(object obj)
        {      
            AnalysisValue c = obj as AnalysisValue;       
            return ((c != null) && this.IsEquals(c));      
        }
        
        
        public override int GetHashCode()
        {
            return 
                ObjectTools.GetHashCode(this._id) +
                ObjectTools.GetHashCode(this._name) +
                ObjectTools.GetHashCode(this._type) +
                ObjectTools.GetHashCode(this._formula) +
                ObjectTools.GetHashCode(this._label) +
                ObjectTools.GetHashCode(this._fixedStatType) +
                ObjectTools.GetHashCode(this._options);
        }

        
        public void Apply(AnalysisValue other)
        {
            this._id = other._id;
            this._name = other._name;
            this._type = other._type;
            this._formula = other._formula;
            this._label = other._label;
            this._fixedStatType = other._fixedStatType;
            this._options = other._options;
        }
        
        public void ApplyNonNulls(AnalysisValue other)
        {
            this._id = other._id;
            if (!object.Equals(other._name, null))
            {
                this._name = other._name;
            }
            if (!object.Equals(other._type, null))
            {
                this._type = other._type;
            }
            if (!object.Equals(other._formula, null))
            {
                this._formula = other._formula;
            }
            if (!object.Equals(other._label, null))
            {
                this._label = other._label;
            }
            if (!object.Equals(other._fixedStatType, null))
            {
                this._fixedStatType = other._fixedStatType;
            }
            if (!object.Equals(other._options, null))
            {
                this._options = other._options;
            }
        }

        
        protected virtual object MakeClone()
        {
            return new AnalysisValue(this);
        }
        
        public AnalysisValue Clone()
        {
            return (AnalysisValue)this.MakeClone();
        }

        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
