namespace update.Configuration.Contracts
{
  using System.Runtime.Serialization;

  using update.Lib.Contracts;

  [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
  [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class DefaultUserSetting : UnitBase, System.IEquatable<DefaultUserSetting>
  {
    private string _type;
    private string _item;
    private string _value;

    public DefaultUserSetting()
    {
    }

    public DefaultUserSetting(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string type, string item, string value)
      : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
    {
      _type = type;
      _item = item;
      _value = value;
    }

    public DefaultUserSetting(DefaultUserSetting toClone)
      : base(toClone)
    {
      _type = ObjectTools.Clone(toClone._type);
      _item = ObjectTools.Clone(toClone._item);
      _value = ObjectTools.Clone(toClone._value);
    }

    #region Members

    #region Type

    [DataMember]
    public string Type
    {
      get { return _type; }
      set { _type = value; }
    }

    #endregion

    #region Item

    [DataMember]
    public string Item
    {
      get { return _item; }
      set { _item = value; }
    }

    #endregion

    #region Value

    [DataMember]
    public string Value
    {
      get { return _value; }
      set { _value = value; }
    }

    #endregion

    #endregion

    #region IEquatable<DefaultUserSetting> Members

    public bool Equals(DefaultUserSetting other)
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
    protected bool IsEquals(DefaultUserSetting other)
    {
      return
        base.IsEquals(other) &&
        ObjectTools.Equals(_type, other._type) &&
        ObjectTools.Equals(_item, other._item) &&
        ObjectTools.Equals(_value, other._value);
    }

    /// <summary>
    /// Checks if two instances are equal.
    /// </summary>
    /// <param name="obj">Other instance.</param>
    /// <returns>If the contents of the instances are different returns False otherwise True.</returns>
    public override bool Equals(object obj)
    {
      var instance = obj as DefaultUserSetting;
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
        ObjectTools.GetHashCode(_type) +
        ObjectTools.GetHashCode(_item) +
        ObjectTools.GetHashCode(_value);
      return hashCode;
    }

    #endregion

    /// <summary>
    /// Applies one instance on another.
    /// </summary>
    /// <param name="other">Other instance.</param>
    public void Apply(DefaultUserSetting other)
    {
      base.Apply(other);
      _type = other._type;
      _item = other._item;
      _value = other._value;
    }

    /// <summary>
    /// Appliesthe non null on another.
    /// </summary>
    /// <param name="other">The other.</param>
    public void ApplyNonNulls(DefaultUserSetting other)
    {
      base.ApplyNonNulls(other);
      if (!object.Equals(other._type, null)) _type = other._type;
      if (!object.Equals(other._item, null)) _item = other._item;
      if (!object.Equals(other._value, null)) _value = other._value;
    }

    #region ICloneable Members

    protected override object MakeClone()
    {
      return new DefaultUserSetting(this);
    }

    public new DefaultUserSetting Clone()
    {
      return (DefaultUserSetting) MakeClone();
    }

    #endregion
  }
}
