namespace update.Configuration.Contracts
{
  using System.Runtime.Serialization;

  using update.Lib.Contracts;

  [KnownType(typeof (SearchAndList))]
  [KnownType(typeof (FieldAttributeType))]
  [KnownType(typeof (MenuItem))]
  [KnownType(typeof (FieldGroup))]
  [KnownType(typeof (TextEntry))]
  [KnownType(typeof (WebConfigValue))]
  [KnownType(typeof (TextGroup))]
  [KnownType(typeof (TableCaption))]
  [KnownType(typeof (Image))]
  [KnownType(typeof (TreeView))]
  [KnownType(typeof (Expand))]
  [KnownType(typeof (WizardProcess))]
  [KnownType(typeof (WizardStep))]
  [KnownType(typeof (ProcessContinue))]
  [KnownType(typeof (ProcessAsk))]
  [KnownType(typeof (WebConfigParameter))]
  [KnownType(typeof (WebConfigLayout))]
  [KnownType(typeof (Button))]
  [KnownType(typeof (Header))]
  [KnownType(typeof (HeaderGroup))]
  [KnownType(typeof (QuickSearch))]
  [KnownType(typeof (Script))]
  [KnownType(typeof (InfoAreaLabel))]
  [KnownType(typeof (FieldControl))]
  [KnownType(typeof (FieldLabel))]
  [KnownType(typeof (LanguageSetting))]
  [KnownType(typeof (ActionTemplate))]
  [KnownType(typeof (DocumentGroup))]
  [KnownType(typeof (ConfigurationInfo))]
  [KnownType(typeof (DefaultUserSetting))]
  [KnownType(typeof (AttributeList))]
  [KnownType(typeof (TableSetting))]
  [KnownType(typeof (Link))]
  [System.ServiceModel.ServiceKnownType(typeof (SearchAndList))]
  [System.ServiceModel.ServiceKnownType(typeof (FieldAttributeType))]
  [System.ServiceModel.ServiceKnownType(typeof (MenuItem))]
  [System.ServiceModel.ServiceKnownType(typeof (FieldGroup))]
  [System.ServiceModel.ServiceKnownType(typeof (TextEntry))]
  [System.ServiceModel.ServiceKnownType(typeof (WebConfigValue))]
  [System.ServiceModel.ServiceKnownType(typeof (TextGroup))]
  [System.ServiceModel.ServiceKnownType(typeof (TableCaption))]
  [System.ServiceModel.ServiceKnownType(typeof (Image))]
  [System.ServiceModel.ServiceKnownType(typeof (TreeView))]
  [System.ServiceModel.ServiceKnownType(typeof (Expand))]
  [System.ServiceModel.ServiceKnownType(typeof (WizardProcess))]
  [System.ServiceModel.ServiceKnownType(typeof (WizardStep))]
  [System.ServiceModel.ServiceKnownType(typeof (ProcessContinue))]
  [System.ServiceModel.ServiceKnownType(typeof (ProcessAsk))]
  [System.ServiceModel.ServiceKnownType(typeof (WebConfigParameter))]
  [System.ServiceModel.ServiceKnownType(typeof (WebConfigLayout))]
  [System.ServiceModel.ServiceKnownType(typeof (Button))]
  [System.ServiceModel.ServiceKnownType(typeof (Header))]
  [System.ServiceModel.ServiceKnownType(typeof (HeaderGroup))]
  [System.ServiceModel.ServiceKnownType(typeof (QuickSearch))]
  [System.ServiceModel.ServiceKnownType(typeof (Script))]
  [System.ServiceModel.ServiceKnownType(typeof (InfoAreaLabel))]
  [System.ServiceModel.ServiceKnownType(typeof (FieldControl))]
  [System.ServiceModel.ServiceKnownType(typeof (FieldLabel))]
  [System.ServiceModel.ServiceKnownType(typeof (LanguageSetting))]
  [System.ServiceModel.ServiceKnownType(typeof (ActionTemplate))]
  [System.ServiceModel.ServiceKnownType(typeof (DocumentGroup))]
  [System.ServiceModel.ServiceKnownType(typeof (ConfigurationInfo))]
  [System.ServiceModel.ServiceKnownType(typeof (DefaultUserSetting))]
  [System.ServiceModel.ServiceKnownType(typeof (AttributeList))]
  [System.ServiceModel.ServiceKnownType(typeof (TableSetting))]
  [System.ServiceModel.ServiceKnownType(typeof (Link))]
  [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
  [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class UnitBase : System.IEquatable<UnitBase>, System.ICloneable, IUnitUid, IUnitName
  {
    private UnitType _unitType;
    private string _unitName;
    private string _unitSubName;
    private string _configurationName;
    private int _configurationId = -1;
    private int _unitId = -1;

    public UnitBase()
    {
    }

    public UnitBase(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId)
    {
      _unitType = unitType;
      _unitName = unitName;
      _unitSubName = unitSubName;
      _configurationName = configurationName;
      _configurationId = configurationId;
      _unitId = unitId;
    }

    public UnitBase(UnitBase toClone)
    {
      _unitType = ObjectTools.Clone<UnitType>(toClone._unitType);
      _unitName = ObjectTools.Clone(toClone._unitName);
      _unitSubName = ObjectTools.Clone(toClone._unitSubName);
      _configurationName = ObjectTools.Clone(toClone._configurationName);
      _configurationId = ObjectTools.Clone(toClone._configurationId);
      _unitId = ObjectTools.Clone(toClone._unitId);
    }

    #region Members

    #region UnitType

    [DataMember]
    public UnitType UnitType
    {
      get { return _unitType; }
      set { _unitType = value; }
    }

    #endregion

    #region UnitName

    [DataMember]
    public string UnitName
    {
      get { return _unitName; }
      set { _unitName = value; }
    }

    #endregion

    #region UnitSubName

    [DataMember]
    public string UnitSubName
    {
      get { return _unitSubName; }
      set { _unitSubName = value; }
    }

    #endregion

    #region ConfigurationName

    [DataMember]
    public string ConfigurationName
    {
      get { return _configurationName; }
      set { _configurationName = value; }
    }

    #endregion

    #region ConfigurationId

    [DataMember]
    public int ConfigurationId
    {
      get { return _configurationId; }

      set { _configurationId = value; }
    }

    #endregion

    #region UnitId

    [DataMember]
    public int UnitId
    {
      get { return _unitId; }
      set { _unitId = value; }
    }

    #endregion

    #endregion

    #region IEquatable<UnitBase> Members

    public bool Equals(UnitBase other)
    {
      return ((object) this).Equals(other);
    }

    #endregion

    #region Object Members
    /// <summary>
    /// Checks if two instances are equal.
    /// </summary>
    /// <param name="other">Other instance.</param>
    /// <returns>If the contents of the instances are different returns False otherwise True.</returns>
    protected bool IsEquals(UnitBase other)
    {
      return
        _unitType.Equals(other._unitType) &&
        ObjectTools.Equals(_unitName, other._unitName) &&
        ObjectTools.Equals(_unitSubName, other._unitSubName) &&
        ObjectTools.Equals(_configurationName, other._configurationName) &&
        _configurationId.Equals(other._configurationId) &&
        _unitId.Equals(other._unitId);
    }

    /// <summary>
    /// Checks if two instances are equal.
    /// </summary>
    /// <param name="obj">Other instance.</param>
    /// <returns>If the contents of the instances are different returns False otherwise True.</returns>
    public override bool Equals(object obj)
    {
      var instance = obj as UnitBase;
      return (instance != null) && IsEquals(instance);
    }

    ///<summary>
    /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
    ///</summary>
    public override int GetHashCode()
    {
      int hashCode;
      hashCode =
        _unitType.GetHashCode() +
        ObjectTools.GetHashCode(_unitName) +
        ObjectTools.GetHashCode(_unitSubName) +
        ObjectTools.GetHashCode(_configurationName) +
        _configurationId.GetHashCode() +
        _unitId.GetHashCode();
      return hashCode;
    }

    #endregion

    /// <summary>
    /// Applies one instance on another.
    /// </summary>
    /// <param name="other">Other instance.</param>
    public void Apply(UnitBase other)
    {
      _unitType = other._unitType;
      _unitName = other._unitName;
      _unitSubName = other._unitSubName;
      _configurationName = other._configurationName;
      _configurationId = other._configurationId;
      _unitId = other._unitId;
    }

    /// <summary>
    /// Appliesthe non null on another.
    /// </summary>
    /// <param name="other">The other.</param>
    public void ApplyNonNulls(UnitBase other)
    {
      if (!object.Equals(other._unitType, null)) _unitType = other._unitType;
      if (!object.Equals(other._unitName, null)) _unitName = other._unitName;
      if (!object.Equals(other._unitSubName, null)) _unitSubName = other._unitSubName;
      if (!object.Equals(other._configurationName, null)) _configurationName = other._configurationName;
      _configurationId = other._configurationId;
      _unitId = other._unitId;
    }

    #region ICloneable Members

    protected virtual object MakeClone()
    {
      return new UnitBase(this);
    }

    public UnitBase Clone()
    {
      return (UnitBase) MakeClone();
    }

    object System.ICloneable.Clone()
    {
      return MakeClone();
    }
    #endregion

    public override string ToString()
    {
      return string.Format("UnitType: {0}, UnitName: {1}, UnitSubName: {2}, ConfigurationId: {3}, UnitId: {4}, ConfigurationName: {5}",
        _unitType, _unitName, _unitSubName, _configurationId, _unitId, _configurationName);
    }
  }
}
