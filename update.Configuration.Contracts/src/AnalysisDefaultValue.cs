using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisDefaultValue : System.IEquatable<AnalysisDefaultValue>, System.ICloneable 
    {
        private int _tableId = -1;
        
        private string _type;
        
        private int _fieldId;
        
        private string _valueName;
        
        private string _categoryName;

        public AnalysisDefaultValue()
        {
        }

        
        public AnalysisDefaultValue(
                    int tableId, 
                    string type, 
                    int fieldId, 
                    string valueName, 
                    string categoryName)
        {
            this._tableId = tableId;
            this._type = type;
            this._fieldId = fieldId;
            this._valueName = valueName;
            this._categoryName = categoryName;
        }
        
        public AnalysisDefaultValue(AnalysisDefaultValue toClone)
        {
            this._tableId = ObjectTools.Clone(toClone._tableId);
            this._type = ObjectTools.Clone(toClone._type);
            this._fieldId = ObjectTools.Clone(toClone._fieldId);
            this._valueName = ObjectTools.Clone(toClone._valueName);
            this._categoryName = ObjectTools.Clone(toClone._categoryName);
        }
        
        [DataMember()]
        public int TableId
        {
            get
            {
                return this._tableId;
            }
            set
            {
                this._tableId = value;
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
        public string ValueName
        {
            get
            {
                return this._valueName;
            }
            set
            {
                this._valueName = value;
            }
        }
        
        [DataMember()]
        public string CategoryName
        {
            get
            {
                return this._categoryName;
            }
            set
            {
                this._categoryName = value;
            }
        }

        public bool Equals(AnalysisDefaultValue other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(AnalysisDefaultValue other)
        {
            return 
                ObjectTools.Equals(this._tableId, other._tableId) &&
                ObjectTools.Equals(this._type, other._type) &&
                ObjectTools.Equals(this._fieldId, other._fieldId) &&
                ObjectTools.Equals(this._valueName, other._valueName) &&
                ObjectTools.Equals(this._categoryName, other._categoryName);
        }
        
        public override bool Equals(object obj)
        {      
            AnalysisDefaultValue c = obj as AnalysisDefaultValue;       
            return ((c != null) && this.IsEquals(c));      
        }
        
        
        public override int GetHashCode()
        {
            return 
                ObjectTools.GetHashCode(this._tableId) +
                ObjectTools.GetHashCode(this._type) +
                ObjectTools.GetHashCode(this._fieldId) +
                ObjectTools.GetHashCode(this._valueName) +
                ObjectTools.GetHashCode(this._categoryName);
        }

        
        public void Apply(AnalysisDefaultValue other)
        {
            this._tableId = other._tableId;
            this._type = other._type;
            this._fieldId = other._fieldId;
            this._valueName = other._valueName;
            this._categoryName = other._categoryName;
        }
        
        public void ApplyNonNulls(AnalysisDefaultValue other)
        {
            this._tableId = other._tableId;
            if (!object.Equals(other._type, null))
            {
                this._type = other._type;
            }
            this._fieldId = other._fieldId;
            if (!object.Equals(other._valueName, null))
            {
                this._valueName = other._valueName;
            }
            if (!object.Equals(other._categoryName, null))
            {
                this._categoryName = other._categoryName;
            }
        }

        
        protected virtual object MakeClone()
        {
            return new AnalysisDefaultValue(this);
        }
        
        public AnalysisDefaultValue Clone()
        {
            return (AnalysisDefaultValue)this.MakeClone();
        }

        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
