using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts {
  /// <summary>
  /// Description of a package. This can have multiple units.
  /// </summary>
  [DataContract(Namespace = "http://schema.vendor.example/crm/data")]
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class Package : UnitBase, IEquatable<Package> {
    private string _name;
    private string _source;
    private string _description;
    private int _imported;
    private int _flags;
    private PackageUnit[] _units;

    public Package() {
    }

    public Package(Package toClone) : base(toClone) {
      _name = ObjectTools.Clone(toClone._name);
      _source = ObjectTools.Clone(toClone._source);
      _description = ObjectTools.Clone(toClone._description);
      _imported = ObjectTools.Clone(toClone._imported);
      _flags = ObjectTools.Clone(toClone._flags);
      _units = ObjectTools.Clone<PackageUnit>(toClone._units, new CloneMethod<PackageUnit>(ObjectTools.Clone<PackageUnit>));
    }

    [DataMember]
    public string Name {
      get { return _name; }
      set { _name = value; }
    }

    [DataMember]
    public string Source {
      get { return _source; }
      set { _source = value; }
    }

    [DataMember]
    public string Description {
      get { return _description; }
      set { _description = value; }
    }

    [DataMember]
    public int Imported {
      get { return _imported; }
      set { _imported = value; }
    }

    [DataMember]
    public int Flags {
      get { return _flags; }
      set { _flags = value; }
    }

    [DataMember]
    public PackageUnit[] Units {
      get { return _units; }
      set { _units = value; }
    }

    public bool Equals(Package other) {
      return Equals((object)other);
    }

    protected bool IsEquals(Package other) {
      return base.IsEquals(other)
        && ObjectTools.Equals<string>(_name, other._name)
        && ObjectTools.Equals<string>(_source, other._source)
        && ObjectTools.Equals<string>(_description, other._description)
        && ObjectTools.Equals<int>(_imported, other._imported)
        && ObjectTools.Equals<int>(_flags, other._flags)
        && ObjectTools.Equals<PackageUnit>(_units, other._units, new EqualsPredicate<PackageUnit>(ObjectTools.Equals<PackageUnit>));
    }

    public override bool Equals(object obj) {
      Package c = obj as Package;
      return c != null && IsEquals(c);
    }

    public override int GetHashCode() {
      return base.GetHashCode()
        + ObjectTools.GetHashCode<string>(_name)
        + ObjectTools.GetHashCode<string>(_source)
        + ObjectTools.GetHashCode<string>(_description)
        + ObjectTools.GetHashCode<int>(_imported)
        + ObjectTools.GetHashCode<int>(_flags)
        + ObjectTools.GetHashCode<PackageUnit>(_units, new HashCoder<PackageUnit>(ObjectTools.GetHashCode<PackageUnit>));
    }

    public void Apply(Package other) {
      base.Apply(other);
      _name = other._name;
      _source = other._source;
      _description = other._description;
      _imported = other._imported;
      _flags = other._flags;
      _units = other._units;
    }

    public void ApplyNonNulls(Package other) {
      base.ApplyNonNulls(other);
      if (other._name != null)
        _name = other._name;
      if (other._source != null)
        _source = other._source;
      if (other._description != null)
        _description = other._description;
      _imported = other._imported;
      _flags = other._flags;
      if (other._units != null)
        _units = other._units;
    }

    protected override object MakeClone() {
      return new Package(this);
    }

    public Package Clone() {
      return (Package)MakeClone();
    }
  }
}
