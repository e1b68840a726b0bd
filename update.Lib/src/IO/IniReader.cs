/*
 * Reads one value from an INI file by section and key through the platform's
 * GetPrivateProfileString call.
 */
using System;
using System.Text;

namespace update.Lib.IO
{
  public class IniReader
  {
    private readonly string _fileName;

    public IniReader(string fileName)
    {
      _fileName = fileName;
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage(
       "Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "If the call fails, we return the empty string.")]
    public string GetString(string section, String entry)
    {
      var stringBuilder = new StringBuilder(256);
      // A missing section, key or file gives the empty default. The call copies at most the 255
      // characters passed as size, so longer values are cut short.
      NativeMethods.GetPrivateProfileString(section, entry, String.Empty, stringBuilder, 255, _fileName);
      return stringBuilder.ToString();
    }
  }
}
