namespace update.Configuration.Contracts
{
  using System.Runtime.Serialization;

  using update.Lib.Contracts;

  [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
  [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class DocumentLanguageFormatNames : System.IEquatable<DocumentLanguageFormatNames>, System.ICloneable
  {
    private LanguageUid _crmLanguage;
    private string _crmFormatName;

    public DocumentLanguageFormatNames()
    {
    }

    public DocumentLanguageFormatNames(LanguageUid crmLanguage, string crmFormatName)
    {
      _crmLanguage = crmLanguage;
      _crmFormatName = crmFormatName;
    }

    public DocumentLanguageFormatNames(DocumentLanguageFormatNames toClone)
    {
      _crmLanguage = ObjectTools.Clone<LanguageUid>(toClone._crmLanguage);
      _crmFormatName = ObjectTools.Clone(toClone._crmFormatName);
    }

    #region Members

    #region CrmLanguage

    [DataMember]
    public LanguageUid CrmLanguage
    {
      get { return _crmLanguage; }
      set { _crmLanguage = value; }
    }

    #endregion

    #region CrmFormatName

    [DataMember]
    public string CrmFormatName
    {
      get { return _crmFormatName; }
      set { _crmFormatName = value; }
    }

    #endregion

    #endregion

    #region IEquatable<DocumentLanguageFormatNames> Members

    public bool Equals(DocumentLanguageFormatNames other)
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
    protected bool IsEquals(DocumentLanguageFormatNames other)
    {
      return
        ObjectTools.Equals<LanguageUid>(_crmLanguage, other._crmLanguage) &&
        ObjectTools.Equals<string>(_crmFormatName, other._crmFormatName);
    }

    /// <summary>
    /// Checks if two instances are equal.
    /// </summary>
    /// <param name="obj">Other instance.</param>
    /// <returns>If the contents of the instances are different returns False otherwise True.</returns>
    public override bool Equals(object obj)
    {
      var instance = obj as DocumentLanguageFormatNames;
      return (instance != null) && IsEquals(instance);
    }

    ///<summary>
    /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
    ///</summary>
    public override int GetHashCode()
    {
      int hashCode;
      hashCode =
        ObjectTools.GetHashCode<LanguageUid>(_crmLanguage) +
        ObjectTools.GetHashCode<string>(_crmFormatName);
      return hashCode;
    }

    #endregion

    /// <summary>
    /// Applies one instance on another.
    /// </summary>
    /// <param name="other">Other instance.</param>
    public void Apply(DocumentLanguageFormatNames other)
    {
      _crmLanguage = other._crmLanguage;
      _crmFormatName = other._crmFormatName;
    }

    /// <summary>
    /// Appliesthe non null on another.
    /// </summary>
    /// <param name="other">The other.</param>
    public void ApplyNonNulls(DocumentLanguageFormatNames other)
    {
      if (!object.Equals(other._crmLanguage, null)) _crmLanguage = other._crmLanguage;
      if (!object.Equals(other._crmFormatName, null)) _crmFormatName = other._crmFormatName;
    }

    #region ICloneable Members

    protected virtual object MakeClone()
    {
      return new DocumentLanguageFormatNames(this);
    }

    public DocumentLanguageFormatNames Clone()
    {
      return (DocumentLanguageFormatNames) MakeClone();
    }

    object System.ICloneable.Clone()
    {
      return MakeClone();
    }

    #endregion
  }
}
