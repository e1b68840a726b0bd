using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
  [DataContract(Namespace = "http://schema.vendor.example/crm/data")]
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class MenuItemsRequest : IEquatable<MenuItemsRequest>, ICloneable {
    private string _id;

    public MenuItemsRequest() {
    }

    public MenuItemsRequest(string id) {
      _id = id;
    }

    public MenuItemsRequest(MenuItemsRequest toClone) {
      _id = ObjectTools.Clone(toClone._id);
    }

    [DataMember]
    public string Id {
      get { return _id; }
      set { _id = value; }
    }

    public bool Equals(MenuItemsRequest other) {
      return Equals((object)other);
    }

    protected bool IsEquals(MenuItemsRequest other) {
      return ObjectTools.Equals<string>(_id, other._id);
    }

    public override bool Equals(object obj) {
      MenuItemsRequest c = obj as MenuItemsRequest;
      return c != null && IsEquals(c);
    }

    public override int GetHashCode() {
      return ObjectTools.GetHashCode<string>(_id);
    }

    public void Apply(MenuItemsRequest other) {
      _id = other._id;
    }

    public void ApplyNonNulls(MenuItemsRequest other) {
      if (other._id != null)
        _id = other._id;
    }

    protected virtual object MakeClone() {
      return new MenuItemsRequest(this);
    }

    public MenuItemsRequest Clone() {
      return (MenuItemsRequest)MakeClone();
    }

    object ICloneable.Clone() {
      return MakeClone();
    }
  }
}
