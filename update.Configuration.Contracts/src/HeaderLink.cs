using System;

namespace update.Configuration.Contracts
{
  [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
  public class HeaderLink : global::System.IEquatable<HeaderLink>, global::System.ICloneable
  {
    private TextEntry _text;
    private int _messageNr;
    private int _flags;

    public HeaderLink()
    {
    }

    public HeaderLink(TextEntry text, int messageNr, int flags)
    {
      this._text = text;
      this._messageNr = messageNr;
      this._flags = flags;
    }

    public HeaderLink(HeaderLink toClone)
    {
      this._text = global::update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._text);
      this._messageNr = global::update.Lib.Contracts.ObjectTools.Clone(toClone._messageNr);
      this._flags = global::update.Lib.Contracts.ObjectTools.Clone(toClone._flags);
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public TextEntry Text
    {
      get { return this._text; }
      set { this._text = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public int MessageNr
    {
      get { return this._messageNr; }
      set { this._messageNr = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute]
    public int Flags
    {
      get { return this._flags; }
      set { this._flags = value; }
    }

    public bool Equals(HeaderLink other)
    {
      return ((object)this).Equals((object)other);
    }

    protected bool IsEquals(HeaderLink other)
    {
      if (!global::update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._text, other._text)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<int>(this._messageNr, other._messageNr)) return false;
      if (!global::update.Lib.Contracts.ObjectTools.Equals<int>(this._flags, other._flags)) return false;
      return true;
    }

    public override bool Equals(object obj)
    {
      var other = obj as HeaderLink;
      return other != null && this.IsEquals(other);
    }

    public override int GetHashCode()
    {
      int result = 0;
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._text);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._messageNr);
      result += global::update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._flags);
      return result;
    }

    public void Apply(HeaderLink other)
    {
      this._text = other._text;
      this._messageNr = other._messageNr;
      this._flags = other._flags;
    }

    public void ApplyNonNulls(HeaderLink other)
    {
      if (!object.Equals(other._text, null))
        this._text = other._text;
      this._messageNr = other._messageNr;
      this._flags = other._flags;
    }

    protected virtual object MakeClone()
    {
      return new HeaderLink(this);
    }

    public HeaderLink Clone()
    {
      return (HeaderLink)this.MakeClone();
    }

    object global::System.ICloneable.Clone()
    {
      return this.MakeClone();
    }

  }
}
