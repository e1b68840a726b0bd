/*
 * Interprets launcher patch file names of the form launcher_to_V, launcher_any_to_V or
 * launcher_from_V_to_V. Each V is four dotted numbers with an optional trailing letter, and the
 * pattern is matched case-insensitively anywhere in the name. The class decides whether a patch
 * applies to an installed launcher version, extracts its target version, and orders file names by
 * target version using VersionWithMarker.
 */
using System.Text.RegularExpressions;

namespace update.Web.Offline.Launcher
{
   public static class LauncherPatches
   {
      private static readonly Regex _launcherPatchPattern = new Regex(@"(?i)launcher(?:_any|_from_(?<FromVersion>\d+\.\d+\.\d+\.\d+[a-zA-Z]?))?_to_(?<ToVersion>\d+\.\d+\.\d+\.\d+[a-zA-Z]?)");

      public static bool IsLauncherPatch(string fileName)
      {
         return _launcherPatchPattern.IsMatch(fileName);
      }

      public static bool ShouldInstall(string fileName, string launcherVersion)
      {
         Match match = _launcherPatchPattern.Match(fileName);
         if (!match.Success)
         {
            return false;
         }

         VersionWithMarker installedVersion;
         if (!VersionWithMarker.TryParse(launcherVersion, out installedVersion))
         {
            return true;
         }

         Group fromVersion = match.Groups["FromVersion"];

         VersionWithMarker version;
         if (fromVersion.Success && VersionWithMarker.TryParse(fromVersion.Value, out version))
         {
            return installedVersion == version;
         }

         return VersionWithMarker.Parse(match.Groups["ToVersion"].Value) > installedVersion;
      }

      public static VersionWithMarker ToVersion(string fileName)
      {
         Match match = _launcherPatchPattern.Match(fileName);
         if (!match.Success)
         {
            return null;
         }

         return VersionWithMarker.Parse(match.Groups["ToVersion"].Value);
      }

      /// <summary>
      /// Matching names sort after non-matching ones and two non-matching names compare equal; two
      /// matching names are ordered by target version alone.
      /// </summary>
      public static int CompareVersions(string firstFileName, string secondFileName)
      {
         Match firstMatch = _launcherPatchPattern.Match(firstFileName);
         Match secondMatch = _launcherPatchPattern.Match(secondFileName);

         if (firstMatch.Success && !secondMatch.Success)
         {
            return 1;
         }
         if (secondMatch.Success && !firstMatch.Success)
         {
            return -1;
         }
         if (!firstMatch.Success && !secondMatch.Success)
         {
            return 0;
         }

         VersionWithMarker firstVersion = VersionWithMarker.Parse(firstMatch.Groups["ToVersion"].Value);
         VersionWithMarker secondVersion = VersionWithMarker.Parse(secondMatch.Groups["ToVersion"].Value);

         return VersionWithMarker.Compare(firstVersion, secondVersion);
      }
   }
}
