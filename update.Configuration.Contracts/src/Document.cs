namespace update.Configuration.Contracts
{
  using System.Runtime.Serialization;

  using update.Lib.Contracts;

  [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
  [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class Document : System.IEquatable<Document>, System.ICloneable
  {
    private int _nr;
    private string _name;
    private TextEntry _label;
    private string _crmFormatName;
    private DocumentLanguageFormatNames[] _languageFormatNames;
    private int[] _fieldIds;
    private DocumentSaveMode _saveMode;

    public Document()
    {
    }

    public Document(int nr, string name, TextEntry label, string crmFormatName, DocumentLanguageFormatNames[] languageFormatNames, int[] fieldIds, DocumentSaveMode saveMode)
    {
      _nr = nr;
      _name = name;
      _label = label;
      _crmFormatName = crmFormatName;
      _languageFormatNames = languageFormatNames;
      _fieldIds = fieldIds;
      _saveMode = saveMode;
    }

    public Document(Document toClone)
    {
      _nr = ObjectTools.Clone(toClone._nr);
      _name = ObjectTools.Clone(toClone._name);
      _label = ObjectTools.Clone<TextEntry>(toClone._label);
      _crmFormatName = ObjectTools.Clone(toClone._crmFormatName);
      _languageFormatNames = ObjectTools.Clone<DocumentLanguageFormatNames>(toClone._languageFormatNames, new CloneMethod<DocumentLanguageFormatNames>(ObjectTools.Clone<DocumentLanguageFormatNames>));
      _fieldIds = ObjectTools.Clone<int>(toClone._fieldIds, new CloneMethod<int>(ObjectTools.Clone));
      _saveMode = ObjectTools.Clone<DocumentSaveMode>(toClone._saveMode);
    }

    #region Members

    #region Nr

    [DataMember]
    public int Nr
    {
      get { return _nr; }
      set { _nr = value; }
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

    #region Label

    [DataMember]
    public TextEntry Label
    {
      get { return _label; }
      set { _label = value; }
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

    #region LanguageFormatNames

    [DataMember]
    public DocumentLanguageFormatNames[] LanguageFormatNames
    {
      get { return _languageFormatNames; }
      set { _languageFormatNames = value; }
    }

    #endregion

    #region FieldIds

    [DataMember]
    public int[] FieldIds
    {
      get { return _fieldIds; }
      set { _fieldIds = value; }
    }

    #endregion

    #region SaveMode

    [DataMember]
    public DocumentSaveMode SaveMode
    {
      get { return _saveMode; }
      set { _saveMode = value; }
    }

    #endregion

    #endregion

    #region IEquatable<Document> Members

    public bool Equals(Document other)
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
    protected bool IsEquals(Document other)
    {
      return
        _nr.Equals(other._nr) &&
        ObjectTools.Equals(_name, other._name) &&
        ObjectTools.Equals(_label, other._label) &&
        ObjectTools.Equals(_crmFormatName, other._crmFormatName) &&
        ObjectTools.Equals(_languageFormatNames, other._languageFormatNames, ObjectTools.Equals) &&
        ObjectTools.Equals(_fieldIds, other._fieldIds, ObjectTools.Equals) &&
        ObjectTools.Equals(_saveMode, other._saveMode);
    }

    /// <summary>
    /// Checks if two instances are equal.
    /// </summary>
    /// <param name="obj">Other instance.</param>
    /// <returns>If the contents of the instances are different returns False otherwise True.</returns>
    public override bool Equals(object obj)
    {
      var instance = obj as Document;
      return (instance != null) && IsEquals(instance);
    }

    ///<summary>
    /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
    ///</summary>
    public override int GetHashCode()
    {
      int hashCode;
      hashCode =
        _nr.GetHashCode() +
        ObjectTools.GetHashCode(_name) +
        ObjectTools.GetHashCode(_label) +
        ObjectTools.GetHashCode(_crmFormatName) +
        _languageFormatNames.GetHashCode(ObjectTools.GetHashCode) +
        _fieldIds.GetHashCode(ObjectTools.GetHashCode) +
        ObjectTools.GetHashCode(_saveMode);
      return hashCode;
    }

    #endregion

    /// <summary>
    /// Applies one instance on another.
    /// </summary>
    /// <param name="other">Other instance.</param>
    public void Apply(Document other)
    {
      _nr = other._nr;
      _name = other._name;
      _label = other._label;
      _crmFormatName = other._crmFormatName;
      _languageFormatNames = other._languageFormatNames;
      _fieldIds = other._fieldIds;
      _saveMode = other._saveMode;
    }

    /// <summary>
    /// Appliesthe non null on another.
    /// </summary>
    /// <param name="other">The other.</param>
    public void ApplyNonNulls(Document other)
    {
      _nr = other._nr;

      if (!object.Equals(other._name, null)) _name = other._name;
      if (!object.Equals(other._label, null)) _label = other._label;
      if (!object.Equals(other._crmFormatName, null)) _crmFormatName = other._crmFormatName;
      if (!object.Equals(other._languageFormatNames, null)) _languageFormatNames = other._languageFormatNames;
      if (!object.Equals(other._fieldIds, null)) _fieldIds = other._fieldIds;
      if (!object.Equals(other._saveMode, null)) _saveMode = other._saveMode;
    }

    #region ICloneable Members

    protected virtual object MakeClone()
    {
      return new Document(this);
    }

    public Document Clone()
    {
      return (Document) MakeClone();
    }

    object System.ICloneable.Clone()
    {
      return MakeClone();
    }

    #endregion
  }
}
