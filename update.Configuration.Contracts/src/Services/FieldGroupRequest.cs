using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
  [DataContract(Namespace = "http://schema.vendor.example/crm/data")]
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class FieldGroupRequest : IEquatable<FieldGroupRequest>, ICloneable {
    private string _name;
    private string _control;

    public FieldGroupRequest() {
    }

    public FieldGroupRequest(string name, string control) {
      _name = name;
      _control = control;
    }

    public FieldGroupRequest(FieldGroupRequest toClone) {
      _name = ObjectTools.Clone(toClone._name);
      _control = ObjectTools.Clone(toClone._control);
    }

    [DataMember]
    public string Name {
      get { return _name; }
      set { _name = value; }
    }

    [DataMember]
    public string Control {
      get { return _control; }
      set { _control = value; }
    }

    public bool Equals(FieldGroupRequest other) {
      return Equals((object)other);
    }

    protected bool IsEquals(FieldGroupRequest other) {
      return ObjectTools.Equals<string>(_name, other._name) && ObjectTools.Equals<string>(_control, other._control);
    }

    public override bool Equals(object obj) {
      FieldGroupRequest c = obj as FieldGroupRequest;
      return c != null && IsEquals(c);
    }

    public override int GetHashCode() {
      return ObjectTools.GetHashCode<string>(_name) + ObjectTools.GetHashCode<string>(_control);
    }

    public void Apply(FieldGroupRequest other) {
      _name = other._name;
      _control = other._control;
    }

    public void ApplyNonNulls(FieldGroupRequest other) {
      if (other._name != null)
        _name = other._name;
      if (other._control != null)
        _control = other._control;
    }

    protected virtual object MakeClone() {
      return new FieldGroupRequest(this);
    }

    public FieldGroupRequest Clone() {
      return (FieldGroupRequest)MakeClone();
    }

    object ICloneable.Clone() {
      return MakeClone();
    }
  }
}
