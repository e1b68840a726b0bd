/*
 * Looks up a named collection entry and parses text of the form "x.y" into a record uid, returning
 * RecordUid.Invalid for a null collection or an empty or missing value.
 */
#region Using Directives

using System.Collections.Specialized;

using update.Crm.Contracts;

#endregion

namespace update.Mobile.Services.Extensions
{
  internal static class NameValueCollectionExtensions
  {
    public static RecordUid GetAsRecordUid(this NameValueCollection collection, string name)
    {
      if (collection == null)
      {
        return RecordUid.Invalid;
      }

      var value = collection[name];
      if (string.IsNullOrEmpty(value))
      {
        return RecordUid.Invalid;
      }

      var parts = value.Split('.');
      // Exactly one dot is required, so "1.2.3" splits into three parts and is rejected.
      if (parts.Length != 2)
      {
        return RecordUid.Invalid;
      }

      return RecordUid.Parse(parts[0], parts[1]);

    }
  }
}
