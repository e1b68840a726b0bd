using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Records {
  /// <summary>Request message : set attribute "infoAreaId" to the InfoAreaId of the record you want to prepare.</summary>
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  [DataContract(Namespace = "http://schema.vendor.example/suite.eight/data")]
  public class RecordPrepareRequest: IEquatable<RecordPrepareRequest>, ICloneable {
    #region Constructor
    public RecordPrepareRequest() {
    }

    public RecordPrepareRequest(string infoAreaId) {
      this._infoAreaId = infoAreaId;
    }

    /// <summary>Create a clone of <param name="toClone"/>.</summary>
    /// <remarks>Alternatively, use the method <see cref="Clone()"/>.</remarks>
    public RecordPrepareRequest(RecordPrepareRequest toClone) {
      this._infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
    }

    #endregion

    #region Member variables
    private string _infoAreaId;
    #endregion Member variables

    #region Public properties
    /// <summary>InfoAreaId of the record.</summary>
    [DataMember]
    public string InfoAreaId { get { return _infoAreaId; } set { _infoAreaId = value; } }
    #endregion Public properties

    #region IEquatable
    /// <summary>IEquatable</summary>
    public bool Equals(RecordPrepareRequest other) { return Equals((object)other); }
    /// <summary>IEquatable</summary>
    protected bool IsEquals(RecordPrepareRequest other) {
      return
        ObjectTools.Equals<string>(this._infoAreaId, other._infoAreaId);
    }

    /// <summary>See: http://msdn.microsoft.com/en-us/library/336aedhh.aspx </summary>
    public override bool Equals(object obj) {
      RecordPrepareRequest asT=obj as RecordPrepareRequest;
      return (asT!=null && this.IsEquals(asT));
    }

    /// <summary>See: http://msdn.microsoft.com/en-us/library/336aedhh.aspx </summary>
    public override int GetHashCode() {
      return
        ObjectTools.GetHashCode<string>(_infoAreaId);
    }
    #endregion

    #region To and fro from structure
        
    /// <summary>Copy all values from other (exact copy)</summary>
    public void Apply(RecordPrepareRequest other) {
      _infoAreaId = other._infoAreaId;
    }
    /// <summary>Copy all non-null values from other</summary>
    public void ApplyNonNulls(RecordPrepareRequest other) {
      if (!Object.Equals(other._infoAreaId, null)) _infoAreaId = other._infoAreaId;
    }

    #endregion To and fro from structure

    /// <summary>Create a clone of this instance and all the objects it references. Instances of Type are not cloned. Use <see cref="RecordPrepareRequest(RecordPrepareRequest)"/> instead of this method to clone if possible.</summary>
    protected virtual object MakeClone() {
      return new RecordPrepareRequest(this);
    }
    /// <summary>Create a clone of this instance and all the objects it references. Instances of Type are not cloned. Use <see cref="RecordPrepareRequest(RecordPrepareRequest)"/> instead of this method to clone if possible.</summary>
    /// <remarks>Alternatively, use the Copy Constructor <see cref="RecordPrepareRequest(RecordPrepareRequest)"/>.</remarks>
    public RecordPrepareRequest Clone() {
      return (RecordPrepareRequest)MakeClone();
    }
    object ICloneable.Clone() {
      return MakeClone();
    }
  } // class RecordPrepareRequest
}
