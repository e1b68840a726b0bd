using System;

namespace update.Configuration.Contracts
{
  [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
  public class Button : global::update.Configuration.Contracts.UnitBase, global::System.IEquatable<Button>
  {
        private string _name;
        private TextEntry _label;
        private Image _image;
        private MenuItem _menu;
        private Action _action;
        private string _infoAreaId;
        private string _menuLabel;
        private ButtonFlags _flags;
        private string _hotKey;
        private HeaderButtonFlags _headerFlags;
        private string _queryStateMenuName;
        private Action _queryStateAction;
        private string _description;
        private TextEntry _helpText;

    public Button()
    {
    }

    public Button(global::update.Configuration.Contracts.UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, TextEntry label, Image image, MenuItem menu, Action action, string infoAreaId, string menuLabel, global::update.Configuration.Contracts.ButtonFlags flags, string hotKey, global::update.Configuration.Contracts.HeaderButtonFlags headerFlags, string queryStateMenuName, Action queryStateAction, string description, TextEntry helpText)
      : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
    {
      this._name = name;
      this._label = label;
      this._image = image;
      this._menu = menu;
      this._action = action;
      this._infoAreaId = infoAreaId;
      this._menuLabel = menuLabel;
      this._flags = flags;
      this._hotKey = hotKey;
      this._headerFlags = headerFlags;
      this._queryStateMenuName = queryStateMenuName;
      this._queryStateAction = queryStateAction;
      this._description = description;
      this._helpText = helpText;
    }

    public Button(Button toClone)
      : base(toClone)
    {
      this._name = global::update.Lib.Contracts.ObjectTools.Clone(toClone._name);
      this._label = global::update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._label);
      this._image = global::update.Lib.Contracts.ObjectTools.Clone<Image>(toClone._image);
      this._menu = global::update.Lib.Contracts.ObjectTools.Clone<MenuItem>(toClone._menu);
      this._action = global::update.Lib.Contracts.ObjectTools.Clone<Action>(toClone._action);
      this._infoAreaId = global::update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
      this._menuLabel = global::update.Lib.Contracts.ObjectTools.Clone(toClone._menuLabel);
      this._flags = global::update.Lib.Contracts.ObjectTools.Clone<ButtonFlags>(toClone._flags);
      this._hotKey = global::update.Lib.Contracts.ObjectTools.Clone(toClone._hotKey);
      this._headerFlags = global::update.Lib.Contracts.ObjectTools.Clone<HeaderButtonFlags>(toClone._headerFlags);
      this._queryStateMenuName = global::update.Lib.Contracts.ObjectTools.Clone(toClone._queryStateMenuName);
      this._queryStateAction = global::update.Lib.Contracts.ObjectTools.Clone<Action>(toClone._queryStateAction);
      this._description = global::update.Lib.Contracts.ObjectTools.Clone(toClone._description);
      this._helpText = global::update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._helpText);
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string Name
    {
      get { return this._name; }
      set { this._name = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public TextEntry Label
    {
      get { return this._label; }
      set { this._label = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public Image Image
    {
      get { return this._image; }
      set { this._image = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public MenuItem Menu
    {
      get { return this._menu; }
      set { this._menu = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public Action Action
    {
      get { return this._action; }
      set { this._action = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string InfoAreaId
    {
      get { return this._infoAreaId; }
      set { this._infoAreaId = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string MenuLabel
    {
      get { return this._menuLabel; }
      set { this._menuLabel = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public global::update.Configuration.Contracts.ButtonFlags Flags
    {
      get { return this._flags; }
      set { this._flags = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string HotKey
    {
      get { return this._hotKey; }
      set { this._hotKey = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public global::update.Configuration.Contracts.HeaderButtonFlags HeaderFlags
    {
      get { return this._headerFlags; }
      set { this._headerFlags = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string QueryStateMenuName
    {
      get { return this._queryStateMenuName; }
      set { this._queryStateMenuName = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public Action QueryStateAction
    {
      get { return this._queryStateAction; }
      set { this._queryStateAction = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string Description
    {
      get { return this._description; }
      set { this._description = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public TextEntry HelpText
    {
      get { return this._helpText; }
      set { this._helpText = value; }
    }

    public bool Equals(Button other)
    {
      return ((object)this).Equals((object)other);
    }

    protected bool IsEquals(Button other)
    {
      if (!base.IsEquals((global::update.Configuration.Contracts.UnitBase)other)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._name, other._name)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._label, other._label)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<Image>(this._image, other._image)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<MenuItem>(this._menu, other._menu)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<Action>(this._action, other._action)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._infoAreaId, other._infoAreaId)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._menuLabel, other._menuLabel)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<ButtonFlags>(this._flags, other._flags)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._hotKey, other._hotKey)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<HeaderButtonFlags>(this._headerFlags, other._headerFlags)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._queryStateMenuName, other._queryStateMenuName)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<Action>(this._queryStateAction, other._queryStateAction)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._description, other._description)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._helpText, other._helpText)) return false;
      return true;
    }

    public override bool Equals(object obj)
    {
      var other = obj as Button;
      return other != null && this.IsEquals(other);
    }

    public override int GetHashCode()
    {
      int result = base.GetHashCode();
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._name);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._label);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<Image>(this._image);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<MenuItem>(this._menu);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<Action>(this._action);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._infoAreaId);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._menuLabel);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<ButtonFlags>(this._flags);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._hotKey);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<HeaderButtonFlags>(this._headerFlags);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._queryStateMenuName);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<Action>(this._queryStateAction);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._description);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._helpText);
      return result;
    }

    public void Apply(Button other)
    {
      base.Apply((global::update.Configuration.Contracts.UnitBase)other);
      this._name = other._name;
      this._label = other._label;
      this._image = other._image;
      this._menu = other._menu;
      this._action = other._action;
      this._infoAreaId = other._infoAreaId;
      this._menuLabel = other._menuLabel;
      this._flags = other._flags;
      this._hotKey = other._hotKey;
      this._headerFlags = other._headerFlags;
      this._queryStateMenuName = other._queryStateMenuName;
      this._queryStateAction = other._queryStateAction;
      this._description = other._description;
      this._helpText = other._helpText;
    }

    public void ApplyNonNulls(Button other)
    {
      base.ApplyNonNulls((global::update.Configuration.Contracts.UnitBase)other);
      if (!object.Equals(other._name, null))
        this._name = other._name;
      if (!object.Equals(other._label, null))
        this._label = other._label;
      if (!object.Equals(other._image, null))
        this._image = other._image;
      if (!object.Equals(other._menu, null))
        this._menu = other._menu;
      if (!object.Equals(other._action, null))
        this._action = other._action;
      if (!object.Equals(other._infoAreaId, null))
        this._infoAreaId = other._infoAreaId;
      if (!object.Equals(other._menuLabel, null))
        this._menuLabel = other._menuLabel;
      if (!object.Equals(other._flags, null))
        this._flags = other._flags;
      if (!object.Equals(other._hotKey, null))
        this._hotKey = other._hotKey;
      if (!object.Equals(other._headerFlags, null))
        this._headerFlags = other._headerFlags;
      if (!object.Equals(other._queryStateMenuName, null))
        this._queryStateMenuName = other._queryStateMenuName;
      if (!object.Equals(other._queryStateAction, null))
        this._queryStateAction = other._queryStateAction;
      if (!object.Equals(other._description, null))
        this._description = other._description;
      if (!object.Equals(other._helpText, null))
        this._helpText = other._helpText;
    }

    protected override object MakeClone()
    {
      return new Button(this);
    }

    public new Button Clone()
    {
      return (Button)this.MakeClone();
    }

  }
}
