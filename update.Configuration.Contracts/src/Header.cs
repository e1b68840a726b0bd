using System;

namespace update.Configuration.Contracts
{
  [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
  public class Header : global::update.Configuration.Contracts.UnitBase, global::System.IEquatable<Header>
  {
        private string _headerGroupName;
        private string _headerName;
        private int _headerGroupId;
        private TextEntry _text;
        private Image _image;
        private HeaderFlags _flags;
        private Button[] _buttons;
        private HeaderLink[] _links;
        private HeaderInfoArea[] _infoAreas;
        private string _attributeListName;
        private AttributeList _attributeList;
        private string _infoAreaId;
        private string _description;

    public Header()
    {
    }

    public Header(global::update.Configuration.Contracts.UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string headerGroupName, string headerName, int headerGroupId, TextEntry text, Image image, global::update.Configuration.Contracts.HeaderFlags flags, global::update.Configuration.Contracts.Button[] buttons, global::update.Configuration.Contracts.HeaderLink[] links, global::update.Configuration.Contracts.HeaderInfoArea[] infoAreas, string attributeListName, AttributeList attributeList, string infoAreaId, string description)
      : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
    {
      this._headerGroupName = headerGroupName;
      this._headerName = headerName;
      this._headerGroupId = headerGroupId;
      this._text = text;
      this._image = image;
      this._flags = flags;
      this._buttons = buttons;
      this._links = links;
      this._infoAreas = infoAreas;
      this._attributeListName = attributeListName;
      this._attributeList = attributeList;
      this._infoAreaId = infoAreaId;
      this._description = description;
    }

    public Header(Header toClone)
      : base(toClone)
    {
      this._headerGroupName = global::update.Lib.Contracts.ObjectTools.Clone(toClone._headerGroupName);
      this._headerName = global::update.Lib.Contracts.ObjectTools.Clone(toClone._headerName);
      this._headerGroupId = global::update.Lib.Contracts.ObjectTools.Clone(toClone._headerGroupId);
      this._text = global::update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._text);
      this._image = global::update.Lib.Contracts.ObjectTools.Clone<Image>(toClone._image);
      this._flags = global::update.Lib.Contracts.ObjectTools.Clone<HeaderFlags>(toClone._flags);
      this._buttons = global::update.Lib.Contracts.ObjectTools.Clone<Button>(toClone._buttons, new global::update.Lib.Contracts.CloneMethod<Button>(global::update.Lib.Contracts.ObjectTools.Clone<Button>));
      this._links = global::update.Lib.Contracts.ObjectTools.Clone<HeaderLink>(toClone._links, new global::update.Lib.Contracts.CloneMethod<HeaderLink>(global::update.Lib.Contracts.ObjectTools.Clone<HeaderLink>));
      this._infoAreas = global::update.Lib.Contracts.ObjectTools.Clone<HeaderInfoArea>(toClone._infoAreas, new global::update.Lib.Contracts.CloneMethod<HeaderInfoArea>(global::update.Lib.Contracts.ObjectTools.Clone<HeaderInfoArea>));
      this._attributeListName = global::update.Lib.Contracts.ObjectTools.Clone(toClone._attributeListName);
      this._attributeList = global::update.Lib.Contracts.ObjectTools.Clone<AttributeList>(toClone._attributeList);
      this._infoAreaId = global::update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
      this._description = global::update.Lib.Contracts.ObjectTools.Clone(toClone._description);
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string HeaderGroupName
    {
      get { return this._headerGroupName; }
      set { this._headerGroupName = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string HeaderName
    {
      get { return this._headerName; }
      set { this._headerName = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public int HeaderGroupId
    {
      get { return this._headerGroupId; }
      set { this._headerGroupId = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public TextEntry Text
    {
      get { return this._text; }
      set { this._text = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public Image Image
    {
      get { return this._image; }
      set { this._image = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public global::update.Configuration.Contracts.HeaderFlags Flags
    {
      get { return this._flags; }
      set { this._flags = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public global::update.Configuration.Contracts.Button[] Buttons
    {
      get { return this._buttons; }
      set { this._buttons = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public global::update.Configuration.Contracts.HeaderLink[] Links
    {
      get { return this._links; }
      set { this._links = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public global::update.Configuration.Contracts.HeaderInfoArea[] InfoAreas
    {
      get { return this._infoAreas; }
      set { this._infoAreas = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string AttributeListName
    {
      get { return this._attributeListName; }
      set { this._attributeListName = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public AttributeList AttributeList
    {
      get { return this._attributeList; }
      set { this._attributeList = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string InfoAreaId
    {
      get { return this._infoAreaId; }
      set { this._infoAreaId = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string Description
    {
      get { return this._description; }
      set { this._description = value; }
    }

    public bool Equals(Header other)
    {
      return ((object)this).Equals((object)other);
    }

    protected bool IsEquals(Header other)
    {
      if (!base.IsEquals((global::update.Configuration.Contracts.UnitBase)other)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._headerGroupName, other._headerGroupName)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._headerName, other._headerName)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<int>(this._headerGroupId, other._headerGroupId)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._text, other._text)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<Image>(this._image, other._image)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<HeaderFlags>(this._flags, other._flags)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<Button>(this._buttons, other._buttons, new global::update.Lib.Contracts.EqualsPredicate<Button>(global::update.Lib.Contracts.ObjectTools.Equals<Button>))) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<HeaderLink>(this._links, other._links, new global::update.Lib.Contracts.EqualsPredicate<HeaderLink>(global::update.Lib.Contracts.ObjectTools.Equals<HeaderLink>))) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<HeaderInfoArea>(this._infoAreas, other._infoAreas, new global::update.Lib.Contracts.EqualsPredicate<HeaderInfoArea>(global::update.Lib.Contracts.ObjectTools.Equals<HeaderInfoArea>))) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._attributeListName, other._attributeListName)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<AttributeList>(this._attributeList, other._attributeList)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._infoAreaId, other._infoAreaId)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<string>(this._description, other._description)) return false;
      return true;
    }

    public override bool Equals(object obj)
    {
      var other = obj as Header;
      return other != null && this.IsEquals(other);
    }

    public override int GetHashCode()
    {
      int result = base.GetHashCode();
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._headerGroupName);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._headerName);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._headerGroupId);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._text);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<Image>(this._image);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<HeaderFlags>(this._flags);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<Button>(this._buttons, new global::update.Lib.Contracts.HashCoder<Button>(global::update.Lib.Contracts.ObjectTools.GetHashCode<Button>));
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<HeaderLink>(this._links, new global::update.Lib.Contracts.HashCoder<HeaderLink>(global::update.Lib.Contracts.ObjectTools.GetHashCode<HeaderLink>));
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<HeaderInfoArea>(this._infoAreas, new global::update.Lib.Contracts.HashCoder<HeaderInfoArea>(global::update.Lib.Contracts.ObjectTools.GetHashCode<HeaderInfoArea>));
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._attributeListName);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<AttributeList>(this._attributeList);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._infoAreaId);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._description);
      return result;
    }

    public void Apply(Header other)
    {
      base.Apply((global::update.Configuration.Contracts.UnitBase)other);
      this._headerGroupName = other._headerGroupName;
      this._headerName = other._headerName;
      this._headerGroupId = other._headerGroupId;
      this._text = other._text;
      this._image = other._image;
      this._flags = other._flags;
      this._buttons = other._buttons;
      this._links = other._links;
      this._infoAreas = other._infoAreas;
      this._attributeListName = other._attributeListName;
      this._attributeList = other._attributeList;
      this._infoAreaId = other._infoAreaId;
      this._description = other._description;
    }

    public void ApplyNonNulls(Header other)
    {
      base.ApplyNonNulls((global::update.Configuration.Contracts.UnitBase)other);
      if (!object.Equals(other._headerGroupName, null))
        this._headerGroupName = other._headerGroupName;
      if (!object.Equals(other._headerName, null))
        this._headerName = other._headerName;
      this._headerGroupId = other._headerGroupId;
      if (!object.Equals(other._text, null))
        this._text = other._text;
      if (!object.Equals(other._image, null))
        this._image = other._image;
      if (!object.Equals(other._flags, null))
        this._flags = other._flags;
      if (!object.Equals(other._buttons, null))
        this._buttons = other._buttons;
      if (!object.Equals(other._links, null))
        this._links = other._links;
      if (!object.Equals(other._infoAreas, null))
        this._infoAreas = other._infoAreas;
      if (!object.Equals(other._attributeListName, null))
        this._attributeListName = other._attributeListName;
      if (!object.Equals(other._attributeList, null))
        this._attributeList = other._attributeList;
      if (!object.Equals(other._infoAreaId, null))
        this._infoAreaId = other._infoAreaId;
      if (!object.Equals(other._description, null))
        this._description = other._description;
    }

    protected override object MakeClone()
    {
      return new Header(this);
    }

    public new Header Clone()
    {
      return (Header)this.MakeClone();
    }

  }
}
