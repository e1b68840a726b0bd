using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Records {
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  [DataContract(Namespace = "http://schema.vendor.example/suite.eight/data")]
  public class FieldIdAndValue: IEquatable<FieldIdAndValue>, ICloneable {
    #region Constructor
    public FieldIdAndValue() {
    }

    public FieldIdAndValue(int fieldId, string value) {
      this._fieldId = fieldId;
      this._value = value;
    }

    /// <summary>Create a clone of <param name="toClone"/>.</summary>
    /// <remarks>Alternatively, use the method <see cref="Clone()"/>.</remarks>
    public FieldIdAndValue(FieldIdAndValue toClone) {
      this._fieldId = ObjectTools.Clone(toClone._fieldId);
      this._value = ObjectTools.Clone(toClone._value);
    }

    #endregion

    #region Member variables
    private int _fieldId;
    private string _value;
    #endregion Member variables

    #region Public properties
    [DataMember]
    public int FieldId { get { return _fieldId; } set { _fieldId = value; } }
    [DataMember]
    public string Value { get { return _value; } set { _value = value; } }
    #endregion Public properties

    #region IEquatable
    /// <summary>IEquatable</summary>
    public bool Equals(FieldIdAndValue other) { return Equals((object)other); }
    /// <summary>IEquatable</summary>
    protected bool IsEquals(FieldIdAndValue other) {
      return
        ObjectTools.Equals<int>(this._fieldId, other._fieldId) &&
        ObjectTools.Equals<string>(this._value, other._value);
    }

    /// <summary>See: http://msdn.microsoft.com/en-us/library/336aedhh.aspx </summary>
    public override bool Equals(object obj) {
      FieldIdAndValue asT=obj as FieldIdAndValue;
      return (asT!=null && this.IsEquals(asT));
    }

    /// <summary>See: http://msdn.microsoft.com/en-us/library/336aedhh.aspx </summary>
    public override int GetHashCode() {
      return
        ObjectTools.GetHashCode<int>(_fieldId)+
        ObjectTools.GetHashCode<string>(_value);
    }
    #endregion

    #region To and fro from structure
        
    /// <summary>Copy all values from other (exact copy)</summary>
    public void Apply(FieldIdAndValue other) {
      _fieldId = other._fieldId;
      _value = other._value;
    }
    /// <summary>Copy all non-null values from other</summary>
    public void ApplyNonNulls(FieldIdAndValue other) {
      _fieldId = other._fieldId;
      if (!Object.Equals(other._value, null)) _value = other._value;
    }

    #endregion To and fro from structure

    /// <summary>Create a clone of this instance and all the objects it references. Instances of Type are not cloned. Use <see cref="FieldIdAndValue(FieldIdAndValue)"/> instead of this method to clone if possible.</summary>
    protected virtual object MakeClone() {
      return new FieldIdAndValue(this);
    }
    /// <summary>Create a clone of this instance and all the objects it references. Instances of Type are not cloned. Use <see cref="FieldIdAndValue(FieldIdAndValue)"/> instead of this method to clone if possible.</summary>
    /// <remarks>Alternatively, use the Copy Constructor <see cref="FieldIdAndValue(FieldIdAndValue)"/>.</remarks>
    public FieldIdAndValue Clone() {
      return (FieldIdAndValue)MakeClone();
    }
    object ICloneable.Clone() {
      return MakeClone();
    }
  } // class FieldIdAndValue
}
