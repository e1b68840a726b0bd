namespace update.Configuration.Contracts
{
  using System.Runtime.Serialization;

  using update.Lib.Contracts;

  [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
  [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class ConfigurationInfo : UnitBase, System.IEquatable<ConfigurationInfo>, IConfigurationInfo
  {
    private int _id;
    private string _name;
    private int _parentId;
    private string _description;
    private string _offlineName;
    private bool _isUpdateable;
    private int _processId;

    public ConfigurationInfo()
    {
    }

    public ConfigurationInfo(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, int id, string name, int parentId, string description, string offlineName, bool isUpdateable, int processId)
      : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
    {
      _id = id;
      _name = name;
      _parentId = parentId;
      _description = description;
      _offlineName = offlineName;
      _isUpdateable = isUpdateable;
      _processId = processId;
    }

    public ConfigurationInfo(ConfigurationInfo toClone)
      : base(toClone)
    {
      _id = ObjectTools.Clone(toClone._id);
      _name = ObjectTools.Clone(toClone._name);
      _parentId = ObjectTools.Clone(toClone._parentId);
      _description = ObjectTools.Clone(toClone._description);
      _offlineName = ObjectTools.Clone(toClone._offlineName);
      _isUpdateable = ObjectTools.Clone(toClone._isUpdateable);
      _processId = ObjectTools.Clone(toClone._processId);
    }

    #region Members

    #region Id

    [DataMember]
    public int Id
    {
      get { return _id; }
      set { _id = value; }
    }

    #endregion

    #region Name

    [DataMember]
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    #endregion

    #region ParentId

    [DataMember]
    public int ParentId
    {
      get { return _parentId; }
      set { _parentId = value; }
    }

    #endregion

    #region Description

    [DataMember]
    public string Description
    {
      get { return _description; }
      set { _description = value; }
    }

    #endregion

    #region OfflineName

    [DataMember]
    public string OfflineName
    {
      get { return _offlineName; }
      set { _offlineName = value; }
    }

    #endregion

    #region IsUpdateable

    [DataMember]
    public bool IsUpdateable
    {
      get { return _isUpdateable; }
      set { _isUpdateable = value; }
    }

    #endregion

    #region ProcessId

    [DataMember]
    public int ProcessId
    {
      get { return _processId; }
      set { _processId = value; }
    }

    #endregion

    #endregion

    #region IEquatable<ConfigurationInfo> Members

    public bool Equals(ConfigurationInfo other)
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
    protected bool IsEquals(ConfigurationInfo other)
    {
      return
        base.IsEquals(other) &&
        _id.Equals(other._id) &&
        ObjectTools.Equals(_name, other._name) &&
        _parentId.Equals(other._parentId) &&
        ObjectTools.Equals(_description, other._description) &&
        ObjectTools.Equals(_offlineName, other._offlineName) &&
        _isUpdateable.Equals(other._isUpdateable) &&
        _processId.Equals(other._processId);
    }

    /// <summary>
    /// Checks if two instances are equal.
    /// </summary>
    /// <param name="obj">Other instance.</param>
    /// <returns>If the contents of the instances are different returns False otherwise True.</returns>
    public override bool Equals(object obj)
    {
      var instance = obj as ConfigurationInfo;
      return (instance != null) && IsEquals(instance);
    }

    ///<summary>
    /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
    ///</summary>
    public override int GetHashCode()
    {
      int hashCode;
      hashCode =
        base.GetHashCode() +
        _id.GetHashCode() +
        ObjectTools.GetHashCode(_name) +
        _parentId.GetHashCode() +
        ObjectTools.GetHashCode(_description) +
        ObjectTools.GetHashCode(_offlineName) +
        _isUpdateable.GetHashCode() +
        _processId.GetHashCode();
      return hashCode;
    }

    #endregion

    /// <summary>
    /// Applies one instance on another.
    /// </summary>
    /// <param name="other">Other instance.</param>
    public void Apply(ConfigurationInfo other)
    {
      base.Apply(other);
      _id = other._id;
      _name = other._name;
      _parentId = other._parentId;
      _description = other._description;
      _offlineName = other._offlineName;
      _isUpdateable = other._isUpdateable;
      _processId = other._processId;
    }

    /// <summary>
    /// Appliesthe non null on another.
    /// </summary>
    /// <param name="other">The other.</param>
    public void ApplyNonNulls(ConfigurationInfo other)
    {
      base.ApplyNonNulls(other);
      _id = other._id;

      if (!object.Equals(other._name, null)) _name = other._name;
      _parentId = other._parentId;
      if (!object.Equals(other._description, null)) _description = other._description;
      if (!object.Equals(other._offlineName, null)) _offlineName = other._offlineName;
      _isUpdateable = other._isUpdateable;
      _processId = other._processId;
    }

    #region ICloneable Members

    protected override object MakeClone()
    {
      return new ConfigurationInfo(this);
    }

    public new ConfigurationInfo Clone()
    {
      return (ConfigurationInfo) MakeClone();
    }

    #endregion
  }
}
