using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisField : System.IEquatable<AnalysisField>, System.ICloneable 
    {        
        private int _fieldId;
        
        private string _defaultStart;
        
        private string _defaultEnd;
        
        private int _flags;
        
        private int _slices;
        
        private int _listColNr;
        
        private int _listWidth;
        
        private string _options;
        
        private string _categoryName;
        
        private AnalysisCategory _category;

        public AnalysisField()
        {
        }

        
        public AnalysisField(
                    int fieldId, 
                    string defaultStart, 
                    string defaultEnd, 
                    int flags, 
                    int slices, 
                    int listColNr, 
                    int listWidth, 
                    string options, 
                    string categoryName, 
                    AnalysisCategory category)
        {
            this._fieldId = fieldId;
            this._defaultStart = defaultStart;
            this._defaultEnd = defaultEnd;
            this._flags = flags;
            this._slices = slices;
            this._listColNr = listColNr;
            this._listWidth = listWidth;
            this._options = options;
            this._categoryName = categoryName;
            this._category = category;
        }
        
        public AnalysisField(AnalysisField toClone)
        {
            this._fieldId = ObjectTools.Clone(toClone._fieldId);
            this._defaultStart = ObjectTools.Clone(toClone._defaultStart);
            this._defaultEnd = ObjectTools.Clone(toClone._defaultEnd);
            this._flags = ObjectTools.Clone(toClone._flags);
            this._slices = ObjectTools.Clone(toClone._slices);
            this._listColNr = ObjectTools.Clone(toClone._listColNr);
            this._listWidth = ObjectTools.Clone(toClone._listWidth);
            this._options = ObjectTools.Clone(toClone._options);
            this._categoryName = ObjectTools.Clone(toClone._categoryName);
            this._category = ObjectTools.Clone<AnalysisCategory>(toClone._category);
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
        public string DefaultStart
        {
            get
            {
                return this._defaultStart;
            }
            set
            {
                this._defaultStart = value;
            }
        }
        
        [DataMember()]
        public string DefaultEnd
        {
            get
            {
                return this._defaultEnd;
            }
            set
            {
                this._defaultEnd = value;
            }
        }
        
        [DataMember()]
        public int Flags
        {
            get
            {
                return this._flags;
            }
            set
            {
                this._flags = value;
            }
        }
        
        [DataMember()]
        public int Slices
        {
            get
            {
                return this._slices;
            }
            set
            {
                this._slices = value;
            }
        }
        
        [DataMember()]
        public int ListColNr
        {
            get
            {
                return this._listColNr;
            }
            set
            {
                this._listColNr = value;
            }
        }
        
        [DataMember()]
        public int ListWidth
        {
            get
            {
                return this._listWidth;
            }
            set
            {
                this._listWidth = value;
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
        
        [DataMember()]
        public AnalysisCategory Category
        {
            get
            {
                return this._category;
            }
            set
            {
                this._category = value;
            }
        }

        public bool Equals(AnalysisField other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(AnalysisField other)
        {
            return 
                ObjectTools.Equals(this._fieldId, other._fieldId) &&
                ObjectTools.Equals(this._defaultStart, other._defaultStart) &&
                ObjectTools.Equals(this._defaultEnd, other._defaultEnd) &&
                ObjectTools.Equals(this._flags, other._flags) &&
                ObjectTools.Equals(this._slices, other._slices) &&
                ObjectTools.Equals(this._listColNr, other._listColNr) &&
                ObjectTools.Equals(this._listWidth, other._listWidth) &&
                ObjectTools.Equals(this._options, other._options) &&
                ObjectTools.Equals(this._categoryName, other._categoryName) &&
                ObjectTools.Equals(this._category, other._category);
        }
        
        public override bool Equals(object obj)
        {      
            AnalysisField c = obj as AnalysisField;       
            return ((c != null) && this.IsEquals(c));      
        }
        
        
        public override int GetHashCode()
        {
            return 
                ObjectTools.GetHashCode(this._fieldId) +
                ObjectTools.GetHashCode(this._defaultStart) +
                ObjectTools.GetHashCode(this._defaultEnd) +
                ObjectTools.GetHashCode(this._flags) +
                ObjectTools.GetHashCode(this._slices) +
                ObjectTools.GetHashCode(this._listColNr) +
                ObjectTools.GetHashCode(this._listWidth) +
                ObjectTools.GetHashCode(this._options) +
                ObjectTools.GetHashCode(this._categoryName) +
                ObjectTools.GetHashCode(this._category);
        }

        
        public void Apply(AnalysisField other)
        {
            this._fieldId = other._fieldId;
            this._defaultStart = other._defaultStart;
            this._defaultEnd = other._defaultEnd;
            this._flags = other._flags;
            this._slices = other._slices;
            this._listColNr = other._listColNr;
            this._listWidth = other._listWidth;
            this._options = other._options;
            this._categoryName = other._categoryName;
            this._category = other._category;
        }
        
        public void ApplyNonNulls(AnalysisField other)
        {
            this._fieldId = other._fieldId;
            if (!object.Equals(other._defaultStart, null))
            {
                this._defaultStart = other._defaultStart;
            }
            if (!object.Equals(other._defaultEnd, null))
            {
                this._defaultEnd = other._defaultEnd;
            }
            this._flags = other._flags;
            this._slices = other._slices;
            this._listColNr = other._listColNr;
            this._listWidth = other._listWidth;
            if (!object.Equals(other._options, null))
            {
                this._options = other._options;
            }
            if (!object.Equals(other._categoryName, null))
            {
                this._categoryName = other._categoryName;
            }
            if (!object.Equals(other._category, null))
            {
                this._category = other._category;
            }
        }

        
        protected virtual object MakeClone()
        {
            return new AnalysisField(this);
        }
        
        public AnalysisField Clone()
        {
            return (AnalysisField)this.MakeClone();
        }

        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
