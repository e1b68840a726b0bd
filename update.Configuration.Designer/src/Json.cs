/*
 * Turns a string into a JSON literal: non-null text becomes a quoted string via JsonConvert, and
 * null becomes the bare token null.
 */
using System.Diagnostics.CodeAnalysis;

using update.Lib.Web.Json;

namespace update.Configuration.Designer
{
  public static class Json
  {
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The parameter can be null.")]
    public static string ToString(string value)
    {
      if (value != null)
      {
        return JsonConvert.ToQuotedString(value);
      }
      return "null";
    }
  }
}
