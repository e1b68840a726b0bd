using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Records {
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  [DataContract(Namespace = "http://schema.vendor.example/suite.eight/data")]
  public class RecordPrepareResponse: IEquatable<RecordPrepareResponse>, ICloneable {
    #region Constructor
    public RecordPrepareResponse() {
    }

    public RecordPrepareResponse(string infoAreaId, FieldIdAndValue[] fields) {
      this._infoAreaId = infoAreaId;
      this._fields = fields;
    }

    /// <summary>Create a clone of <param name="toClone"/>.</summary>
    /// <remarks>Alternatively, use the method <see cref="Clone()"/>.</remarks>
    public RecordPrepareResponse(RecordPrepareResponse toClone) {
      this._infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
      this._fields = ObjectTools.Clone(toClone._fields, new CloneMethod<FieldIdAndValue>(ObjectTools.Clone<FieldIdAndValue>));
    }

    #endregion

    #region Member variables
    private string _infoAreaId;
    private FieldIdAndValue[] _fields;
    #endregion Member variables

    #region Public properties
    [DataMember]
    public string InfoAreaId { get { return _infoAreaId; } set { _infoAreaId = value; } }
    [DataMember]
    public FieldIdAndValue[] Fields { get { return _fields; } set { _fields = value; } }
    #endregion Public properties

    #region IEquatable
    /// <summary>IEquatable</summary>
    public bool Equals(RecordPrepareResponse other) { return Equals((object)other); }
    /// <summary>IEquatable</summary>
    protected bool IsEquals(RecordPrepareResponse other) {
      return
        ObjectTools.Equals<string>(this._infoAreaId, other._infoAreaId) &&
        ObjectTools.Equals<FieldIdAndValue>(this._fields, other._fields, new EqualsPredicate<FieldIdAndValue>(ObjectTools.Equals<FieldIdAndValue>));
    }

    /// <summary>See: http://msdn.microsoft.com/en-us/library/336aedhh.aspx </summary>
    public override bool Equals(object obj) {
      RecordPrepareResponse asT=obj as RecordPrepareResponse;
      return (asT!=null && this.IsEquals(asT));
    }

    /// <summary>See: http://msdn.microsoft.com/en-us/library/336aedhh.aspx </summary>
    public override int GetHashCode() {
      return
        ObjectTools.GetHashCode<string>(_infoAreaId)^
        ObjectTools.GetHashCode<FieldIdAndValue>(_fields, new HashCoder<FieldIdAndValue>(ObjectTools.GetHashCode<FieldIdAndValue>));
    }
    #endregion

    #region To and fro from structure
        
    /// <summary>Copy all values from other (exact copy)</summary>
    public void Apply(RecordPrepareResponse other) {
      _infoAreaId = other._infoAreaId;
      _fields = other._fields;
    }
    /// <summary>Copy all non-null values from other</summary>
    public void ApplyNonNulls(RecordPrepareResponse other) {
      if (!Object.Equals(other._infoAreaId, null)) _infoAreaId = other._infoAreaId;
      if (!Object.Equals(other._fields, null)) _fields = other._fields;
    }

    #endregion To and fro from structure

    /// <summary>Create a clone of this instance and all the objects it references. Instances of Type are not cloned. Use <see cref="RecordPrepareResponse(RecordPrepareResponse)"/> instead of this method to clone if possible.</summary>
    protected virtual object MakeClone() {
      return new RecordPrepareResponse(this);
    }
    /// <summary>Create a clone of this instance and all the objects it references. Instances of Type are not cloned. Use <see cref="RecordPrepareResponse(RecordPrepareResponse)"/> instead of this method to clone if possible.</summary>
    /// <remarks>Alternatively, use the Copy Constructor <see cref="RecordPrepareResponse(RecordPrepareResponse)"/>.</remarks>
    public RecordPrepareResponse Clone() {
      return (RecordPrepareResponse)MakeClone();
    }
    object ICloneable.Clone() {
      return MakeClone();
    }
  } // class RecordPrepareResponse
}
