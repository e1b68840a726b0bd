using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
  [DataContract(Namespace = "http://schema.vendor.example/crm/data")]
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class MenuItemsResponse : IEquatable<MenuItemsResponse>, ICloneable {
    private MenuItem _menuItem;

    public MenuItemsResponse() {
    }

    public MenuItemsResponse(MenuItem menuItem) {
      _menuItem = menuItem;
    }

    public MenuItemsResponse(MenuItemsResponse toClone) {
      _menuItem = ObjectTools.Clone<MenuItem>(toClone._menuItem);
    }

    [DataMember]
    public MenuItem MenuItem {
      get { return _menuItem; }
      set { _menuItem = value; }
    }

    public bool Equals(MenuItemsResponse other) {
      return Equals((object)other);
    }

    protected bool IsEquals(MenuItemsResponse other) {
      return ObjectTools.Equals<MenuItem>(_menuItem, other._menuItem);
    }

    public override bool Equals(object obj) {
      MenuItemsResponse c = obj as MenuItemsResponse;
      return c != null && IsEquals(c);
    }

    public override int GetHashCode() {
      return ObjectTools.GetHashCode<MenuItem>(_menuItem);
    }

    public void Apply(MenuItemsResponse other) {
      _menuItem = other._menuItem;
    }

    public void ApplyNonNulls(MenuItemsResponse other) {
      if (!object.Equals(other._menuItem, null))
        _menuItem = other._menuItem;
    }

    protected virtual object MakeClone() {
      return new MenuItemsResponse(this);
    }

    public MenuItemsResponse Clone() {
      return (MenuItemsResponse)MakeClone();
    }

    object ICloneable.Clone() {
      return MakeClone();
    }
  }
}
