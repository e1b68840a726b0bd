namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class InvalidateCacheRequest : System.IEquatable<InvalidateCacheRequest>, System.ICloneable
    {
        private UnitType _unitType;
        private string _unitName;
        private string _unitSubName;
        private update.Lib.Contracts.VerticalType _vertical;
        private int _unitId = -1;
        private int _configId = -1;
        public InvalidateCacheRequest()
        {
        }
        public InvalidateCacheRequest(UnitType unitType, string unitName, string unitSubName, int unitId, int configId, update.Lib.Contracts.VerticalType vertical)
        {
            _unitType = unitType;
            _unitName = unitName;
            _unitSubName = unitSubName;
            _unitId = unitId;
            _configId = configId;
            _vertical = vertical;
        }
        public InvalidateCacheRequest(InvalidateCacheRequest toClone)
        {
            _unitType = update.Lib.Contracts.ObjectTools.Clone<UnitType>(toClone._unitType);
            _unitName = update.Lib.Contracts.ObjectTools.Clone(toClone._unitName);
            _unitSubName = update.Lib.Contracts.ObjectTools.Clone(toClone._unitSubName);
            _unitId = update.Lib.Contracts.ObjectTools.Clone(toClone._unitId);
            _configId = update.Lib.Contracts.ObjectTools.Clone(toClone._configId);
            _vertical = update.Lib.Contracts.ObjectTools.Clone<update.Lib.Contracts.VerticalType>(toClone._vertical);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public UnitType UnitType
        {
            get { return _unitType; }
            set { _unitType = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitName
        {
            get { return _unitName; }
            set { _unitName = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitSubName
        {
            get { return _unitSubName; }
            set { _unitSubName = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UnitId
        {
            get { return _unitId; }
            set { _unitId = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ConfigId
        {
            get { return _configId; }
            set { _configId = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public update.Lib.Contracts.VerticalType Vertical
        {
            get { return _vertical; }
            set { _vertical = value; }
        }

        public bool Equals(InvalidateCacheRequest other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(InvalidateCacheRequest other)
        {
            return
                update.Lib.Contracts.ObjectTools.Equals<UnitType>(_unitType, other._unitType)
                && update.Lib.Contracts.ObjectTools.Equals<string>(_unitName, other._unitName)
                && update.Lib.Contracts.ObjectTools.Equals<string>(_unitSubName, other._unitSubName)
                && update.Lib.Contracts.ObjectTools.Equals<int>(_unitId, other._unitId)
                && update.Lib.Contracts.ObjectTools.Equals<int>(_configId, other._configId)
                && update.Lib.Contracts.ObjectTools.Equals<update.Lib.Contracts.VerticalType>(_vertical, other._vertical);
        }

        public override bool Equals(object obj)
        {
            var c = obj as InvalidateCacheRequest;
            return c != null && IsEquals(c);
        }

        public override int GetHashCode() { return update.Lib.Contracts.ObjectTools.GetHashCode<UnitType>(_unitType) + update.Lib.Contracts.ObjectTools.GetHashCode<string>(_unitName) + update.Lib.Contracts.ObjectTools.GetHashCode<string>(_unitSubName) + update.Lib.Contracts.ObjectTools.GetHashCode<int>(_unitId) + update.Lib.Contracts.ObjectTools.GetHashCode<int>(_configId) + update.Lib.Contracts.ObjectTools.GetHashCode<update.Lib.Contracts.VerticalType>(_vertical); }

        public void Apply(InvalidateCacheRequest other)
        {
            _unitType = other._unitType;
            _unitName = other._unitName;
            _unitSubName = other._unitSubName;
            _unitId = other._unitId;
            _configId = other._configId;
            _vertical = other._vertical;
        }
        public void ApplyNonNulls(InvalidateCacheRequest other)
        {
            if (!object.Equals(other._unitType, null)) _unitType = other._unitType;
            if (!object.Equals(other._unitName, null)) _unitName = other._unitName;
            if (!object.Equals(other._unitSubName, null)) _unitSubName = other._unitSubName;
            _unitId = other._unitId;
            _configId = other._configId;
            if (!object.Equals(other._vertical, null)) _vertical = other._vertical;
        }

        protected virtual object MakeClone()
        {
            return new InvalidateCacheRequest(this);
        }
        public InvalidateCacheRequest Clone()
        {
            return (InvalidateCacheRequest)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
