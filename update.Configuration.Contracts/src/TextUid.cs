/*
 * Identifies a text by a group id and a text id, serialized under the names TextGroupId and
 * TextId, and compares, orders, formats it as "group/id" and parses that form back. The public
 * properties normalize the raw fields: whenever the stored group id is not positive, both read as
 * -1. Equals, CompareTo, Clone and GetHashCode all go through these properties, so (0, 5) and (-3,
 * 7) count as equal and hash alike.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace update.Configuration.Contracts
{
  [DataContract(Namespace = "http://schema.vendor.example/update.eight/data")]
  public struct TextUid : ICloneable, IComparable, IEquatable<TextUid>, IComparable<TextUid>
  {
    [DataMember(Name = "TextGroupId")]
    readonly int _textGroupId;

    [DataMember(Name = "TextId")]
    readonly int _textId;

    public static readonly TextUid Invalid = From(-1, -1);

    public TextUid(int textGroupId, int textId)
    {
      _textGroupId = textGroupId;
      _textId = textId;
    }

    public int TextGroupId
    {
      get { return _textGroupId > 0 ? _textGroupId : -1; }
    }

    public int TextId
    {
      // The text id is also gated on the group id, so (0, 5) reads as -1 here.
      get { return _textGroupId > 0 ? _textId : -1; }
    }

    public bool IsValid
    {
      // A text id of 0 is valid, so (2, 0) is valid but (2, -1), which a group-only parse
      // produces, is not.
      get { return TextGroupId > 0 && TextId >= 0; }
    }

    public object Clone()
    {
      return new TextUid(TextGroupId, TextId);
    }

    public int CompareTo(object obj)
    {
      // This is an unboxing cast, so a null or non-TextUid argument throws instead of returning an
      // ordering.
      TextUid other = (TextUid)obj;
      int result = TextGroupId.CompareTo(other.TextGroupId);

      if( result != 0 )
        return result;

      return TextId.CompareTo(other.TextId);
    }

    public int CompareTo(TextUid other)
    {
      return this.CompareTo((object)other);
    }

    public bool Equals(TextUid other)
    {
      return other.TextGroupId.Equals(TextGroupId) && other.TextId.Equals(TextId);
    }

    public override string ToString()
    {
      // Invalid uids, Invalid itself included, format as an empty string.
      if( !IsValid )
        return string.Empty;

      return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", TextGroupId, TextId);
    }

    public override int GetHashCode()
    {
      return TextGroupId.GetHashCode() * 0x18d ^ TextId.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      if( obj == null || obj.GetType() != typeof(TextUid) )
        return false;

      return Equals((TextUid)obj);
    }

    public static TextUid Parse(string uidText)
    {
      if( string.IsNullOrEmpty(uidText) )
        return Invalid;

      // "12/3" gives two parts and yields (12, 3); "12" gives one part and yields (12, -1), which
      // is not valid; three or more parts throw.
      var parts = uidText.Split('/');

      if( parts.Length > 2 )
      {
        throw new FormatException(
          string.Format(CultureInfo.InvariantCulture,
            "Failed to parse text uid! Expected 'TextGroupId/TextId' had '{0}'.", uidText));
      }
      else if( parts.Length > 1 )
      {
        // int.Parse throws on a non-numeric or out-of-range part.
        return From(
          int.Parse(parts[0], CultureInfo.CurrentCulture),
          int.Parse(parts[1], CultureInfo.CurrentCulture));
      }

      return From(int.Parse(parts[0], CultureInfo.CurrentCulture), -1);
    }

    public static TextUid From(int textGroupId, int textId)
    {
      return new TextUid(textGroupId, textId);
    }

    public static bool operator ==(TextUid left, TextUid right)
    {
      // object.Equals boxes both sides and calls the Equals override, so == follows the normalized
      // comparison.
      return object.Equals(left, right);
    }

    public static bool operator !=(TextUid left, TextUid right)
    {
      return !object.Equals(left, right);
    }

    public static bool operator <(TextUid left, TextUid right)
    {
      return left.CompareTo(right) < 0;
    }

    public static bool operator >(TextUid left, TextUid right)
    {
      return left.CompareTo(right) > 0;
    }
  }
}
