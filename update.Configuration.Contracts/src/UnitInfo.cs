using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts {
  /// <summary>
  /// Information for one unit.
  /// </summary>
  [DataContract(Namespace = "http://schema.vendor.example/crm/data")]
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class UnitInfo : IEquatable<UnitInfo>, ICloneable {
    private UnitType _unitType;
    private int _count;

    public UnitInfo() {
    }

    public UnitInfo(UnitType unitType, int count) {
      _unitType = unitType;
      _count = count;
    }

    public UnitInfo(UnitInfo toClone) {
      _unitType = ObjectTools.Clone<UnitType>(toClone._unitType);
      _count = ObjectTools.Clone(toClone._count);
    }

    [DataMember]
    public UnitType UnitType {
      get { return _unitType; }
      set { _unitType = value; }
    }

    [DataMember]
    public int Count {
      get { return _count; }
      set { _count = value; }
    }

    public bool Equals(UnitInfo other) {
      return Equals((object)other);
    }

    protected bool IsEquals(UnitInfo other) {
      return ObjectTools.Equals<UnitType>(_unitType, other._unitType) && ObjectTools.Equals<int>(_count, other._count);
    }

    public override bool Equals(object obj) {
      UnitInfo c = obj as UnitInfo;
      return c != null && IsEquals(c);
    }

    public override int GetHashCode() {
      return ObjectTools.GetHashCode<UnitType>(_unitType) + ObjectTools.GetHashCode<int>(_count);
    }

    public void Apply(UnitInfo other) {
      _unitType = other._unitType;
      _count = other._count;
    }

    public void ApplyNonNulls(UnitInfo other) {
      if (!object.Equals(other._unitType, null))
        _unitType = other._unitType;
      _count = other._count;
    }

    protected virtual object MakeClone() {
      return new UnitInfo(this);
    }

    public UnitInfo Clone() {
      return (UnitInfo)MakeClone();
    }

    object ICloneable.Clone() {
      return MakeClone();
    }
  }
}
