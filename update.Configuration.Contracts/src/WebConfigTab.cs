using System;

namespace update.Configuration.Contracts
{
  [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
  public class WebConfigTab : global::System.IEquatable<WebConfigTab>, global::System.ICloneable
  {
        private TextEntry _tabLabel;
        private WebConfigParameter[] _fields;

    public WebConfigTab()
    {
    }

    public WebConfigTab(TextEntry tabLabel, global::update.Configuration.Contracts.WebConfigParameter[] fields)
    {
      this._tabLabel = tabLabel;
      this._fields = fields;
    }

    public WebConfigTab(WebConfigTab toClone)
    {
      this._tabLabel = global::update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._tabLabel);
      this._fields = global::update.Lib.Contracts.ObjectTools.Clone<WebConfigParameter>(toClone._fields, new global::update.Lib.Contracts.CloneMethod<WebConfigParameter>(global::update.Lib.Contracts.ObjectTools.Clone<WebConfigParameter>));
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public TextEntry TabLabel
    {
      get { return this._tabLabel; }
      set { this._tabLabel = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public global::update.Configuration.Contracts.WebConfigParameter[] Fields
    {
      get { return this._fields; }
      set { this._fields = value; }
    }

    public bool Equals(WebConfigTab other)
    {
      return ((object)this).Equals((object)other);
    }

    protected bool IsEquals(WebConfigTab other)
    {
      if (!global::update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._tabLabel, other._tabLabel)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<WebConfigParameter>(this._fields, other._fields, new global::update.Lib.Contracts.EqualsPredicate<WebConfigParameter>(global::update.Lib.Contracts.ObjectTools.Equals<WebConfigParameter>))) return false;
      return true;
    }

    public override bool Equals(object obj)
    {
      var other = obj as WebConfigTab;
      return other != null && this.IsEquals(other);
    }

    public override int GetHashCode()
    {
      int result = 0;
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._tabLabel);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<WebConfigParameter>(this._fields, new global::update.Lib.Contracts.HashCoder<WebConfigParameter>(global::update.Lib.Contracts.ObjectTools.GetHashCode<WebConfigParameter>));
      return result;
    }

    public void Apply(WebConfigTab other)
    {
      this._tabLabel = other._tabLabel;
      this._fields = other._fields;
    }

    public void ApplyNonNulls(WebConfigTab other)
    {
      if (!object.Equals(other._tabLabel, null))
        this._tabLabel = other._tabLabel;
      if (!object.Equals(other._fields, null))
        this._fields = other._fields;
    }

    protected virtual object MakeClone()
    {
      return new WebConfigTab(this);
    }

    public WebConfigTab Clone()
    {
      return (WebConfigTab)this.MakeClone();
    }

    object global::System.ICloneable.Clone()
    {
      return this.MakeClone();
    }

  }
}
